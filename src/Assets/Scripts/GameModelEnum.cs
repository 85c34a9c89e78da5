/// <summary>
/// Game modes; Quick shares Normal's value 0, so the two compare equal.
/// </summary>
public enum GameModelEnum
{
    Normal = 0,
    Quick = Normal,
    Career,
    Survival,
    Training,
    Tutorials
}
