/*
 * Title screen state. On entry it orbits the camera around the current vehicle, shows the title
 * screen with the player's coins, switches the level to its garage and plays menu music. It then
 * shows either the rate-us panel or a cross-promo panel. Its handlers go to vehicle selection to
 * play, open settings, open the store or Facebook link from publisher data, enter the coin market,
 * or show a rewarded video.
 */
using UnityEngine;

namespace GameStates
{
  public class TitleState : BaseState
  {
    public override void Enter()
    {
      base.Enter();
      // The camera targets vehiclesController.currentVehicle, so a vehicle must already be shown
      // when this state is entered.
      CameraController.Instance.ToOrbitState(levelController.vehiclesController.currentVehicle.transform);
      titleScreenController.Show(game.player.coins);
      moreGamesPanelController.Show();
      levelController.ToGarageState();
      AudioSystem.Instance.PlayAudioClip("Menus", AudioLayer.Music, false);
      ShowPromoPanels();
    }

    public override void Exit()
    {
      base.Exit();
      titleScreenController.Hide();
    }

    // Events
    public void OnPlayButtonClickEvent()
    {
      gameController.ToVehicleSelectionState();
    }

    public void OnSettingsButtonClickEvent()
    {
      settingsPanelController.Show();
    }

    public void OnRateUsButtonClickEvent()
    {
      FirebaseSystem.LogEvent("title_rate_us_button");
      // Both links are read from game.publisherData, which DataInitState fills before the title is
      // reached.
      Application.OpenURL(game.publisherData.googlePlayURL);
    }

    public void OnFacebookButtonClickEvent()
    {
      FirebaseSystem.LogEvent("title_facebook_button");
      Application.OpenURL(game.publisherData.facebookURL);
    }

    public void OnBuyCoinsButtonClickEvent()
    {
      FirebaseSystem.LogEvent("title_buy_coins_button");
      gameController.ToIAPMarketState();
    }

    public void OnRewardedVideoButtonClickEvent()
    {
      FirebaseSystem.LogEvent("title_rewarded_video_button");
      AdSystem.Instance.ShowRewardedVideo(OnRewardedVideoCompleted, null);
    }

    // Add event listeners
    protected override void AddListeners()
    {
      TitleScreenController.PlayButtonClickEvent +=
          new TitleScreenController.PlayButtonClickEventHandler(OnPlayButtonClickEvent);
      TitleScreenController.SettingsButtonClickEvent +=
          new TitleScreenController.SettingsButtonClickEventHandler(OnSettingsButtonClickEvent);
      TitleScreenController.RateUsButtonClickEvent +=
          new TitleScreenController.RateUsButtonClickEventHandler(OnRateUsButtonClickEvent);
      TitleScreenController.FacebookButtonClickEvent +=
          new TitleScreenController.FacebookButtonClickEventHandler(OnFacebookButtonClickEvent);
      TitleScreenController.RewardedVideoButtonClickEvent +=
          new TitleScreenController.RewardedVideoButtonClickEventHandler(OnRewardedVideoButtonClickEvent);

      // The buy-coins button belongs to PlayerCoinsPanelController, not to the title screen, so it
      // is wired separately here.
      PlayerCoinsPanelController.BuyCoinsButtonClickEvent +=
          new PlayerCoinsPanelController.BuyCoinsButtonClickEventHandler(OnBuyCoinsButtonClickEvent);
    }

    // Remove event listeners
    protected override void RemoveListeners()
    {
      TitleScreenController.PlayButtonClickEvent -=
          new TitleScreenController.PlayButtonClickEventHandler(OnPlayButtonClickEvent);
      TitleScreenController.SettingsButtonClickEvent -=
          new TitleScreenController.SettingsButtonClickEventHandler(OnSettingsButtonClickEvent);
      TitleScreenController.RateUsButtonClickEvent -=
          new TitleScreenController.RateUsButtonClickEventHandler(OnRateUsButtonClickEvent);
      TitleScreenController.FacebookButtonClickEvent -=
          new TitleScreenController.FacebookButtonClickEventHandler(OnFacebookButtonClickEvent);
      TitleScreenController.RewardedVideoButtonClickEvent -=
          new TitleScreenController.RewardedVideoButtonClickEventHandler(OnRewardedVideoButtonClickEvent);

      PlayerCoinsPanelController.BuyCoinsButtonClickEvent -=
          new PlayerCoinsPanelController.BuyCoinsButtonClickEventHandler(OnBuyCoinsButtonClickEvent);
    }

    private void ShowPromoPanels()
    {
      // A rate-us prompt armed by LevelState after a respawn takes priority. Otherwise the
      // cross-promo panel is shown with the analytics and session data.
      if (rateUsPanelController.HasEventPrompt)
      {
        rateUsPanelController.Show();
      }
      else
      {
        crossPromoPanelController.Show(game.player.playerData.analyticsData, game.level.session);
      }
    }
  }
}
