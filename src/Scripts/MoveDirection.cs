/// <summary>
/// Movement directions; Auto is the default value 0.
/// </summary>
public enum MoveDirection
{
    Auto, Back, Forward
}
