/// <summary>
/// Holds only UIAudios; LoadScene gives clips ten entries, so Close's value of 8 is in range.
/// </summary>
public class SoundEffectEnum
{
    //界面音效，对应SoundEffectAudioController.clips的下标
    public enum UIAudios
    {
        Close = 8
    }
}
