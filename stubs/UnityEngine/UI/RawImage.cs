// Stand-in for the Unity engine's UI RawImage (no engine here).
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
