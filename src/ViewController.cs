/*
 * Holds inspector references to every menu screen, in-level screen and shared panel. Init calls
 * Init on each one in turn, grouped as screens, level screens, then components.
 */
using UnityEngine;

public class ViewController : MonoBehaviour
{
	/// <summary>
	/// Screens used outside levels, such as the start, title, selection and market screens.
	/// </summary>
	[Header("Screens")] 
	public InitScreenController         initScreenController;
	public NoConnectionScreenController noConnectionScreenController;
	public TitleScreenController        titleScreenController;
	public VehicleSelectionScreenController vehicleSelectionScreenController;
    public VehicleCustomizationScreenController vehicleCustomizationScreenController;
    public StageSelectionScreenController       stageSelectionScreenController;
	public IAPMarketScreenController        iapMarketScreenController;
	
	/// <summary>
	/// Screens of the types that the level states show and hide during play.
	/// </summary>
	[Header("LevelScreens")]
	public LevelScreenController            levelScreenController;
	public GameOverScreenController         gameOverScreenController;
	public NoBatteryScreenController        noBatteryScreenController;
	public PauseScreenController            pauseScreenController;
	public ArenaWinScreenController         arenaWinScreenController;
	public ArenaModeStartScreenController   arenaModeStartScreenController;
	
	/// <summary>
	/// Panels shared across screens, such as settings, loading, pop-ups and rate-us.
	/// </summary>
	[Header("Components")] 
	public SettingsPanelController          settingsPanelController;
	public MoreGamesPanelController         moreGamesPanelController;
	public LoadingPanelController           loadingPanelController;
	public PopUpController                  popUpController;
	public CrossPromoPanelController        crossPromoPanelController;
	public RateUsPanelController            rateUsPanelController;
	public NoCoinsPanelController           noCoinsPanelController;

	/// <summary>
	/// Every field needs an inspector reference before Init runs, because each one is called in
	/// turn.
	/// </summary>
	public void Init()
	{
		// Calls run in declaration order, so each controller's Init runs after those listed above
		// it.
		initScreenController.Init();
        noConnectionScreenController.Init();
        titleScreenController.Init();
        vehicleSelectionScreenController.Init();
        vehicleCustomizationScreenController.Init();
        stageSelectionScreenController.Init();
        iapMarketScreenController.Init();
        
		levelScreenController.Init();
		gameOverScreenController.Init();
		noBatteryScreenController.Init();
		pauseScreenController.Init();
		arenaWinScreenController.Init();
		arenaModeStartScreenController.Init();
		
		settingsPanelController.Init();
		moreGamesPanelController.Init();
		loadingPanelController.Init();
		popUpController.Init();
		crossPromoPanelController.Init();
		rateUsPanelController.Init();
		noCoinsPanelController.Init();
	}
}
