/*
 * Plays one arena round from start to end through TestGame script commands and checks the game's
 * state after each step. The steps cover the flyover intro, the release of the five rivals and
 * their chase, the win screen and its coin count, a replay that ends in game over, a continue that
 * respawns the player car, and the return to the title. Rivals are looked up as "(Clone)" objects
 * under the arena's Rivals folder, so the helpers work only after the arena has spawned them. All
 * steps share one running game, so each assertion depends on the waits and clicks before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
    const string RIVALS = "Game/Level/Arena/Rivals/";
    static readonly string[] Rivals = { "Monster", "Medic", "Chief", "Iceberg", "PD" };

    /// <summary>
    /// Reads canControl on the rival's RCC_CarControllerV3, which is the flag the test uses to tell
    /// a held rival from a released one.
    /// </summary>
    static bool Released(string rival)
    {
        return Host.Find(RIVALS + rival + "(Clone)").GetComponent<RCC_CarControllerV3>().canControl;
    }

    /// <summary>
    /// Straight-line distance from a rival to the player car Travis, used to check that the rivals
    /// close in.
    /// </summary>
    static float Distance(string rival)
    {
        return Vector3.Distance(Host.Find(RIVALS + rival + "(Clone)").transform.position, Host.Find("Game/Level/Vehicles/Travis").transform.position);
    }

    [Fact]
    public void ArenaFlyoverRivalsWinGameOverAndRespawn()
    {
        TestGame.Title();
        // After the 8.5-second wait the skip button must still be up. One more second must end the
        // start screen, and the rivals stay held until three seconds after that.
        TestGame.Run("click Game/View/TitleScreen/playButton", "click Game/View/VehicleSelectionScreen/vehicleSelectionPanel/selectButton", "click Game/View/StageSelectionScreen/arenaButton", "wait 8.5");
        Assert.True(TestGame.Shows("ArenaModeStartScreen/skipButton"));
        TestGame.Run("wait 1");
        Assert.False(TestGame.Shows("ArenaModeStartScreen"));
        Assert.DoesNotContain(Rivals, Released);
        TestGame.Run("wait 3");
        Assert.All(Rivals, rival => Assert.True(Released(rival)));
        // Firing with key A while Travis has no weapon fitted must not put an exception into the
        // log.
        Assert.DoesNotContain("Exception", TestGame.Run("key A", "wait 0.1", "unkey A"));
        Assert.Equal("5 / 5", TestGame.Text("LevelScreen/rivalsPanel/rivalsValueText"));
        // Takes a snapshot of each rival's distance. One second later every rival must be more
        // than one unit closer, so a rival at 30 must be under 29.
        float[] distances = Rivals.Select(Distance).ToArray();
        TestGame.Run("wait 1");
        Assert.All(Rivals, rival => Assert.True(Distance(rival) < distances[System.Array.IndexOf(Rivals, rival)] - 1f));

        // Pushing one rival into the DeadZone drops the counter from 5 / 5 to 4 / 5. The other
        // four follow, which ends the round and switches the camera to its static state.
        TestGame.Run("touch " + RIVALS + "Monster(Clone) Game/Level/Arena/DeadZone");
        Assert.Equal("4 / 5", TestGame.Text("LevelScreen/rivalsPanel/rivalsValueText"));
        foreach (string rival in Rivals.Skip(1))
        {
            TestGame.Run("touch " + RIVALS + rival + "(Clone) Game/Level/Arena/DeadZone");
        }
        Assert.IsType<CameraStates.StaticState>(TestGame.Current<CameraController>());
        // The win screen counts its coins up. The log must show 50 on the way while the final text
        // reads 250, and the camera must sit at CameraStart to within one decimal place.
        string log = TestGame.WaitFor("ArenaWinScreen", 3) + TestGame.Run("wait 2");
        Assert.Contains("coinsText \"50\"", log);
        Assert.Equal("250", TestGame.Text("ArenaWinScreen/coinsText"));
        Assert.Equal(0f, Vector3.Distance(Host.Find("Game/CameraRig").transform.position, Host.Find("Game/Level/Arena/CameraStart").transform.position), 1);

        TestGame.Click("ArenaWinScreen/replayButton");
        Assert.True(TestGame.Shows("ArenaModeStartScreen"));
        // Replay credits the win to the backend: a new player's 500 plus 250 gives 750.
        Assert.Equal(750, TestGame.BackendCoins());
        TestGame.Run("click Game/View/ArenaModeStartScreen/skipButton", "wait 3.5", "touch Game/Level/Vehicles/Travis Game/Level/Arena/DeadZone");
        // Losing the car opens GameOverScreen with a continue timer that shows 3 and then, 1.2
        // seconds later, 2.
        log = TestGame.WaitFor("GameOverScreen", 3) + TestGame.Run("wait 1.2");
        Assert.Contains("continueTimerText \"3\"", log);
        Assert.Equal("2", TestGame.Text("GameOverScreen/continueTimerText"));

        // Continuing must restore the arena mode and put Travis back at the spawn point to within
        // one decimal place.
        TestGame.Click("GameOverScreen/continueButton");
        TestGame.Run("wait 3.5");
        Assert.False(TestGame.Shows("GameOverScreen"));
        Assert.IsType<LevelStates.ArenaModeState>(TestGame.Current<LevelController>());
        Assert.Equal(0f, Vector3.Distance(Host.Find("Game/Level/Vehicles/Travis").transform.position, Host.Find("Game/Level/Arena/spawnPoint").transform.position), 1);

        // A second loss is ended through the return button, and the title must then show the same
        // 750 the backend holds.
        TestGame.Run("touch Game/Level/Vehicles/Travis Game/Level/Arena/DeadZone");
        TestGame.WaitFor("GameOverScreen/returnButton", 3);
        TestGame.Click("GameOverScreen/returnButton");
        Assert.True(TestGame.Shows("TitleScreen"));
        Assert.Equal("750", TestGame.Text("TitleScreen/playerCoinsPanel/coinsText"));
    }
}
