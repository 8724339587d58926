/*
 * A screen whose only control, the try-again button, raises the static TryAgainButtonClickEvent
 * once Init has wired it; the screen does not hide itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoConnectionScreenController : BaseMonoBehaviour {
    [SerializeField] private Button tryAgainButton = null;

    public delegate void TryAgainButtonClickEventHandler();
    public static event TryAgainButtonClickEventHandler TryAgainButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        tryAgainButton.onClick.AddListener(() => TryAgainButtonClickEvent.Invoke());
    }
}
