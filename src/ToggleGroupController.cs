/*
 * Makes a list of buttons act as a single-choice group. The chosen button is tinted with its
 * highlighted color, the rest with their normal color, and its index goes to the handler given to
 * Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleGroupController : BaseMonoBehaviour
{
		public int currentButtonIndex;

		[SerializeField] private List<Button> buttons;

		private Action<int> OnClickEventHandler;

		public void Init (Action<int> OnClickEventHandler)
		{
				base.Init ();

				this.OnClickEventHandler = OnClickEventHandler;

				buttons.ForEach (delegate (Button button) {
						button.onClick.AddListener (delegate {
								OnClick (button);
						});
				});
		}

		public void Show (int index)
		{
				if (!gameObject.activeInHierarchy) {
						base.Show ();
				}

				// Init must have run, since OnClick calls the stored handler, and index must fall
				// within the button list.
				OnClick (buttons[index]);
		}

		public void OnClick (Button button)
		{
				currentButtonIndex = buttons.IndexOf (button);

				buttons.ForEach (delegate (Button btn) {
						btn.targetGraphic.color = btn.colors.normalColor;
				});

				button.targetGraphic.color = button.colors.highlightedColor;

				OnClickEventHandler (currentButtonIndex);
		}
}
