/*
 * Runs a two-step rating prompt: a like question whose No answer leads to a why question. Init()
 * wires the No buttons and hides everything. Init(publisher, player) wires the Yes buttons, which
 * open the store or mail link, record the choice on the player data, save it, and hide. ShouldShow
 * decides from days, sessions or a pending event prompt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPanelController : BaseMonoBehaviour
{
		[Header ("LikePanel")]
		[SerializeField]
		private BaseMonoBehaviour likePanel;
		[SerializeField]
		private Button likeYesButton;
		[SerializeField]
		private Button likeNoButton;

		[Header ("WhyPanel")]
		[SerializeField]
		private BaseMonoBehaviour whyPanel;
		[SerializeField]
		private Button whyYesButton;
		[SerializeField]
		private Button whyNoButton;

		private RateUsPanelData rateUsPanelData;

		public bool hasBeenShown = false;

		/// <summary>
		/// Set by SetEventPrompt to make the next ShouldShow pass; Show clears it.
		/// </summary>
		private bool eventPrompt = false;
		public bool HasEventPrompt {
				get { return eventPrompt; }
		}

		public override void Init ()
		{
				likeNoButton.onClick.AddListener (delegate {
						whyPanel.Show ();
						likePanel.Hide ();
				});

				whyNoButton.onClick.AddListener (Hide);

				Hide ();
		}

		public void Init (PublisherData publisherData, PlayerData playerData)
		{
				rateUsPanelData = publisherData.rateUsPanelData;

				likeYesButton.onClick.AddListener (delegate {
						Application.OpenURL (publisherData.googlePlayURL);

						playerData.analyticsData.hasRatedUs = true;

						PlayerDataService.SetPlayerData (playerData);

						Hide ();
				});

				whyYesButton.onClick.AddListener (delegate {
						Application.OpenURL (publisherData.mailUsURL);

						playerData.analyticsData.hasMailedUs = true;

						PlayerDataService.SetPlayerData (playerData);

						Hide ();
				});
		}

		public override void Show ()
		{
				base.Show ();

				eventPrompt = false;
				hasBeenShown = true;
				likePanel.Show ();
				whyPanel.Hide ();
		}

		public override void Hide ()
		{
				base.Hide ();

				likePanel.Hide ();
				whyPanel.Hide ();
		}

		public bool ShouldShow (AnalyticsData analyticsData)
		{
				return IsDayToShow (analyticsData) || IsSessionToShow (analyticsData) || eventPrompt;
		}

		public void SetEventPrompt ()
		{
				eventPrompt = true;
		}

		public bool IsDayToShow (AnalyticsData analyticsData)
		{
				// A reminder date still equal to the creation date never passes, however long ago
				// it was. Otherwise, with remindDays 3, a reminder 4 days ago passes.
				if (analyticsData.LastRateUsReminderDate == analyticsData.CreatedAt) {
						return false;
				}

				if ((System.DateTime.Now - analyticsData.LastRateUsReminderDate).TotalDays >= rateUsPanelData.remindDays) {
						return true;
				}

				return false;
		}

		public bool IsSessionToShow (AnalyticsData analyticsData)
		{
				// With initialSession 3 and remindSessions 5, session 2 fails and session 3
				// passes. Later sessions pass once 5 have gone by since the last reminder, for
				// example session 8 after a reminder at session 3.
				if (analyticsData.totalSessions < rateUsPanelData.initialSession) {
						return false;
				}

				if (analyticsData.totalSessions == rateUsPanelData.initialSession) {
						return true;
				}

				if (analyticsData.totalSessions - analyticsData.lastRateUsReminderTotalSessions >= rateUsPanelData.remindSessions) {
						return true;
				}

				return false;
		}
}

[Serializable]
public class RateUsPanelData
{
		public int initialSession;
		public int remindSessions;
		public int remindDays;
}
