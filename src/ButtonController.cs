/*
 * Turns UI pointer presses into a smoothed 0-to-1 input value, which Update ramps up while pressed
 * and down after release. In Button mode the press holds until pointer up; in Key mode it is
 * released at the end of the same frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonController : BaseMonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
		public enum ButtonMode
		{
				Button,
				Key
		}

		private const float MIN_VALUE = 0f;
		private const float MAX_VALUE = 1f;

		public ButtonMode buttonMode;

		public float inputValue;
		public bool isPressed;
		public float sensitivity = 15f;
		public float gravity = 15f;

		private void Update ()
		{
				// Ramps toward 1 while held and back toward 0 when released, at sensitivity and
				// gravity units a second.
				inputValue = isPressed ? inputValue + Time.deltaTime * sensitivity : inputValue - Time.deltaTime * gravity;
				inputValue = inputValue.Clamp (MIN_VALUE, MAX_VALUE);
		}

		public void OnPointerDown (PointerEventData eventData)
		{
				switch (buttonMode) {
				case ButtonMode.Button:
						isPressed = true;
						break;

				case ButtonMode.Key:
						StartCoroutine (OnPointerDownRoutine ());
						break;
				}
		}

		public void OnPointerUp (PointerEventData eventData)
		{
				isPressed = false;
		}

		public override void Hide ()
		{
				base.Hide ();

				inputValue = 0f;
				isPressed = false;
		}

		/// <summary>
		/// In Key mode the press is cleared once the frame ends, so a tap gives only a brief rise
		/// in inputValue rather than a held ramp.
		/// </summary>
		private IEnumerator OnPointerDownRoutine ()
		{
				isPressed = true;
				yield return new WaitForEndOfFrame ();
				isPressed = false;
		}
}
