using UnityEngine;

/// <summary>
/// Flies the Chopper: it drives as the cars do, and the pitch input sets its nose angle about its
/// right axis (0 level, 1 nose up by the largest tilt, -1 nose down), so it climbs or dives as it
/// flies forward.
/// </summary>
public class ChopperVehicleController : RCCVehicleController
{
    [SerializeField]
    private float maximumPitchAngle = 30f;

    protected override void SetPitch(float pitch)
    {
        transform.rotation = Quaternion.Euler(-pitch * maximumPitchAngle, transform.eulerAngles.y, 0f);
    }
}
