// Stand-in for the Unity engine's UI Text (no engine here).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = string.Empty;
    }
}
