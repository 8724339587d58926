// Stand-in for DOTween's static DOTween class (DG.Tweening).
namespace DG.Tweening
{
    public static class DOTween
    {
        public static void PauseAll()
        {
            Tweener.tweens.ForEach(tween => tween.paused = true);
        }
    }
}
