/// <summary>
/// A shop item's id, name, price and ItemType.
/// </summary>
public class ItemClass
{
    public int id;
    public string name;
    public int price;
    public ItemType type;
}
