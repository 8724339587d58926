/*
 * Shows a countdown number with continue and return buttons. Once Init has wired them, each button
 * raises its own static event, and the event subscribers decide what a click does.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoBatteryScreenController : BaseMonoBehaviour {
    [Header("RewardedVideoScreenController")]
    [SerializeField] private Text countdownText = null;
    [SerializeField] private Button continueButton = null;
    [SerializeField] private Button returnButton = null;
    
    public delegate void ContinueButtonClickEventHandler();
    public static event ContinueButtonClickEventHandler ContinueButtonClickEvent = () => { };

    public delegate void ReturnButtonClickEventHandler();
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = () => {  };

    public override void Init() {
        base.Init();
        continueButton.onClick.AddListener(() => ContinueButtonClickEvent.Invoke());
        returnButton.onClick.AddListener(() => ReturnButtonClickEvent.Invoke());
    }

    public void Show(int count) {
        base.Show();
        // The count is written as plain digits, with no special text for zero or negative values.
        countdownText.text = count.ToString();
    }
}
