/*
 * Runs the coin store screen. Init hides the screen and its item template, and wires the return
 * button to a static event. Show records the player, shows the screen and clones the template for
 * each catalog item not yet cloned. Each clone is labelled with its display name and passes its
 * item id to IAPSystem.Purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAPMarketScreenController : BaseMonoBehaviour {
    [SerializeField] private Button returnButton = null;
    [SerializeField] private Text coinsText = null;
    [SerializeField] private Button iapItemButton = null;

    public delegate void ReturnButtonClickEventHandler();
    /// <summary>
    /// Starting with an empty lambda lets Invoke run safely when nothing has subscribed.
    /// </summary>
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = () => { };

    private List<Button> iapItemButtons = new List<Button>();
    private Player player;

    // A purchase replaces the player's coins after Show, so they are read every frame.
    private void Update() {
        coinsText.text = player.coins.value.ToString();
    }

    public override void Init() {
        base.Init();
        // iapItemButton is a template. It stays hidden and is cloned once per coin pack.
        iapItemButton.gameObject.SetActive(false);
        returnButton.onClick.AddListener(() => ReturnButtonClickEvent.Invoke());
    }

    public void Show(Player player, List<CatalogIAPItem> iapItems) {
        this.player = player;
        base.Show();
        coinsText.text = player.coins.value.ToString();
        // Counting from the buttons already built means a second Show with the same list adds
        // none. Existing clones keep their first label and id.
        for (int i = iapItemButtons.Count; i < iapItems.Count; i++) {
            Button instantiatedIAPItemButton = Instantiate(iapItemButton, iapItemButton.transform.parent).GetComponent<Button>();
            // The id is copied into a local so each listener captures its own item. Capturing i
            // would give every listener the loop's final value.
            string iapItemID = iapItems[i].id;
            instantiatedIAPItemButton.onClick.AddListener(() => IAPSystem.Instance.Purchase(iapItemID));
            instantiatedIAPItemButton.gameObject.SetActive(true);
            // GetComponentInChildren searches the clone itself as well as its children.
            instantiatedIAPItemButton.GetComponentInChildren<Text>().text = iapItems[i].displayName;
            iapItemButtons.Add(instantiatedIAPItemButton);
        }
    }
}
