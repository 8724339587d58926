/*
 * Exercises the plain data classes directly, with no scene or backend: currency, stat and play
 * values, catalog and inventory lookups, per-vehicle customization and its cart, and touch
 * direction. Each test builds its objects by hand and asserts the exact numbers the rules produce,
 * including values that are capped on one side and left free on the other. The Accessory helper at
 * the end builds every catalog accessory used here, so id, name, price and weapon flag are set in
 * one place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The data classes' rules as written: caps, floors, lookups, customization and touch.</summary>
public class ModelRulesTests
{
    [Fact]
    public void CurrencyStatAndPlayKeepTheirCapsAndFloorsAsWritten()
    {
        TestGame.Reset();
        // An explicit DecreaseValue has no floor: 1 minus 3 leaves -2, while the call with no
        // argument takes -2 to 0.
        var coins = new Currency(CurrencyCode.CO, 1);
        coins.DecreaseValue(3);
        Assert.Equal(-2, coins.value);
        coins.DecreaseValue();
        Assert.Equal(0, coins.value);

        // The stat starts full, and a decrease of 60 leaves -10, so its value began at 50 and is
        // not floored at zero; HasAny is false for the negative value.
        var stat = new Stat(StatType.Boost, 25f, 50f);
        Assert.True(stat.IsFull);
        stat.DecreaseValue(60);
        Assert.Equal(-10f, stat.value);
        Assert.False(stat.HasAny);

        // Play boost takes its starting value and its cap from the rules data set here, which is
        // where the 40 asserted below comes from.
        Config.Instance.rulesData.initialBoost = 40f;
        var level = new Level();
        level.InitPlay(new Currency(CurrencyCode.CO, 10));
        level.play.SetRivals(new ArenaLevelData());
        // The second InitPlay, given no currency, counts as the session's second play and starts
        // the play's coins at 0.
        level.InitPlay();
        Play play = level.play;
        Assert.Equal(2, level.session.totalPlays);
        Assert.Equal(0, play.coins.value);
        Assert.Equal((40f, 40f, 25f), (play.boost.value, play.boost.maxValue, play.boost.consumptionRate));
        Assert.Equal(5, play.rivals.Count);

        // Energy is capped at 100 on the way up (90 plus 20 gives 100) but is not floored on the
        // way down (100 minus 150 gives -50).
        play.energy.value = 90f;
        play.IncreaseEnergy(20);
        Assert.Equal(100f, play.energy.value);
        play.IncreaseEnergy(-150);
        Assert.Equal(-50f, play.energy.value);
    }

    [Fact]
    public void CatalogAndInventoryLookupsTakeTheFirstMatchByIdOrEnumName()
    {
        var catalog = new Catalog();
        // A catalog that holds only a skin already counts as not empty.
        Assert.True(catalog.IsEmpty);
        catalog.skins.Add(new CatalogSkin(ItemType.Skin, "TravisSkin", "", "", VehicleID.Travis, SkinID.Blue));
        Assert.False(catalog.IsEmpty);
        // An unknown id answers false rather than failing.
        Assert.False(catalog.IsWeapon("Missing"));
        // Two accessories share one id, and the by-id lookup returns the first one added, the
        // Travis one.
        catalog.accessories.Add(Accessory("Shared", VehicleID.Travis, AccessoryPosition.Front, 1));
        catalog.accessories.Add(Accessory("Shared", VehicleID.Monster, AccessoryPosition.Side, 2));
        Assert.False(catalog.IsEmpty);
        Assert.Equal(VehicleID.Travis, catalog.GetAccessoryByID("Shared").vehicleID);
        // The by-vehicle lookup hands back a separate list, so clearing it leaves both accessories
        // in the catalog.
        catalog.GetAccessoriesByVehicleID(VehicleID.Monster).Clear();
        Assert.Equal(2, catalog.accessories.Count);
        Assert.False(catalog.HasAccessories(VehicleID.Medic));
        // Skins are found by the vehicle name string, and the numeric string "0" matches none and
        // yields null.
        Assert.Equal(SkinID.Blue, catalog.GetSkinByVehicleID("Travis").baseSkinID);
        Assert.Null(catalog.GetSkinByVehicleID("0"));

        var inventory = new Inventory();
        Assert.True(inventory.IsEmpty);
        // HasVehicle compares the enum name with the item id, and GetPrizeByType does the same for
        // prizes, so the ArenaWin item with instance id "b" is found by its type.
        inventory.vehicles.Add(new Item("Monster", "a", ItemType.Vehicle, "Monster", 1));
        inventory.prizes.Add(new Item("ArenaWin", "b", ItemType.Prize, "Arena Win", 1));
        Assert.True(inventory.HasVehicle(VehicleID.Monster));
        Assert.False(inventory.HasVehicle(VehicleID.Travis));
        Assert.Equal("b", inventory.GetPrizeByType(PrizeType.ArenaWin).instanceID);
        Assert.Null(inventory.GetPrizeByType(PrizeType.RewardedVideoCompleted));
        Item prize = inventory.GetPrizeById("ArenaWin");
        // Item amounts have no floor: 1 minus 2 leaves -1.
        prize.DecreaseAmount(2);
        Assert.Equal(-1, prize.amount);
    }

    [Fact]
    public void CustomizationDataFitsCarsOnlyAndOneAccessoryPerSlot()
    {
        // Init creates entries only for Car-class vehicles, so the Tank-class Bull gets none, and
        // each entry's skin comes from that vehicle's catalog skin.
        var catalog = new Catalog();
        catalog.vehicles.Add(new CatalogVehicle(ItemType.Vehicle, "Travis", "", "", VehicleClass.Car));
        catalog.vehicles.Add(new CatalogVehicle(ItemType.Vehicle, "Bull", "", "", VehicleClass.Tank));
        catalog.skins.Add(new CatalogSkin(ItemType.Skin, "TravisSkin", "", "", VehicleID.Travis, SkinID.Red));
        var data = new CustomizationData();
        data.Init(catalog);
        VehicleCustomizationData travis = data.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis);
        Assert.Equal(SkinID.Red, travis.skinID);
        Assert.Null(data.GetVehicleCustomizationDataByVehicleID(VehicleID.Bull));
        // Running Init again keeps the existing entry object and its changed skin instead of
        // rebuilding it from the catalog.
        travis.SetSkin(SkinID.Blue);
        data.Init(catalog);
        Assert.Same(travis, data.vehiclesCustomizationData.Single());
        Assert.Equal(SkinID.Blue, travis.skinID);

        CatalogAccessory cannon = Accessory("Cannon", VehicleID.Travis, AccessoryPosition.Front, 300, AccessoryType.CannonBall);
        CatalogAccessory bumper = Accessory("Bumper", VehicleID.Travis, AccessoryPosition.Front, 150);
        CatalogAccessory flag = Accessory("Flag", VehicleID.Travis, AccessoryPosition.Side, 100);
        // Each position holds one accessory: the cannon replaces the bumper at the front while the
        // side flag stays, and only the cannon makes HasWeapon true.
        travis.SetAccessory(bumper);
        travis.SetAccessory(flag);
        Assert.False(travis.HasWeapon);
        travis.SetAccessory(cannon);
        Assert.Equal((cannon, flag), (travis.frontAccessory, travis.sideAccessory));
        Assert.True(travis.HasWeapon);
        // Setting the accessory that already fills its slot removes it, leaving the front empty.
        travis.SetAccessory(cannon);
        Assert.Null(travis.frontAccessory);

        // Setting data for a vehicle that already has an entry replaces that entry, so one entry
        // remains and it carries the new default skin.
        data.SetVehicleCustomizationData(new VehicleCustomizationData("Travis"));
        Assert.Equal(SkinID.Default, data.vehiclesCustomizationData.Single().skinID);
    }

    [Fact]
    public void CartChargesOnlyWhatTheSavedCustomizationLacks()
    {
        var catalog = new Catalog();
        // The skin price of 100 is charged when the skin differs from the saved one, and the saved
        // customization already owns the cannon.
        catalog.skins.Add(new CatalogSkin(ItemType.Skin, "TravisSkin", "", "", VehicleID.Travis, SkinID.Default) { price = new Currency(CurrencyCode.CO, 100) });
        CatalogAccessory cannon = Accessory("Cannon", VehicleID.Travis, AccessoryPosition.Front, 300, AccessoryType.CannonBall);
        CatalogAccessory bumper = Accessory("Bumper", VehicleID.Travis, AccessoryPosition.Front, 150);
        CatalogAccessory flag = Accessory("Flag", VehicleID.Travis, AccessoryPosition.Side, 120);
        catalog.accessories.AddRange(new[] { cannon, bumper, flag });
        var saved = new VehicleCustomizationData("Travis") { frontAccessory = cannon };
        var cart = new VehicleCustomizationCart();
        // The cart keeps a current copy of the saved data, so edits made to current leave saved
        // untouched.
        cart.SetInitialCustomizationData(catalog, saved);
        Assert.False(cart.HasChanges);

        VehicleCustomizationData current = cart.currentCustomizationData;
        // Setting the cannon again removes it; a removal counts as a change but costs nothing.
        current.SetAccessory(cannon);
        Assert.Same(cannon, saved.frontAccessory);
        Assert.True(cart.HasChanges);
        Assert.Equal(0, cart.Cost);
        current.SetAccessory(bumper);
        current.SetAccessory(flag);
        current.SetSkin(SkinID.Red);
        // The bumper, the flag and the new skin are all absent from the saved data: 150 + 120 +
        // 100 = 370.
        Assert.Equal(150 + 120 + 100, cart.Cost);
        // The cannon replaces the bumper and is already owned, so only the flag and the skin are
        // charged: 120 + 100 = 220.
        current.SetAccessory(cannon);
        Assert.Equal(120 + 100, cart.Cost);
        // Removing the flag and returning to the default skin makes current equal saved again, so
        // there are no changes and no cost.
        current.SetAccessory(flag);
        current.SetSkin(SkinID.Default);
        Assert.False(cart.HasChanges);
        Assert.Equal(0, cart.Cost);
    }

    [Fact]
    public void TouchDataTakesTheDominantAxisAndCapsItsLength()
    {
        // The larger absolute component picks the axis: |-50| beats 30 and gives Down, an exact
        // tie of 40 and 40 gives Up, and -41 against 40 gives Left.
        Assert.Equal(Direction.Down, new TouchData(new Vector2(30f, -50f)).Direction);
        Assert.Equal(Direction.Up, new TouchData(new Vector2(-40f, 40f)).Direction);
        Assert.Equal(Direction.Left, new TouchData(new Vector2(-41f, 40f)).Direction);
        Assert.Equal(Direction.Right, new TouchData(new Vector2(60f, 0f)).Direction);
        // A 3000 by 4000 swipe has length 5000, and the clamped value keeps its direction at
        // length 1000, giving 600 and 800.
        var swipe = new TouchData(new Vector2(3000f, 4000f));
        Assert.Equal(600f, swipe.ClampedValue.x, 3);
        Assert.Equal(800f, swipe.ClampedValue.y, 3);
        Assert.Equal(1000f, swipe.AbsoluteMagnitude, 3);
        Assert.Equal(5f, new TouchData(new Vector2(-3f, 4f)).AbsoluteMagnitude, 3);
    }

    /// <summary>
    /// Builds a catalog accessory whose name equals its id and whose weapon flag is set only for
    /// the CannonBall type, priced in CO.
    /// </summary>
    static CatalogAccessory Accessory(string id, VehicleID vehicle, AccessoryPosition position, int price, AccessoryType type = AccessoryType.Bumper)
    {
        return new CatalogAccessory(ItemType.Accessory, id, id, "", vehicle, position, AccessoryTheme.Military, type, type == AccessoryType.CannonBall) { price = new Currency(CurrencyCode.CO, price) };
    }
}
