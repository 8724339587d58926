/// <summary>
/// Audio layers; AudioSystem uses each value's integer as its source index.
/// </summary>
public enum AudioLayer
{
    Music,
    Gameplay,
    UI
}
