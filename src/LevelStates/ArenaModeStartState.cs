/*
 * Opens an arena round. Entry sets up the level's play data with rivals from the first arena level
 * data, shows the current stage, places the player's vehicle at the stage spawn point, clears skid
 * marks and shows the start screen while a camera flyover runs. Both the flyover coroutine and the
 * skip button end in ToNextState, which hides the screen, switches to the follow camera and starts
 * the shared countdown. Exit stops any coroutine still running.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Ease = DG.Tweening.Ease;

namespace LevelStates
{
    public class ArenaModeStartState : BaseState
    {
        public ArenaModeStartState()
        {
        }

        public override void Enter()
        {
            base.Enter();

            level.InitPlay();

            level.play.SetRivals(levelsData.arenaLevelsData[0]);

            ShowStage((int)currentStageType);

            vehicleController.Init(level, levelController.vehiclesController.currentVehicle, levelController.CurrentStageController.spawnPoint);

            skidmarksController.Reset();

            arenaModeStartScreenController.Show();

            StartCoroutine(IntroRoutine());
        }

        public override void Exit()
        {
            base.Exit();

            StopAllCoroutines();
        }

        public void OnSkipButtonClickEvent()
        {
            FirebaseSystem.LogEvent("arena_start_skip_event");

            // Stopping the intro first keeps it from calling ToNextState a second time.
            StopAllCoroutines();

            // Kills the camera's tweens that the intro started, so the flyover does not keep moving
            // during the follow camera.
            DOTween.Kill(CameraController.Instance.transform);

            ToNextState();
        }

        public void ToNextState()
        {
            arenaModeStartScreenController.Hide();

            CameraController.Instance.ToFollowState(levelController.vehiclesController.currentVehicle.transform);

            StartCoroutine(CountdownRoutine());
        }

        protected override void AddListeners()
        {
            ArenaModeStartScreenController.SkipButtonClickEvent += OnSkipButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            ArenaModeStartScreenController.SkipButtonClickEvent -= OnSkipButtonClickEvent;
        }

        /// <summary>
        /// The timeline is a static view from camera point 1 for 1 s, a 5 s move to point 2 with a
        /// 0.5 s hold, and a 2 s move to point 0 with a 0.5 s hold. That is 9 s in all before the
        /// countdown starts.
        /// </summary>
        private IEnumerator IntroRoutine()
        {
            CameraController.Instance.ToStaticState(levelController.ArenaController.cameraPoints[1]);

            yield return new WaitForSeconds(1f);

            CameraController.Instance.MoveTo(new CameraMovement(new Pose(levelController.ArenaController.cameraPoints[2]), 5f, Ease.InOutSine));

            yield return new WaitForSeconds(5.5f);

            CameraController.Instance.MoveTo(new CameraMovement(new Pose(levelController.ArenaController.cameraPoints[0]), 2f, Ease.InOutSine));

            yield return new WaitForSeconds(2.5f);

            ToNextState();
        }
    }
}
