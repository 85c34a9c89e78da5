/// <summary>
/// The stages of showing statistics: player, enemy, last and win.
/// </summary>
public enum ShowStatisticProgress
{
    ShowPlayer, ShowEnemy, ShowLast, ShowWin
}
