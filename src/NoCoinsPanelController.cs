/*
 * A panel with two buttons. Buying coins hides the panel and then raises the static
 * BuyCoinsButtonClickEvent, while closing only hides it; Init must run first to wire both.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoCoinsPanelController : BaseMonoBehaviour {
    [SerializeField] private Button buyCoinsButton = null;
    [SerializeField] private Button closeButton = null;

    public delegate void BuyCoinsButtonClickEventHandler();
    /// <summary>
    /// Starts with an empty handler, so Invoke never meets a null delegate.
    /// </summary>
    public static event BuyCoinsButtonClickEventHandler BuyCoinsButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        buyCoinsButton.onClick.AddListener(() => {
            Hide();
            BuyCoinsButtonClickEvent.Invoke();
        });
        closeButton.onClick.AddListener(Hide);
    }
}
