/*
 * Arena victory state. Enter starts the win music and moves the camera over one second to the
 * arena's first camera point, then shows the win screen with the ArenaWin prize once the move
 * ends. The screen's replay and return buttons each log an analytics event, show an interstitial
 * ad and end the level with the matching mode. Exit hides the screen.
 */
using UnityEngine;

namespace LevelStates
{
    public class ArenaWinState : BaseState
    {
	    public ArenaWinState() { }

	    public override void Enter()
        {
            base.Enter();  	

            MoveCamera();
            
            SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("ArenaWin", AudioLayer.Music, true);
        }

        public override void Exit()
        {
            base.Exit();
            arenaWinScreenController.Hide();
        }

        public void OnReplayButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("arena_win_replay_event");
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowInterstitialVideo();
            levelController.InvokeLevelEndEvent(LevelEndMode.Replay);
        }
        
        public void OnReturnButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("arena_win_return_event");
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowInterstitialVideo();
	        levelController.InvokeLevelEndEvent(LevelEndMode.Exit);
        }

        /// <summary>
        /// These handlers subscribe to static screen events, so every AddListeners call must be
        /// matched by RemoveListeners to avoid stale handlers.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            ArenaWinScreenController.ReplayButtonClickEvent += OnReplayButtonClickEvent;
            ArenaWinScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            ArenaWinScreenController.ReplayButtonClickEvent -= OnReplayButtonClickEvent;
            ArenaWinScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
        }
        
        private void MoveCamera()
        {
            // The arena must have at least one camera point.
            var startPose = new Pose(levelController.ArenaController.cameraPoints[0]);
            CameraController.Instance.MoveTo(new CameraMovement(startPose, 1f, DG.Tweening.Ease.InOutSine, () =>
            {
	            arenaWinScreenController.Show(catalog.GetPrizeByType(PrizeType.ArenaWin));
            }));
        }
    }
}
