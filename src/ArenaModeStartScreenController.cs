/*
 * Forwards clicks on the arena start screen's skip button to a static event, hooked up once in
 * Init after the base initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaModeStartScreenController : BaseMonoBehaviour
{
    public delegate void SkipButtonClickEventHandler();

    /// <summary>
    /// The empty default delegate keeps the invocation list non-null, so raising the event works
    /// with no subscribers.
    /// </summary>
    public static event SkipButtonClickEventHandler SkipButtonClickEvent = delegate {};

    [SerializeField]
    private Button skipButton;

    public override void Init()
    {
        base.Init();

        skipButton.onClick.AddListener(
            () =>
            {
                SkipButtonClickEvent();
            }
        );
    }
}
