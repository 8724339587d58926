/*
 * End-to-end tests that run the whole game through TestGame. Title starts a new player at the
 * title screen, and Relaunch starts the same player again with the save folder kept. Click takes
 * paths relative to Game/View, while Run sends host commands as written, so those carry full
 * paths. PlayWithRespawn and BackToTitle script flows that are repeated, and the rate-us and
 * cross-promo panels are checked after specific counts of plays, returns to the title and
 * launches. Results are read from visible objects, from the URLs recorded on Application and from
 * files in the save folder. Saved data is read from what the backend returns through Backend.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Relative to Game/View: Shows and Click add that prefix themselves, but Run does not, so it
    /// is prefixed by hand there.
    /// </summary>
    const string CROSS_PROMO = "CrossPromoPanel/crossPromoTitlePanel";

    static AnalyticsData SavedAnalytics()
    {
        // Parses the backend's user data the way the game does, so the asserts check what reached
        // the backend rather than in-memory state.
        return PlayerDataService.PlayerDataFromPlayFabPlayerData(TestGame.Backend().UserData).analyticsData;
    }

    /// <summary>A house play whose battery runs out (set almost empty), continued by a rewarded video, then left through pause.</summary>
    static void PlayWithRespawn()
    {
        // The 3.5 s wait lets the house level load before its play is reached through
        // GameController.
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton", "wait 3.5");
        // With almost no battery, the half second of held gas empties it and brings up the
        // no-battery screen.
        TestGame.Find<GameController>().game.level.play.energy.value = 0.01f;
        // The continue button is the rewarded-video continue; the 4 s wait lets the respawn
        // finish.
        TestGame.Run("down Game/View/LevelScreen/inputPanels/joystickInputPanel/gasButton", "wait 0.5", "click Game/View/NoBatteryScreen/continueButton", "wait 4");
        TestGame.Run("click Game/View/LevelScreen/inputPanels/pauseButton", "click Game/View/PauseScreen/exitButton", "wait 0.5");
    }

    static void BackToTitle()
    {
        // Opening vehicle selection and returning brings the title back without a play; the
        // cross-promo checks count these returns.
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/returnButton", "wait 0.5");
    }

    [Fact]
    public void TitleButtonsLeadOnAndRewardedVideoPaysItsPrize()
    {
        TestGame.Title();
        TestGame.Click("TitleScreen/settingsButton");
        Assert.True(TestGame.Shows("SettingsPanel"));
        TestGame.Click("SettingsPanel/closeButton");
        TestGame.Click("TitleScreen/rateUsButton");
        TestGame.Click("TitleScreen/facebookButton");
        // OpenedURLs records links in the order they were opened.
        Assert.Equal(new[] { "https://example.com/store/rc-driver", "https://example.com/facebook/examplegames" }, Application.OpenedURLs);

        TestGame.Click("TitleScreen/rewardedVideoButton");
        TestGame.Run("wait 0.5");
        Assert.Equal("You've got 100 extra coins", TestGame.Text("PopUp/messageText"));
        // The 0.5 s wait lets the video pay 100, taking the new player's 500 coins to 600, both on
        // screen and on the backend.
        Assert.Equal("600", TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
        Assert.Equal(600, TestGame.BackendCoins());
        TestGame.Click("PopUp/button");

        TestGame.Click("TitleScreen/playButton");
        Assert.True(TestGame.Shows("VehicleSelectionScreen"));
        TestGame.Click("VehicleSelectionScreen/returnButton");
        TestGame.Click("TitleScreen/playerCoinsPanel/buyCoinsButton");
        Assert.True(TestGame.Shows("IAPMarketScreen"));
        // Buying coins replaces the title screen with the IAP market rather than overlaying it.
        Assert.False(TestGame.Shows("TitleScreen"));
    }

    [Fact]
    public void RateUsAfterARespawnThenCrossPromoByItsRules()
    {
        TestGame.Title();
        // A first launch shows no cross-promo.
        Assert.False(TestGame.Shows(CROSS_PROMO));
        PlayWithRespawn();
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.True(TestGame.Shows("RateUsPanel/likePanel"));
        // After a respawn the rate-us panel shows, and the cross-promo stays hidden.
        Assert.False(TestGame.Shows(CROSS_PROMO));
        TestGame.Run("click Game/View/RateUsPanel/likePanel/likeNoButton", "click Game/View/RateUsPanel/whyPanel/whyNoButton");

        BackToTitle();
        Assert.False(TestGame.Shows("RateUsPanel"));
        // The next return shows the cross-promo and not rate-us, which was declined twice.
        Assert.True(TestGame.Shows(CROSS_PROMO));
        TestGame.Click("CrossPromoPanel/returnButton");
        Assert.False(TestGame.Shows(CROSS_PROMO));

        TestGame.Relaunch();
        // The first relaunch shows no cross-promo; the second one does.
        Assert.False(TestGame.Shows(CROSS_PROMO));
        TestGame.Relaunch();
        Assert.True(TestGame.Shows(CROSS_PROMO));
        var urls = Enumerable.Range(0, 3).Select(i =>
        {
            Application.OpenedURLs.Clear();
            // Each pass opens the current title's link and then steps right, so three passes
            // collect one link per title.
            TestGame.Run("click Game/View/" + CROSS_PROMO + "/titleButton", "click Game/View/CrossPromoPanel/rightButton");
            return Application.OpenedURLs.Single();
        }).ToList();
        Assert.Equal(3, urls.Distinct().Count());
        TestGame.Run("click Game/View/CrossPromoPanel/leftButton", "click Game/View/" + CROSS_PROMO + "/titleButton");
        // Stepping left undoes the last step right, so the title opens the third link again.
        Assert.Equal(urls[2], Application.OpenedURLs.Last());

        BackToTitle();
        Assert.True(TestGame.Shows(CROSS_PROMO));
        TestGame.Click("CrossPromoPanel/returnButton");
        BackToTitle();
        // Once closed with its return button, the cross-promo does not come back on the following
        // return.
        Assert.False(TestGame.Shows(CROSS_PROMO));
    }

    [Fact]
    public void RateUsPanelOpensTheStoreOrTheMailAndSavesIt()
    {
        TestGame.Title();
        PlayWithRespawn();
        TestGame.Click("RateUsPanel/likePanel/likeNoButton");
        Assert.True(TestGame.Shows("RateUsPanel/whyPanel"));
        Assert.False(TestGame.Shows("RateUsPanel/likePanel"));
        // Answering no and then yes opens the mail link, closes the panel and saves hasMailedUs to
        // the backend.
        TestGame.Click("RateUsPanel/whyPanel/whyYesButton");
        Assert.Contains("mailto:support@example.com", Application.OpenedURLs);
        Assert.False(TestGame.Shows("RateUsPanel"));
        Assert.True(SavedAnalytics().hasMailedUs);

        PlayWithRespawn();
        // A later respawn brings the panel back; declining both questions closes it and leaves
        // hasRatedUs false.
        TestGame.Run("click Game/View/RateUsPanel/likePanel/likeNoButton", "click Game/View/RateUsPanel/whyPanel/whyNoButton");
        Assert.False(TestGame.Shows("RateUsPanel"));
        Assert.False(SavedAnalytics().hasRatedUs);

        PlayWithRespawn();
        TestGame.Click("RateUsPanel/likePanel/likeYesButton");
        Assert.Contains("https://example.com/store/rc-driver", Application.OpenedURLs);
        Assert.False(TestGame.Shows("RateUsPanel"));
        // Liking the game opens the store link and saves hasRatedUs.
        Assert.True(SavedAnalytics().hasRatedUs);
    }

    [Fact]
    public void MoreGamesButtonsOpenTheirLinksAndImagesAreCachedOnce()
    {
        TestGame.Title();
        string[] buttons = { "", "#1", "#2" };
        foreach (string button in buttons)
        {
            // The cloned buttons share a name, so the empty, "#1" and "#2" suffixes pick each of
            // them.
            TestGame.Click("MoreGamesPanel/titlesPanel/moreGamesButton(Clone)" + button);
        }
        Assert.Equal(new[] { "https://example.com/games/roof-runner", "https://example.com/games/puddle-jump", "https://example.com/games/tiny-trucks" }, Application.OpenedURLs);
        string cache = Path.Combine(TestGame.Folder, "PromoTitleImages");
        // One image file per promoted title is written to the cache folder.
        Assert.Equal(new[] { "PuddleJump", "RoofRunner", "TinyTrucks" }, Directory.GetFiles(cache).Select(Path.GetFileName).OrderBy(name => name));

        foreach (string file in Directory.GetFiles(cache))
        {
            File.WriteAllText(file, "cached");
        }
        TestGame.Relaunch();
        Assert.True(TestGame.Shows("MoreGamesPanel/titlesPanel/moreGamesButton(Clone)#2"));
        // After the files are overwritten and the game relaunched, they still read "cached", so
        // images already on disk are not downloaded again.
        Assert.All(Directory.GetFiles(cache), file => Assert.Equal("cached", File.ReadAllText(file)));
    }

    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        TestGame.Title();
        TestGame.Click("TitleScreen/settingsButton");
        foreach (string option in new[] { "inputModeToggleGroup/Tilt", "cameraModeToggleGroup/RC", "musicModeToggleGroup/Off", "sfxsModeToggleGroup/Off", "qualityLevelToggleGroup/High" })
        {
            TestGame.Click("SettingsPanel/" + option);
        }
        AudioSource[] sources = TestGame.Find<AudioSystem>().GetComponents<AudioSource>();
        // With music and sound effects off, both audio sources on the AudioSystem are muted.
        Assert.True(sources[0].mute);
        Assert.True(sources[1].mute);
        // Each choice is read back from the backend's saved settings.
        SettingsData saved = PlayerDataService.PlayerDataFromPlayFabPlayerData(TestGame.Backend().UserData).settingsData;
        Assert.Equal(InputMode.Tilt, saved.inputMode);
        Assert.Equal(CameraMode.RC, saved.cameraMode);
        Assert.Equal(AudioMode.Off, saved.musicMode);
        Assert.Equal(AudioMode.Off, saved.sfxsMode);
        Assert.Equal(QualityLevel.High, saved.qualityLevel);

        TestGame.Run("click Game/View/SettingsPanel/closeButton", "click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/houseButton", "wait 3.5");
        Assert.True(TestGame.Shows("LevelScreen/inputPanels/tiltInputPanel"));
        Assert.False(TestGame.Shows("LevelScreen/inputPanels/joystickInputPanel"));
        // In the level, tilt mode shows the tilt panel instead of the joystick, and the follow
        // camera uses its RC follow data.
        var follow = Assert.IsType<CameraStates.FollowState>(TestGame.Current<CameraController>());
        Assert.Same(follow.rcCameraFollowData, follow.currentCameraFollowData);
    }
}
