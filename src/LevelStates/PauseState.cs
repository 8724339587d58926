/*
 * Pause menu state. Enter hides the driving input panels and shows the pause screen for the
 * level's stage type, and Exit hides it again. The buttons resume through the continue state, open
 * the settings panel, reset the vehicle through the reset state, or end the level and show an
 * interstitial.
 */
using UnityEngine;

namespace LevelStates
{
    public class PauseState : BaseState
    {

        public PauseState()
        {
            
        }

        public override void Enter()
        {
            base.Enter();
            levelScreenController.inputPanelsController.Hide();
            pauseScreenController.Show(level.stageType);
        }

        public override void Exit()
        {
            base.Exit();
            pauseScreenController.Hide();
        }

        public void OnContinueButtonClickEvent()
        {
            levelController.ToContinueState();
        }

        public void OnSettingsButtonClickEvent()
        {
            // Opens settings over the pause screen without changing state.
            settingsPanelController.Show();
        }

        public void OnExitButtonClickEvent()
        {
            levelController.InvokeLevelEndEvent(LevelEndMode.Exit);
            SingletonMonoBehaviour<AdSystem>.Instance.ShowInterstitialVideo();
        }

        public void OnResetButtonClickEvent()
        {
            levelController.ToResetState();
        }

        /// <summary>
        /// Only the four pause-screen events are wired here, without calling base.AddListeners;
        /// RemoveListeners mirrors the same set.
        /// </summary>
        protected override void AddListeners()
        {
            PauseScreenController.ContinueButtonClickEvent += OnContinueButtonClickEvent;
            PauseScreenController.SettingsButtonClickEvent += OnSettingsButtonClickEvent;
            PauseScreenController.ExitButtonClickEvent += OnExitButtonClickEvent;
            PauseScreenController.ResetButtonClickEvent += OnResetButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            PauseScreenController.ContinueButtonClickEvent -= OnContinueButtonClickEvent;
            PauseScreenController.SettingsButtonClickEvent -= OnSettingsButtonClickEvent;
            PauseScreenController.ExitButtonClickEvent -= OnExitButtonClickEvent;
            PauseScreenController.ResetButtonClickEvent -= OnResetButtonClickEvent;
        }
    }
}
