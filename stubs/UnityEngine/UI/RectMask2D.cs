// Stand-in for the Unity engine's UI RectMask2D (no engine here).
namespace UnityEngine.UI
{
    public class RectMask2D : MonoBehaviour
    {
    }
}
