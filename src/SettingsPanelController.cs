/*
 * Lets the player change input, camera, music, sound-effect and quality settings through five
 * toggle groups, writing each pick straight into Config.settingsData. Init wires the groups and
 * the close button, and Init(Action) sets the callback run after each real change. Show loads the
 * stored values into the groups; a change then passes the updated settings to
 * AudioSystem.Instance.Init before calling that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each toggle group's button index is the value of its setting's enum.
/// </summary>
public class SettingsPanelController : BaseMonoBehaviour {
    [SerializeField] private Button closeButton = null;
    [SerializeField] private ToggleGroupController inputModeToggleGroupController = null;
    [SerializeField] private ToggleGroupController cameraModeToggleGroupController = null;
    [SerializeField] private ToggleGroupController musicModeToggleGroupController = null;
    [SerializeField] private ToggleGroupController sfxsModeToggleGroupController = null;
    [SerializeField] private ToggleGroupController qualityLevelToggleGroupController = null;

    /// <summary>
    /// Starts as an empty action, so OnChanged can call it before Init(Action) is used.
    /// </summary>
    private Action onChanged = () => { };
    private bool isShowing;

    public override void Init() {
        base.Init();
        closeButton.onClick.AddListener(Hide);
        // For example, the third quality button, index 2, stores QualityLevel.High.
        inputModeToggleGroupController.Init(index => { Config.settingsData.inputMode = (InputMode)index; OnChanged(); });
        cameraModeToggleGroupController.Init(index => { Config.settingsData.cameraMode = (CameraMode)index; OnChanged(); });
        musicModeToggleGroupController.Init(index => { Config.settingsData.musicMode = (AudioMode)index; OnChanged(); });
        sfxsModeToggleGroupController.Init(index => { Config.settingsData.sfxsMode = (AudioMode)index; OnChanged(); });
        qualityLevelToggleGroupController.Init(index => { Config.settingsData.qualityLevel = (QualityLevel)index; OnChanged(); });
    }

    public void Init(Action onChanged) {
        // Replaces any earlier callback rather than adding to it.
        this.onChanged = onChanged;
    }

    public override void Show() {
        base.Show();
        // The toggle groups report their Show as a click; that is not a change.
        isShowing = true;
        inputModeToggleGroupController.Show((int)Config.settingsData.inputMode);
        cameraModeToggleGroupController.Show((int)Config.settingsData.cameraMode);
        musicModeToggleGroupController.Show((int)Config.settingsData.musicMode);
        sfxsModeToggleGroupController.Show((int)Config.settingsData.sfxsMode);
        qualityLevelToggleGroupController.Show((int)Config.settingsData.qualityLevel);
        isShowing = false;
    }

    private void OnChanged() {
        if (!isShowing) {
            // Runs on a change to any setting, not only music or sound effects.
            AudioSystem.Instance.Init(Config.settingsData);
            onChanged();
        }
    }
}
