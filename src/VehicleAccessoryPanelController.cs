/*
 * One accessory row. It shows the accessory's name, price and whether it is fitted, and a click
 * raises SelectButtonClickEvent with the accessory from the last Show. Init must run once to wire
 * the button; VehicleAccessoriesPanelController does this for each clone.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleAccessoryPanelController : BaseMonoBehaviour {
    [SerializeField] private Button selectButton = null;
    [SerializeField] private Text nameText = null;
    [SerializeField] private Text priceText = null;
    [SerializeField] private GameObject fittedPanel = null;

    public delegate void SelectButtonClickEventHandler(CatalogAccessory catalogAccessory);
    public static event SelectButtonClickEventHandler SelectButtonClickEvent = (catalogAccessory) => { };

    private CatalogAccessory catalogAccessory;

    public override void Init() {
        base.Init();
        selectButton.onClick.AddListener(() => SelectButtonClickEvent.Invoke(catalogAccessory));
    }

    public void Show(CatalogAccessory catalogAccessory, bool isFitted) {
        base.Show();
        this.catalogAccessory = catalogAccessory;
        nameText.text = catalogAccessory.displayName;
        priceText.text = catalogAccessory.price.value.ToString();
        fittedPanel.SetActive(isFitted);
    }
}
