/// <summary>
/// The nine vehicles, with Travis as value zero.
/// </summary>
public enum VehicleID
{
    Travis,
    Monster,
    Medic,
    Chief,
    Iceberg,
    PD,
    Bull,
    Tiger,
    Chopper
}
