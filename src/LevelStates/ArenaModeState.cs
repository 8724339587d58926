/*
 * Runs live arena play. Entry enables the player's vehicle controller, the level HUD and the AI
 * vehicles, then shows the input panels. Play applies boost consumption and regeneration, then
 * player input, then weapon loading. If the player's vehicle enters a dead zone, the round ends in
 * game over. A rival that enters one is marked inactive, and ArenaWinSystem decides whether the
 * player has won. Exit disables the controller, the engine, the input panels and the AI vehicles.
 */
using UnityEngine;

namespace LevelStates
{
    public class ArenaModeState : BaseState
    {
        public ArenaModeState()
        {
        }

        public override void Enter()
        {
            base.Enter();

            vehicleController.EnableController();

            levelScreenController.Show(level.gameMode, level.play);

            levelController.ArenaController.aiVehiclesController.EnableVehicles();

            ShowInputPanel();
        }

        public override void Exit()
        {
            base.Exit();

            vehicleController.DisableController();
            vehicleController.DisableEngine();

            levelScreenController.inputPanelsController.Hide();

            levelController.ArenaController.aiVehiclesController.DisableVehicles();

            StopAllCoroutines();
        }

        public override void Play()
        {
            // Boost runs before input, so the HasAny check in ApplyInputSystem sees the boost
            // level after this call's consumption and regeneration.
            ApplyBoostSystems();
            ApplyInputSystem();
            ApplyWeaponLoadingSystem();
        }

        public void OnVehicleCollisionEvent(GameObject collidedObject)
        {
            // The tag is compared with the enum member's name, so the scene tag must be spelled
            // exactly like TagType.DeadZone.
            if (collidedObject.tag == TagType.DeadZone.ToString())
            {
                levelController.ToGameOverState();
            }
        }

        public void OnRivalDeadZoneTriggerEnterEvent(VehicleID vehicleID)
        {
            // The rival is deactivated before the win check, so the check already counts it as
            // out.
            level.play.GetRivalByVehicleType(vehicleID).isActive = false;

            if (ArenaWinSystem.CanApply(level.play))
            {
                levelController.ToArenaWinState();
            }
        }

        public void OnPauseButtonClickEvent()
        {
            levelController.ToPauseState();
        }

        /// <summary>
        /// The weapon fires and its load is consumed only when the vehicle has a weapon and it is
        /// loaded. Both the panel and the input system call this method.
        /// </summary>
        public void OnWeaponPlayButtonClickEvent()
        {
            if (vehiclesController.currentVehicleCustomizationController.weaponController == null || !level.play.weaponLoad.IsFull)
            {
                return;
            }

            vehiclesController.currentVehicleCustomizationController.weaponController.Play();
            level.play.weaponLoad.Consume();

            SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("OnWeaponPlay", AudioLayer.UI, false);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            VehicleCollisionBehaviour.VehicleTriggerEnterEvent += OnVehicleCollisionEvent;
            AIVehicleCollisionBehaviour.DeadZoneTriggerEnterEvent += OnRivalDeadZoneTriggerEnterEvent;
            InputPanelsController.PauseButtonClickEvent += OnPauseButtonClickEvent;
            WeaponPanelController.PlayButtonClickEvent += OnWeaponPlayButtonClickEvent;
            InputSystem.WeaponButtonClickEvent += OnWeaponPlayButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            VehicleCollisionBehaviour.VehicleTriggerEnterEvent -= OnVehicleCollisionEvent;
            AIVehicleCollisionBehaviour.DeadZoneTriggerEnterEvent -= OnRivalDeadZoneTriggerEnterEvent;
            InputPanelsController.PauseButtonClickEvent -= OnPauseButtonClickEvent;
            WeaponPanelController.PlayButtonClickEvent -= OnWeaponPlayButtonClickEvent;
            InputSystem.WeaponButtonClickEvent -= OnWeaponPlayButtonClickEvent;
        }

        private void ApplyInputSystem()
        {
            // Boost input is forced to 0 when the boost store is empty. Gas, brake, steer and
            // pitch pass straight through from the input system.
            vehicleController.SetInput(new InputData(SingletonMonoBehaviour<InputSystem>.Instance.gas,
                                                     SingletonMonoBehaviour<InputSystem>.Instance.brake,
                                                     SingletonMonoBehaviour<InputSystem>.Instance.steer,
                                                     level.play.boost.HasAny ? SingletonMonoBehaviour<InputSystem>.Instance.boost : 0f,
                                                     SingletonMonoBehaviour<InputSystem>.Instance.pitch
                                                     )
                                       );
        }

        private void ApplyBoostSystems()
        {
            // Consumption and regeneration are checked independently, so both can apply in the
            // same call.
            if (BoostConsumptionSystem.CanApply(level.play.boost))
            {
                BoostConsumptionSystem.Apply(level.play);
            }

            if (BoostRegenerationSystem.CanApply(level.play.boost))
            {
                BoostRegenerationSystem.Apply(level.play);
            }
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
