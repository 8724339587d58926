/*
 * Loads an image for every title, from the resource cache or by download, and builds the title
 * buttons only once all are in, then flags itself ready. Show polls every 0.1 s for that flag
 * before showing the titles panel, so Init(list) must run before Show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MoreGamesPanelController : BaseMonoBehaviour
{
		[SerializeField]
		private MoreGamesTitlesPanelController titlesPanelController;

		private List<TitleData> titlesData;
		private Texture[] imageTextures;

		private int initCount;
		private bool isReady;

		public override void Init ()
		{
				titlesPanelController.Init ();
		}

		public void Init (List<TitleData> titlesData)
		{
				imageTextures = new Texture[titlesData.Count];
				this.titlesData = titlesData;
				initCount = 0;
				GetTitlesImages ();
		}

		public override void Show ()
		{
				if (!gameObject.activeInHierarchy) {
						base.Show ();
				}

				if (titlesData.Any ()) {
						StartCoroutine (ShowOnPanelRoutine ());
				}
		}

		public override void Hide ()
		{
				base.Hide ();

				titlesPanelController.Hide ();

				StopCoroutine (ShowOnPanelRoutine ());
		}

		public void OnOffPanelClick ()
		{
				titlesPanelController.Show ();
		}

		private IEnumerator ShowOnPanelRoutine ()
		{
				while (!isReady) {
						yield return new WaitForSeconds (0.1f);
				}

				titlesPanelController.Show ();
		}

		public void GetTitlesImages ()
		{
				for (int i = 0; i < titlesData.Count; i++) {
						Texture texture = SingletonScriptableObject<ResourcesSystem>.Instance.GetPromoTitleTextureByID (titlesData[i].id);

						if (texture != null) {
								imageTextures[i] = texture;
								initCount++;
						} else {
								StartCoroutine (InitMoreGamesOnPanelButtonRoutine (i, titlesData[i]));
						}
				}

				// Covers the case where every image was cached, or the list is empty, since then
				// no download routine runs to reach this check. With 3 titles and 1 cached, the
				// count is 1 here, and the later of the two downloads brings it to 3.
				if (initCount == titlesData.Count) {
						titlesPanelController.Init (titlesData, imageTextures);
						isReady = true;
				}
		}

		private IEnumerator InitMoreGamesOnPanelButtonRoutine (int index, TitleData titleData)
		{
				WWW www = new WWW (titleData.imageURL);
				yield return www;

				imageTextures[index] = www.texture;
				// A failed download is shown as it came but not cached, so a later Init tries again.
				if (www.error == null) {
						SingletonScriptableObject<ResourcesSystem>.Instance.SetPromoTitleTexture (titleData.id, www.texture);
				}
				www.Dispose ();

				// Counted whether or not the download failed, so one bad image does not block the
				// panel.
				initCount++;

				if (initCount == titlesData.Count) {
						titlesPanelController.Init (titlesData, imageTextures);
						isReady = true;
				}
		}
}
