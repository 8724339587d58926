/*
 * Acts as the level scene's state machine. It holds references to the view, the vehicles, the
 * stages, the player's vehicle controller and the skid marks, plus the catalog, level data, player
 * data and level that the level states read through their base class. ToLevelStartState must run
 * before ToCurrentModeState or the Current stage lookups, since it stores the level whose gameMode
 * and stageType they read. The remaining methods each switch to one named state.
 */
using System.Collections.Generic;
using LevelStates;

public class LevelController : StateMachine
{
    public delegate void LevelEndEventHandler();
    /// <summary>
    /// Starts with an empty delegate so the event can be raised with no null check when nothing has
    /// subscribed.
    /// </summary>
    public static event LevelEndEventHandler LevelEndEvent = delegate { };

    public ViewController viewController;
    public VehiclesController vehiclesController;
    public List<StageController> stageControllers;
    public VehicleController vehicleController;
    public RCC_Skidmarks skidmarksController;

    public Catalog catalog;
    public LevelsData levelsData;
    public PlayerData playerData;
    public Level level;

    /// <summary>
    /// stageControllers is indexed by StageType value, so the list order must match the enum. The
    /// as casts below return null if the entry at that index is not the expected subclass.
    /// </summary>
    public StageController CurrentStageController { get { return stageControllers[(int)level.stageType]; } }
    public StageController GarageStageController { get { return stageControllers[(int)StageType.Garage]; } }
    public HouseController HouseController { get { return stageControllers[(int)StageType.House] as HouseController; } }
    public ArenaController ArenaController { get { return stageControllers[(int)StageType.Arena] as ArenaController; } }

    public void Init()
    {
        stageControllers.ForEach(stageController => { stageController.Init(); });

        vehiclesController.Init();
    }

    public void ToGarageState()
    {
        ChangeState<GarageState>();
    }

    public void ToLevelStartState(Catalog catalog, LevelsData levelsData, PlayerData playerData, Level level)
    {
        this.catalog = catalog;
        this.levelsData = levelsData;
        this.playerData = playerData;
        this.level = level;

        // A game mode other than Free or Arena leaves the current state unchanged, here and in
        // ToCurrentModeState.
        switch (level.gameMode)
        {
            case GameMode.Free:
                ChangeState<FreeModeStartState>();
                break;

            case GameMode.Arena:
                ChangeState<ArenaModeStartState>();
                break;
        }
    }

    public void ToCurrentModeState()
    {
        switch (level.gameMode)
        {
            case GameMode.Free:
                ChangeState<FreeModeState>();
                break;

            case GameMode.Arena:
                ChangeState<ArenaModeState>();
                break;
        }
    }

    /// <summary>
    /// The level returns to the garage before the end mode is recorded and the event is raised, so
    /// listeners run with the garage state already active and can read levelEndMode.
    /// </summary>
    public void InvokeLevelEndEvent(LevelEndMode levelEndMode)
    {
        ToGarageState();

        level.levelEndMode = levelEndMode;

        LevelEndEvent();
    }

    public void ToPauseState()
    {
        ChangeState<PauseState>();
    }

    public void ToContinueState()
    {
        ChangeState<ContinueState>();
    }

    public void ToResetState()
    {
        ChangeState<ResetState>();
    }

    public void ToNoBatteryState()
    {
        ChangeState<NoBatteryState>();
    }

    public void ToFreeModeRespawnState()
    {
        ChangeState<FreeModeRespawnState>();
    }

    public void ToArenaWinState()
    {
        ChangeState<ArenaWinState>();
    }

    public void ToGameOverState()
    {
        ChangeState<GameOverState>();
    }

    public void ToArenaRespawnState()
    {
        ChangeState<ArenaRespawnState>();
    }
}
