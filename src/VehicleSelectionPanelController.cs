/*
 * Panel for a vehicle the player owns: shows the vehicle's catalog id as its name and raises
 * static events for the select and buy-coins buttons. The parent screen decides when to show it.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionPanelController : BaseMonoBehaviour
{
    public delegate void BuyCoinsButtonClickEventHandler();
    public delegate void SelectButtonClickEventHandler();

    /// <summary>
    /// Empty default delegates keep each event safe to raise without subscribers.
    /// </summary>
    public static event SelectButtonClickEventHandler SelectButtonClickEvent = delegate {};
    public static event BuyCoinsButtonClickEventHandler BuyCoinsButtonClickEvent = delegate {};

    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Button selectButton;
    [SerializeField]
    private Button buyCoinsButton;

    public override void Init()
    {
        base.Init();

        selectButton.onClick.AddListener(
            () =>
            {
                SelectButtonClickEvent();
            }
        );

        buyCoinsButton.onClick.AddListener(
            () =>
            {
                BuyCoinsButtonClickEvent();
            }
        );
    }

    public void Show(CatalogItem vehicleItem)
    {
        base.Show();

        // The catalog item's id is shown directly as the name.
        nameText.text = vehicleItem.id;
    }
}
