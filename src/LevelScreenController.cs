/*
 * Runs the in-race HUD: the input and weapon panels, a countdown, and bars and counters read each
 * frame from the current Play. Init must run first so the child panels get initialized. Show
 * stores the game mode and the Play, picks which HUD groups are visible for that mode and clears
 * the countdown. From then on Update refreshes the HUD every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScreenController : BaseMonoBehaviour {
    [Header("Input Panels")]
    public InputPanelsController inputPanelsController = null;   
    public WeaponPanelController weaponPanelController = null;
    [SerializeField] private Text countdownText = null;
    
    [Header("HUD")]
    [SerializeField] private Image energyValueImage = null;
    [SerializeField] private Image boostValueImage = null;
    [SerializeField] private GameObject overspeedPanel = null;
    [SerializeField] private Text overspeedText = null;
    [SerializeField] private Text coinsValueText = null;
    [SerializeField] private Text rivalsValueText = null;
        
    private GameMode gameMode;
    private Play play = null;
    
    private void Update() {
        // Nothing refreshes until Show has supplied a Play.
        if (play != null) {
            RefreshHUD();
        }
    }
    
    public override void Init() {
        base.Init();
        inputPanelsController.Init();
        weaponPanelController.Init();
    }
    
    public void Show(GameMode gameMode, Play play) {
        if (!gameObject.activeInHierarchy) {
            base.Show();
        }
        this.gameMode = gameMode;
        this.play = play;
        SetModeHUD();
        // Passing -1 takes the empty-string branch of ShowCountdownText, which clears any leftover
        // countdown.
        ShowCountdownText(-1);
    }

    public override void Hide() {
        base.Hide();
        inputPanelsController.Hide();
        weaponPanelController.Hide();
    }

    public void ShowCountdownText(int count) {
        countdownText.gameObject.SetActive(false);
        // A positive count shows its digits, 0 shows "Go!", and any negative count shows nothing.
        countdownText.text = count > 0 ? count.ToString() : count == 0 ? "Go!" : string.Empty;
        // The object is switched off before the text changes and back on after, so it ends up
        // active even when the text is empty.
        countdownText.gameObject.SetActive(true);
    }

    public void HideCountdownText() {
        // Only clears the text. The object itself stays active.
        countdownText.text = string.Empty;
    }
    
    private void RefreshHUD() {
        // Each bar fills by value over maxValue, so a stat at its maximum fills the image
        // completely.
        boostValueImage.fillAmount = play.boost.value / play.boost.maxValue;
        energyValueImage.fillAmount = play.energy.value / play.energy.maxValue;
        coinsValueText.text = play.coins.value.ToString();

        ShowRivalsText();
        ShowOverspeedText();
    }

    private void SetModeHUD() {
        // The energy and coin groups show only in Free mode, and the rivals group only in Arena
        // mode. The overspeed panel starts hidden until RefreshHUD checks overSpeedCoins.
        energyValueImage.transform.parent.gameObject.SetActive(gameMode == GameMode.Free);
        coinsValueText.transform.parent.gameObject.SetActive(gameMode == GameMode.Free);
        rivalsValueText.transform.parent.gameObject.SetActive(gameMode == GameMode.Arena);
        overspeedPanel.SetActive(false);
    }
    
    private void ShowOverspeedText() {
        overspeedPanel.SetActive(play.overSpeedCoins != 0);
        overspeedText.text = play.overSpeedCoins.ToString();
    }

    private void ShowRivalsText() {
        // Reads as active rivals over total rivals. For example, 3 of 5 rivals still active gives
        // "3 / 5".
        rivalsValueText.text = play.ActiveRivals.Count + " / " + play.rivals.Count;
    }
}
