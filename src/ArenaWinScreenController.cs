/*
 * Win screen for arena mode: Init forwards the replay and return buttons to static events and
 * prepares the coin text. Show takes the prize and passes its bundled coins to the coin text. Hide
 * hides that text along with the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaWinScreenController : BaseMonoBehaviour
{
    public delegate void ReplayButtonClickEventHandler();
    public delegate void ReturnButtonClickEventHandler();

    /// <summary>
    /// Both events start with an empty delegate, so the click handlers can raise them without a
    /// null check.
    /// </summary>
    public static event ReplayButtonClickEventHandler ReplayButtonClickEvent = delegate {};
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = delegate {};

    [HeaderAttribute("ArenaWinScreenController")]
    [SerializeField]
    private Button replayButton;
    [SerializeField]
    private Button returnButton;
    [SerializeField]
    private AdditiveValueTextBehaviour coinsText;

    public override void Init()
    {
        base.Init();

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

        // The coin text is initialized here, so Init must run before Show uses it.
        coinsText.Init();
    }

    public void Show(CatalogPrize arenaWinPrize)
    {
        base.Show();

        // The coin count comes from the prize's bundledCoins field; the second argument is passed
        // as 0.
        coinsText.Show(arenaWinPrize.bundledCoins, 0);
    }

    public override void Hide()
    {
        base.Hide();

        // The coin text is hidden separately, after the base hide.
        coinsText.Hide();
    }
}
