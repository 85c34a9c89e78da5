/// <summary>
/// Kinds of video reward: Gold or RePlay.
/// </summary>
public enum VideoRewardType
{
    Gold, RePlay
}
