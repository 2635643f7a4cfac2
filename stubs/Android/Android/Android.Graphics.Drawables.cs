// Stand-in for Mono.Android's android.graphics.drawable (Android.Graphics.Drawables): only the members the app calls. Nothing is rendered.
using System;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable() { }
        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>The resource id the drawable was loaded from (0 when made in code).</summary>
        public int ResourceId { get; internal set; }
        public Rect Bounds { get; private set; } = new Rect();
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public ICallback Callback { get; set; }
        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Rect(left, top, right, bottom); OnBoundsChange(Bounds); }
        protected virtual void OnBoundsChange(Rect bounds) { }
        public abstract void Draw(Canvas canvas);
        public void InvalidateSelf() { Callback?.InvalidateDrawable(this); }

        public interface ICallback : IJavaObject
        {
            void InvalidateDrawable(Drawable who);
            void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when);
            void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what);
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override void Draw(Canvas canvas) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        /// <summary>
        /// The resources are ignored, so the intrinsic size is the bitmap's own pixel size. Android
        /// scales it by the resources' display density.
        /// </summary>
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; private set; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        public override void Draw(Canvas canvas) { }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable() { }
        public Paint Paint { get; } = new Paint();
        public int IntrinsicWidthValue { get; set; } = -1;
        public int IntrinsicHeightValue { get; set; } = -1;
        public override int IntrinsicWidth => IntrinsicWidthValue;
        public override int IntrinsicHeight => IntrinsicHeightValue;
        public override void Draw(Canvas canvas) { }
    }

    public class PaintDrawable : ShapeDrawable
    {
        public PaintDrawable() { }
        public PaintDrawable(Color color) { Paint.Color = color; }
        public float CornerRadius { get; private set; }
        public void SetCornerRadius(float radius) { CornerRadius = radius; }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;
        public LayerDrawable(Drawable[] layers) { this.layers = layers ?? new Drawable[0]; }
        /// <summary>
        /// Intrinsic width and height stay -1 here. Android's LayerDrawable reports the size of its
        /// largest layer.
        /// </summary>
        public override void Draw(Canvas canvas) { foreach (var d in layers) d?.Draw(canvas); }
    }

    /// <summary>A cross-fade between two layers: it keeps which layer shows (the transition ends at once).</summary>
    public class TransitionDrawable : LayerDrawable
    {
        public TransitionDrawable(Drawable[] layers) : base(layers) { }
        public bool ShowsSecondLayer { get; private set; }
        public void StartTransition(int durationMillis) { ShowsSecondLayer = true; InvalidateSelf(); }
        public void ReverseTransition(int duration) { ShowsSecondLayer = !ShowsSecondLayer; InvalidateSelf(); }
    }
}
