/// <summary>
/// Three stat kinds: Energy, Boost and WeaponLoad.
/// </summary>
public enum StatType
{
    Energy,
    Boost,
    WeaponLoad
}
