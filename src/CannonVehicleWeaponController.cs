using UnityEngine;

/// <summary>
/// The cannon accessory: each Play fires its cannonball forward.
/// </summary>
public class CannonVehicleWeaponController : MonoBehaviour, IVehicleWeaponController
{
    [SerializeField] VehicleCannonballController cannonballController = default;

    void Awake()
    {
        cannonballController.Init();
    }

    public void Play()
    {
        cannonballController.Show(transform.forward);
    }
}
