/*
 * A screen of six buttons, each forwarding its click to its own static event for other code to
 * handle. The screen keeps no state and never hides itself. Init must run once before clicks do
 * anything; running it again would add each listener a second time, so one click would raise its
 * event twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectionScreenController : BaseMonoBehaviour {
    [SerializeField] private Button rewardedVideoButton = null;
    [SerializeField] private Button returnButton = null;
    [SerializeField] private Button settingsButton = null;
    [SerializeField] private Button buyCoinsButton = null;
    [SerializeField] private Button houseButton = null;
    [SerializeField] private Button arenaButton = null;

    public delegate void RewardedVideoButtonClickEventHandler();
    /// <summary>
    /// Each event starts with an empty handler, so Invoke never meets a null delegate even when
    /// nothing has subscribed.
    /// </summary>
    public static event RewardedVideoButtonClickEventHandler RewardedVideoButtonClickEvent = () => { };

    public delegate void ReturnButtonClickEventHandler();
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = () => { };

    public delegate void SettingsButtonClickEventHandler();
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = () => { };

    public delegate void BuyButtonClickEventHandler();
    public static event BuyButtonClickEventHandler BuyCoinsButtonClickEvent = () => { };

    public delegate void HouseButtonClickEventHandler();
    public static event HouseButtonClickEventHandler HouseButtonClickEvent = () => { };

    public delegate void ArenaButtonClickEventHandler();
    public static event ArenaButtonClickEventHandler ArenaButtonClickEvent = () => { };

    public override void Init() {
        base.Init();
        // The lambdas read the static event at click time, so handlers subscribed after Init still
        // run.
        rewardedVideoButton.onClick.AddListener(() => RewardedVideoButtonClickEvent.Invoke());
        returnButton.onClick.AddListener(() => ReturnButtonClickEvent.Invoke());
        settingsButton.onClick.AddListener(() => SettingsButtonClickEvent.Invoke());
        buyCoinsButton.onClick.AddListener(() => BuyCoinsButtonClickEvent.Invoke());
        houseButton.onClick.AddListener(() => HouseButtonClickEvent.Invoke());
        arenaButton.onClick.AddListener(() => ArenaButtonClickEvent.Invoke());
    }
}
