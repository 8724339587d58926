/*
 * Prepares the loaded player before the title screen. It grants an initial inventory when allowed,
 * counts the session, and builds vehicle customization data when none exists. Each step bumps the
 * state counter. The coroutine then saves the player data and moves to TitleState, or asks for
 * NoConnectionState after INIT_SECS.
 */
using System.Collections;
using UnityEngine;

namespace GameStates
{
  public class PlayerInitState : BaseState
  {
    /// <summary>
    /// The three steps are the initial inventory, the analytics and the customization data.
    /// </summary>
    private const int READY = 3;

    private const int INIT_SECS = 10;

    private int state;

    private float secs;

    public override void Enter()
    {
      base.Enter();
      // The coroutine starts first because its state reset runs at once. The analytics and
      // customization steps count synchronously, so a later start would erase those counts.
      StartCoroutine(ToNextScreenRoutine());

      initScreenController.Show();
      loadingPanelController.Show();

      ApplyInitialInventorySystem();
      ApplyPlayerAnalyticsSystems();
      InitPlayerCustomizationData();
    }

    public override void Exit()
    {
      base.Exit();
      initScreenController.Hide();
      loadingPanelController.Hide();
      StopAllCoroutines();
    }

    public IEnumerator ToNextScreenRoutine()
    {
      state = 0;
      secs = 0;
      while (state < READY)
      {
        yield return new WaitForSeconds(0.1f);
        secs += 0.1f;
        Debug.LogWarning("ToNextScreen " + state);

        if (secs > INIT_SECS)
        {
          gameController.ToNoConnectionState();
        }
      }

      PlayerDataService.SetPlayerData(game.player.playerData);

      gameController.ToTitleState();
    }

    private void ApplyInitialInventorySystem()
    {
      if (InitialInventorySystem.CanApply(game.player.inventory))
      {
        InitialInventorySystem.Apply(game.player)
        .Then(inventory =>
        {
          game.player.inventory = inventory;
          state++;
        })
        .Catch(Debug.LogException);
      }
      else
      {
        state++;
      }
    }

    private void ApplyPlayerAnalyticsSystems()
    {
      // A session count of 0 marks a first launch, which records privacy as accepted before the
      // count becomes 1.
      if (game.player.playerData.analyticsData.totalSessions == 0)
      {
        game.player.playerData.hasAcceptedPrivacy = true;
      }

      game.player.playerData.analyticsData.totalSessions++;
      state++;
    }

    private void InitPlayerCustomizationData()
    {
      // The data is built only when no vehicle entries exist, so saved customizations are kept.
      if (game.player.playerData.customizationData.vehiclesCustomizationData.Count <= 0)
      {
        game.player.playerData.customizationData.Init(game.catalog);
      }

      state++;
    }
  }
}
