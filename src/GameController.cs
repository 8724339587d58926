/*
 * Drives the game's top-level flow as a state machine. Awake builds the shared Game model and the
 * view and level controllers, then enters LocalInitState. Each public To...State method switches
 * to one GameStates class, and the states call back into these methods to move on. ToPreviousState
 * returns to the state that came before. The class also reports app resumes to the Facebook SDK.
 */
using Facebook.Unity;
using UnityEngine;

public class GameController : StateMachine
{
  public ViewController viewController;
  public LevelController levelController;

  public Game game;

  private void Awake()
  {
    // The controllers are initialized and the Game is created before the first state change,
    // because BaseState.Awake copies the screens and gameController.game into each state.
    Application.targetFrameRate = 30;
    viewController.Init();
    levelController.Init();

    game = new Game();
    FirebaseSystem.Init();
    ToLocalInitState();
  }

  private void OnApplicationPause(bool pauseStatus)
  {
    // pauseStatus is false when the app resumes, and activation is reported only once the Facebook
    // SDK has initialized.
    if (!pauseStatus && FB.IsInitialized)
    {
      FB.ActivateApp();
    }
  }

  public void ToLocalInitState()
  {
    ChangeState<GameStates.LocalInitState>();
  }

  public void ToDataInitState()
  {
    ChangeState<GameStates.DataInitState>();
  }

  public void ToPlayerInitState()
  {
    ChangeState<GameStates.PlayerInitState>();
  }

  public void ToTitleState()
  {
    ChangeState<GameStates.TitleState>();
  }

  public void ToNoConnectionState()
  {
    ChangeState<GameStates.NoConnectionState>();
  }

  public void ToLevelState()
  {
    ChangeState<GameStates.LevelState>();
  }

  public void ToIAPMarketState()
  {
    ChangeState<GameStates.IAPMarketState>();
  }

  public void ToVehicleSelectionState()
  {
    ChangeState<GameStates.VehicleSelectionState>();
  }

  public void ToVehicleCustomizationState()
  {
    ChangeState<GameStates.VehicleCustomizationState>();
  }

  public void ToStageSelectionState()
  {
    ChangeState<GameStates.StageSelectionState>();
  }

  public void ToPreviousState()
  {
    PreviousState();
  }
}
