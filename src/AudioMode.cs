/// <summary>
/// On/off setting; AudioSystem mutes a layer whenever its mode is not On.
/// </summary>
public enum AudioMode
{
    On,
    Off
}
