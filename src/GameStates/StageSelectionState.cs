/*
 * Stage selection. The player picks either the house stage in free mode or the arena stage in
 * arena mode, and then LevelState is entered. The screen also offers a rewarded video, settings,
 * buying coins and a return to vehicle selection. AddListeners attaches every handler to
 * StageSelectionScreenController's static events, and RemoveListeners detaches each one. Several
 * actions log an analytics event through FirebaseSystem before acting.
 */
using UnityEngine;

namespace GameStates
{
  public class StageSelectionState : BaseState
  {
    public override void Enter()
    {
      base.Enter();
      stageSelectionScreenController.Show();
      moreGamesPanelController.Show();
    }

    public override void Exit()
    {
      base.Exit();
      stageSelectionScreenController.Hide();
    }

    // Events
    public void OnRewardedVideoButtonClickEvent()
    {
      FirebaseSystem.LogEvent("stage_selection_rewarded_video_event");
      // A completed video runs BaseState's reward handler, which shows the coins popup and credits
      // the prize.
      AdSystem.Instance.ShowRewardedVideo(OnRewardedVideoCompleted, null);
    }

    public void OnReturnButtonClickEvent()
    {
      gameController.ToVehicleSelectionState();
    }

    public void OnSettingsButtonClickEvent()
    {
      // Settings open as a panel without a state change.
      settingsPanelController.Show();
    }

    public void OnBuyCoinsButtonClickEvent()
    {
      FirebaseSystem.LogEvent("stage_selection_buy_coins_event");
      gameController.ToIAPMarketState();
    }

    public void OnHouseButtonClickEvent()
    {
      FirebaseSystem.LogEvent("stage_selection_house_event");
      // The stage type and game mode go into the shared level before switching, because
      // LevelState.Enter reads game.level.gameMode to set up the level screen and controller.
      game.level.stageType = StageType.House;
      game.level.gameMode = GameMode.Free;
      gameController.ToLevelState();
    }

    public void OnArenaButtonClickEvent()
    {
      FirebaseSystem.LogEvent("stage_selection_arena_event");
      game.level.stageType = StageType.Arena;
      game.level.gameMode = GameMode.Arena;
      gameController.ToLevelState();
    }

    // Add event listeners
    protected override void AddListeners()
    {
      // The events are static, so a handler left out of RemoveListeners keeps receiving them after
      // this state is left. Removal with a new delegate works because delegates with the same
      // target and method compare equal.
      StageSelectionScreenController.RewardedVideoButtonClickEvent +=
          new StageSelectionScreenController.RewardedVideoButtonClickEventHandler(OnRewardedVideoButtonClickEvent);
      StageSelectionScreenController.ReturnButtonClickEvent +=
          new StageSelectionScreenController.ReturnButtonClickEventHandler(OnReturnButtonClickEvent);
      StageSelectionScreenController.SettingsButtonClickEvent +=
          new StageSelectionScreenController.SettingsButtonClickEventHandler(OnSettingsButtonClickEvent);
      StageSelectionScreenController.BuyCoinsButtonClickEvent +=
          new StageSelectionScreenController.BuyButtonClickEventHandler(OnBuyCoinsButtonClickEvent);
      StageSelectionScreenController.HouseButtonClickEvent +=
          new StageSelectionScreenController.HouseButtonClickEventHandler(OnHouseButtonClickEvent);
      StageSelectionScreenController.ArenaButtonClickEvent +=
          new StageSelectionScreenController.ArenaButtonClickEventHandler(OnArenaButtonClickEvent);
    }

    // Remove event listeners
    protected override void RemoveListeners()
    {
      StageSelectionScreenController.RewardedVideoButtonClickEvent -=
          new StageSelectionScreenController.RewardedVideoButtonClickEventHandler(OnRewardedVideoButtonClickEvent);
      StageSelectionScreenController.ReturnButtonClickEvent -=
          new StageSelectionScreenController.ReturnButtonClickEventHandler(OnReturnButtonClickEvent);
      StageSelectionScreenController.SettingsButtonClickEvent -=
          new StageSelectionScreenController.SettingsButtonClickEventHandler(OnSettingsButtonClickEvent);
      StageSelectionScreenController.BuyCoinsButtonClickEvent -=
          new StageSelectionScreenController.BuyButtonClickEventHandler(OnBuyCoinsButtonClickEvent);
      StageSelectionScreenController.HouseButtonClickEvent -=
          new StageSelectionScreenController.HouseButtonClickEventHandler(OnHouseButtonClickEvent);
      StageSelectionScreenController.ArenaButtonClickEvent -=
          new StageSelectionScreenController.ArenaButtonClickEventHandler(OnArenaButtonClickEvent);
    }
  }
}
