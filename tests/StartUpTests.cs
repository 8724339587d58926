/*
 * Drives the whole game through the host from a cold start: the loading and privacy screens, what
 * a new and a returning player get, the no-connection screen and its retry, and the tutorial and
 * test launch modes. Each test resets or relaunches first, then clicks and waits by scene path and
 * checks both what is shown and what the backend stored. SavedPlayerData reads the stored user
 * data through the same mapping that the player data service uses.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Firebase.Messaging;
using UnityEngine;
using Xunit;

public class StartUpTests
{
    static PlayerData SavedPlayerData()
    {
        return PlayerDataService.PlayerDataFromPlayFabPlayerData(TestGame.Backend().UserData);
    }

    [Fact]
    public void PrivacyPanelAsksOnceThenTheGameGoesOnByItself()
    {
        TestGame.Reset();
        Host.Start(TestGame.Folder);
        // Sampled every 0.1 s, exactly one of the four loading icons is shown each time, and all
        // four appear within the eight samples.
        var icons = Enumerable.Range(0, 8).Select(i => { TestGame.Run("wait 0.1"); return Enumerable.Range(1, 4).Single(n => TestGame.Shows("LoadScreen/loadingPanel/icon" + n)); }).ToList();
        Assert.Equal(4, icons.Distinct().Count());
        Assert.False(TestGame.Shows("LoadScreen/privacyPanel"));

        // The privacy panel is absent at 0.8 s but present after another 0.7 s, and following its
        // link leaves it open.
        TestGame.Run("wait 0.7");
        TestGame.Click("LoadScreen/privacyPanel/linkButton");
        Assert.Contains("http://privacy.example/privacy.html", Application.OpenedURLs);
        TestGame.Run("wait 2");
        Assert.True(TestGame.Shows("LoadScreen/privacyPanel"));

        // Accepting hides the panel, records the acceptance, and lets loading go on to the title
        // screen with no further input.
        TestGame.Click("LoadScreen/privacyPanel/acceptButton");
        Assert.False(TestGame.Shows("LoadScreen/privacyPanel"));
        Assert.True(GDPRService.GetPrivacyAccepted());
        TestGame.WaitFor("TitleScreen", 10);
        Assert.True(TestGame.Shows("TitleScreen"));

        // Reset(true) keeps the stored acceptance, so the second start never logs the privacy
        // panel.
        TestGame.Reset(true);
        Host.Start(TestGame.Folder);
        string log = TestGame.WaitFor("TitleScreen", 10);
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.DoesNotContain("privacyPanel", log);
    }

    [Fact]
    public void NewPlayerStartsWithTravisAndTheStartingCoins()
    {
        string log = TestGame.Title();

        Assert.Contains("+ Game/View/InitScreen", log);
        Assert.Contains("+ Game/View/LoadingPanel", log);
        Assert.Contains("guest_login", Firebase.Analytics.FirebaseAnalytics.LoggedEvents);
        Assert.Contains("InterstitialAd shown", log);
        // A new player starts with 500 coins, both on screen and on the backend, and is granted
        // Travis once.
        Assert.Equal("500", TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
        Assert.Equal(500, TestGame.BackendCoins());
        Assert.Single(TestGame.Backend().UserInventory, item => item.ItemId == "Travis");
        Assert.True(TestGame.Find<IAPSystem>().IsInitialized);
        PlayerData saved = SavedPlayerData();
        Assert.Equal(1, saved.analyticsData.totalSessions);
        Assert.Equal(6, saved.customizationData.vehiclesCustomizationData.Count);
        AudioSource music = TestGame.Find<AudioSystem>().GetComponents<AudioSource>()[0];
        Assert.Equal("Menus", music.clip.name);
        Assert.True(music.isPlaying);

        // Pausing leaves this counter as it was, and resuming adds one.
        int activations = FB.Activations;
        TestGame.Run("pause");
        Assert.Equal(activations, FB.Activations);
        TestGame.Run("resume");
        Assert.Equal(activations + 1, FB.Activations);

        // Console output is captured around the token callback and restored before asserting, so
        // the printed token can be checked and later output goes back to the console.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        FirebaseMessaging.ReceiveToken("token-1");
        Console.SetOut(console);
        Assert.Contains("token-1", output.ToString());
        Assert.Contains("Received a new message from: sender-1", TestGame.Run("push sender-1"));
    }

    [Fact]
    public void ReturningPlayerGetsSettingsCustomizationAndCoinsBack()
    {
        // The skin change costs 100, which the relaunch must show as 400 coins.
        TestGame.Title();
        TestGame.Click("TitleScreen/settingsButton");
        TestGame.Click("SettingsPanel/musicModeToggleGroup/Off");
        TestGame.Click("SettingsPanel/closeButton");
        TestGame.Click("TitleScreen/playButton");
        TestGame.Click("VehicleSelectionScreen/vehicleCustomizationButton");
        TestGame.Click("VehicleCustomizationScreen/vehicleSkinsPanel/skinsToggleGroup/Red");
        TestGame.Click("VehicleCustomizationScreen/vehicleCustomizationCartPanel/applyButton");
        TestGame.Click("PopUp/button");

        TestGame.Relaunch();

        Game game = TestGame.Find<GameController>().game;
        // Settings come back from the saved data and are applied, so the music source is muted.
        Assert.Equal(AudioMode.Off, Config.settingsData.musicMode);
        Assert.True(TestGame.Find<AudioSystem>().GetComponents<AudioSource>()[0].mute);
        Assert.Equal(SkinID.Red, game.player.playerData.customizationData.GetVehicleCustomizationDataByVehicleID(VehicleID.Travis).skinID);
        Assert.Equal("400", TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
        // The relaunch counts a second session and does not grant Travis again.
        Assert.Equal(2, SavedPlayerData().analyticsData.totalSessions);
        Assert.Single(TestGame.Backend().UserInventory, item => item.ItemId == "Travis");
    }

    [Fact]
    public void NoConnectionScreenUntilTheNetworkIsBack()
    {
        TestGame.Reset();
        Host.Start(TestGame.Folder);
        // Going offline before accepting privacy sends loading to the no-connection screen, and
        // retrying while still offline keeps it there.
        TestGame.Run("offline on", "wait 1.1", "click LoadScreen/privacyPanel/acceptButton");
        TestGame.WaitFor("NoConnectionScreen", 10);
        Assert.True(TestGame.Shows("NoConnectionScreen"));

        TestGame.Click("NoConnectionScreen/tryAgainButton");
        TestGame.Run("wait 1");
        Assert.True(TestGame.Shows("NoConnectionScreen"));
        Assert.False(TestGame.Shows("TitleScreen"));

        TestGame.Run("offline off");
        TestGame.Click("NoConnectionScreen/tryAgainButton");
        TestGame.WaitFor("TitleScreen", 10);
        Assert.True(TestGame.Shows("TitleScreen"));
        // Once back online the game reaches the title, and the rewarded video adds 100 to the
        // starting 500.
        TestGame.Click("TitleScreen/rewardedVideoButton");
        TestGame.Run("wait 0.5");
        Assert.Equal("You've got 100 extra coins", TestGame.Text("PopUp/messageText"));
        Assert.Equal("600", TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
        Assert.Equal(600, TestGame.BackendCoins());

        TestGame.Reset();
        // An unknown catalog version fails only after a delay: nothing is shown 30.1 s after
        // start, and the no-connection screen appears within a further 15 s.
        Config.Instance.catalogVersion = "9.9";
        Host.Start(TestGame.Folder);
        TestGame.Run("wait 1.1", "click LoadScreen/privacyPanel/acceptButton", "wait 29");
        Assert.False(TestGame.Shows("NoConnectionScreen"));
        TestGame.WaitFor("NoConnectionScreen", 15);
        Assert.True(TestGame.Shows("NoConnectionScreen"));
        Assert.False(TestGame.Shows("TitleScreen"));
    }

    [Fact]
    public void TutorialWipesPreferencesAndTestGoesStraightIntoItsLevel()
    {
        TestGame.Title();
        TestGame.Reset(true);
        // The earlier title run accepted privacy and Reset(true) kept it; the tutorial launch
        // still reaches the title but leaves privacy unaccepted, so it wipes the saved
        // preferences.
        Config.Instance.launchMode = LaunchMode.Tutorial;
        TestGame.Launch();
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.False(GDPRService.GetPrivacyAccepted());

        TestGame.Reset();
        Config.Instance.launchMode = LaunchMode.Test;
        // Test mode loads the named level directly: the House level with only the Medic spawned
        // and made current, and after 3 s the joystick input panel is shown.
        Host.SetTestLevel("House Free Medic");
        Host.Start(TestGame.Folder);
        TestGame.Run("wait 1.1", "click LoadScreen/privacyPanel/acceptButton");
        TestGame.WaitFor("LevelScreen", 5);
        Assert.True(TestGame.Shows("LevelScreen"));
        Assert.True(TestGame.Shows("Game/Level/House"));
        Assert.True(TestGame.Shows("Game/Level/Vehicles/Medic"));
        Assert.False(TestGame.Shows("Game/Level/Vehicles/Travis"));
        Assert.Same(Host.Find("Game/Level/Vehicles/Medic"), TestGame.Find<LevelController>().vehiclesController.currentVehicle);
        TestGame.Run("wait 3");
        Assert.True(TestGame.Shows("LevelScreen/inputPanels/joystickInputPanel"));
        Assert.False(TestGame.Shows("TitleScreen"));
    }
}
