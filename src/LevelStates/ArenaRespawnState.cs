/*
 * Brings the player back after an arena reset. It puts the vehicle at the stage spawn point again,
 * restores the follow camera, restarts the arena music and runs the countdown back into arena
 * play. Exit stops the countdown.
 */
namespace LevelStates
{
    public class ArenaRespawnState : BaseState
    {
        public ArenaRespawnState()
        {

        }

        public override void Enter()
        {
            base.Enter();

            vehicleController.Init(level, levelController.vehiclesController.currentVehicle, levelController.CurrentStageController.spawnPoint);

            CameraController.Instance.ToFollowState(levelController.vehiclesController.currentVehicle.transform);

            SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("Arena", AudioLayer.Music, true);

            StartCoroutine(CountdownRoutine());
        }

        public override void Exit()
        {
            base.Exit();

            StopAllCoroutines();
        }
    }
}
