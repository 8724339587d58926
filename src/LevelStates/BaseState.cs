/*
 * Base class shared by the level states. Awake caches references from the LevelController on the
 * same GameObject and from its view. Properties forward the catalog, level data, player data,
 * level and vehicle controller to that LevelController, so every state sees the values stored by
 * ToLevelStartState. It also provides stage switching, input and weapon panel display, and the
 * countdown coroutine that enables the vehicle controller at zero and then moves to the current
 * mode state.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace LevelStates
{
    public class BaseState : State
    {
        /// <summary>
        /// The starting number of the countdown.
        /// </summary>
        private const int TOTAL_COUNT = 3;

        protected LevelController levelController;
        protected VehiclesController vehiclesController;
        protected System.Collections.Generic.List<StageController> stageControllers;
        protected RCC_Skidmarks skidmarksController;

        protected LevelScreenController levelScreenController;
        protected NoBatteryScreenController noBatteryScreenController;
        protected GameOverScreenController gameOverScreenController;
        protected PauseScreenController pauseScreenController;
        protected ArenaWinScreenController arenaWinScreenController;
        protected ArenaModeStartScreenController arenaModeStartScreenController;
        protected SettingsPanelController settingsPanelController;

        private int count;

        /// <summary>
        /// Recovers the stage type from the current controller's position in the list, which holds
        /// only while the list order matches StageType.
        /// </summary>
        protected StageType currentStageType { get { return (StageType)stageControllers.IndexOf(levelController.CurrentStageController); } }
        protected VehicleController vehicleController { get { return levelController.vehicleController; } set { levelController.vehicleController = value; } }
        protected Catalog catalog { get { return levelController.catalog; } }
        protected LevelsData levelsData { get { return levelController.levelsData; } }
        protected PlayerData playerData { get { return levelController.playerData; } }
        protected Level level { get { return levelController.level; } }

        private void Awake()
        {
            // GetComponent means every state must sit on the same GameObject as the
            // LevelController.
            levelController = GetComponent<LevelController>();
            vehiclesController = levelController.vehiclesController;
            stageControllers = levelController.stageControllers;
            skidmarksController = levelController.skidmarksController;

            levelScreenController = levelController.viewController.levelScreenController;
            noBatteryScreenController = levelController.viewController.noBatteryScreenController;
            gameOverScreenController = levelController.viewController.gameOverScreenController;
            pauseScreenController = levelController.viewController.pauseScreenController;
            arenaWinScreenController = levelController.viewController.arenaWinScreenController;
            arenaModeStartScreenController = levelController.viewController.arenaModeStartScreenController;
            settingsPanelController = levelController.viewController.settingsPanelController;
        }

        public override void Enter()
        {
            base.Enter();
        }

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// The index is compared against StageType values. Any other value leaves every stage
        /// hidden.
        /// </summary>
        public void ShowStage(int index)
        {
            HideStages();

            switch (index)
            {
                case (int)StageType.Garage:
                    levelController.GarageStageController.Show();
                    break;

                case (int)StageType.House:
                    SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("House", AudioLayer.Music, true);

                    levelController.HouseController.Show(level.gameMode);
                    break;

                case (int)StageType.Arena:
                    SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("Arena", AudioLayer.Music, true);

                    // The arena is always built from the first arena level data, the same entry
                    // ArenaModeStartState uses for rivals.
                    levelController.ArenaController.Show(levelsData.arenaLevelsData[0], vehiclesController.currentVehicle);

                    break;
            }
        }

        public void HideStages()
        {
            stageControllers.ForEach(stageController =>
            {
                stageController.Hide();
            });
        }

        public void ShowInputPanel()
        {
            // The Chopper ignores the configured input mode and always gets its own layout plus an
            // info panel.
            if (level.vehicleID != VehicleID.Chopper)
            {
                levelScreenController.inputPanelsController.Show(Config.settingsData.inputMode);
            }
            else
            {
                levelScreenController.inputPanelsController.Show(InputMode.Chopper);
                levelScreenController.inputPanelsController.ShowChopperInputInfoPanel();
            }

            // With ?. and == true, a missing customization entry counts as no weapon, so the panel
            // is hidden.
            if (playerData.customizationData.GetVehicleCustomizationDataByVehicleID(level.vehicleID)?.HasWeapon == true)
            {
                levelScreenController.weaponPanelController.Show(level.play.weaponLoad);
            }
            else
            {
                levelScreenController.weaponPanelController.Hide();
            }
        }

        /// <summary>
        /// Trace: 3 is shown with a sound, then after each 0.6 s wait it shows 2, 1 and 0 with
        /// sounds, enabling the vehicle at 0, then -1 and -2 without sound. At -2 the loop ends and
        /// the mode state starts, 3 s after the first number.
        /// </summary>
        protected IEnumerator CountdownRoutine()
        {
            count = TOTAL_COUNT;

            levelScreenController.ShowCountdownText(count);

            SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("Countdown", AudioLayer.Gameplay, false);

            while (count >= -1)
            {
                count--;

                yield return new WaitForSeconds(0.6f);

                levelScreenController.ShowCountdownText(count);

                if (count >= 0)
                {
                    SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("Countdown", AudioLayer.Gameplay, false);
                }

                if (count == 0)
                {
                    InitVehicleController();
                }
            }

            levelController.ToCurrentModeState();
        }

        /// <summary>
        /// Called at count 0, so the controller and input panels are active 1.2 s before
        /// ToCurrentModeState runs.
        /// </summary>
        protected void InitVehicleController()
        {
            vehicleController.EnableController();

            ShowInputPanel();
        }
    }
}
