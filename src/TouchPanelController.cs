/*
 * Reports drags on a UI area as offsets from the press point through static events: DragEvent on
 * each drag update, and SwipeEvent once when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPanelController : MonoBehaviour, IDragHandler, IEndDragHandler
{
		public delegate void DragEventHandler (TouchData touchData);

		/// <summary>
		/// The empty starting handler lets the event fire with no subscribers.
		/// </summary>
		public static event DragEventHandler DragEvent = delegate (TouchData touchData) {
				return;
		};

		public delegate void SwipeEventHandler (TouchData swipeData);

		public static event SwipeEventHandler SwipeEvent = delegate (TouchData swipeData) {
				return;
		};

		public void OnDrag (PointerEventData eventData)
		{
				Vector3 dir = eventData.position - eventData.pressPosition;

				DragEvent (new TouchData (dir));
		}

		public void OnEndDrag (PointerEventData eventData)
		{
				Vector3 dir = eventData.position - eventData.pressPosition;

				SwipeEvent (new TouchData (dir));
		}
}
