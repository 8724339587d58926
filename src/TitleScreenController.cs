/*
 * The title screen forwards its play, settings, rate-us, Facebook and rewarded-video buttons to
 * static events and shows the player's coins in a child PlayerCoinsPanelController. Show stores
 * the Currency it is given and hands it to the panel. Init sets up the panel too, so it must run
 * before Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenController : BaseMonoBehaviour {
    [SerializeField] private Button playButton = null;
    [SerializeField] private Button settingsButton = null;
    [SerializeField] private Button rateUsButton = null;
    [SerializeField] private Button facebookButton = null;
    [SerializeField] private Button rewardedVideoButton = null;
    [SerializeField] private PlayerCoinsPanelController playerCoinsPanelController = null;

    public delegate void PlayButtonClickEventHandler();
    public static event PlayButtonClickEventHandler PlayButtonClickEvent = () => { };

    public delegate void SettingsButtonClickEventHandler();
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = () => { };

    public delegate void RateUsButtonClickEventHandler();
    public static event RateUsButtonClickEventHandler RateUsButtonClickEvent = () => { };

    public delegate void FacebookButtonClickEventHandler();
    public static event FacebookButtonClickEventHandler FacebookButtonClickEvent = () => { };

    public delegate void RewardedVideoButtonClickEventHandler();
    /// <summary>
    /// Like the others, this event starts with an empty handler, so Invoke never meets a null
    /// delegate.
    /// </summary>
    public static event RewardedVideoButtonClickEventHandler RewardedVideoButtonClickEvent = () => { };

    private Currency coins;

    // A rewarded video adds its prize to the same coins after Show, so the panel is refreshed every frame.
    private void Update() {
        playerCoinsPanelController.Show(coins);
    }

    public override void Init() {
        base.Init();
        // The coin panel is set up here, not on its own, so its buy button works only after this
        // Init.
        playerCoinsPanelController.Init();
        playButton.onClick.AddListener(() => PlayButtonClickEvent.Invoke());
        settingsButton.onClick.AddListener(() => SettingsButtonClickEvent.Invoke());
        rateUsButton.onClick.AddListener(() => RateUsButtonClickEvent.Invoke());
        facebookButton.onClick.AddListener(() => FacebookButtonClickEvent.Invoke());
        rewardedVideoButton.onClick.AddListener(() => RewardedVideoButtonClickEvent.Invoke());
    }

    public void Show(Currency coins) {
        this.coins = coins;
        base.Show();
        // The panel's Show also activates it when it is hidden, and otherwise only updates the
        // text.
        playerCoinsPanelController.Show(coins);
    }
}
