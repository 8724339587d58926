/*
 * Walks a new player through the garage screens with TestGame: cycling the vehicle list, buying a
 * car, fitting accessories and skins, choosing a stage, and using the coin shop with a store that
 * either refuses or pays. UI paths are built from the screen-prefix constants and checked through
 * TestGame.Shows and TestGame.Text. Coin totals are read both from the screen and from the backend
 * record, so each purchase is checked on both sides. Coins added from outside go through
 * PlayFabClientAPI and are picked up with TestGame.Relaunch. A new player starts with 500 coins on
 * the backend.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class GarageTests
{
    const string SELECTION = "VehicleSelectionScreen/";
    const string CUSTOMIZATION = "VehicleCustomizationScreen/";
    const string CANNON = CUSTOMIZATION + "frontAccessoriesPanel/vehicleAccessoryPanel(Clone)";
    const string FLAG = CUSTOMIZATION + "sideAccessoriesPanel/vehicleAccessoryPanel(Clone)";
    /// <summary>
    /// A #1 suffix picks the second of several siblings that share a name. FLAG and SPOILER are
    /// therefore the first and second side accessory panels, and PACK with "", "#1" and "#2" names
    /// the three pack buttons.
    /// </summary>
    const string SPOILER = CUSTOMIZATION + "sideAccessoriesPanel/vehicleAccessoryPanel(Clone)#1";
    const string COST = CUSTOMIZATION + "vehicleCustomizationCartPanel/costText";
    const string PACK = "IAPMarketScreen/iapItemButton(Clone)";

    /// <summary>
    /// Owned cars show the selection panel and cars for sale show the purchase panel, so the name
    /// is read from whichever of the two is visible.
    /// </summary>
    static string Shown()
    {
        return TestGame.Shows(SELECTION + "vehicleSelectionPanel") ? TestGame.Text(SELECTION + "vehicleSelectionPanel/nameText") : TestGame.Text(SELECTION + "vehiclePurchasePanel/nameText");
    }

    /// <summary>
    /// Reads the customization saved on the backend by parsing its UserData with
    /// PlayerDataService.PlayerDataFromPlayFabPlayerData, not the in-game copy.
    /// </summary>
    static VehicleCustomizationData SavedCustomization(VehicleID id)
    {
        return PlayerDataService.PlayerDataFromPlayFabPlayerData(TestGame.Backend().UserData).customizationData.GetVehicleCustomizationDataByVehicleID(id);
    }

    [Fact]
    public void VehicleSelectionCyclesOwnedAndForSaleCars()
    {
        TestGame.Title();
        TestGame.Click("TitleScreen/playButton");
        Assert.Equal("Travis", Shown());
        Assert.True(TestGame.Shows(SELECTION + "vehicleSelectionPanel/selectButton"));
        Assert.True(TestGame.Shows(SELECTION + "vehicleCustomizationButton"));
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Travis"));

        // Next from Travis goes to Monster, which is for sale at 1000. Only the purchase panel
        // shows, and the customization button hides.
        TestGame.Click(SELECTION + "nextVehicleButton");
        Assert.False(TestGame.Shows(SELECTION + "vehicleSelectionPanel"));
        Assert.Equal("Monster", Shown());
        Assert.Equal("1000", TestGame.Text(SELECTION + "vehiclePurchasePanel/priceText"));
        Assert.False(TestGame.Shows(SELECTION + "vehicleCustomizationButton"));
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Monster"));
        Assert.False(TestGame.Shows("Game/Level/Vehicles/Travis"));

        // Two steps back from Monster pass Travis and wrap around to Chopper, so the list runs in
        // a cycle as Chopper, Travis, Monster. A swipe of -300 moves forward like next, and +300
        // moves back.
        TestGame.Run("click Game/View/" + SELECTION + "previousVehicleButton", "click Game/View/" + SELECTION + "previousVehicleButton");
        Assert.Equal("Chopper", Shown());
        TestGame.Run("swipe -300 20");
        Assert.Equal("Travis", Shown());
        TestGame.Run("swipe 300 -20");
        Assert.Equal("Chopper", Shown());

        TestGame.Click(SELECTION + "returnButton");
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.False(TestGame.Shows("VehicleSelectionScreen"));
    }

    [Fact]
    public void BuyingAVehicleTakesItsPriceOrAsksForCoins()
    {
        TestGame.Title();
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/" + SELECTION + "nextVehicleButton");
        // Monster costs 1000 and a new player has 500, so buying opens NoCoinsPanel and the
        // backend keeps its 500.
        TestGame.Click(SELECTION + "vehiclePurchasePanel/buyVehicleButton");
        Assert.True(TestGame.Shows("NoCoinsPanel"));
        Assert.Equal(500, TestGame.BackendCoins());
        TestGame.Click("NoCoinsPanel/buyCoinsButton");
        Assert.True(TestGame.Shows("IAPMarketScreen"));

        // Adds 1000 coins directly on the backend, and Relaunch makes the game load the new total
        // of 1500. Buying Monster then leaves 1500 - 1000 = 500 both on screen and on the backend.
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { VirtualCurrency = "CO", Amount = 1000 }, result => { }, error => { });
        TestGame.Relaunch();
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/" + SELECTION + "nextVehicleButton");
        TestGame.Click(SELECTION + "vehiclePurchasePanel/buyVehicleButton");
        TestGame.Run("wait 0.2");
        Assert.Equal("You've unlocked Monster", TestGame.Text("PopUp/messageText"));
        Assert.Equal("500", TestGame.Text(SELECTION + "playerCoinsPanel/coinsText"));
        Assert.Equal(500, TestGame.BackendCoins());
        Assert.Contains(TestGame.Backend().UserInventory, item => item.ItemId == "Monster");
        Assert.True(TestGame.Shows(SELECTION + "vehicleSelectionPanel/selectButton"));
        Assert.Equal("Monster", Shown());
        Assert.True(TestGame.Shows(SELECTION + "vehicleCustomizationButton"));
    }

    [Fact]
    public void CustomizationFitsAccessoriesAndSkinsAndChargesForThem()
    {
        TestGame.Title();
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/" + SELECTION + "vehicleCustomizationButton");
        Assert.Equal("Cannon", TestGame.Text(CANNON + "/nameText"));
        Assert.Equal("300", TestGame.Text(CANNON + "/priceText"));

        // The cannon toggles. A first click fits it and adds 300 to the cart cost, a second click
        // removes it and the cost returns to 0, and clearButton empties the front slot the same
        // way.
        TestGame.Click(CANNON + "/selectButton");
        Assert.True(TestGame.Shows(CANNON + "/fittedPanel"));
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Travis/TravisCannonBall"));
        Assert.Equal("300", TestGame.Text(COST));
        TestGame.Click(CANNON + "/selectButton");
        Assert.False(TestGame.Shows(CANNON + "/fittedPanel"));
        Assert.False(TestGame.Shows("Game/Level/Vehicles/Travis/TravisCannonBall"));
        Assert.Equal("0", TestGame.Text(COST));
        TestGame.Run("click Game/View/" + CANNON + "/selectButton", "click Game/View/" + CUSTOMIZATION + "frontAccessoriesPanel/clearButton");
        Assert.False(TestGame.Shows("Game/Level/Vehicles/Travis/TravisCannonBall"));
        Assert.Equal("0", TestGame.Text(COST));

        // Flag and red skin together cost 200, so applying them leaves 500 - 200 = 300 in the
        // game, on the backend and on the screen.
        TestGame.Run("click Game/View/" + FLAG + "/selectButton", "click Game/View/" + CUSTOMIZATION + "vehicleSkinsPanel/skinsToggleGroup/Red");
        // The red skin swaps the chassis texture to TravisRed.
        Assert.Equal("TravisRed", Host.Find("Game/Level/Vehicles/Travis/chassis").GetComponent<Renderer>().material.mainTexture.name);
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Travis/TravisFlag"));
        Assert.Equal("200", TestGame.Text(COST));
        TestGame.Click(CUSTOMIZATION + "vehicleCustomizationCartPanel/applyButton");
        TestGame.Run("wait 0.2");
        Assert.Equal(300, TestGame.Find<GameController>().game.player.coins.value);
        Assert.Equal(300, TestGame.BackendCoins());
        Assert.Equal("300", TestGame.Text(CUSTOMIZATION + "coinsText"));
        // Closing the pop-up moves on to stage selection. The backend's saved data must now hold
        // the flag on the side and the red skin.
        TestGame.Click("PopUp/button");
        Assert.True(TestGame.Shows("StageSelectionScreen"));
        VehicleCustomizationData saved = SavedCustomization(VehicleID.Travis);
        Assert.Equal("TravisFlag", saved.sideAccessory.id);
        Assert.Equal(SkinID.Red, saved.skinID);
        var travis = Host.Find("Game/Level/Vehicles/Travis").GetComponent<VehicleCustomizationController>();
        // A saved front accessory TravisRocket of type CannonBall must not give Travis a weapon
        // when shown, while the saved flag stays visible.
        saved.frontAccessory = new CatalogAccessory(ItemType.Accessory, "TravisRocket", "", "", VehicleID.Travis, AccessoryPosition.Front, AccessoryTheme.Military, AccessoryType.CannonBall, true);
        travis.Show(saved);
        Assert.False(travis.HasWeapon);
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Travis/TravisFlag"));

        TestGame.Run("click Game/View/StageSelectionScreen/returnButton", "click Game/View/" + SELECTION + "vehicleCustomizationButton");
        // The cannon at 300 plus the spoiler at 200 make 500, which is more than the 300 left.
        // Applying therefore opens NoCoinsPanel and leaves the backend at 300.
        TestGame.Run("click Game/View/" + CANNON + "/selectButton", "click Game/View/" + SPOILER + "/selectButton");
        Assert.Equal("500", TestGame.Text(COST));
        TestGame.Click(CUSTOMIZATION + "vehicleCustomizationCartPanel/applyButton");
        Assert.True(TestGame.Shows("NoCoinsPanel"));
        Assert.Equal(300, TestGame.BackendCoins());
        TestGame.Click(CUSTOMIZATION + "returnButton");
        Assert.True(TestGame.Shows("VehicleSelectionScreen"));
    }

    [Fact]
    public void StageSelectionLeadsToTheLevelsTheVideoAndTheShop()
    {
        TestGame.Title();
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/" + SELECTION + "vehicleSelectionPanel/selectButton");
        // Watching the rewarded video adds 100 coins to the backend, taking it from 500 to 600.
        // The shop and both return buttons then each lead back one screen.
        TestGame.Click("StageSelectionScreen/rewardedVideoButton");
        TestGame.Run("wait 0.5");
        Assert.Equal(600, TestGame.BackendCoins());
        TestGame.Run("click Game/View/PopUp/button", "click Game/View/StageSelectionScreen/buyCoinsButton");
        Assert.True(TestGame.Shows("IAPMarketScreen"));
        TestGame.Click("IAPMarketScreen/returnButton");
        Assert.True(TestGame.Shows("StageSelectionScreen"));
        TestGame.Click("StageSelectionScreen/returnButton");
        Assert.True(TestGame.Shows("VehicleSelectionScreen"));

        // The house button loads the house level with the energy panel and no arena. After the
        // 3.5-second start, the pause menu's exit leads back to the title, and the arena button
        // then loads the arena with the rivals panel instead.
        TestGame.Run("click Game/View/" + SELECTION + "vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton");
        Assert.True(TestGame.Shows("LevelScreen/energyPanel"));
        Assert.True(TestGame.Shows("Game/Level/House"));
        Assert.False(TestGame.Shows("Game/Level/Arena"));
        TestGame.Run("wait 3.5", "click Game/View/LevelScreen/inputPanels/pauseButton", "click Game/View/PauseScreen/exitButton");

        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/" + SELECTION + "vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/arenaButton");
        Assert.True(TestGame.Shows("LevelScreen/rivalsPanel"));
        Assert.True(TestGame.Shows("Game/Level/Arena"));
        Assert.False(TestGame.Shows("Game/Level/House"));
    }

    [Fact]
    public void CoinShopRefusedByAnUnpaidStoreChangesNothing()
    {
        TestGame.Title();
        TestGame.Click("TitleScreen/playerCoinsPanel/buyCoinsButton");
        // The shop must list the three packs in this order.
        Assert.Equal(new[] { "1,000 Coins", "5,000 Coins", "12,000 Coins" }, new[] { "", "#1", "#2" }.Select(n => TestGame.Text(PACK + n)));
        // The store does not pay here, so buying the first pack must show no pop-up, keep 500
        // coins on screen and on the backend, and leave hasMadePurchase false.
        TestGame.Click(PACK);
        TestGame.Run("wait 0.5");
        Assert.False(TestGame.Shows("PopUp"));
        Assert.Equal("500", TestGame.Text("IAPMarketScreen/coinsText"));
        Assert.Equal(500, TestGame.BackendCoins());
        Assert.False(TestGame.Find<GameController>().game.level.session.hasMadePurchase);
        // Leaving the shop without a purchase must show an interstitial ad on the way to the
        // title.
        string log = TestGame.Click("IAPMarketScreen/returnButton") + TestGame.Run("wait 0.2");
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.Contains("InterstitialAd shown", log);
    }

    [Fact]
    public void CoinShopPaidByTheStoreAddsThePack()
    {
        TestGame.Title();
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/" + SELECTION + "playerCoinsPanel/buyCoinsButton");
        // Store.Pays makes the store complete the purchase. The 5,000 pack added to 500 gives 5500
        // on screen and on the backend, and hasMadePurchase is set.
        UnityEngine.Purchasing.Store.Pays = true;
        TestGame.Click(PACK + "#1");
        TestGame.Run("wait 0.2");
        Assert.Equal("Extra Coins", TestGame.Text("PopUp/titleText"));
        Assert.StartsWith("You've got 5,000 coins to spend!", TestGame.Text("PopUp/messageText"));
        Assert.Equal("5500", TestGame.Text("IAPMarketScreen/coinsText"));
        Assert.Equal(5500, TestGame.BackendCoins());
        Assert.True(TestGame.Find<GameController>().game.level.session.hasMadePurchase);
        // The rate-us panel follows the purchase pop-up, and declining both of its questions
        // closes it.
        TestGame.Click("PopUp/button");
        Assert.True(TestGame.Shows("RateUsPanel/likePanel"));
        TestGame.Click("RateUsPanel/likePanel/likeNoButton");
        TestGame.Click("RateUsPanel/whyPanel/whyNoButton");
        // After a purchase, returning to the selection screen must show no interstitial ad, the
        // opposite of the unpaid case.
        string log = TestGame.Click("IAPMarketScreen/returnButton") + TestGame.Run("wait 0.2");
        Assert.True(TestGame.Shows("VehicleSelectionScreen"));
        Assert.Equal("5500", TestGame.Text(SELECTION + "playerCoinsPanel/coinsText"));
        Assert.DoesNotContain("InterstitialAd shown", log);
    }
}
