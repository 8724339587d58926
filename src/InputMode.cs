/// <summary>
/// Steering choices; the settings panel casts its toggle button index to this.
/// </summary>
public enum InputMode
{
    Joystick,
    Tilt,
    Chopper
}
