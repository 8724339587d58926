/*
 * Plays the house and arena levels through TestGame's scripted input and checks driving, pickups,
 * weapon and boost loads, energy, pausing, the chopper, the camera states and ad loading. Most
 * tests start from House and then read the live run through the Play and Speed helpers, which look
 * up the GameController and LevelController again on each read. Timings are given as waits in
 * seconds. The checks use ranges or rounding wherever physics makes values vary. Coin sums tie the
 * run to the backend: a new player has 500 coins, and fitting the cannon in House costs 300 of
 * them.
 */
using System.Text.RegularExpressions;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class LevelTests
{
    const string HUD = "Game/View/LevelScreen/";
    const string JOYSTICK = HUD + "inputPanels/joystickInputPanel/";
    const string CAR = "Game/Level/Vehicles/Travis";
    const string BALL = CAR + "/TravisCannonBall/Cannonball";

    /// <summary>
    /// Reads the run's state through GameController on each access, so it always follows the run
    /// that is currently active.
    /// </summary>
    static Play Play
    {
        get { return TestGame.Find<GameController>().game.level.play; }
    }

    static float Speed
    {
        get { return TestGame.Find<LevelController>().vehicleController.Speed; }
    }

    /// <summary>A new player on the title; with the cannon fitted to Travis if asked; then a house play up to "Go!". Returns the log.</summary>
    static string House(bool cannon = false)
    {
        TestGame.Title();
        TestGame.Click("TitleScreen/playButton");
        if (cannon)
        {
            TestGame.Run("click Game/View/VehicleSelectionScreen/vehicleCustomizationButton", "click Game/View/VehicleCustomizationScreen/frontAccessoriesPanel/vehicleAccessoryPanel(Clone)/selectButton",
                "click Game/View/VehicleCustomizationScreen/vehicleCustomizationCartPanel/applyButton", "click Game/View/PopUp/button", "click Game/View/StageSelectionScreen/returnButton");
        }
        return TestGame.Run("click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton", "wait 3.5");
    }

    /// <summary>
    /// Simulates Travis touching a named item in the house level.
    /// </summary>
    static void Touch(string item)
    {
        TestGame.Run("touch " + CAR + " Game/Level/House/" + item);
    }

    [Fact]
    public void FreeModeDrivesCollectsDrainsAndBanksItsCoins()
    {
        string log = House(true);
        // The countdown must pass 3, 2, 1 and Go! in that order in the log House returned. The
        // (.|\n)* parts let the match span lines.
        Assert.Matches("countdownText \"3\"(.|\n)*countdownText \"2\"(.|\n)*countdownText \"1\"(.|\n)*countdownText \"Go!\"", log);
        Assert.True(TestGame.Shows(JOYSTICK + "gasButton"));
        Assert.True(TestGame.Shows(HUD + "energyPanel") && TestGame.Shows(HUD + "boostPanel") && TestGame.Shows(HUD + "coinsPanel"));

        // Each touched coin has its collider and renderer disabled, so touching Coin25 a second
        // time adds nothing: 25 + 50 + 100 + 500 = 675.
        foreach (string coin in new[] { "Coin25", "Coin50", "Coin100", "Coin500" })
        {
            Touch(coin);
            Assert.False(Host.Find("Game/Level/House/" + coin).GetComponent<Collider>().enabled);
            Assert.False(Host.Find("Game/Level/House/" + coin).GetComponent<Renderer>().enabled);
        }
        Touch("Coin25");
        Assert.Equal("675", TestGame.Text(HUD + "coinsPanel/coinsValueText"));

        // Firing empties the weapon load to between 0 and 1 and disables the fire button. 10.5
        // seconds later the load is full again.
        TestGame.Click("LevelScreen/weaponPanel/playButton");
        Assert.True(TestGame.Shows(BALL));
        Assert.InRange(Play.weaponLoad.value, 0f, 1f);
        Assert.False(Host.Find(HUD + "weaponPanel/playButton").GetComponent<UnityEngine.UI.Button>().interactable);
        TestGame.Run("wait 10.5");
        Assert.True(Play.weaponLoad.IsFull);

        // Holding boost for one second drains it to 65–80. It then holds still for two more
        // seconds and only rises within the next 1.5 seconds, so the refill starts between 2.5 and
        // 4 seconds after release.
        TestGame.Run("down " + JOYSTICK + "boostButton", "wait 1", "up " + JOYSTICK + "boostButton", "wait 0.5");
        float boost = Play.boost.value;
        Assert.InRange(boost, 65f, 80f);
        TestGame.Run("wait 2");
        Assert.Equal(boost, Play.boost.value);
        TestGame.Run("wait 1.5");
        Assert.True(Play.boost.value > boost);

        // Holding gas brings up the overspeed panel within five seconds. One second later it shows
        // a value from 8 to 13, and braking hides the panel and adds 10 to 20 coins to the 675.
        TestGame.Run("down " + JOYSTICK + "gasButton", "wait 1");
        Assert.True(Speed > 0f);
        TestGame.WaitFor(HUD + "overspeedPanel", 5);
        TestGame.Run("wait 1");
        Assert.InRange(int.Parse(TestGame.Text(HUD + "overspeedPanel/overspeedText")), 8, 13);
        TestGame.Run("up " + JOYSTICK + "gasButton", "down " + JOYSTICK + "brakeButton", "wait 2", "up " + JOYSTICK + "brakeButton");
        Assert.False(TestGame.Shows(HUD + "overspeedPanel"));
        int coins = Play.coins.value;
        Assert.InRange(coins, 675 + 10, 675 + 20);

        // The battery restores 33 energy, capped at 100, so 80 becomes 100 and 50 becomes 83; the
        // check is to one decimal place.
        float energy = Play.energy.value;
        Assert.True(energy < 100f);
        Touch("Battery");
        Assert.Equal(System.Math.Min(100f, energy + 33f), Play.energy.value, 1);

        // Driving on until the battery runs out moves the overspeed coins into the run total.
        // OverspeedCoinsSystem returns to 0, and the count grows past the earlier one.
        TestGame.Run("down " + JOYSTICK + "gasButton");
        TestGame.WaitFor("NoBatteryScreen", 60);
        Assert.Equal(0, OverspeedCoinsSystem.Value);
        int banked = Play.coins.value;
        Assert.True(banked > coins);
        Assert.Equal("5", TestGame.Text("NoBatteryScreen/countdownText"));
        // FailLoads, plus clearing the rewarded video's private loaded field by reflection, leaves
        // no video to show, so continue must keep NoBatteryScreen up. With loads allowed again,
        // continue resumes driving with the coins unchanged and energy refilled to 95–100.
        GoogleMobileAds.Api.MobileAds.FailLoads = true;
        typeof(GoogleMobileAds.Api.Ad).GetField("loaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GoogleMobileAds.Api.RewardBasedVideoAd.Instance, false);
        TestGame.Click("NoBatteryScreen/continueButton");
        TestGame.Run("wait 7");
        Assert.True(TestGame.Shows("NoBatteryScreen"));
        GoogleMobileAds.Api.MobileAds.FailLoads = false;
        TestGame.Click("NoBatteryScreen/continueButton");
        TestGame.Run("wait 4");
        Assert.True(TestGame.Shows(JOYSTICK + "gasButton"));
        Assert.Equal(banked, Play.coins.value);
        Assert.InRange(Play.energy.value, 95f, 100f);

        // Nearly empty energy runs out again, and the countdown must go from 5 to 0. The title
        // then shows, and the backend holds 200 (500 minus the 300 cannon) plus the run's coins.
        Play.energy.value = 0.01f;
        log = TestGame.Run("wait 6.5");
        Assert.Matches("countdownText \"5\"(.|\n)*\"4\"(.|\n)*\"3\"(.|\n)*\"2\"(.|\n)*\"1\"(.|\n)*countdownText \"0\"", log);
        TestGame.Run("wait 0.5");
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.True(Play.coins.value >= coins);
        Assert.Equal(200 + Play.coins.value, TestGame.BackendCoins());
        Assert.Equal((200 + Play.coins.value).ToString(), TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
    }

    [Fact]
    public void PauseContinuesResetsOrExits()
    {
        House();
        Transform car = Host.Find(CAR).transform;
        // Two seconds of gas move the car before the pause.
        TestGame.Run("down " + JOYSTICK + "gasButton", "wait 2", "up " + JOYSTICK + "gasButton");
        TestGame.Click("LevelScreen/inputPanels/pauseButton");
        Vector3 paused = car.position;
        TestGame.Run("wait 1");
        // Positions are compared exactly here, since Assert.Equal goes through Vector3.Equals
        // rather than the tolerant == operator.
        Assert.Equal(paused, car.position);
        Assert.True(TestGame.Shows("PauseScreen/resetButton"));
        Assert.False(TestGame.Shows(JOYSTICK + "gasButton"));
        TestGame.Click("PauseScreen/settingsButton");
        Assert.True(TestGame.Shows("SettingsPanel"));
        TestGame.Click("SettingsPanel/closeButton");

        // Continue hides the pause screen. After the 3.5-second wait, free mode is running again
        // with the controls shown.
        TestGame.Click("PauseScreen/continueButton");
        Assert.False(TestGame.Shows("PauseScreen"));
        TestGame.Run("wait 3.5");
        Assert.IsType<LevelStates.FreeModeState>(TestGame.Current<LevelController>());
        Assert.True(TestGame.Shows(JOYSTICK + "gasButton"));

        Vector3 spawn = Host.Find("Game/Level/House/spawnPoint").transform.position;
        Assert.True(Vector3.Distance(car.position, spawn) > 1f);
        // Reset puts the car back at the spawn point, to two decimal places, without changing the
        // run's overspeed coins.
        int overspeed = Play.overSpeedCoins;
        TestGame.Run("click " + HUD + "inputPanels/pauseButton", "click Game/View/PauseScreen/resetButton", "wait 1");
        Assert.Equal(0f, Vector3.Distance(car.position, spawn), 2);
        Assert.Equal(overspeed, Play.overSpeedCoins);
        Assert.IsType<LevelStates.FreeModeState>(TestGame.Current<LevelController>());
        Assert.True(TestGame.Shows(JOYSTICK + "gasButton"));

        TestGame.Run("click " + HUD + "inputPanels/pauseButton", "click Game/View/PauseScreen/exitButton");
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.False(TestGame.Shows("LevelScreen"));

        // In the arena the pause screen offers exit but no reset button.
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/arenaButton",
            "click Game/View/ArenaModeStartScreen/skipButton", "wait 3.5", "click " + HUD + "inputPanels/pauseButton");
        Assert.True(TestGame.Shows("PauseScreen/exitButton"));
        Assert.False(TestGame.Shows("PauseScreen/resetButton"));
    }

    [Fact]
    public void ChopperShowsItsControlsAndTheirInfoForTwoSeconds()
    {
        TestGame.Title();
        // 6000 extra coins, loaded by Relaunch, pay for Chopper, which is one previous step from
        // Travis.
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { VirtualCurrency = "CO", Amount = 6000 }, result => { }, error => { });
        TestGame.Relaunch();
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/previousVehicleButton", "click Game/View/VehicleSelectionScreen/vehiclePurchasePanel/buyVehicleButton",
            "click Game/View/PopUp/button", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton", "wait 3.1");
        // At 3.1 seconds the chopper panel and its info panel show instead of the joystick. 3.5
        // seconds later the info panel is gone.
        Assert.True(TestGame.Shows(HUD + "inputPanels/chopperInputPanel/gasButton"));
        Assert.True(TestGame.Shows(HUD + "inputPanels/chopperInputPanel/infoPanel"));
        Assert.False(TestGame.Shows(JOYSTICK));
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Chopper"));
        TestGame.Run("wait 3.5");
        Assert.False(TestGame.Shows(HUD + "inputPanels/chopperInputPanel/infoPanel"));
        Assert.True(TestGame.Shows(HUD + "inputPanels/chopperInputPanel/gasButton"));
        Assert.IsType<LevelStates.FreeModeState>(TestGame.Current<LevelController>());

        Transform chopper = Host.Find("Game/Level/Vehicles/Chopper").transform;
        // Vertical is held so the chopper is flying before the pitch keys are tested. Keypad8 must
        // tilt the nose up to a forward.y over 0.3 and climb more than one unit in a second, and
        // Keypad2 must then lose more than one unit.
        TestGame.Run("key Vertical", "wait 1");
        float height = chopper.position.y;
        TestGame.Run("key Keypad8", "wait 1");
        Assert.True(chopper.forward.y > 0.3f);
        Assert.True(chopper.position.y > height + 1f);
        height = chopper.position.y;
        TestGame.Run("unkey Keypad8", "key Keypad2", "wait 1");
        Assert.True(chopper.position.y < height - 1f);
        // With no pitch key held, the chopper must level out and hold its height, both to three
        // decimal places.
        TestGame.Run("unkey Keypad2", "wait 0.1");
        height = chopper.position.y;
        TestGame.Run("wait 1");
        Assert.Equal(0f, chopper.forward.y, 3);
        Assert.Equal(height, chopper.position.y, 3);
    }

    [Fact]
    public void KeyboardDrivesBoostsFiresAndPitches()
    {
        House(true);
        // One second of the Vertical key must pass a speed of 20, and one second of F must spend
        // boost to below 90.
        TestGame.Run("key Vertical", "wait 1");
        Assert.True(Speed > 20f);
        TestGame.Run("key F", "wait 1", "unkey F");
        Assert.True(Play.boost.value < 90f);
        // Key A fires the cannon. The load after the first shot is 0–5, and after 0.5 seconds and
        // another press it is 5–10.
        TestGame.Run("key A", "wait 0.1", "unkey A");
        Assert.True(TestGame.Shows(BALL));
        Assert.InRange(Play.weaponLoad.value, 0f, 5f);
        TestGame.Run("wait 0.5", "key A", "wait 0.1", "unkey A");
        Assert.InRange(Play.weaponLoad.value, 5f, 10f);
        // Holding -Vertical for three seconds must bring the car to a full stop, compared exactly.
        TestGame.Run("unkey Vertical", "key -Vertical", "wait 3");
        Assert.Equal(0f, Speed);
        // Keypad8 and Keypad2 set the keyboard pitch input to 1 and -1, but the car itself must
        // not tilt.
        TestGame.Run("unkey -Vertical", "key Keypad8", "wait 0.1");
        Assert.Equal(1f, TestGame.Find<InputSystem>().keyboardInputData.pitch);
        Assert.Equal(0f, Host.Find(CAR).transform.forward.y);
        TestGame.Run("unkey Keypad8", "key Keypad2", "wait 0.1");
        Assert.Equal(-1f, TestGame.Find<InputSystem>().keyboardInputData.pitch);
    }

    [Fact]
    public void CameraOrbitsTouchOrbitsFollowsAndShowsTheArena()
    {
        TestGame.Title();
        Transform rig = Host.Find("Game/CameraRig").transform;
        Transform car = Host.Find(CAR).transform;
        // On the title the orbit camera moves more than a unit in one second while keeping its
        // distance to the car to one decimal place.
        Assert.IsType<CameraStates.OrbitState>(TestGame.Current<CameraController>());
        Vector3 before = rig.position;
        TestGame.Run("wait 1");
        Assert.True(Vector3.Distance(before, rig.position) > 1f);
        Assert.Equal(Vector3.Distance(before, car.position), Vector3.Distance(rig.position, car.position), 1);

        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/vehicleCustomizationButton");
        // The touch camera must not move without input, compared exactly, and a drag of -1000 must
        // move it more than a unit.
        Assert.IsType<CameraStates.TouchState>(TestGame.Current<CameraController>());
        before = rig.position;
        TestGame.Run("wait 0.5");
        Assert.Equal(before, rig.position);
        TestGame.Run("drag -1000 0", "wait 0.5");
        Assert.True(Vector3.Distance(before, rig.position) > 1f);

        TestGame.Run("click Game/View/VehicleCustomizationScreen/returnButton", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton", "wait 3.5");
        // While following, three seconds of gas must widen the field of view by more than 5 and
        // keep the rig 3–12 units from the car. A positive dot product between the car's forward
        // and the rig-to-car vector places the rig behind the car.
        Assert.IsType<CameraStates.FollowState>(TestGame.Current<CameraController>());
        Camera cam = Host.Find("Game/CameraRig/Camera").GetComponent<Camera>();
        float fov = cam.fieldOfView;
        TestGame.Run("down " + JOYSTICK + "gasButton", "wait 3");
        Assert.True(cam.fieldOfView > fov + 5f);
        Assert.True(Vector3.Distance(Host.Find("Game/Level/House/spawnPoint").transform.position, car.position) > 20f);
        Assert.InRange(Vector3.Distance(rig.position, car.position), 3f, 12f);
        Assert.True(Vector3.Dot(car.forward, car.position - rig.position) > 0f);

        TestGame.Run("click " + HUD + "inputPanels/pauseButton", "click Game/View/PauseScreen/exitButton", "click Game/View/TitleScreen/playButton",
            "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/arenaButton", "wait 0.1");
        // The arena intro starts with the static camera at CameraHigh facing the arena centre; a
        // dot product over 0.99 allows about 8 degrees off. The camera reaches CameraSide by 6.2
        // seconds and follows the car 3 seconds later.
        Assert.IsType<CameraStates.StaticState>(TestGame.Current<CameraController>());
        Assert.Equal(0f, Vector3.Distance(Host.Find("Game/Level/Arena/CameraHigh").transform.position, rig.position), 2);
        Assert.True(Vector3.Dot(rig.forward, (Host.Find("Game/Level/Arena").transform.position - rig.position).normalized) > 0.99f);
        TestGame.Run("wait 6.2");
        Assert.Equal(0f, Vector3.Distance(Host.Find("Game/Level/Arena/CameraSide").transform.position, rig.position), 1);
        TestGame.Run("wait 3");
        Assert.IsType<CameraStates.FollowState>(TestGame.Current<CameraController>());
    }

    [Fact]
    public void AdsRetryFailedLoadsUpToTheLimitAndReloadAfterShowing()
    {
        TestGame.Reset();
        GoogleMobileAds.Api.MobileAds.FailLoads = true;
        // With every ad load failing, the log ten seconds after launch must hold exactly 9 No fill
        // entries and no shown ad.
        string log = TestGame.Launch() + TestGame.Run("wait 10");
        Assert.Equal(9, Regex.Matches(log, "No fill").Count);
        Assert.DoesNotContain(" shown", log);
        GoogleMobileAds.Api.MobileAds.FailLoads = false;
        // Once loads succeed, the rewarded video can be shown.
        Assert.Contains("RewardBasedVideoAd shown", TestGame.Click("TitleScreen/rewardedVideoButton") + TestGame.Run("wait 1"));

        // Title starts a new player and shows an interstitial. Two rewarded videos then add 100
        // each, so the backend holds 500 + 200 = 700.
        log = TestGame.Title();
        Assert.Contains("InterstitialAd shown", log);
        for (int i = 0; i < 2; i++)
        {
            log = TestGame.Click("TitleScreen/rewardedVideoButton") + TestGame.Run("wait 1", "click Game/View/PopUp/button");
            Assert.Contains("RewardBasedVideoAd shown", log);
        }
        Assert.Equal(700, TestGame.BackendCoins());
        // Leaving a house play through the pause menu must show an interstitial again.
        log = TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton",
            "wait 3.5", "click " + HUD + "inputPanels/pauseButton", "click Game/View/PauseScreen/exitButton", "wait 0.1");
        Assert.Contains("InterstitialAd shown", log);
    }
}
