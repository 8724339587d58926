/*
 * Shows a cross-promotion panel of other titles, one at a time. Init() wires the arrow and return
 * buttons, and Init(data) fills a texture for each title from the resource cache or by download.
 * Show gates on session or play counts and on a per-instance prompt cap. It then waits until every
 * texture is present, picks a random title, and shows it with the arrows. Init(data) must run
 * before Show, since both read the panel data.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoPanelController : BaseMonoBehaviour
{
		[SerializeField]
		private CrossPromoTitlePanelController crossPromoTitlePanelController;

		[SerializeField]
		private Button leftButton;

		[SerializeField]
		private Button rightButton;

		[SerializeField]
		private Button returnButton;

		/// <summary>
		/// Index-aligned with titlesData; a null slot means that title's image is still loading,
		/// which holds back the show routine.
		/// </summary>
		private Texture[] titleTextures;

		private CrossPromoPanelData crossPromoPanelData;

		private int currentCrossPromoTitleIndex;
		/// <summary>
		/// Counts the Show calls on this instance that passed the gate, checked against
		/// maxSessionPrompts.
		/// </summary>
		private int totalPrompts = 0;

		public override void Init ()
		{
				crossPromoTitlePanelController.Init ();

				InitNavigationButtons ();
		}

		public void Init (CrossPromoPanelData crossPromoPanelData)
		{
				this.crossPromoPanelData = crossPromoPanelData;

				titleTextures = new Texture[crossPromoPanelData.titlesData.Count];

				GetTitlesImages ();
		}

		public void Show (AnalyticsData analyticsData, Session session)
		{
				if (!ShouldShow (analyticsData, session.totalPlays)) {
						return;
				}

				// Counted before the titles check, so a call that passes the gate but has no
				// titles still uses up a prompt.
				totalPrompts += 1;

				if (crossPromoPanelData.titlesData.Any ()) {
						StartCoroutine (ShowCrossPromoTitlePanelRoutine ());
				}
		}

		public override void Hide ()
		{
				crossPromoTitlePanelController.Hide ();

				HideNavigationButtons ();
		}

		public void OnLeftButtonClick ()
		{
				// Wraps around: with 3 titles, left from index 0 goes to 2, and right from 2 goes
				// back to 0.
				currentCrossPromoTitleIndex = (currentCrossPromoTitleIndex >= 1) ? currentCrossPromoTitleIndex - 1 : crossPromoPanelData.titlesData.Count - 1;

				ShowCrossPromoTitlePanelController ();
		}

		public void OnRightButtonClick ()
		{
				currentCrossPromoTitleIndex = (currentCrossPromoTitleIndex < crossPromoPanelData.titlesData.Count - 1) ? currentCrossPromoTitleIndex + 1 : 0;

				ShowCrossPromoTitlePanelController ();
		}

		public IEnumerator ShowCrossPromoTitlePanelRoutine ()
		{
				// Polls every 0.1 s rather than being signalled by the downloads.
				while (titleTextures.Any (texture => texture == null)) {
						yield return new WaitForSeconds (0.1f);
				}

				SetInitialTitleIndex ();

				ShowCrossPromoTitlePanelController ();

				ShowNavigationButtons ();
		}

		public void ShowCrossPromoTitlePanelController ()
		{
				Texture backgroundTexture = titleTextures[currentCrossPromoTitleIndex];
				crossPromoTitlePanelController.Show (crossPromoPanelData.titlesData[currentCrossPromoTitleIndex], backgroundTexture);
		}

		public void GetTitlesImages ()
		{
				crossPromoPanelData.titlesData.ForEach (delegate (TitleData data) {
						Texture texture = SingletonScriptableObject<ResourcesSystem>.Instance.GetPromoTitleTextureByID (data.id);

						if (texture != null) {
								// IndexOf maps the item back to its slot by reference, since
								// TitleData does not override equality.
								titleTextures[crossPromoPanelData.titlesData.IndexOf (data)] = texture;
						} else {
								StartCoroutine (TitleTextureInitRoutine (data));
						}
				});
		}

		private void InitNavigationButtons ()
		{
				leftButton.onClick.AddListener (OnLeftButtonClick);
				rightButton.onClick.AddListener (OnRightButtonClick);
				returnButton.onClick.AddListener (Hide);

				HideNavigationButtons ();
		}

		private void ShowNavigationButtons ()
		{
				leftButton.gameObject.SetActive (crossPromoPanelData.titlesData.Count > 1);
				rightButton.gameObject.SetActive (crossPromoPanelData.titlesData.Count > 1);
				returnButton.gameObject.SetActive (true);
		}

		private void HideNavigationButtons ()
		{
				leftButton.gameObject.SetActive (false);
				rightButton.gameObject.SetActive (false);
				returnButton.gameObject.SetActive (false);
		}

		private void SetInitialTitleIndex ()
		{
				// The int overload excludes the upper bound, so the index runs from 0 to Count-1.
				// Show only starts the routine when titles exist, so the range is never empty.
				currentCrossPromoTitleIndex = UnityEngine.Random.Range (0, crossPromoPanelData.titlesData.Count ());
		}

		private IEnumerator TitleTextureInitRoutine (TitleData titleData)
		{
				WWW www = new WWW (titleData.imageURL);
				yield return www;

				titleTextures[crossPromoPanelData.titlesData.IndexOf (titleData)] = www.texture;

				// Cached by id so later Init calls skip the download; a failed download is not cached.
				if (www.error == null) {
						SingletonScriptableObject<ResourcesSystem>.Instance.SetPromoTitleTexture (titleData.id, www.texture);
				}
				www.Dispose ();
		}

		private bool ShouldShow (AnalyticsData analyticsData, int sessionTotalPlays)
		{
				return IsPlayToShow (analyticsData, sessionTotalPlays) && IsNotMaxPrompts ();
		}

		private bool IsPlayToShow (AnalyticsData analyticsData, int sessionTotalPlays)
		{
				// Either threshold is enough: with initialSession 3 and initialPlay 5, a player on
				// session 1 qualifies once this session reaches 5 plays.
				if (analyticsData.totalSessions >= crossPromoPanelData.initialSession) {
						return true;
				}

				if (sessionTotalPlays >= crossPromoPanelData.initialPlay) {
						return true;
				}

				return false;
		}

		private bool IsNotMaxPrompts ()
		{
				// A cap of 0 means no limit. With a cap of 2 the first two calls pass, and the
				// third finds totalPrompts at 2 and stops.
				return totalPrompts < crossPromoPanelData.maxSessionPrompts || crossPromoPanelData.maxSessionPrompts == 0;
		}
}

[Serializable]
public class CrossPromoPanelData
{
		public int initialSession;
		public int initialPlay;
		public int maxSessionPrompts;
		public List<TitleData> titlesData = new List<TitleData> ();
}
