/*
 * Turns five on-screen buttons into driving input by copying their values into the shared
 * InputSystem singleton every frame, and once more when the panel is hidden.
 */
using UnityEngine;

public class JoystickInputPanelController : BaseMonoBehaviour {
    [Header("JoystickPanelController")]
    public ButtonController boostButtonController = null;
    public ButtonController leftButtonController =  null;
    public ButtonController rightButtonController = null;
    public ButtonController gasButtonController = null;
    public ButtonController brakeButtonController = null;

    private void Update() {
        SetInput();
    }

    public override void Show() {
        // Returns early when the panel is already active, so a repeated Show does not call Show on
        // the buttons again.
        if (gameObject.activeInHierarchy) return;
        base.Show();
        boostButtonController.Show();
        leftButtonController.Show();
        rightButtonController.Show();
        gasButtonController.Show();
        brakeButtonController.Show();
    }

    public override void Hide() {
        base.Hide();        
        boostButtonController.Hide();
        leftButtonController.Hide();
        rightButtonController.Hide();       
        gasButtonController.Hide();
        brakeButtonController.Hide();       
    
        // Pushes the buttons' values once more after their Hide calls, so InputSystem gets their
        // state after hiding instead of the last per-frame values.
        SetInput();
    }

    private void SetInput() {
        InputSystem.Instance.gas = gasButtonController.inputValue;
        InputSystem.Instance.brake = brakeButtonController.inputValue;
        // Left and right cancel out: with input values of 1, left alone gives steer -1, right
        // alone gives 1, and both together give 0.
        InputSystem.Instance.steer = -leftButtonController.inputValue + rightButtonController.inputValue;
        InputSystem.Instance.boost = boostButtonController.inputValue;
    }
}
