/*
 * Exposes a vehicle's speed, rigidbody and transform, switches its control and engine on or off,
 * and feeds it input.
 */
using UnityEngine;

public interface IVehicleController
{
    float Speed { get; }
    Rigidbody RB { get; }
    Transform Transform { get; }

    void EnableController();
    void DisableController();
    void EnableEngine();
    void DisableEngine();
    void SetInput(InputData inputData);
}
