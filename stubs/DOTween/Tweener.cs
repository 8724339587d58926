// Stand-in for DOTween's Tweener (DG.Tweening): a tween advanced by the engine's frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        static Tweener()
        {
            Engine.Frame += Advance;
        }

        internal readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;
        /// <summary>
        /// This stub's default ease is Linear, unlike DOTween, whose default is OutQuad, a curve
        /// this stub's Ease has no value for.
        /// </summary>
        Ease ease = Ease.Linear;
        Action onComplete;
        float elapsed;
        bool complete;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            tweens.Add(this);
            if (duration <= 0f) Update();
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            if (complete) action();
            else onComplete = action;
            return this;
        }

        static void Advance()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == null) tweens.Remove(tween);
                else if (!tween.complete)
                {
                    tween.elapsed += Time.deltaTime;
                    tween.Update();
                }
            }
        }

        void Update()
        {
            float p = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
            apply(Evaluate(p));
            if (p < 1f) return;
            complete = true;
            tweens.Remove(this);
            if (onComplete != null) onComplete();
        }

        float Evaluate(float p)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(p * Math.PI / 2);
                case Ease.InOutSine: return (1f - (float)Math.Cos(p * Math.PI)) / 2f;
                case Ease.InQuart: return p * p * p * p;
                case Ease.InOutQuart: return p < 0.5f ? 8f * p * p * p * p : 1f - (float)Math.Pow(2f - 2f * p, 4) / 2f;
                default: return p;
            }
        }
    }
}
