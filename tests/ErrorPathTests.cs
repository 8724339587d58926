/*
 * Checks what the game does when a backend call or saved data goes wrong: rejected purchases, a
 * player record with unreadable settings, and a failed login or starter-car grant. Each test
 * starts from TestGame.Reset and shapes the backend by writing its PlayFabPlayers.json file, by
 * spending currency, or by editing the catalog the backend serves. It then checks both the screen
 * and the backend record. The catalog edit is undone in a finally block, so the price is put back
 * even when an assertion fails.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the game does when the backend says no.</summary>
public class ErrorPathTests
{
    [Fact]
    public void RejectedPurchasesLeaveTheBackendAsItWas()
    {
        TestGame.Reset();
        TestGame.Login();
        Player player = TestGame.Value(PlayerService.GetPlayer());
        CatalogItem monster = TestGame.Value(CatalogService.GetCatalogItem("Monster"));
        // A new player's coins cannot cover Monster, so CanApply is false and Apply is rejected
        // with an Insufficient funds message. Buying Travis for 5 coins is refused as a wrong
        // price, and neither call may add an item to the backend inventory.
        Assert.False(VehiclePurchasingSystem.CanApply(player.coins, monster));
        Assert.StartsWith("Insufficient funds", TestGame.Rejection(VehiclePurchasingSystem.Apply(player, monster)).Message);
        Assert.StartsWith("Wrong price", TestGame.Rejection(InventoryService.PurchaseItem("Travis", CurrencyCode.CO, 5)).Message);
        Assert.Empty(TestGame.Backend().UserInventory);

        Catalog catalog = TestGame.Value(CatalogService.GetCatalog());
        // The customization data is initialised with the catalog before the cart reads Travis's
        // entry from it.
        player.playerData.customizationData.Init(catalog);
        var cart = new VehicleCustomizationCart();
        cart.SetInitialCustomizationData(catalog, player.playerData.customizationData.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis));
        cart.currentCustomizationData.SetAccessory(catalog.GetAccessoryByID("TravisCannonBall"));
        cart.currentCustomizationData.SetSkin(SkinID.Red);
        // The cart with cannon and red skin passes CanApply on the local coin count. Taking 200
        // coins from the backend afterwards means the following Apply is expected to be refused.
        Assert.True(VehicleCustomizationPurchaseSystem.CanApply(player, cart));
        TestGame.Value(CurrencyService.SubstractCurrency(CurrencyCode.CO, 200));

        bool refused = false;
        // Catch records the rejection without throwing. The backend must stay at 500 - 200 = 300,
        // while the test expects the local player to show 100 coins and a weapon on Travis.
        VehicleCustomizationPurchaseSystem.Apply(player, cart).Catch(e => refused = true);
        Assert.True(refused);
        Assert.Equal(300, TestGame.BackendCoins());
        Assert.Equal(100, player.coins.value);
        Assert.True(player.playerData.customizationData.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis).HasWeapon);
    }

    [Fact]
    public void AFailedPlayerLoadStillReachesTheTitleWithAFreshPlayer()
    {
        TestGame.Reset();
        // The player record has 80 coins and a SettingsData string that is not valid JSON, keyed
        // by SystemInfo.deviceUniqueIdentifier.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayFabPlayers.json"),
            "{\"" + SystemInfo.deviceUniqueIdentifier + "\": {\"Inventory\": [], \"VirtualCurrency\": {\"CO\": 80}, \"Data\": {\"SettingsData\": \"{broken\"}}}");
        // Launch must still reach the title. The exception appears in the log, the title shows 0
        // coins while the backend keeps 80, Travis is granted exactly once, and the session count
        // starts at 1.
        string log = TestGame.Launch();

        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.Contains("Exception", log);
        Assert.Equal("0", TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
        Assert.Equal(80, TestGame.BackendCoins());
        Assert.Single(TestGame.Backend().UserInventory, item => item.ItemId == "Travis");
        Assert.Equal(1, TestGame.Value(PlayerDataService.GetPlayerData()).analyticsData.totalSessions);
    }

    [Fact]
    public void AFailedLoginOrTravisGrantEndsOnTheNoConnectionScreen()
    {
        TestGame.Reset();
        string players = Path.Combine(Application.persistentDataPath, "PlayFabPlayers.json");
        // An unreadable players file makes the login fail, which must end on NoConnectionScreen
        // once the privacy panel is accepted.
        File.WriteAllText(players, "{broken");
        Host.Start(TestGame.Folder);
        TestGame.Run("wait 1.1", "click LoadScreen/privacyPanel/acceptButton");
        TestGame.WaitFor("NoConnectionScreen", 5);
        Assert.True(TestGame.Shows("NoConnectionScreen"));

        File.Delete(players);
        TestGame.Login();
        // Raising Travis's served price from 0 to 1 makes the starter-car grant fail, so the retry
        // must stay on NoConnectionScreen. WaitFor is expected to give up after 12 seconds without
        // raising.
        System.Collections.Generic.Dictionary<string, uint> prices = TestGame.ServedCatalog().First(item => item.ItemId == "Travis").VirtualCurrencyPrices;
        prices["CO"] = 1;
        try
        {
            TestGame.Click("NoConnectionScreen/tryAgainButton");
            TestGame.WaitFor("TitleScreen", 12);
            Assert.True(TestGame.Shows("NoConnectionScreen"));
            Assert.False(TestGame.Shows("TitleScreen"));
        }
        finally
        {
            // This runs in finally so the served price is back at 0 even if an assertion above
            // fails.
            prices["CO"] = 0;
        }
        // With the price restored, the retry reaches the title and the inventory holds exactly one
        // Travis.
        TestGame.Click("NoConnectionScreen/tryAgainButton");
        TestGame.WaitFor("TitleScreen", 5);
        Assert.Single(TestGame.Backend().UserInventory, item => item.ItemId == "Travis");
    }
}
