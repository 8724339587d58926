/*
 * Clones a hidden template button once per title under the template's parent, giving each its
 * title's image and a click that opens its link.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesTitlesPanelController : BaseMonoBehaviour
{
		[SerializeField]
		private Button moreGamesButton;

		[SerializeField]
		private List<Button> moreGamesButtons = new List<Button> ();

		public override void Init ()
		{
				base.Init ();

				moreGamesButton.gameObject.SetActive (false);
		}

		public void Init (List<TitleData> titlesData, Texture[] imageTextures)
		{
				for (int i = 0; i < titlesData.Count; i++) {
						Button instantiatedMoreGamesButton = Instantiate (moreGamesButton, moreGamesButton.transform.parent).GetComponent<Button> ();
						// Copied to a local inside the loop so each listener opens its own title's
						// link; imageTextures must line up with titlesData by index.
						string titleLink = titlesData[i].linkURL;

						instantiatedMoreGamesButton.onClick.AddListener (delegate {
								Application.OpenURL (titleLink);
						});

						instantiatedMoreGamesButton.GetComponent<RawImage> ().texture = imageTextures[i];

						instantiatedMoreGamesButton.gameObject.SetActive (true);

						moreGamesButtons.Add (instantiatedMoreGamesButton);
				}
		}
}
