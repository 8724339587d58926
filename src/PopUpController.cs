/*
 * Shows one popup at a time from a PopUpData: title, message, button label and an optional
 * thumbnail. Show stores the data, so the single button listener added in Init acts on whichever
 * data was shown last.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpController : BaseMonoBehaviour {
    [SerializeField] private Text titleText = null;
    [SerializeField] private Text messageText = null;
    [SerializeField] private Image thumbImage = null;
    [SerializeField] private Button button = null;
    [SerializeField] private Text buttonText = null;

    private PopUpData popUpData;

    public override void Init() {
        base.Init();
        // Hidden first, so an action that shows another popup leaves that one open.
        button.onClick.AddListener(() => {
            Hide();
            if (popUpData.onButtonClick != null) {
                popUpData.onButtonClick();
            }
        });
    }

    public void Show(PopUpData popUpData) {
        base.Show();
        this.popUpData = popUpData;
        titleText.text = popUpData.title;
        messageText.text = popUpData.message;
        buttonText.text = popUpData.buttonText;
        thumbImage.sprite = popUpData.thumb;
        // The thumbnail is visible only for the Thumb type; an Info popup hides it even when a
        // sprite was given.
        thumbImage.gameObject.SetActive(popUpData.popUpType == PopUpType.Thumb);
    }
}
