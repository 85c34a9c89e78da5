/// <summary>
/// The gym menu's five selection states, numbered 0 to 4.
/// </summary>
public enum GymMenuSelectState
{
    Strength = 0,
    Stamina = 1,
    Health = 2,
    Train = 3,
    Skill = 4
}
