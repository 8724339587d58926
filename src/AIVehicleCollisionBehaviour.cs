/*
 * When the car's trigger touches an object tagged DeadZone, the car deactivates itself and raises
 * a static event with the ID given to Init, so listeners learn which car dropped out.
 */
using UnityEngine;

public class AIVehicleCollisionBehaviour : MonoBehaviour
{
    public delegate void DeadZoneTriggerEnterEventHandler(VehicleID vehicleID);
    public static event DeadZoneTriggerEnterEventHandler DeadZoneTriggerEnterEvent = delegate { };

    private VehicleID vehicleID;

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag != TagType.DeadZone.ToString()) {
            return;
        }

        gameObject.SetActive(false);
        DeadZoneTriggerEnterEvent(vehicleID);
    }

    public void Init(VehicleID vehicleID)
    {
        this.vehicleID = vehicleID;
    }
}
