/*
 * Arena game-over state. Enter plays the game-over music and moves the camera to the arena's first
 * camera point, showing the game-over screen when the move finishes. Continue logs an event and
 * shows a rewarded ad; when the ad completes, the session is marked as respawned and play moves to
 * the arena respawn state. Replay and return each log an event, show an interstitial and end the
 * level with the matching mode. Exit hides the screen.
 */
using UnityEngine;

namespace LevelStates
{
    public class GameOverState : BaseState
    {
	    public GameOverState() { }

	    public override void Enter()
        {
            base.Enter();
            MoveCamera();        	

            SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("GameOver", AudioLayer.Music, true);
        }

        public override void Exit()
        {
            base.Exit();
            gameOverScreenController.Hide();
        }

        public void OnContinueButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("game_over_continue_event");
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowRewardedVideo(OnRewardedVideoCompleted);
        }

        public void OnReplayButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("game_over_replay_event");
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowInterstitialVideo();
            levelController.InvokeLevelEndEvent(LevelEndMode.Replay);
        }

        public void OnReturnButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("game_over_return_event");
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowInterstitialVideo();
	        levelController.InvokeLevelEndEvent(LevelEndMode.Exit);
        }

        public void OnRewardedVideoCompleted()
        {
	        level.session.hasRespawned = true;
            levelController.ToArenaRespawnState();
        }

        /// <summary>
        /// Three static screen events are subscribed here, and RemoveListeners unsubscribes the
        /// same three so the handlers do not outlive the state.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            GameOverScreenController.ReplayButtonClickEvent += OnReplayButtonClickEvent;
            GameOverScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;
            GameOverScreenController.ContinueButtonClickEvent += OnContinueButtonClickEvent;

        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            GameOverScreenController.ReplayButtonClickEvent -= OnReplayButtonClickEvent;
            GameOverScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
            GameOverScreenController.ContinueButtonClickEvent -= OnContinueButtonClickEvent;
        }
        private void MoveCamera()
        {
            // This is the same camera move the arena win state uses, and it needs at least one
            // arena camera point.
            var startPose = new Pose(levelController.ArenaController.cameraPoints[0]);
            CameraController.Instance.MoveTo(new CameraMovement(startPose, 1f, DG.Tweening.Ease.InOutSine, () =>
            {
                gameOverScreenController.Show();
            }));
        }
    }
}
