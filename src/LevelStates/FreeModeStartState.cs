/*
 * Fresh free-mode start. Enter resets the play data, shows the current stage, places the current
 * vehicle at the stage spawn point, switches the camera to follow it, clears skid marks and begins
 * the inherited countdown. Exit stops the countdown.
 */
using UnityEngine;

namespace LevelStates
{
    public class FreeModeStartState : BaseState
    {
	    public FreeModeStartState() { }

	    public override void Enter()
        {
            base.Enter();
            level.InitPlay();
            ShowStage((int)currentStageType);
            vehicleController.Init(level, levelController.vehiclesController.currentVehicle, levelController.CurrentStageController.spawnPoint);
            CameraController.Instance.ToFollowState(levelController.vehiclesController.currentVehicle.transform);
            skidmarksController.Reset();
            StartCoroutine(CountdownRoutine());
        }
        
        public override void Exit()
        {
            base.Exit();
            StopAllCoroutines();
        }
    }
}
