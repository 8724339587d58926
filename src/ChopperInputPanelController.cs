/*
 * Turns four on-screen buttons and the device tilt into control values, writing them every frame
 * to the shared InputSystem singleton. Show and Hide toggle the panel and its four buttons
 * together. ShowInfoPanel displays an info panel that hides itself after a fixed delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChopperInputPanelController : BaseMonoBehaviour
{
    [HeaderAttribute("ChopperInputPanelController")]
    public float tiltMultiplier = 1;

    public ButtonController leftButtonController;
    public ButtonController rightButtonController;
    public ButtonController gasButtonController;
    public ButtonController brakeButtonController;
    public GameObject infoPanel;

    /// <summary>
    /// Seconds the info panel stays visible after ShowInfoPanel.
    /// </summary>
    private float INFO_PANEL_ACTIVE_TIME = 2;

    void Update()
    {
        // Runs every frame, so the InputSystem values follow the buttons and tilt.
        SetInput();
    }

    public override void Init()
    {
        base.Init();

        HideInfoPanel();
    }

    public override void Show()
    {
        // Returns early when already active, so a repeat call does not show the buttons again.
        if (gameObject.activeInHierarchy)
            return;

        base.Show();

        leftButtonController.Show();
        rightButtonController.Show();
        gasButtonController.Show();
        brakeButtonController.Show();
    }

    public override void Hide()
    {
        base.Hide();

        leftButtonController.Hide();
        rightButtonController.Hide();
        gasButtonController.Hide();
        brakeButtonController.Hide();
    }

    public void ShowInfoPanel()
    {
        StartCoroutine(InfoPanelRoutine());
    }

    public void HideInfoPanel()
    {
        infoPanel.SetActive(false);
    }

    private void SetInput()
    {
        SingletonMonoBehaviour<InputSystem>.Instance.gas = gasButtonController.inputValue;
        SingletonMonoBehaviour<InputSystem>.Instance.brake = brakeButtonController.inputValue;
        // Right minus left: left held at 1 and right at 0 gives -1; both held gives 0.
        SingletonMonoBehaviour<InputSystem>.Instance.steer = -leftButtonController.inputValue + rightButtonController.inputValue;
        SingletonMonoBehaviour<InputSystem>.Instance.pitch = GetGyroInput();
    }

    private float GetGyroInput()
    {
        // An exact 0 reading yields 0. Otherwise, with y = -0.2 and multiplier 1, the result is
        // (-0.2 + 0.45) * 1 = 0.25; y = -0.45 gives 0.
        return Input.acceleration.y != 0 ? (Input.acceleration.y + 0.45f) * tiltMultiplier : 0;
    }

    IEnumerator InfoPanelRoutine()
    {
        infoPanel.SetActive(true);

        yield return new WaitForSeconds(INFO_PANEL_ACTIVE_TIME);

        // Hides the panel once the delay has elapsed.
        HideInfoPanel();
    }
}
