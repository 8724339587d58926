/// <summary>
/// Tag kinds; DeadZone is the only one.
/// </summary>
public enum TagType
{
    DeadZone
}
