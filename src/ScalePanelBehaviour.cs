/*
 * Pops a panel from zero to full scale with DOTween when enabled and shrinks it to zero when
 * disabled; Awake also starts a shrink to zero.
 */
using UnityEngine;
using DG.Tweening;

public class ScalePanelBehaviour : BaseMonoBehaviour
{
		[Header ("ScalePanelController")]
		[SerializeField] private float time = 0.3f;
		[SerializeField] private Ease ease = Ease.InQuart;

		private void Awake ()
		{
				transform.DOScale (Vector3.zero, time).SetEase (ease);
		}

		private void OnEnable ()
		{
				transform.localScale = Vector3.zero;
				transform.DOScale (Vector3.one, time).SetEase (ease);
		}

		private void OnDisable ()
		{
				transform.DOScale (Vector3.zero, time).SetEase (ease);
		}
}
