/// <summary>
/// Carries one fight's outcome and statistics as plain public fields; the static result field lets
/// other code share one instance, and the static got flag starts as true.
/// </summary>
public class GameResult
{
	
	public static bool got = true;

	
	public bool win;

	
	public int rewardgold;

	
	public HitLevel level;

	
	public RoleInfoClass enemy;

	
	public bool giveup;

	
	public int won;

	
	public int lost;

	
	public int ko;

	
	public int lostbyko;

	
	public int knockdown;

	
	public int knockeddown;

	
	public int damage;

	
	public int counterattack;

	
	public int hittarget;

	
	public int avoid;

	
	public int punches;

	
	public static GameResult result;
}
