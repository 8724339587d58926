/*
 * Carries what PopUpController shows. thumb and onButtonClick are optional and default to null;
 * with no action, the popup's button only closes it.
 */
using System;
using UnityEngine;

public class PopUpData {
    public PopUpType popUpType;
    public string title;
    public string message;
    public string buttonText;
    public Sprite thumb;
    public Action onButtonClick;

    public PopUpData(PopUpType popUpType, string title, string message, string buttonText, Sprite thumb = null, Action onButtonClick = null) {
        this.popUpType = popUpType;
        this.title = title;
        this.message = message;
        this.buttonText = buttonText;
        this.thumb = thumb;
        this.onButtonClick = onButtonClick;
    }
}
