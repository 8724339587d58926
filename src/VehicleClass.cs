/// <summary>
/// Three vehicle classes, with Car as value zero.
/// </summary>
public enum VehicleClass
{
    Car,
    Tank,
    Helicopter
}
