/*
 * Resumes play. It restores the follow camera, enables the engine with false in arena mode and
 * true otherwise, and runs the countdown back to the current mode state. Exit stops the countdown.
 */
namespace LevelStates
{
    public class ContinueState : BaseState
    {
        public ContinueState()  
        {

        }

        public override void Enter()
        {
            base.Enter();

            CameraController.Instance.ToFollowState(levelController.vehiclesController.currentVehicle.transform);

            vehicleController.EnableEngine(level.gameMode != GameMode.Arena);

            StartCoroutine(CountdownRoutine());
        }

        public override void Exit()
        {
            base.Exit();

            StopAllCoroutines();
        }
    }
}
