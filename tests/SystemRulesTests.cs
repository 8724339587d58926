/*
 * Unit tests that drive the play systems' CanApply/Apply rules directly on a Play object, without
 * a scene. Each test starts from NewPlay, which clears shared statics through TestGame.Reset,
 * initializes the play and advances one half-second engine frame; the expected numbers below
 * assume that half-second frame. Tests that bank values on the PlayFab backend log in first. They
 * later drop the credentials to check that the returned promise rejects. Promises are read at once
 * through TestGame.Value and TestGame.Rejection, so they must settle inside the Apply call.
 */
using PlayFab;
using UnityEngine;
using Xunit;

/// <summary>The play systems' rules as the scripts write them (frames of half a second).</summary>
public class SystemRulesTests
{
    /// <summary>
    /// Reset has to come before the Play is built, so that statics such as the Config instance and
    /// the boost regeneration timer do not carry over from an earlier test.
    /// </summary>
    static Play NewPlay()
    {
        TestGame.Reset();
        var play = new Play();
        play.Init();
        Engine.Step(0.5f);
        return play;
    }

    /// <summary>
    /// The login comes after NewPlay because the Reset inside it forgets all credentials; in the
    /// other order the login would be wiped.
    /// </summary>
    static Play LoggedInPlay()
    {
        Play play = NewPlay();
        TestGame.Login();
        return play;
    }

    [Fact]
    public void BoostDrainsWhileHeldAndRefillsOnlyAfterThreeSeconds()
    {
        Play play = NewPlay();
        InputSystem input = InputSystem.Instance;
        Engine.Step(0.5f);
        // With no boost input yet, consumption does not apply.
        Assert.False(BoostConsumptionSystem.CanApply(play.boost));
        // Writing the input singleton's field directly makes CanApply true without stepping a
        // frame.
        input.boost = 1f;
        Assert.True(BoostConsumptionSystem.CanApply(play.boost));
        BoostConsumptionSystem.Apply(play);
        Assert.Equal(87.5f, play.boost.value);
        // Regeneration is held off while boost is still held.
        Assert.False(BoostRegenerationSystem.CanApply(play.boost));

        input.boost = 0f;
        // Seven half-second Apply calls after release only run down the wait; the value is
        // expected to stay at 87.5.
        for (int frame = 0; frame < 7; frame++)
        {
            Assert.True(BoostRegenerationSystem.CanApply(play.boost));
            BoostRegenerationSystem.Apply(play);
        }
        Assert.Equal(87.5f, play.boost.value);
        BoostRegenerationSystem.Apply(play);
        BoostRegenerationSystem.Apply(play);
        // Each later call adds 25 / 1.5 × 0.5 ≈ 8.333, so two calls give about 104.17, checked to
        // three decimals. The value may pass 100, and CanApply then turns false.
        Assert.Equal(87.5f + 2 * 25f / 1.5f * 0.5f, play.boost.value, 3);
        Assert.False(BoostRegenerationSystem.CanApply(play.boost));
        play.boost.value = 90f;
        // Back under the limit CanApply holds again, yet the next Apply is expected to leave 90
        // unchanged.
        Assert.True(BoostRegenerationSystem.CanApply(play.boost));
        BoostRegenerationSystem.Apply(play);
        Assert.Equal(90f, play.boost.value);

        play.boost.value = 5f;
        // Holding F and stepping a frame shows that the key reaches the boost input through the
        // input system, unlike the direct field write above.
        Input.SetKey(KeyCode.F, true);
        Engine.Step(0.5f);
        Assert.True(BoostConsumptionSystem.CanApply(play.boost));
        Assert.False(BoostRegenerationSystem.CanApply(play.boost));
        BoostConsumptionSystem.Apply(play);
        // A 12.5 drain from 5 gives -7.5: consumption does not clamp at zero, and CanApply is
        // false once the value is negative.
        Assert.Equal(-7.5f, play.boost.value);
        Assert.False(BoostConsumptionSystem.CanApply(play.boost));
    }

    [Fact]
    public void EnergyDrainsInProportionToSpeedUpToSixty()
    {
        Play play = NewPlay();
        // Zero speed drains nothing. At 30 a half-second frame takes 0.75 (100 → 99.25). At 120 it
        // takes 1.5 (99.25 → 97.75), the same as speed 60 would, so speed only counts up to 60.
        EnergyConsumptionSystem.Apply(play, 0f);
        Assert.Equal(100f, play.energy.value);
        EnergyConsumptionSystem.Apply(play, 30f);
        Assert.Equal(99.25f, play.energy.value, 3);
        EnergyConsumptionSystem.Apply(play, 120f);
        Assert.Equal(97.75f, play.energy.value, 3);
        play.energy.value = 0f;
        Assert.False(EnergyConsumptionSystem.CanApply(play.energy));
    }

    [Fact]
    public void OverspeedCoinsAccrueTenASecondAboveTheRulesSpeedAndRoundUp()
    {
        NewPlay();
        // The default threshold is inclusive: 69.9 fails and 70 passes.
        Assert.False(OverspeedCoinsSystem.CanApply(69.9f));
        Assert.True(OverspeedCoinsSystem.CanApply(70f));
        // Changing the rules data is confined to this test because Reset clears the Config
        // singleton.
        Config.Instance.rulesData.minimumSpeedForOverspeed = 50f;
        Assert.True(OverspeedCoinsSystem.CanApply(60f));

        // One half-second frame at 10 coins a second gives 5.
        OverspeedCoinsSystem.Apply();
        Assert.Equal(5, OverspeedCoinsSystem.Value);
        // A 0.01 s frame adds 0.1 to the float total, making 5.1, which Value rounds up to 6.
        Engine.Step(0.01f);
        OverspeedCoinsSystem.Apply();
        Assert.Equal(6, OverspeedCoinsSystem.Value);
        OverspeedCoinsSystem.Reset();
        Assert.Equal(0, OverspeedCoinsSystem.Value);
    }

    [Fact]
    public void WeaponLoadRefillsAtItsRateUntilFull()
    {
        Play play = NewPlay();
        // A full load does not reload.
        Assert.False(WeaponLoadingSystem.CanApply(play));
        play.weaponLoad.Consume();
        Assert.True(WeaponLoadingSystem.CanApply(play));
        WeaponLoadingSystem.Apply(play);
        // After Consume, one half-second Apply is expected to give 5.
        Assert.Equal(5f, play.weaponLoad.value);
        play.weaponLoad.value = 99f;
        WeaponLoadingSystem.Apply(play);
        // From 99 the full 5 is still added, giving 104 rather than stopping at a cap, and
        // CanApply is false afterwards.
        Assert.Equal(104f, play.weaponLoad.value);
        Assert.False(WeaponLoadingSystem.CanApply(play));
    }

    [Fact]
    public void CollectablesOnTheirLayerPayByTagAndBatteriesCapEnergy()
    {
        Play play = NewPlay();
        var item = new GameObject("item") { layer = (int)CollectableMask.Collectable };
        foreach (string tag in new[] { "TwentyFiveCoins", "FiftyCoins", "HundredCoins", "FiveHundredCoins", "Rock" })
        {
            item.tag = tag;
            // The layer alone decides CanApply, so "Rock" passes too but pays nothing. The coin
            // tags add 25 + 50 + 100 + 500 = 675.
            Assert.True(CollectableItemSystem.CanApply(item));
            CollectableItemSystem.Apply(item, play);
        }
        Assert.Equal(675, play.coins.value);

        item.tag = "Battery";
        play.energy.value = 50f;
        CollectableItemSystem.Apply(item, play);
        // A battery adds 33 (50 → 83). The second would reach 116 but stops at 100.
        Assert.Equal(83f, play.energy.value);
        CollectableItemSystem.Apply(item, play);
        Assert.Equal(100f, play.energy.value);
        item.layer = (int)Layer.Player;
        // The Player layer fails CanApply whatever the tag.
        Assert.False(CollectableItemSystem.CanApply(item));
    }

    [Fact]
    public void ArenaIsWonWhenNoRivalIsLeftAndPrizesAreBanked()
    {
        // A login is needed because the prizes are banked on the backend.
        Play play = LoggedInPlay();
        play.SetRivals(new ArenaLevelData());
        Assert.False(ArenaWinSystem.CanApply(play));
        play.rivals.ForEach(rival => rival.isActive = rival.vehicleID == VehicleID.PD);
        // Leaving only the PD rival active is still not a win; the arena is won only once that
        // rival is inactive too.
        Assert.False(ArenaWinSystem.CanApply(play));
        play.GetRivalByVehicleType(VehicleID.PD).isActive = false;
        Assert.True(ArenaWinSystem.CanApply(play));

        var prize = new CatalogPrize(ItemType.Prize, "ArenaWin", "", "", 250);
        // Apply resolves with the banked coin total, expected to be 750 after the 250 prize.
        Assert.Equal(750, TestGame.Value(ArenaWinSystem.Apply(prize)).value);
        Assert.False(FreeModeEndSystem.CanApply(play));
        play.coins.value = 40;
        // Free-mode end applies only when the play earned coins; here 40 are added to 750, giving
        // 790, and the backend holds the same.
        Assert.True(FreeModeEndSystem.CanApply(play));
        Assert.Equal(790, TestGame.Value(FreeModeEndSystem.Apply(play)).value);
        Assert.Equal(790, TestGame.BackendCoins());

        PlayFabClientAPI.ForgetAllCredentials();
        // Without credentials the same call rejects instead of banking.
        Assert.NotNull(TestGame.Rejection(FreeModeEndSystem.Apply(play)));
    }

    [Fact]
    public void InitialInventoryGrantsTravisFreeToAnEmptyInventoryOnly()
    {
        LoggedInPlay();
        var player = new Player();
        // A new player's inventory is empty, so the grant applies.
        Assert.True(InitialInventorySystem.CanApply(player.inventory));
        Inventory inventory = TestGame.Value(InitialInventorySystem.Apply(player));
        Assert.True(inventory.HasVehicle(VehicleID.Travis));
        // Once the inventory holds the vehicle, the grant does not apply again; the backend then
        // holds 500 coins.
        Assert.False(InitialInventorySystem.CanApply(inventory));
        Assert.Equal(500, TestGame.BackendCoins());

        PlayFabClientAPI.ForgetAllCredentials();
        Assert.NotNull(TestGame.Rejection(InitialInventorySystem.Apply(player)));
    }
}
