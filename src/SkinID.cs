/// <summary>
/// Skin choices; their values are the skin toggle buttons' indexes.
/// </summary>
public enum SkinID
{
    Default,
    Red,
    Blue
}
