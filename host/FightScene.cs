public static partial class Scenes
{
    static void FightScene(int number)
    {
    }
}
