/*
 * Main driving state of free mode. Each Play call feeds input to the vehicle, tracks overspeed
 * coin streaks, drains energy, updates boost and loads the weapon. Running out of energy moves to
 * the no-battery state, and the pause button moves to the pause state. Contact with a collectable
 * is applied to the play data, and the weapon fires from either the panel button or the
 * input-system button. Exit disables control and the engine, hides the input panels and stops
 * coroutines.
 */
using System.Collections;
using UnityEngine;

namespace LevelStates
{
    public class FreeModeState : BaseState
    {
	    /// <summary>
	    /// True while an OverspeedRoutine is running, which blocks a second one from starting; only
	    /// BankOverspeedCoins clears it.
	    /// </summary>
	    private bool isOverspeeding;

	    public FreeModeState() { }

	    public override void Enter()
        {
            base.Enter();
            levelScreenController.Show(level.gameMode, level.play);
            vehicleController.EnableController();
            ShowInputPanel();
        }

        public override void Exit()
        {
            base.Exit();
            vehicleController.DisableController();
            vehicleController.DisableEngine();
            levelScreenController.inputPanelsController.Hide();
            StopAllCoroutines();
            // A streak cut short by the exit is banked here, as OverspeedRoutine would at its end.
            BankOverspeedCoins();
        }

        public override void Play()
        {
            ApplyInputSystem();
            
            // One OverspeedRoutine at a time drives the shared OverspeedCoinsSystem. It starts
            // before the energy check, which may leave this state.
            if (!isOverspeeding && OverspeedCoinsSystem.CanApply(vehicleController.Speed))
            {
                StartCoroutine(OverspeedRoutine());
            }
            // If energy runs out, this switches to the no-battery state, yet the boost and weapon
            // steps below still run in the same Play call.
            ApplyEnergyConsumptionSystem();
            ApplyBoostSystems();
            ApplyWeaponLoadingSystem();
        }
        
        public void OnVehicleCollisionEvent(GameObject collectableItem)
        {
            if (CollectableItemSystem.CanApply(collectableItem))
            {
                CollectableItemSystem.Apply(collectableItem, level.play);
            }
        }

        public virtual void OnPauseButtonClickEvent()
        {
            levelController.ToPauseState();
        }
        
        public void OnWeaponPlayButtonClickEvent()
        {
            // A vehicle with no weapon, or with its weapon not yet loaded, ignores both the panel
            // button and the input-system weapon button.
            if (vehiclesController.currentVehicleCustomizationController.weaponController == null || !level.play.weaponLoad.IsFull)
            {
                return;
            }

            // The weapon fires, then its load is emptied, so it must charge again through
            // ApplyWeaponLoadingSystem.
            vehiclesController.currentVehicleCustomizationController.weaponController.Play();
            level.play.weaponLoad.Consume();
	        SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("OnWeaponPlay", AudioLayer.UI, false);
        }

        /// <summary>
        /// The weapon panel and the input system's weapon button share one handler, and
        /// RemoveListeners must remove both subscriptions.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            VehicleCollisionBehaviour.VehicleTriggerEnterEvent += OnVehicleCollisionEvent;
            InputPanelsController.PauseButtonClickEvent += OnPauseButtonClickEvent;
            WeaponPanelController.PlayButtonClickEvent += OnWeaponPlayButtonClickEvent;
			InputSystem.WeaponButtonClickEvent += OnWeaponPlayButtonClickEvent;
		}

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            VehicleCollisionBehaviour.VehicleTriggerEnterEvent -= OnVehicleCollisionEvent;
            InputPanelsController.PauseButtonClickEvent -= OnPauseButtonClickEvent;
            WeaponPanelController.PlayButtonClickEvent -= OnWeaponPlayButtonClickEvent;
			InputSystem.WeaponButtonClickEvent -= OnWeaponPlayButtonClickEvent;
		}
        
        /// <summary>
        /// Checks the current energy, then passes this frame's vehicle speed to the consumption
        /// system.
        /// </summary>
        private void ApplyEnergyConsumptionSystem()
        {
            if (EnergyConsumptionSystem.CanApply(level.play.energy))
            {
                EnergyConsumptionSystem.Apply(level.play, vehicleController.Speed);
            }
            else
            {
                levelController.ToNoBatteryState();
            }
        }

        private void ApplyBoostSystems()
        {
            // Consumption and regeneration are checked separately, so both may apply in the same
            // frame.
            if (BoostConsumptionSystem.CanApply(level.play.boost))
            {
                BoostConsumptionSystem.Apply(level.play);
            }
            
            if (BoostRegenerationSystem.CanApply(level.play.boost))
            {
                BoostRegenerationSystem.Apply(level.play);
            }
        }
        
        /// <summary>
        /// While speed stays above the threshold, overspeed coins accumulate every frame and are
        /// shown live. They are banked into coins only when the streak ends, then cleared.
        /// </summary>
        private IEnumerator OverspeedRoutine()
        {
            isOverspeeding = true;
            // Repeats once per frame until CanApply rejects the current speed.
            while (OverspeedCoinsSystem.CanApply(vehicleController.Speed))
            {
                OverspeedCoinsSystem.Apply();
                level.play.overSpeedCoins = OverspeedCoinsSystem.Value;
                yield return null;
            }
            
            // If the state exits mid-streak, StopAllCoroutines skips this call and Exit banks
            // the pending overspeed coins instead.
            BankOverspeedCoins();
        }

        private void BankOverspeedCoins()
        {
            // The accumulated value is read into coins before Reset is called.
            level.play.coins.IncreaseValue(OverspeedCoinsSystem.Value);
            level.play.overSpeedCoins = 0;
            OverspeedCoinsSystem.Reset();
            isOverspeeding = false;
        }
        
        private void ApplyInputSystem()
         {
             // Boost input is forced to zero when no boost remains, so holding boost while empty
             // has no effect.
             vehicleController.SetInput(new InputData(
                 SingletonMonoBehaviour<InputSystem>.Instance.gas,
                 SingletonMonoBehaviour<InputSystem>.Instance.brake,
                 SingletonMonoBehaviour<InputSystem>.Instance.steer,
                 level.play.boost.HasAny ? SingletonMonoBehaviour<InputSystem>.Instance.boost : 0f,
                 SingletonMonoBehaviour<InputSystem>.Instance.pitch));
         }

        private void ApplyWeaponLoadingSystem()
        {
            if (WeaponLoadingSystem.CanApply(level.play))
            {
                WeaponLoadingSystem.Apply(level.play);
            }
        }
    }
}
