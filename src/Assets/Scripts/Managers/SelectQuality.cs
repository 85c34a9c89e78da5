/// <summary>
/// Graphics quality levels; Low is the default value 0.
/// </summary>
public enum SelectQuality
{
    Low, Middle, High
}
