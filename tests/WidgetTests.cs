/*
 * Tests single UI widgets on bare GameObjects, with no scene. Widget<T> resets the engine before
 * building each object, and Frames advances it in 0.1 s steps, so the expected values are per
 * tenth of a second. Serialized references are filled with TestGame.Set, and Init is called before
 * Show. Widgets created inactive let a test run their enable and disable behaviour by toggling the
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The UI widgets on tiny objects, frames of a tenth of a second.</summary>
public class WidgetTests
{
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(0.1f);
        }
    }

    /// <summary>
    /// The object is deactivated before AddComponent, so Unity runs none of the component's Awake
    /// or OnEnable until the test activates it.
    /// </summary>
    static T Widget<T>(bool active = true) where T : Component
    {
        TestGame.Reset();
        var go = new GameObject(typeof(T).Name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    [Fact]
    public void TextCarouselFadesInAndScrollsAFrameAtATimeThenWraps()
    {
        TextCarouselController carousel = Widget<TextCarouselController>();
        Text text = new GameObject("text").AddComponent<Text>();
        text.transform.SetParent(carousel.transform, false);
        text.rectTransform.sizeDelta = new Vector2(100f, 20f);
        ((RectTransform)carousel.transform).sizeDelta = new Vector2(300f, 20f);
        TestGame.Set(carousel, "carouselText", text);
        carousel.Init();

        carousel.Show("Breaking news");
        // Show starts the text fully transparent.
        Assert.Equal(0f, text.color.a);
        Frames(2);
        // Two frames move the text 2 units left, one unit per frame.
        Assert.Equal(-2f, text.rectTransform.anchoredPosition.x);
        text.rectTransform.anchoredPosition = new Vector2(-101f, 0f);
        Frames(1);
        // Once the text has gone past its own 100 width, the next frame places it at 299, one unit
        // inside the carousel's right edge.
        Assert.Equal(299f, text.rectTransform.anchoredPosition.x);
        Frames(28);
        // After 3.1 s in all, the fade-in has reached full opacity.
        Assert.Equal(1f, text.color.a, 3);

        carousel.Hide();
        Assert.Equal("", text.text);
    }

    [Fact]
    public void AdditiveValueCountsUpInStepsPastTheEndValue()
    {
        // Created inactive, so only Init and Show start the counter.
        AdditiveValueTextBehaviour counter = Widget<AdditiveValueTextBehaviour>(false);
        Text text = counter.gameObject.AddComponent<Text>();
        counter.Init();
        counter.Show(120);
        // Show sets 50 at once and counts up by 50 a frame; it passes 120 to stop at 150 rather
        // than at the end value.
        Assert.Equal("50", text.text);
        Frames(1);
        Assert.Equal("100", text.text);
        Frames(3);
        Assert.Equal("150", text.text);
        counter.Show(100, 100);
        Frames(2);
        // A second Show(100, 100) leaves the text at 150.
        Assert.Equal("150", text.text);
    }

    [Fact]
    public void ToggleGroupHighlightsTheChosenButtonOnly()
    {
        ToggleGroupController group = Widget<ToggleGroupController>();
        var buttons = new List<Button>();
        for (int i = 0; i < 3; i++)
        {
            Button button = new GameObject("option" + i).AddComponent<Button>();
            button.targetGraphic = button.gameObject.AddComponent<Image>();
            buttons.Add(button);
        }
        TestGame.Set(group, "buttons", buttons);
        var chosen = new List<int>();
        group.Init(chosen.Add);
        // Init hides the group until Show.
        Assert.False(group.gameObject.activeSelf);

        group.Show(1);
        Assert.True(group.gameObject.activeSelf);
        buttons[2].onClick.Invoke();
        // Show(1) reports its index through the callback, and a click reports the clicked index.
        Assert.Equal(new[] { 1, 2 }, chosen);
        Assert.Equal(2, group.currentButtonIndex);
        // Only the chosen button gets its highlighted colour; the others go back to white.
        Assert.Equal(new[] { Color.white, Color.white, buttons[2].colors.highlightedColor }, buttons.ConvertAll(button => button.targetGraphic.color));
    }

    [Fact]
    public void PositionPanelSlidesInFromItsOffsetAndBackOut()
    {
        PositionPanelBehaviour panel = Widget<PositionPanelBehaviour>(false);
        var rect = (RectTransform)panel.transform;
        rect.anchoredPosition = new Vector2(10f, 20f);
        TestGame.Set(panel, "direction", Direction.Left);

        panel.gameObject.SetActive(true);
        // Enabling jumps the panel to -200 on the x axis, its offset for Left, and it then slides
        // back to its rest position at (10, 20) over four frames.
        Assert.Equal(-200f, rect.anchoredPosition.x);
        Frames(1);
        Assert.InRange(rect.anchoredPosition.x, -199f, 9f);
        Frames(3);
        Assert.Equal(new Vector2(10f, 20f), rect.anchoredPosition);

        panel.gameObject.SetActive(false);
        // Disabling leaves the panel at rest at first, then slides it out to -200 over four
        // frames, with y untouched; the slide still advances after the object is deactivated.
        Assert.Equal(10f, rect.anchoredPosition.x);
        Frames(4);
        Assert.Equal(new Vector2(-200f, 20f), rect.anchoredPosition);
    }

    [Fact]
    public void ScalePanelGrowsFromNothingOnEnableAndShrinksOnDisable()
    {
        ScalePanelBehaviour panel = Widget<ScalePanelBehaviour>(false);
        panel.gameObject.SetActive(true);
        // Enabling starts the panel at zero scale; it is part-grown after 0.1 s and full after 0.4
        // s. Disabling shrinks it over the same span.
        Assert.Equal(Vector3.zero, panel.transform.localScale);
        Frames(1);
        Assert.InRange(panel.transform.localScale.x, 0.001f, 0.999f);
        Frames(3);
        Assert.Equal(Vector3.one, panel.transform.localScale);

        panel.gameObject.SetActive(false);
        Frames(1);
        Assert.InRange(panel.transform.localScale.x, 0.001f, 0.999f);
        Frames(3);
        Assert.Equal(Vector3.zero, panel.transform.localScale);
    }

    [Fact]
    public void ButtonControllerRampsWhileHeldAndKeyModePressesForOneFrame()
    {
        ButtonController button = Widget<ButtonController>();
        button.OnPointerDown(new PointerEventData());
        var values = new List<float>();
        for (int i = 0; i < 8; i++)
        {
            Engine.Step(0.04f);
            values.Add((float)System.Math.Round(button.inputValue, 2));
            if (i == 3)
            {
                button.OnPointerUp(new PointerEventData());
            }
        }
        // Each 0.04 s step moves the value 0.6, clamped to 0–1. The release comes after the fourth
        // sample, so the values fall 1 → 0.4 → 0.
        Assert.Equal(new[] { 0.6f, 1f, 1f, 1f, 0.4f, 0f, 0f, 0f }, values);

        button.buttonMode = ButtonController.ButtonMode.Key;
        button.OnPointerDown(new PointerEventData());
        Engine.Step(0.04f);
        Assert.Equal(0.6f, button.inputValue, 3);
        Engine.Step(0.04f);
        // In key mode a press lasts one step, even without a pointer up.
        Assert.Equal(0f, button.inputValue);

        button.buttonMode = ButtonController.ButtonMode.Button;
        button.OnPointerDown(new PointerEventData());
        Engine.Step(0.04f);
        button.Hide();
        // Hide clears both the value and the pressed flag at once.
        Assert.Equal((0f, false), (button.inputValue, button.isPressed));
    }
}
