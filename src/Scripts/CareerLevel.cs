/// <summary>
/// The career tiers, from Novice at 0 to Star at 3.
/// </summary>
public enum CareerLevel
{
    Novice = 0,
    Amateur = 1,
    Pro = 2,
    Star = 3
}
