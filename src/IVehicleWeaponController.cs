/// <summary>
/// Declares one method, Play, for a vehicle's weapon.
/// </summary>
public interface IVehicleWeaponController
{
    void Play();
}
