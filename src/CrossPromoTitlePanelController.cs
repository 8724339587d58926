/*
 * Displays one promoted title's image, keeps its name text hidden, and opens its link from either
 * the image button or the download button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoTitlePanelController : BaseMonoBehaviour
{
		[SerializeField]
		private Text titleText;

		[SerializeField]
		private RawImage titleImage;

		[SerializeField]
		private Button titleButton;

		[SerializeField]
		private Button downloadButton;

		private TitleData titleData;

		public void Show (TitleData titleData, Texture texture)
		{
				Show ();

				this.titleData = titleData;

				titleText.text = titleData.name;
				titleText.gameObject.SetActive (false);
				titleImage.texture = texture;

				// Removing before adding keeps one listener per button across repeated Show calls.
				// The handler reads titleData on click, so it opens the latest title.
				titleButton.onClick.RemoveListener (OpenTitleURL);
				titleButton.onClick.AddListener (OpenTitleURL);

				downloadButton.onClick.RemoveListener (OpenTitleURL);
				downloadButton.onClick.AddListener (OpenTitleURL);
		}

		public void OpenTitleURL ()
		{
				Application.OpenURL (titleData.linkURL);
		}
}
