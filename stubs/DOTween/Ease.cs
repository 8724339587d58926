// Stand-in for DOTween's Ease (DG.Tweening), the curves the scripts use.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        InOutSine,
        InQuart,
        InOutQuart
    }
}
