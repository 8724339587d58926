/// <summary>
/// Kinds of item, with None as value zero.
/// </summary>
public enum ItemType
{
    None,
    Vehicle,
    Prize,
    IAPItem,
    Accessory,
    Skin
}
