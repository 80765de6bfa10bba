// Stand-in for DOTween (DG.Tweening): tweens run on the engine stand-in's frame loop through a
// hidden runner object, interpolate from the values they find when they start to their end
// values over their duration, and honour ease, loops (Restart, Yoyo), unscaled update, Kill,
// IsPlaying, Sequence.Append (each tween in a sequence keeps its own ease) and OnComplete. As in
// DOTween's safe mode, a tween whose target was destroyed is killed quietly.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only three of DOTween's eases exist in this stub, which has far fewer than the library.
    /// </summary>
    public enum Ease { OutQuad, Linear, InBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float mDuration;
        internal Ease mEase = Ease.OutQuad;
        internal int mLoops = 1;
        internal LoopType mLoopType;
        internal bool mUnscaled;
        internal TweenCallback mOnComplete;
        internal Object mTarget;
        internal bool mAlive = true;
        internal bool mInSequence;
        internal bool mStarted;
        float mElapsed;
        int mDoneLoops;

        protected Tween() { TweenRunner.Add(this); }

        /// <summary>Takes the start values the first time the tween runs.</summary>
        internal virtual void Begin() { }

        /// <summary>Puts the target at the given eased position, 0 = start, 1 = end.</summary>
        internal abstract void Apply(float position);

        internal void Advance(float dt)
        {
            if (!mAlive) return;
            if (TargetGone) { mAlive = false; return; }
            if (!mStarted) { mStarted = true; Begin(); }
            mElapsed += dt;
            while (mDuration <= 0f || mElapsed >= mDuration)
            {
                mDoneLoops++;
                if (mLoops >= 0 && mDoneLoops >= mLoops)
                {
                    Apply(EndPosition(mDoneLoops - 1));
                    Complete();
                    return;
                }
                mElapsed -= mDuration;
                if (mDuration <= 0f) break;
            }
            float t = mElapsed / mDuration;
            if (mLoopType == LoopType.Yoyo && mDoneLoops % 2 == 1) t = 1f - t;
            Apply(Eased(mEase, t));
        }

        internal bool TargetGone { get { return !ReferenceEquals(mTarget, null) && mTarget == null; } }

        float EndPosition(int loop) { return mLoopType == LoopType.Yoyo && loop % 2 == 1 ? 0f : 1f; }

        internal void Complete()
        {
            mAlive = false;
            if (mOnComplete != null) mOnComplete();
        }

        internal static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                default: return t * (2f - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    public class Tweener : Tween
    {
        readonly Action mBegin;
        readonly Action<float> mApply;

        internal Tweener(Object target, float duration, Action begin, Action<float> apply)
        {
            mTarget = target;
            mDuration = duration;
            mBegin = begin;
            mApply = apply;
        }

        internal override void Begin() { mBegin(); }
        internal override void Apply(float position) { mApply(position); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> mChildren = new List<Tween>();

        internal Sequence() { mEase = Ease.Linear; }

        internal void Add(Tween t)
        {
            // A tween appended here is moved only through its sequence's Apply, so its own
            // SetLoops and OnComplete are never used; DOTween runs the finite loops and fires the
            // callbacks of nested tweens.
            t.mInSequence = true;
            mChildren.Add(t);
            mDuration += t.mDuration;
        }

        internal override void Apply(float position)
        {
            float at = position * mDuration;
            foreach (Tween child in mChildren)
            {
                if (at < 0f) break;
                if (child.TargetGone) { at -= child.mDuration; continue; }
                if (!child.mStarted) { child.mStarted = true; child.Begin(); }
                float local = child.mDuration <= 0f ? 1f : Math.Min(at / child.mDuration, 1f);
                child.Apply(Eased(child.mEase, local));
                at -= child.mDuration;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    /// <summary>The hidden object whose Update moves every live tween on, as DOTween's own does.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner sRunner;
        static readonly List<Tween> sTweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (sRunner == null)
            {
                sTweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                sRunner = go.AddComponent<TweenRunner>();
            }
            sTweens.Add(t);
        }

        void Update()
        {
            foreach (Tween t in sTweens.ToArray())
                if (!t.mInSequence) t.Advance(t.mUnscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            sTweens.RemoveAll(t => !t.mAlive || t.mInSequence);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.mEase = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.mLoops = loops; t.mLoopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.mUnscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.mOnComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Add(t); return s; }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) { return t.mAlive; }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.mAlive) return;
            // Completing here always puts the target at the end value, even for a Yoyo tween with
            // an even loop count, which DOTween's Complete leaves back at its start value.
            if (complete) { t.Apply(1f); t.Complete(); }
            t.mAlive = false;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To<V>(Object target, float duration, Func<V> get, Action<V> set, V end, Func<V, V, float, V> lerp)
        {
            V start = default(V);
            return new Tweener(target, duration, () => start = get(), p => set(lerp(start, end, p)));
        }

        static Vector3 Lerp3(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }
        static Vector2 Lerp2(Vector2 a, Vector2 b, float p) { return a + (b - a) * p; }
        static float Lerp1(float a, float b, float p) { return a + (b - a) * p; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue, Lerp3);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, Lerp3);
        }

        /// <summary>
        /// The mode argument is ignored and only Fast exists; the rotation is always blended with
        /// Quaternion.Lerp, while DOTween offers other rotate modes.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, duration, () => target.rotation, v => target.rotation = v, Quaternion.Euler(endValue), Quaternion.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue, Lerp3);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, Lerp2);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue, Lerp2);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, Lerp1);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(target, duration, () => target.mColor.a, a => target.mColor.a = a, endValue, Lerp1);
        }
    }
}
