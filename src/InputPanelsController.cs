/*
 * Groups the three control panels and the pause button, and shows only the panel that matches the
 * chosen input mode. Init must run before Show or Hide, because it initializes each child panel
 * and wires the pause button to the static PauseButtonClickEvent. Hide turns off all three panels
 * and the pause button together.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputPanelsController : BaseMonoBehaviour {
    [SerializeField] private JoystickInputPanelController joystickInputPanelController = null;
    [SerializeField] private TiltInputPanelController tiltInputPanelController = null;
    [SerializeField] private ChopperInputPanelController chopperInputPanelController = null;
    [SerializeField] private Button pauseButton = null;

    public delegate void PauseButtonClickEventHandler();
    /// <summary>
    /// Starts with an empty handler, so the button listener's Invoke does not hit a null delegate
    /// when no one has subscribed.
    /// </summary>
    public static event PauseButtonClickEventHandler PauseButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        joystickInputPanelController.Init(); 
        tiltInputPanelController.Init();
        chopperInputPanelController.Init();
        
        pauseButton.onClick.AddListener(() => { PauseButtonClickEvent.Invoke(); });
        // The pause button stays hidden until Show is called.
        HidePauseButton();
    }
    
    public void Show(InputMode inputMode) {
        base.Show();
        ShowPauseButton();
        // Only the matching panel is shown here, and the other panels keep their state. Hide is
        // what turns all three off. An input mode with no case shows just the pause button.
        switch (inputMode) {
            case InputMode.Joystick:
                joystickInputPanelController.Show();
                break;
            case InputMode.Tilt:
                tiltInputPanelController.Show();
                break;
            case InputMode.Chopper:
                chopperInputPanelController.Show();
                break;
        }
    }

    public override void Hide() {
        base.Hide();        
        joystickInputPanelController.Hide();
        tiltInputPanelController.Hide();      
        chopperInputPanelController.Hide();
        HidePauseButton();
    }

    public void ShowChopperInputInfoPanel() {
        chopperInputPanelController.ShowInfoPanel();
    }

    public void ShowPauseButton() {
        pauseButton.gameObject.SetActive(true);
    }

    public void HidePauseButton() {
        pauseButton.gameObject.SetActive(false);
    }
}
