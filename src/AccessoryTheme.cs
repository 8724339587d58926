/// <summary>
/// Accessory theme values: Military or Party.
/// </summary>
public enum AccessoryTheme
{
    Military,
    Party
}
