/// <summary>
/// One career match entry: date, opponent name, result and level text.
/// </summary>
public class MatchClass
{
    public string date;
    public string enemyname;
    public bool win;
    public string level;
}
