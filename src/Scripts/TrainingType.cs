/// <summary>
/// Training kinds with fixed values: Strength 0, Stamina 1, Health 2.
/// </summary>
public enum TrainingType
{
    Strength = 0,
    Stamina = 1,
    Health = 2
}
