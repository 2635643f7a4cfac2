// Stand-in for Mono.Android's android.animation (Android.Animation): only the members the app calls. Animations end at once: values jump to their end and the end events are raised from the main queue.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject
    {
        float GetInterpolation(float input);
    }

    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();
        protected Animator() { }
        protected Animator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;

        /// <summary>
        /// Duration and StartDelay are only stored, and nothing here waits on them, whereas Android
        /// plays the animation over the given delay and duration.
        /// </summary>
        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        public virtual bool IsRunning { get; protected set; }
        public virtual bool IsStarted { get; protected set; }

        bool pendingEnd;
        /// <summary>Starts: start listeners now, the end values and end listeners from the main queue (infinite repeats keep running).</summary>
        public virtual void Start()
        {
            IsStarted = true; IsRunning = true;
            foreach (var l in listeners.ToArray()) l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            OnStarted();
            if (RunsForever) return;
            pendingEnd = true;
            // The end is applied on a later turn of the main queue, not once Duration has passed
            // as on Android. Calling End before that clears pendingEnd, so the queued call then
            // does nothing.
            Looper.MainLooper.Enqueue(() => { if (pendingEnd) End(); }, 0);
        }
        protected virtual bool RunsForever => false;
        protected virtual void OnStarted() { }
        protected virtual void OnEnded() { }
        public virtual void End()
        {
            if (!IsStarted) return;
            pendingEnd = false;
            OnEnded();
            IsStarted = false; IsRunning = false;
            foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        protected AnimatorListenerAdapter() { }
        protected AnimatorListenerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
        public virtual void OnAnimationStart(Animator animation) { }
    }

    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public sealed class PropertyValuesHolder : Java.Lang.Object
    {
        PropertyValuesHolder(string name, float[] floats, int[] ints) { PropertyName = name; Floats = floats; Ints = ints; }
        public string PropertyName { get; set; }
        internal float[] Floats { get; }
        internal int[] Ints { get; }
        internal object EndValue => Floats != null && Floats.Length > 0 ? (object)Floats[Floats.Length - 1] : Ints != null && Ints.Length > 0 ? (object)Ints[Ints.Length - 1] : null;
        public static PropertyValuesHolder OfFloat(string propertyName, params float[] values) => new PropertyValuesHolder(propertyName, values, null);
    }

    public class ValueAnimator : Animator
    {
        public const int Infinite = -1;
        readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();
        protected PropertyValuesHolder[] values = new PropertyValuesHolder[0];
        public ValueAnimator() { }
        protected ValueAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public ValueAnimatorRepeatMode RepeatMode { get; set; } = ValueAnimatorRepeatMode.Restart;
        public int RepeatCount { get; set; }
        public Java.Lang.Object AnimatedValue { get; private set; }
        public float AnimatedFraction { get; private set; }
        public void SetValues(params PropertyValuesHolder[] values) { this.values = values ?? new PropertyValuesHolder[0]; }
        static Java.Lang.Object Box(object v) => v is float f ? new Java.Lang.Float(f) : v is int i ? (Java.Lang.Object)new Java.Lang.Integer(i) : null;
        protected override bool RunsForever => RepeatCount == Infinite;
        /// <summary>
        /// With RepeatCount set to Infinite, the end values are applied once at start and no End is
        /// queued, so the animator stays running. Android instead keeps producing frames.
        /// </summary>
        protected override void OnStarted() { if (RunsForever) ApplyEnd(); }
        protected override void OnEnded() { ApplyEnd(); }
        void ApplyEnd()
        {
            AnimatedFraction = 1f;
            AnimatedValue = values.Length > 0 ? Box(values[0].EndValue) : null;
            ApplyValues();
            foreach (var l in updateListeners.ToArray()) l.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }
        protected virtual void ApplyValues() { }

        public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }

    /// <summary>Animates properties of a target: at the end the target's properties (scaleX, alpha, translationY...) hold the end values.</summary>
    public sealed class ObjectAnimator : ValueAnimator
    {
        public ObjectAnimator() { }
        public Java.Lang.Object Target { get; set; }
        public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
        public static ObjectAnimator OfPropertyValuesHolder(Java.Lang.Object target, params PropertyValuesHolder[] values) =>
            new ObjectAnimator { Target = target }.With(values);
        ObjectAnimator With(params PropertyValuesHolder[] v) { SetValues(v); return this; }
        protected override void ApplyValues()
        {
            if (Target == null) return;
            // Only the last value of each holder is set, through a public property or a Set method
            // found on the target's .NET type. Android updates the property on every frame.
            foreach (var v in values)
            {
                if (string.IsNullOrEmpty(v.PropertyName) || v.EndValue == null) continue;
                string name = char.ToUpperInvariant(v.PropertyName[0]) + v.PropertyName.Substring(1);
                var prop = Target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (prop != null && prop.CanWrite) { prop.SetValue(Target, Convert.ChangeType(v.EndValue, prop.PropertyType)); continue; }
                var setter = Target.GetType().GetMethod("Set" + name, new[] { v.EndValue.GetType() });
                setter?.Invoke(Target, new[] { v.EndValue });
            }
        }
    }
}
