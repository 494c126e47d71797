// A small working replacement for DOTween, not DOTween itself: only the members this project calls.
// The host calls DOTween.Update once a frame, as the engine's frame loop would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack }

    public class Tweener
    {
        internal Transform mTarget;
        internal Vector3 mStart, mEnd;
        internal float mDuration;
        private float mElapsed, mOvershoot;
        private Ease mEase = Ease.OutQuad;

        public Tweener SetEase(Ease ease, float overshoot)
        {
            mEase = ease;
            mOvershoot = overshoot;
            return this;
        }

        // Moves the target one frame on; false once it has reached its end value.
        internal bool Step(float seconds)
        {
            mElapsed += seconds;
            float u = Math.Min(mElapsed / mDuration, 1) - 1;
            float eased = mEase == Ease.OutBack ? u * u * ((mOvershoot + 1) * u + mOvershoot) + 1 : 1 - u * u;
            mTarget.localScale = u < 0 ? mStart + eased * (mEnd - mStart) : mEnd;
            return u < 0;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> sTweens = new List<Tweener>();

        internal static Tweener Play(Tweener tweener)
        {
            sTweens.Add(tweener);
            return tweener;
        }

        public static void Update(float seconds)
        {
            foreach (Tweener t in sTweens.ToArray()) if (!t.Step(seconds)) sTweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new Tweener { mTarget = target, mStart = target.localScale, mEnd = endValue, mDuration = duration });
        }
    }
}
