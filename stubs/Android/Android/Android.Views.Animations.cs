// Stand-in for Mono.Android's android.view.animation (Android.Views.Animations): only the members the app calls. View animations end at once and raise their events from the main queue.
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Views.Animations
{
    public interface IInterpolator : ITimeInterpolator { }

    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
    {
        public abstract float GetInterpolation(float input);
    }

    public class LinearInterpolator : BaseInterpolator
    {
        public LinearInterpolator() { }
        public LinearInterpolator(Context context, IAttributeSet attrs) { }
        public override float GetInterpolation(float input) => input;
    }

    public class DecelerateInterpolator : BaseInterpolator
    {
        readonly float factor;
        public DecelerateInterpolator() : this(1f) { }
        public DecelerateInterpolator(float factor) { this.factor = factor; }
        public override float GetInterpolation(float input) => factor == 1f ? 1f - (1f - input) * (1f - input) : 1f - (float)System.Math.Pow(1f - input, 2 * factor);
    }

    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }

    public class Transformation : Java.Lang.Object
    {
    }

    public abstract class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;
        IAnimationListener listener;
        bool pending;
        protected Animation() { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public virtual long Duration { get; set; }
        public virtual long StartOffset { get; set; }
        public virtual bool FillAfter { get; set; }
        public virtual bool FillEnabled { get; set; }
        public virtual RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;
        public virtual int RepeatCount { get; set; }
        public virtual IInterpolator Interpolator { get; set; }
        public int ResourceId { get; internal set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }
        public bool IsInitialized { get; private set; }
        /// <summary>
        /// Ignores resID and always sets a linear interpolator; Android loads the interpolator
        /// resource that resID names.
        /// </summary>
        public void SetInterpolator(Context context, int resID) { Interpolator = new LinearInterpolator(); }
        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { IsInitialized = true; }
        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
        public virtual void Cancel() { if (pending) { pending = false; Finish(); } }

        /// <summary>Runs on a view: start, then (infinite repeats aside) the end, from the main queue.</summary>
        internal virtual void RunOn(View view)
        {
            // Duration, StartOffset, the interpolator and finite RepeatCount values are ignored,
            // and OnAnimationRepeat is never called. ApplyTransformation runs once at 1, whereas
            // Android steps through the frames over the duration and raises a repeat event on each
            // repeat.
            HasStarted = false; HasEnded = false; pending = true;
            Looper.MainLooper.Enqueue(() =>
            {
                if (!pending) return;
                HasStarted = true;
                Initialize(view.Width, view.Height, (view.Parent as View)?.Width ?? 0, (view.Parent as View)?.Height ?? 0);
                view.DispatchAnimationStart();
                listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                ApplyTransformation(1f, new Transformation());
                if (RepeatCount == Infinite) return;
                pending = false;
                Finish();
                if (view.Animation == this) view.Animation = null;
                view.DispatchAnimationEnd(this);
            }, 0);
        }
        void Finish()
        {
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { FromAlpha = fromAlpha; ToAlpha = toAlpha; }
        /// <summary>
        /// Reads nothing from attrs and fixes both alphas at 1; Android takes fromAlpha and toAlpha
        /// from the attributes.
        /// </summary>
        public AlphaAnimation(Context context, IAttributeSet attrs) { ToAlpha = 1f; FromAlpha = 1f; }
        public float FromAlpha { get; }
        public float ToAlpha { get; }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { FromXDelta = fromXDelta; ToXDelta = toXDelta; FromYDelta = fromYDelta; ToYDelta = toYDelta; }
        /// <summary>
        /// The Dimension types are dropped, so a RelativeToSelf value of 0.5 stays 0.5 here rather
        /// than half the view's size; Android resolves relative values against the view or parent
        /// size when initialized.
        /// </summary>
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
        { FromXDelta = fromXValue; ToXDelta = toXValue; FromYDelta = fromYValue; ToYDelta = toYValue; }
        public float FromXDelta { get; }
        public float ToXDelta { get; }
        public float FromYDelta { get; }
        public float ToYDelta { get; }
    }

    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { FromX = fromX; ToX = toX; FromY = fromY; ToY = toY; }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, float pivotX, float pivotY) : this(fromX, toX, fromY, toY) { PivotX = pivotX; PivotY = pivotY; }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) : this(fromX, toX, fromY, toY) { PivotX = pivotXValue; PivotY = pivotYValue; }
        public float FromX { get; }
        public float ToX { get; }
        public float FromY { get; }
        public float ToY { get; }
        public float PivotX { get; }
        public float PivotY { get; }
    }

    public class AnimationSet : Animation
    {
        /// <summary>
        /// Child animations are only stored: RunOn is not overridden, so the set raises its own
        /// events and the children get none; Android's AnimationSet runs each child.
        /// </summary>
        readonly List<Animation> animations = new List<Animation>();
        public AnimationSet(bool shareInterpolator) { ShareInterpolator = shareInterpolator; }
        public AnimationSet(Context context, IAttributeSet attrs) { }
        public bool ShareInterpolator { get; }
        public void AddAnimation(Animation a) { animations.Add(a); if (a.Duration + a.StartOffset > Duration) Duration = a.Duration + a.StartOffset; }
    }

    public static class AnimationUtils
    {
        /// <summary>An animation resource: an animation set that remembers its resource id (anim XML is not read).</summary>
        public static Animation LoadAnimation(Context context, int id) => new AnimationSet(true) { ResourceId = id };
    }
}
