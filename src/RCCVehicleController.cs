using UnityEngine;

/// <summary>
/// Drives a vehicle through its RCC car controller.
/// </summary>
[RequireComponent(typeof(RCC_CarControllerV3))]
public class RCCVehicleController : MonoBehaviour, IVehicleController
{
    private RCC_CarControllerV3 carController;
    private Rigidbody rb;

    public float Speed
    {
        get { return carController.speed; }
    }

    public Rigidbody RB
    {
        get { return rb; }
    }

    public Transform Transform
    {
        get { return transform; }
    }

    private void Awake()
    {
        carController = GetComponent<RCC_CarControllerV3>();
        rb = GetComponent<Rigidbody>();
    }

    public void EnableController()
    {
        carController.canControl = true;
    }

    public void DisableController()
    {
        carController.canControl = false;
    }

    public void EnableEngine()
    {
        carController.EnableEngine();
    }

    public void DisableEngine()
    {
        carController.DisableEngine();
    }

    /// <summary>
    /// The keyboard drives instead of the on-screen controls while any of its keys is in use.
    /// </summary>
    public void SetInput(InputData inputData)
    {
        InputData keyboardInputData = SingletonMonoBehaviour<InputSystem>.Instance.keyboardInputData;
        if (keyboardInputData.IsInUse)
        {
            inputData = keyboardInputData;
        }

        carController.gasInput = inputData.gas;
        carController.brakeInput = inputData.brake;
        carController.steerInput = inputData.steer;
        carController.handbrakeInput = inputData.handbrake;
        carController.boostInput = inputData.boost;
        SetPitch(inputData.pitch);
    }

    /// <summary>
    /// A car has no pitch; a vehicle that flies turns it into its nose angle.
    /// </summary>
    protected virtual void SetPitch(float pitch)
    {
    }
}
