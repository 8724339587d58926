/*
 * Counts a UI Text up in fixed steps to a target, then punch-scales it; Init must fetch the Text
 * first, and Hide stops the count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AdditiveValueTextBehaviour : BaseMonoBehaviour
{
		private Text valueText;

		public int additionValue = 50;
		public float waitTime = 0.001f;

		private int endValue;
		private int currentValue;

		public override void Init ()
		{
				base.Init ();

				valueText = GetComponent<Text> ();
		}

		public void Show (int endValue, int initialValue = 0)
		{
				Show ();

				this.endValue = endValue;
				currentValue = initialValue;

				valueText.transform.localScale = Vector3.one;

				StartCoroutine (AdditiveValueRoutine ());
		}

		public override void Hide ()
		{
				base.Hide ();

				StopAllCoroutines ();
		}

		private IEnumerator AdditiveValueRoutine ()
		{
				// From 0 to 150 with a step of 50 the text shows 50, 100, 150; a target not above
				// the start writes nothing, and the punch plays at once.
				while (endValue > currentValue) {
						currentValue += additionValue;
						valueText.text = string.Format ("{0:n0}", currentValue);
						yield return new WaitForSeconds (waitTime);
				}

				valueText.transform.DOPunchScale (1.1f * Vector3.one, 1f, 10, 1f);
		}
}
