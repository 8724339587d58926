/*
 * Slides a UI panel in from one side when it is enabled and out to that side when it is disabled.
 * It uses DOTween on the anchored position recorded in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class PositionPanelBehaviour : MonoBehaviour
{
		[SerializeField]
		private Direction direction;

		private Vector2 initialPosition;
		private RectTransform rectTransform;

		[Header ("MovePanelController")]
		[SerializeField] private float time = 0.3f;
		[SerializeField] private Ease ease = Ease.InOutQuart;
		[SerializeField] private int distance = 200;

		private void Awake ()
		{
				rectTransform = GetComponent<RectTransform> ();
				// Recorded once, so it is the home position that every slide-in returns to.
				initialPosition = rectTransform.anchoredPosition;
		}

		private void OnEnable ()
		{
				switch (direction) {
				case Direction.Left:
						// A zero-length tween to the offset sets the start, then the panel slides
						// home over time. With distance 200 and Left it starts at x -200, an
						// absolute anchored value rather than one relative to home.
						rectTransform.DOAnchorPosX (-distance, 0f).SetEase (ease);
						rectTransform.DOAnchorPosX (initialPosition.x, time).SetEase (ease);
						break;

				case Direction.Right:
						rectTransform.DOAnchorPosX (distance, 0f).SetEase (ease);
						rectTransform.DOAnchorPosX (initialPosition.x, time).SetEase (ease);
						break;

				case Direction.Up:
						rectTransform.DOAnchorPosY (distance, 0f).SetEase (ease);
						rectTransform.DOAnchorPosY (initialPosition.y, time).SetEase (ease);
						break;

				case Direction.Down:
						rectTransform.DOAnchorPosY (-distance, 0f).SetEase (ease);
						rectTransform.DOAnchorPosY (initialPosition.y, time).SetEase (ease);
						break;
				}
		}

		private void OnDisable ()
		{
				switch (direction) {
				case Direction.Left:
						rectTransform.DOAnchorPosX (-distance, time).SetEase (ease);
						break;

				case Direction.Right:
						rectTransform.DOAnchorPosX (distance, time).SetEase (ease);
						break;

				case Direction.Up:
						rectTransform.DOAnchorPosY (distance, time).SetEase (ease);
						break;

				case Direction.Down:
						rectTransform.DOAnchorPosY (-distance, time).SetEase (ease);
						break;
				}
		}
}
