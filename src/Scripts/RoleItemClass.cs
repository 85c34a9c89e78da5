/// <summary>
/// One item along with its bought and equipped flags.
/// </summary>
public class RoleItemClass
{
    public ItemClass item;
    public bool buyed;
    public bool equiped;
}
