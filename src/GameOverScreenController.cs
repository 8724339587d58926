/*
 * Game-over screen with continue, replay and return buttons, each raising a static event when
 * clicked. On Show, the continue button appears and a coroutine counts down from the configured
 * respawn time, updating the timer text once a second. The button is hidden when it is clicked or
 * when the countdown reaches zero, whichever comes first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GameOverScreenController : BaseMonoBehaviour
{
    public delegate void ContinueButtonClickEventHandler();
    public delegate void ReplayButtonClickEventHandler();
    public delegate void ReturnButtonClickEventHandler();

    public static event ContinueButtonClickEventHandler ContinueButtonClickEvent = delegate {};
    public static event ReplayButtonClickEventHandler ReplayButtonClickEvent = delegate {};
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = delegate {};

    [HeaderAttribute("GameOverScreenController")]
    [SerializeField]
    private Button continueButton;
    [SerializeField]
    private Text continueTimerText;
    [SerializeField]
    private Button replayButton;
    [SerializeField]
    private Button returnButton;

    public override void Init()
    {
        base.Init();

        continueButton.onClick.AddListener(
            () =>
            {
                ContinueButtonClickEvent();

                // Hides the button after raising the event, so it can't be clicked twice in one
                // showing.
                continueButton.gameObject.SetActive(false);
            }
        );

        replayButton.onClick.AddListener(
            () =>
            {
                ReplayButtonClickEvent();
            }
        );

        returnButton.onClick.AddListener(
            () =>
            {
                ReturnButtonClickEvent();
            }
        );
    }

    public override void Show()
    {
        base.Show();

        // Shown again here, because a click or an expired countdown hid it last time.
        continueButton.gameObject.SetActive(true);

        StartCoroutine(ContinueRoutine());
    }

    IEnumerator ContinueRoutine()
    {
        // Example: with 3, the text reads "3", "2", "1", each for one second, and then the button
        // hides. A value of 0 or less hides it at once. A fractional value such as 2.5 shows
        // "2.5", "1.5", "0.5".
        float secsToRespawn = SingletonScriptableObject<Config>.Instance.rulesData.secsToRespawn;
        while (secsToRespawn > 0)
        {
            continueTimerText.text = secsToRespawn.ToString();

            yield return new WaitForSeconds(1);

            secsToRespawn--;
        }

        // Runs even if the button was already hidden by a click.
        continueButton.gameObject.SetActive(false);
    }
}
