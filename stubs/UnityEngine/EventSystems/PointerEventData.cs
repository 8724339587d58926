// Stand-in for the Unity engine's PointerEventData (no engine here).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
    }
}
