/// <summary>
/// Where the fight-ready menu was opened from: the gym, quick play or the career.
/// </summary>
public enum FightReadyMenuFrom
{
    Gym, QuickPlay, Career
}
