/*
 * Loads the remote data needed before play: the catalog (followed by IAP setup), publisher data,
 * rules data and the saved player. Each arrives as a promise that bumps the shared state counter.
 * A coroutine polls that counter every 0.1 s. When the counter reaches READY, the coroutine starts
 * audio and ads, sets up the promo, rate-us and settings panels, and moves to PlayerInitState.
 * Past INIT_SECS it asks for NoConnectionState.
 */
using System.Collections;
using UnityEngine;

namespace GameStates
{
  public class DataInitState : BaseState
  {
    // Number of total jobs to 'check'.
    const int READY = 5;

    const int INIT_SECS = 30;

    private int state;

    private float secs;

    public override void Enter()
    {
      base.Enter();
      state = 0;

      // The coroutine starts before the requests. Its reset of state and secs runs immediately, up
      // to the first yield, so it cannot wipe out counts from a request that completes at once.
      StartCoroutine(ToNextScreenRoutine());

      initScreenController.Show();
      loadingPanelController.Show();

      CatalogService.GetCatalog()
      .Then(catalog =>
      {
        game.catalog = catalog;
        InitIAPSystem();
        state++;
      })
      .Catch(Debug.LogException);

      PublisherDataService.GetPublisherData()
      .Then(publisherData =>
      {
        game.publisherData = publisherData;
        state++;
      })
      .Catch(Debug.LogException);

      RulesDataService.GetRulesData()
      .Then(rulesData =>
      {
        Config.Instance.rulesData = rulesData;
        state++;
      })
      .Catch(Debug.LogException);

      PlayerService.GetPlayer()
      .Then(player =>
      {
        game.player.inventory = player.inventory;
        game.player.playerData = player.playerData;
        game.player.coins = player.coins;
        Config.settingsData = player.playerData.settingsData;
        state++;
      })
      .Catch(ex =>
      {
        Debug.LogException(ex);
        // A failed player load is logged but still counted, so the flow goes on with whatever data
        // game.player already held.
        state++;
      });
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
      // The five counts are catalog, IAP items, publisher, rules and player. A failed catalog,
      // publisher, rules or IAP request adds nothing, which leaves the count short of 5 until the
      // timeout branch fires after about 300 ticks of 0.1 s.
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

      InitSystems();
      InitUI();

      gameController.ToPlayerInitState();
    }

    private void InitSystems()
    {
      AudioSystem.Instance.Init(game.player.playerData.settingsData);
      AdSystem.Instance.ShowBanner();
      AdSystem.Instance.ShowInterstitialVideo();
    }

    private void InitUI()
    {
      moreGamesPanelController.Init(game.publisherData.moreGamesPanelData);
      crossPromoPanelController.Init(game.publisherData.crossPromoPanelData);

      rateUsPanelController.Init(game.publisherData, game.player.playerData);

      settingsPanelController.Init(() =>
      {
        game.player.playerData.settingsData = Config.settingsData;
        PlayerDataService.SetPlayerData(game.player.playerData);
      });
    }

    private void InitIAPSystem()
    {
      // The IAP step adds its own count apart from the catalog's, so a successful catalog load
      // yields two of the five.
      if (IAPSystem.Instance.IsInitialized)
      {
        state++;
        game.catalog.iapItems = IAPSystem.Instance.catalogIAPItems;
      }
      else
      {
        IAPSystem.Instance.Init(game.catalog.iapItems)
        .Then(iapItems =>
        {
          game.catalog.iapItems = iapItems;
          state++;
        })
        .Catch(Debug.LogException);
      }
    }
  }
}
