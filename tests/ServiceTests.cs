/*
 * Runs each backend service against a freshly seeded backend with a logged-in new player, reading
 * results through TestGame.Value and failures through TestGame.Rejection. The tests cover how
 * catalog items, inventory instances and user data are mapped into the game's own classes, how
 * currency and purchases move the stored balance, and which inputs make a call fail. Some tests
 * change shared configuration or the served catalog, and the catalog test puts the served list
 * back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using PlayFab.ClientModels;
using Xunit;

/// <summary>The game's backend services, against the seed.</summary>
public class ServiceTests
{
    /// <summary>
    /// Each test that needs an account starts here, so balances and inventory begin from the seed's
    /// starting state of 500 CO and no items.
    /// </summary>
    static void NewPlayer()
    {
        TestGame.Reset();
        TestGame.Login();
    }

    [Fact]
    public void CatalogServiceFindsItemsAndMapsTagsBundlesAndPrices()
    {
        NewPlayer();
        // A single-item lookup maps the item class to VehicleClass and the price to a Currency,
        // and an unknown id rejects.
        var monster = (CatalogVehicle)TestGame.Value(CatalogService.GetCatalogItem("Monster"));
        Assert.Equal(VehicleClass.Car, monster.vehicleClass);
        Assert.Equal(1000, monster.price.value);
        Assert.Equal(CurrencyCode.CO, monster.price.code);
        Assert.NotNull(TestGame.Rejection(CatalogService.GetCatalogItem("Nope")));

        Catalog catalog = TestGame.Value(CatalogService.GetCatalog());
        // Vehicles come back in the same order as the VehicleID enum names.
        Assert.Equal(Enum.GetNames(typeof(VehicleID)), catalog.vehicles.Select(vehicle => vehicle.id));
        Assert.Equal(VehicleClass.Tank, catalog.GetVehicleByID("Bull").vehicleClass);
        Assert.Equal(VehicleClass.Helicopter, catalog.GetVehicleByID("Chopper").vehicleClass);
        CatalogAccessory cannon = catalog.GetAccessoryByID("TravisCannonBall");
        Assert.Equal((VehicleID.Travis, AccessoryPosition.Front, AccessoryTheme.Military, AccessoryType.CannonBall, true, 300),
            (cannon.vehicleID, cannon.position, cannon.theme, cannon.accessoryType, cannon.isWeapon, cannon.price.value));
        Assert.False(catalog.IsWeapon("TravisBumper"));
        Assert.Equal(AccessoryPosition.Side, catalog.GetAccessoryByID("MonsterFlag").position);
        CatalogSkin skin = catalog.GetSkinByVehicleID("Monster");
        Assert.Equal(("MonsterSkin", SkinID.Default, 100), (skin.id, skin.baseSkinID, skin.price.value));
        // Prizes and coin packs carry their bundled coins: 250 for an arena win, 100 for a
        // completed rewarded video, and 1000, 5000 and 12000 for the three packs.
        Assert.Equal(250, catalog.GetPrizeByType(PrizeType.ArenaWin).bundledCoins);
        Assert.Equal(100, catalog.GetPrizeByID("RewardedVideoCompleted").bundledCoins);
        Assert.Equal(new[] { 1000, 5000, 12000 }, catalog.iapItems.Select(item => item.bundledCoins));

        var unclassed = new List<PlayFab.ClientModels.CatalogItem> { new PlayFab.ClientModels.CatalogItem { ItemId = "Loose" } };
        // An item without a class is dropped rather than failing, which leaves an empty catalog.
        Assert.True(CatalogService.CatalogFromPlayFabCatalog(unclassed).IsEmpty);

        // This is the list the backend answers from, so an item class the mapper does not know
        // makes both the full catalog and the single lookup reject with ArgumentException, even
        // for an id that also exists with a valid class.
        List<PlayFab.ClientModels.CatalogItem> served = TestGame.ServedCatalog();
        var hovercraft = new PlayFab.ClientModels.CatalogItem { ItemId = "Monster", ItemClass = "Hovercraft" };
        served.Insert(0, hovercraft);
        try
        {
            Assert.IsType<ArgumentException>(TestGame.Rejection(CatalogService.GetCatalog()));
            Assert.IsType<ArgumentException>(TestGame.Rejection(CatalogService.GetCatalogItem("Monster")));
        }
        finally
        {
            // Removing the extra item in finally keeps the served catalog as seeded even when an
            // assertion above fails.
            served.Remove(hovercraft);
        }
    }

    [Fact]
    public void CurrencyServiceGetsAddsAndRefusesToOverdraw()
    {
        NewPlayer();
        // Starting from 500, adding 50 gives 550; asking for 551 is refused and the stored balance
        // stays at 550, while exactly 550 brings it to 0.
        Assert.Equal(500, TestGame.Value(CurrencyService.GetCurrency(CurrencyCode.CO)).value);
        Assert.Equal(550, TestGame.Value(CurrencyService.AddCurrency(CurrencyCode.CO, 50)).value);
        Assert.NotNull(TestGame.Rejection(CurrencyService.SubstractCurrency(CurrencyCode.CO, 551)));
        Assert.Equal(550, TestGame.BackendCoins());
        Assert.Equal(0, TestGame.Value(CurrencyService.SubstractCurrency(CurrencyCode.CO, 550)).value);
        Assert.Equal(0, TestGame.BackendCoins());
    }

    [Fact]
    public void InventoryServicePurchasesGroupsAndConsumes()
    {
        NewPlayer();
        Assert.True(TestGame.Value(InventoryService.GetInventory()).IsEmpty);

        // Purchases here cost 0, so they add items without spending coins.
        Item travis = TestGame.Value(InventoryService.PurchaseItem("Travis", CurrencyCode.CO, 0));
        Assert.Equal(("Travis", ItemType.Vehicle, 1), (travis.id, travis.type, travis.amount));
        // The prize bundles 100 coins, which raises the stored balance from 500 to 600.
        Item prize = TestGame.Value(InventoryService.PurchaseItem("RewardedVideoCompleted", CurrencyCode.CO, 0));
        Assert.Equal(ItemType.Prize, prize.type);
        Assert.Equal(600, TestGame.BackendCoins());
        TestGame.Value(InventoryService.PurchaseItem("Coins1000", CurrencyCode.CO, 0));

        Inventory inventory = TestGame.Value(InventoryService.GetInventory());
        Assert.True(inventory.HasVehicle(VehicleID.Travis));
        Assert.False(inventory.HasVehicle(VehicleID.Monster));
        Assert.Equal(prize.instanceID, inventory.GetPrizeByType(PrizeType.RewardedVideoCompleted).instanceID);
        // The coin pack is a third backend instance but fits none of the vehicle, prize or
        // accessory lists, so the model counts only 2.
        Assert.Equal(3, TestGame.Backend().UserInventory.Count);
        Assert.Equal(2, inventory.vehicles.Count + inventory.prizes.Count + inventory.accessories.Count);

        // Consuming the prize removes it; consuming the same instance a second time and consuming
        // the vehicle both end in rejection.
        InventoryService.ConsumeItem(prize.instanceID);
        Assert.Empty(TestGame.Value(InventoryService.GetInventory()).prizes);
        var refusals = new List<Exception>();
        InventoryService.ConsumeItem(prize.instanceID).Catch(refusals.Add);
        InventoryService.ConsumeItem(travis.instanceID).Catch(refusals.Add);
        Assert.Equal(2, refusals.Count);

        // RemainingUses becomes the item amount, and the classless instance is dropped.
        var instances = new List<ItemInstance> { new ItemInstance { ItemId = "ArenaWin", ItemClass = "Prize", RemainingUses = 3 }, new ItemInstance { ItemId = "Loose" } };
        Assert.Equal(3, InventoryService.InventoryFromPlayFabInventory(instances).prizes.Single().amount);
    }

    [Fact]
    public void PlayerDataServiceRoundTripsEveryBlock()
    {
        NewPlayer();
        // A new player has no saved data, so the read rejects until something has been written.
        Assert.NotNull(TestGame.Rejection(PlayerDataService.GetPlayerData()));

        var catalog = TestGame.Value(CatalogService.GetCatalog());
        var data = new PlayerData { hasAcceptedPrivacy = true };
        data.settingsData = new SettingsData { inputMode = InputMode.Tilt, cameraMode = CameraMode.RC, musicMode = AudioMode.Off, sfxsMode = AudioMode.Off, qualityLevel = QualityLevel.High };
        data.analyticsData.totalSessions = 4;
        data.analyticsData.hasRatedUs = true;
        // Init gives one entry per Car-class vehicle in the seed catalog, six in all, and the
        // round trip must keep every one.
        data.customizationData.Init(catalog);
        data.customizationData.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis).SetAccessory(catalog.GetAccessoryByID("TravisCannonBall"));
        data.customizationData.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis).SetSkin(SkinID.Red);
        PlayerDataService.SetPlayerData(data);

        // Flags are stored as the strings produced by bool conversion, here "True" under their own
        // user data key.
        Assert.Equal("True", TestGame.Backend().UserData["HasAcceptedPrivacy"].Value);
        PlayerData back = TestGame.Value(PlayerDataService.GetPlayerData());
        Assert.True(back.hasAcceptedPrivacy);
        Assert.False(back.noAds);
        Assert.Equal((InputMode.Tilt, CameraMode.RC, AudioMode.Off, AudioMode.Off, QualityLevel.High),
            (back.settingsData.inputMode, back.settingsData.cameraMode, back.settingsData.musicMode, back.settingsData.sfxsMode, back.settingsData.qualityLevel));
        Assert.Equal((4, true), (back.analyticsData.totalSessions, back.analyticsData.hasRatedUs));
        // createdAt is set when the PlayerData is built and must survive the round trip unchanged.
        Assert.Equal(data.analyticsData.createdAt, back.analyticsData.createdAt);
        VehicleCustomizationData travis = back.customizationData.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis);
        // The stored accessory comes back with its catalog price, so HasWeapon works on the data
        // read back.
        Assert.True(travis.HasWeapon);
        Assert.Equal(("TravisCannonBall", 300, SkinID.Red), (travis.frontAccessory.id, travis.frontAccessory.price.value, travis.skinID));
        Assert.Equal(6, back.customizationData.vehiclesCustomizationData.Count);
    }

    [Fact]
    public void IAPNoAdsSystemSavesTheFlagAndAnswersWithTheSavedData()
    {
        NewPlayer();
        var data = new PlayerData();
        // CanApply is true while noAds is false and false once it is set; Apply writes the flag
        // and resolves with the data read back, which is a different object from the one passed
        // in.
        Assert.True(IAPNoAdsSystem.CanApply(data));
        PlayerData saved = TestGame.Value(IAPNoAdsSystem.Apply(data));
        Assert.True(saved.noAds);
        Assert.NotSame(data, saved);
        Assert.Equal("True", TestGame.Backend().UserData["NoAds"].Value);
        Assert.False(IAPNoAdsSystem.CanApply(saved));
    }

    [Fact]
    public void TitleDataServicesReadTheSeedAndRefuseAnUnknownVersion()
    {
        NewPlayer();
        // These values are the panel and play rules read from the seed's title data.
        PublisherData publisher = TestGame.Value(PublisherDataService.GetPublisherData());
        Assert.Equal("Example Games", publisher.company);
        Assert.Equal(3, publisher.moreGamesPanelData.Count);
        Assert.Equal((3, 2, 2), (publisher.crossPromoPanelData.initialSession, publisher.crossPromoPanelData.initialPlay, publisher.crossPromoPanelData.maxSessionPrompts));
        Assert.Equal((3, 5, 3), (publisher.rateUsPanelData.initialSession, publisher.rateUsPanelData.remindSessions, publisher.rateUsPanelData.remindDays));
        RulesData rules = TestGame.Value(RulesDataService.GetRulesData());
        Assert.Equal((70f, 3, 25f), (rules.minimumSpeedForOverspeed, rules.secsToRespawn, rules.boostConsumption));

        // The version chooses the title data key, so a version the seed does not hold rejects with
        // KeyNotFoundException.
        Config.Instance.publisherDataVersion = "2";
        Assert.IsType<KeyNotFoundException>(TestGame.Rejection(PublisherDataService.GetPublisherData()));
    }

    [Fact]
    public void PlayerServiceCombinesDataInventoryAndCoins()
    {
        NewPlayer();
        TestGame.Value(InventoryService.PurchaseItem("Travis", CurrencyCode.CO, 0));
        PlayerDataService.SetPlayerData(new PlayerData { noAds = true });
        TestGame.Value(CurrencyService.AddCurrency(CurrencyCode.CO, 25));

        // The player combines saved data, inventory and balance: 500 starting coins plus 25 gives
        // 525.
        Player player = TestGame.Value(PlayerService.GetPlayer());
        Assert.True(player.playerData.noAds);
        Assert.True(player.inventory.HasVehicle(VehicleID.Travis));
        Assert.Equal((CurrencyCode.CO, 525), (player.coins.code, player.coins.value));
    }

    [Fact]
    public void LoginServiceLogsTheDeviceInAndInitialisesTheSignInSdk()
    {
        TestGame.Reset();
        // Any service call made before login rejects with the backend's message.
        Assert.Equal("Must be logged in to call this method", TestGame.Rejection(CurrencyService.GetCurrency(CurrencyCode.CO)).Message);
        // Each custom ID is its own account: the 1 coin added for "someone" is absent under
        // "someone else" and is back, at 501, after logging in again.
        LoginService.LoginWithCustomID("someone");
        TestGame.Value(CurrencyService.AddCurrency(CurrencyCode.CO, 1));
        LoginService.LoginWithCustomID("someone else");
        Assert.Equal(500, TestGame.BackendCoins());
        LoginService.LoginWithCustomID("someone");
        Assert.Equal(501, TestGame.BackendCoins());

        // Init can run twice, and the second call answers with the Facebook user type.
        TestGame.Value(LoginService.Init());
        Assert.True(FB.IsInitialized);
        Assert.Equal(UserType.Facebook, TestGame.Value(LoginService.Init()));
    }
}
