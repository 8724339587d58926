/*
 * Shows the cart's Cost as text and raises the static ApplyButtonClickEvent from its apply button;
 * the cost is worked out again from the cart on each Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleCustomizationCartPanelController : BaseMonoBehaviour {
    [SerializeField] private Text costText = null;
    [SerializeField] private Button applyButton = null;

    public delegate void ApplyButtonClickEventHandler();
    public static event ApplyButtonClickEventHandler ApplyButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        applyButton.onClick.AddListener(() => ApplyButtonClickEvent.Invoke());
    }

    public void Show(VehicleCustomizationCart cart) {
        base.Show();
        costText.text = cart.Cost.ToString();
    }
}
