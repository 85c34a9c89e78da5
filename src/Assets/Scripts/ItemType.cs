/// <summary>
/// The item kinds 0 to 4; the main scene indexes the shop contents by these values.
/// </summary>
public enum ItemType
{
    Hair = 0,
    Tattoo = 1,
    Glove = 2,
    Shorts = 3,
    Shoe = 4
}
