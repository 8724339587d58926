/// <summary>
/// Three stage kinds, with Garage as value zero.
/// </summary>
public enum StageType
{
    Garage,
    House,
    Arena
}
