// Stand-in for Realistic Car Controller's AI driver: steers its car towards the target at full gas.
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    public VehicleID vehicleID;
    public Transform target;

    public void Init(VehicleID vehicleID, Transform target)
    {
        this.vehicleID = vehicleID;
        this.target = target;
    }

    void Update()
    {
        var car = GetComponent<RCC_CarControllerV3>();
        if (target == null)
        {
            car.gasInput = 0f;
            return;
        }
        Vector3 local = transform.InverseTransformPoint(target.position);
        car.steerInput = Mathf.Clamp(local.x / Mathf.Max(local.magnitude, 0.01f) * 2f, -1f, 1f);
        car.gasInput = 1f;
    }
}
