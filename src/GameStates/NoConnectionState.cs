/*
 * Shown when startup fails to connect or times out. Its try-again button restarts startup from
 * LocalInitState.
 */
namespace GameStates
{
  public class NoConnectionState : BaseState
  {
    public override void Enter()
    {
      base.Enter();
      noConnectionScreenController.Show();
    }

    public override void Exit()
    {
      base.Exit();
      noConnectionScreenController.Hide();
    }

    // Events
    public void OnTryAgainButtonClickEvent()
    {
      // Restarting there reinitializes ads and login and repeats the connectivity check.
      gameController.ToLocalInitState();
    }

    // Add event listeners
    protected override void AddListeners()
    {
      NoConnectionScreenController.TryAgainButtonClickEvent +=
          new NoConnectionScreenController.TryAgainButtonClickEventHandler(OnTryAgainButtonClickEvent);
    }

    // Remove event listeners
    protected override void RemoveListeners()
    {
      NoConnectionScreenController.TryAgainButtonClickEvent -=
          new NoConnectionScreenController.TryAgainButtonClickEventHandler(OnTryAgainButtonClickEvent);
    }
  }
}
