/*
 * Out-of-energy state. Enter shows the no-battery screen and starts a countdown that ends the
 * level when it runs out. Continue pauses the countdown for a rewarded ad, and a completed ad
 * marks the session as respawned and moves to the free-mode respawn state. Return shows an
 * interstitial and ends the level. Exit hides the screen and stops the countdown.
 */
using System.Collections;
using UnityEngine;

namespace LevelStates
{
    public class NoBatteryState : BaseState
    {
        private const int TOTAL_COUNT = 5;
        
        /// <summary>
        /// Seconds left, shown on the screen at each tick.
        /// </summary>
        private int count;

        public NoBatteryState()
        {
            
        }

        public override void Enter()
        {
            base.Enter();
            noBatteryScreenController.Show();
            StartCoroutine(CountdownRoutine());
        }

        public override void Exit()
        {
            base.Exit();
            noBatteryScreenController.Hide();
            StopAllCoroutines();
        }

        public void OnContinueButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("no_battery_continue_event");
	        // The countdown stops while the rewarded ad plays and starts again when the ad is
	        // closed; OnRewardedVideoCompleted then leaves this state.
	        StopAllCoroutines();
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowRewardedVideo(OnRewardedVideoCompleted, () => StartCoroutine(CountdownRoutine()));
        }

        public void OnReturnButtonClickEvent()
        {
	        FirebaseSystem.LogEvent("no_battery_return_event");
	        SingletonMonoBehaviour<AdSystem>.Instance.ShowInterstitialVideo();
	        levelController.InvokeLevelEndEvent(LevelEndMode.Exit);
        }
        
        public void OnRewardedVideoCompleted()
        {
	        level.session.hasRespawned = true;
            levelController.ToFreeModeRespawnState();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            NoBatteryScreenController.ContinueButtonClickEvent += OnContinueButtonClickEvent;
            NoBatteryScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;

        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            NoBatteryScreenController.ContinueButtonClickEvent -= OnContinueButtonClickEvent;
            NoBatteryScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
        }

        private IEnumerator CountdownRoutine()
        {
            count = TOTAL_COUNT;

            // Counts from 5 down to 0 inclusive, giving six ticks with sound and display, about
            // six seconds, before the level ends.
            while (count >= 0)
            {
                SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("Countdown", AudioLayer.Gameplay, false);
                noBatteryScreenController.Show(count);
                yield return new WaitForSeconds(1f);
                count--;
            }
            
            // Reached only if neither Exit nor the continue button stopped the coroutine first.
            levelController.InvokeLevelEndEvent(LevelEndMode.Exit);
        }
    }
}
