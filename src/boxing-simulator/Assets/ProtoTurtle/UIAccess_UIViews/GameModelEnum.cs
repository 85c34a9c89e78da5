public enum GameModelEnum
{
    Normal = 0,
    Quick,
    Career,
    Survival,
    Training,
    Tutorials
}
