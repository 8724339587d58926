// Stand-in for DOTween's static DOTween class (DG.Tweening).
namespace DG.Tweening
{
    public static class DOTween
    {
        // Removes the tweens of a target without completing them; returns how many.
        public static int Kill(object targetOrId)
        {
            return Tweener.tweens.RemoveAll(tween => (object)tween.target == targetOrId);
        }
    }
}
