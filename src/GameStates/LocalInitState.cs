/*
 * First startup step. It shows the loading screens, initializes ads and login, then branches on
 * Config's launch mode. Production and Tutorial first check connectivity with a web request, then
 * try a guest login. Test mode sets up the configured level and vehicle and goes straight to
 * LevelState.
 */
using System;
using System.Collections;
using UnityEngine;

namespace GameStates
{
  public class LocalInitState : BaseState
  {
    public override void Enter()
    {
      base.Enter();

      initScreenController.Show();
      loadingPanelController.Show();

      InitSystems();
      ToLaunchMode();
    }

    public void ToLaunchMode()
   {
      switch (Config.Instance.launchMode)
      {
        case LaunchMode.Production:
          StartCoroutine(NoConnectionRoutine(GuestLogin, gameController.ToNoConnectionState));
          break;

        case LaunchMode.Test:
          SetTestModeLevel();
          gameController.ToLevelState();
          break;

        case LaunchMode.Tutorial:
          // Tutorial mode wipes every PlayerPrefs key first, including GDPRService's privacy flag.
          PlayerPrefs.DeleteAll();
          StartCoroutine(NoConnectionRoutine(GuestLogin, gameController.ToNoConnectionState));
          break;
      }
    }

    public override void Exit()
    {
      base.Exit();
      StopAllCoroutines();
      initScreenController.Hide();
      loadingPanelController.Hide();
    }

    private IEnumerator NoConnectionRoutine(Action OnSuccess, Action OnError)
    {
      var www = new WWW("https://google.com/");

      yield return www;
      // Any request error counts as offline, and the request is disposed after either callback has
      // run.
      if (www.error == null)
      {
        OnSuccess();
      }
      else
      {
        OnError();
      }
      www.Dispose();
    }

    private void InitSystems()
    {
      AdSystem.Instance.Init(Config.Instance.AdSystemAppID);
      LoginService.Init();
    }

    /// <summary>
    /// A guest login keyed to the device ID. Success moves on to DataInitState, and a failure is
    /// logged and leads to NoConnectionState.
    /// </summary>
    private void GuestLogin()
    {
      LoginService.LoginWithCustomID(Config.Instance.deviceID)
      .Then(() =>
      {
        gameController.ToDataInitState();
      })
      .Catch(ex =>
      {
        Debug.LogException(ex);
        gameController.ToNoConnectionState();
      });

      // The event is logged as soon as the login request starts, before its result is known.
      FirebaseSystem.LogEvent("guest_login");
    }

    private void SetTestModeLevel()
    {
      game.level.stageType = Config.testLevelData.stageType;
      game.level.gameMode = Config.testLevelData.gameMode;
      game.level.vehicleID = Config.testLevelData.vehicleID;
      // Test mode skips data loading, so the vehicle is shown at the garage spawn point straight
      // from the test level data.
      levelController.vehiclesController.Show(game.level.vehicleID, levelController.GarageStageController.spawnPoint, null);
    }
  }
}
