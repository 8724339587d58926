/*
 * Pause menu whose four buttons each forward their clicks to a static event once Init adds the
 * listeners, so other code can react without holding a reference to this screen. Show uses the
 * stage type only to decide whether the reset button appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreenController : BaseMonoBehaviour {
    [SerializeField] private Button continueButton = null;
    [SerializeField] private Button settingsButton = null;
    [SerializeField] private Button exitButton = null;
    [SerializeField] private Button resetButton = null;

    public delegate void ContinueButtonClickEventHandler();
    /// <summary>
    /// Each event starts with an empty handler, so invoking it with no subscribers does not run
    /// into a null delegate.
    /// </summary>
    public static event ContinueButtonClickEventHandler ContinueButtonClickEvent = () => { };

    public delegate void SettingsButtonClickEventHandler();
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = () => { };

    public delegate void ExitButtonClickEventHandler();
    public static event ExitButtonClickEventHandler ExitButtonClickEvent = () => { };   

    public delegate void ResetButtonClickEventHandler();
    public static event ResetButtonClickEventHandler ResetButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        continueButton.onClick.AddListener(() => ContinueButtonClickEvent.Invoke());
        settingsButton.onClick.AddListener(() => SettingsButtonClickEvent.Invoke());
        exitButton.onClick.AddListener(() => ExitButtonClickEvent.Invoke());
        resetButton.onClick.AddListener(() => ResetButtonClickEvent.Invoke());
    }

    public void Show(StageType stageType) {
        base.Show();
        // Reset is hidden on Arena stages and shown on every other stage type.
        resetButton.gameObject.SetActive(stageType != StageType.Arena);
    }
}
