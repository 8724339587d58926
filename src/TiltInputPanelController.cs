/*
 * Drives the car from three on-screen buttons plus device tilt, writing gas, brake, boost and
 * steer into InputSystem every frame and once more on Hide.
 */
using UnityEngine;

public class TiltInputPanelController : BaseMonoBehaviour {
    public ButtonController boostButtonController =  null;
    public ButtonController gasButtonController = null;
    public ButtonController brakeButtonController = null;
    
    [Header("JoystickPanelController")]
    public float gyroSensitivity = 3f;
    
    private void Update() {
        SetInput();
    }

    public override void Show() {
        // The early return when already active keeps a repeated Show from showing the buttons
        // again.
        if (gameObject.activeInHierarchy) return;
        base.Show();
        boostButtonController.Show();
        gasButtonController.Show();
        brakeButtonController.Show();
    }

    public override void Hide() {
        base.Hide();        
        boostButtonController.Hide();
        gasButtonController.Hide();
        brakeButtonController.Hide();

        SetInput();
    }

    private void SetInput() {
        InputSystem.Instance.gas = gasButtonController.inputValue;
        InputSystem.Instance.brake = brakeButtonController.inputValue;
        InputSystem.Instance.boost = boostButtonController.inputValue;
        InputSystem.Instance.steer = GetGyroInput();
    }

    private float GetGyroInput() {
        // Steer is the accelerometer's x reading scaled by gyroSensitivity and passed on
        // unchanged, so with the default of 3 an x of 0.25 gives 0.75.
        return Input.acceleration.x * gyroSensitivity;
    }
}
