/*
 * Broadcasts trigger contacts with collectable-layer objects through one static event shared by
 * all vehicles.
 */
using UnityEngine;

public class VehicleCollisionBehaviour : MonoBehaviour {
    public delegate void VehicleTriggerEnterEventHandler(GameObject obj);

    /// <summary>
    /// Starts with an empty handler, so raising it without subscribers does not throw.
    /// </summary>
    public static event VehicleTriggerEnterEventHandler VehicleTriggerEnterEvent = (obj) => { };

    private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.layer == (int)CollectableMask.Collectable) {
            VehicleTriggerEnterEvent(collider.gameObject);
        } 
    }
}
