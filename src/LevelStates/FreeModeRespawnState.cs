/*
 * Respawn after a rewarded continue. Enter restarts play while keeping the current coins,
 * re-initialises the current vehicle without passing a spawn point, and starts the inherited
 * countdown. Exit stops it.
 */
using UnityEngine;

namespace LevelStates
{
    public class FreeModeRespawnState : BaseState
    {
        public FreeModeRespawnState() { }

        public override void Enter()
        {
            base.Enter();
            level.InitPlay(level.play.coins);
            vehicleController.Init(level, levelController.vehiclesController.currentVehicle);
            StartCoroutine(CountdownRoutine());
        }

        public override void Exit()
        {
            base.Exit();
            StopAllCoroutines();
        }
    }
}
