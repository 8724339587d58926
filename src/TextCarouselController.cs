/*
 * Scrolls a single line of text right to left inside a masked area, wraps it back to the right
 * edge, and fades it in when shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent (typeof (RectMask2D))]
[RequireComponent (typeof (RectTransform))]
public class TextCarouselController : BaseMonoBehaviour
{
		[SerializeField] private Text carouselText;

		private RectTransform rectTransform;

		[SerializeField] private float textSpeed = 1f;

		private void Update ()
		{
				if (!string.IsNullOrEmpty (carouselText.text)) {
						// Moves by textSpeed each frame, not per second. With text 300 wide and
						// the area 500 wide, once x falls below -300 the text restarts at x 500.
						if (carouselText.rectTransform.anchoredPosition.x < -carouselText.rectTransform.sizeDelta.x) {
								carouselText.rectTransform.anchoredPosition = new Vector3 (rectTransform.sizeDelta.x, 0, 0);
						}

						carouselText.rectTransform.anchoredPosition -= new Vector2 (textSpeed, 0f);
				}
		}

		public override void Init ()
		{
				base.Init ();

				rectTransform = GetComponent<RectTransform> ();
		}

		public override void Show ()
		{
				base.Show ();

				carouselText.DOFade (0f, 0f);
				carouselText.DOFade (1f, 3f).SetEase (Ease.InSine);
		}

		public void Show (string text)
		{
				if (!gameObject.activeInHierarchy) {
						Show ();
				}

				carouselText.text = text;
		}

		public override void Hide ()
		{
				base.Hide ();

				carouselText.text = string.Empty;
		}
}
