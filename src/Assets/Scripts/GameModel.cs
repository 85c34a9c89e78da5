/// <summary>
/// Stores the current game mode in a single static field that any code can read or set.
/// </summary>
public class GameModel
{
	
	public static GameModelEnum gamemodel;
}
