/// <summary>
/// Fighter battle states; PlayerAnim blocks a hit only in Defence.
/// </summary>
public enum RoleBattleState
{
    Idle, Attack, Defence, Sway
}
