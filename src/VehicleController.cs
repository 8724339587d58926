/*
 * Wraps the IVehicleController component found on a vehicle object, forwarding speed, body, input
 * and engine calls to it and toggling the rigidbody's gravity. Init must run first, since every
 * member reads that component; it also picks the vehicle class and starts the engine, which zeroes
 * any motion.
 */
using UnityEngine;

public class VehicleController : BaseMonoBehaviour {
    public IVehicleController currentVehicleController;

    public VehicleClass vehicleClass;

    public float Speed {
        get {
            return currentVehicleController.Speed;
        }
    }

    public Rigidbody RB {
        get {
            return currentVehicleController.RB;
        }
    }

    public Transform Transform {
        get {
            return currentVehicleController.Transform;
        }
    }

    public void Init(Level level, GameObject vehicle) {
        currentVehicleController = vehicle.GetComponent<IVehicleController>();
        SetVehicleClass(level.vehicleID);
        EnableEngine();
    }

    public void Init(Level level, GameObject vehicle, Transform spawnPoint) {
        Init(level, vehicle);
        // Placement comes after the engine reset, so the body starts at the spawn pose with zero
        // velocity.
        MoveTo(spawnPoint);
    }

    public void EnableController() {
        currentVehicleController.EnableController();
        RB.useGravity = true;
    }

    public void DisableController() {
        currentVehicleController.DisableController();
        RB.useGravity = false;
        // Clears leftover velocity so the vehicle stops moving once control is off.
        Reset();
    }

    public void EnableEngine(bool useGravity = true) {
        currentVehicleController.EnableEngine();
        RB.useGravity = useGravity;
        Reset();
    }

    public void DisableEngine() {
        currentVehicleController.DisableEngine();
    }

    public void SetInput(InputData inputData) {
        currentVehicleController.SetInput(inputData);
    }

    public void MoveTo(Transform spawnPoint) {
        Transform.position = spawnPoint.position;
        Transform.rotation = spawnPoint.rotation;
    }

    private void SetVehicleClass(VehicleID vehicleID) {
        // Car is the default; for example, Chopper passes the tank check unchanged and then
        // becomes Helicopter.
        vehicleClass = VehicleClass.Car;
        if (vehicleID == VehicleID.Bull || vehicleID == VehicleID.Tiger) {
            vehicleClass = VehicleClass.Tank;
        }
        if (vehicleID == VehicleID.Chopper) {
            vehicleClass = VehicleClass.Helicopter;
        }
    }

    private void Reset() {
        RB.velocity = new Vector3(0f, 0f, 0f);
        RB.angularVelocity = new Vector3(0f, 0f, 0f);

        RB.isKinematic = true;
        RB.isKinematic = false;
    }
}
