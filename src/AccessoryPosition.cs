/// <summary>
/// Accessory placement values: Front or Side.
/// </summary>
public enum AccessoryPosition
{
    Front,
    Side
}
