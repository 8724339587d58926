/// <summary>
/// Info popups hide the thumbnail image; Thumb popups show it.
/// </summary>
public enum PopUpType
{
    Info,
    Thumb
}
