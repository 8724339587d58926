/*
 * Runs one level. Enter shows the level screen and starts the level controller with the catalog,
 * levels data, player data and current level. LevelController.LevelEndEvent signals the end. On
 * that event a free-mode or arena reward may be added to the player's coins. The level end mode
 * then chooses between replaying, which re-enters this state, and going back to the title.
 */
namespace GameStates
{
  public class LevelState : BaseState
  {
    public override void Enter()
    {
      base.Enter();
      levelScreenController.Show(game.level.gameMode, game.level.play);
      levelController.ToLevelStartState(game.catalog, game.levelsData, game.player.playerData, game.level);
      moreGamesPanelController.Hide();
    }

    public override void Exit()
    {
      base.Exit();
      levelScreenController.Hide();
    }

    // Events
    public void OnLevelEndEvent()
    {
      // Menu music restarts only when exiting to the title, and a replay leaves the audio
      // untouched here.
      if (game.level.levelEndMode == LevelEndMode.Exit)
      {
        AudioSystem.Instance.PlayAudioClip("Menus", AudioLayer.Music, true);
      }

      switch (game.level.gameMode)
      {
        case GameMode.Free:
          // Each reward system checks the play data before applying, and the rate-us check runs in
          // free mode whether or not a reward was given.
          if (FreeModeEndSystem.CanApply(game.level.play))
          {
            FreeModeEndSystem.Apply(game.level.play)
            .Then(game.player.SetCoins);
          }

          ShowRespawnRateUsPanelController();

          break;

        case GameMode.Arena:
          if (ArenaWinSystem.CanApply(game.level.play))
          {
            ArenaWinSystem.Apply(game.catalog.GetPrizeByType(PrizeType.ArenaWin))
            .Then(game.player.SetCoins);
          }

          break;
      }

      ToNextState();
    }

    // Public methods
    public void ToNextState()
    {
      // A levelEndMode other than Replay or Exit leaves the state unchanged.
      switch (game.level.levelEndMode)
      {
        case LevelEndMode.Replay:
          gameController.ToLevelState();
          break;

        case LevelEndMode.Exit:
          gameController.ToTitleState();
          break;
      }
    }

    // Add event listeners
    protected override void AddListeners()
    {
      LevelController.LevelEndEvent += new LevelController.LevelEndEventHandler(OnLevelEndEvent);
    }

    // Remove event listeners
    protected override void RemoveListeners()
    {
      LevelController.LevelEndEvent -= new LevelController.LevelEndEventHandler(OnLevelEndEvent);
    }

    private void ShowRespawnRateUsPanelController()
    {
      // This arms the prompt that TitleState shows next, and only after a respawn by a player who
      // has not rated.
      if (game.level.session.hasRespawned && !game.player.playerData.analyticsData.hasRatedUs)
      {
        rateUsPanelController.SetEventPrompt();
      }
    }
  }
}
