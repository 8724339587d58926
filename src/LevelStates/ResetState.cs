/*
 * Reset state. Enter re-enables the engine, respawns the level's vehicle at the stage spawn point,
 * re-initialises the vehicle controller, shows the input panel and returns to the current mode's
 * state.
 */
using UnityEngine;



namespace LevelStates
{
    public class ResetState : BaseState
    {
        public ResetState()
        {
            
        }

        public override void Enter()
        {
            vehicleController.EnableEngine(true);
            vehiclesController.Show(level.vehicleID, levelController.CurrentStageController.spawnPoint, null);
            InitVehicleController(); //updating data
            ShowInputPanel();
            levelController.ToCurrentModeState();
        }
    }
}
