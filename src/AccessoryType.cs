/// <summary>
/// Accessory kinds; Scenes matches a seed item's fourth tag against CannonBall's name.
/// </summary>
public enum AccessoryType
{
    CannonBall,
    Hammer,
    Bumper,
    Spoiler,
    Flag
}
