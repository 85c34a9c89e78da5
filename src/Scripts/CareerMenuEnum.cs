/// <summary>
/// Career menu pages, valued NewsMenu 0 through RankMenu 3.
/// </summary>
public enum CareerMenuEnum
{
    NewsMenu, MatchMenu, DataStatsMenu, RankMenu
}

public enum ContinueModel
{
    Continue, Fight
}
