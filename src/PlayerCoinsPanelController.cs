/*
 * Shows a coin count and forwards its buy button to the static BuyCoinsButtonClickEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCoinsPanelController : BaseMonoBehaviour {
    [SerializeField] private Text coinsText = null;
    [SerializeField] private Button buyCoinsButton = null;

    public delegate void BuyCoinsButtonClickEventHandler();
    public static event BuyCoinsButtonClickEventHandler BuyCoinsButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        buyCoinsButton.onClick.AddListener(() => BuyCoinsButtonClickEvent.Invoke());
    }

    public void Show(Currency coins) {
        // Shows only when inactive, so callers can call Show again and again just to update the
        // number, as the title screen does each frame.
        if (!gameObject.activeInHierarchy) {
            base.Show();
        }
        coinsText.text = coins.value.ToString();
    }
}
