// Stand-in for the Unity engine's UI Button and ColorBlock (no engine here).
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Kept outside the fields, so an instantiated copy gets its own listeners, as in Unity.
        static readonly ConditionalWeakTable<Button, ButtonClickedEvent> clickEvents = new ConditionalWeakTable<Button, ButtonClickedEvent>();

        public ButtonClickedEvent onClick { get { return clickEvents.GetValue(this, button => new ButtonClickedEvent()); } }
        public bool interactable = true;
        public Graphic targetGraphic;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f) }; }
        }
    }
}
