/// <summary>
/// Hit grades with fixed values, S as 0 through D as 4.
/// </summary>
public enum HitLevel
{
    S = 0,
    A = 1,
    B = 2,
    C = 3,
    D = 4
}
