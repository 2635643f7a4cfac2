// Stand-in for Mono.Android's android.view (Android.Views): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        Top = 48, Left = 3, CenterVertical = 16, Center = 17, Start = 8388611,
    }

    public enum MotionEventActions
    {
        Down = 0, Up = 1, Move = 2, Cancel = 3, Mask = 255,
    }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum Keycode { Enter = 66 }

    [Flags]
    public enum MetaKeyStates { None = 0 }

    public enum LayerType { Software = 1 }

    public enum OverScrollMode { IfContentScrolls = 1, Never = 2 }

    public enum DescendantFocusability { BeforeDescendants = 131072, BlockDescendants = 393216 }

    public enum TextAlignment { Gravity = 1, Center = 4 }

    public enum MeasureSpecMode { Unspecified = 0, AtMost = -2147483648, Exactly = 1073741824 }

    public enum WindowFeatures { NoTitle = 1, ActionBar = 8, ActionBarOverlay = 9 }

    [Flags]
    public enum WindowManagerFlags
    {
        NotTouchable = 16, Fullscreen = 1024,
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2, AdjustPan = 32, AdjustNothing = 48,
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int ThemeResId { get; private set; }
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
        void RemoveViewImmediate(View view);
    }

    /// <summary>The window manager: keeps the views added to it (the host's overlay windows).</summary>
    public sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        readonly List<View> views = new List<View>();
        public Display DefaultDisplay { get; } = new Display();
        /// <summary>
        /// Unlike Android, which throws IllegalStateException for a view that was already added,
        /// this stub adds a second entry for the same view and dispatches attach again.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; views.Add(view); view.DispatchAttachedToWindow(); }
        /// <summary>
        /// A view that was never added is silently ignored here, where Android throws
        /// IllegalArgumentException because the view is not attached to the window manager.
        /// </summary>
        public void RemoveView(View view) { if (views.Remove(view)) view.DispatchDetachedFromWindow(); }
        public void RemoveViewImmediate(View view) => RemoveView(view);
        /// <summary>
        /// Only the layout params are replaced, even for a view that was never added, whereas
        /// Android throws for a view not attached to the window manager.
        /// </summary>
        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerLayoutParams(WindowManagerTypes type) : base(MatchParent, MatchParent) { Type = type; }
        public WindowManagerLayoutParams(int w, int h, WindowManagerTypes type, WindowManagerFlags flags, Format format) : base(w, h) { Type = type; Flags = flags; Format = format; }
        public WindowManagerFlags Flags { get; set; }
        public WindowManagerTypes Type { get; set; }
        public Format Format { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    public enum WindowManagerTypes { BaseApplication = 1, Application = 2 }

    public class Display : Java.Lang.Object
    {
        DisplayMetrics M => Resources.System.DisplayMetrics;
        public void GetMetrics(DisplayMetrics outMetrics) { outMetrics.SetTo(M); }
        public void GetSize(Point outSize) { outSize.X = M.WidthPixels; outSize.Y = M.HeightPixels; }
    }

    public class Window : Java.Lang.Object
    {
        readonly Android.Widget.FrameLayout decor;
        public Window(Context context)
        {
            Context = context;
            decor = new Android.Widget.FrameLayout(context);
            decor.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }
        public Context Context { get; }
        /// <summary>The window's root view: the content view goes into it.</summary>
        public View DecorView => decor;
        public View CurrentFocus => decor.FindFocus();
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public Drawable BackgroundDrawable { get; private set; }

        public void SetContentView(View view)
        {
            decor.RemoveAllViews();
            if (view != null) decor.AddView(view);
        }
        public void AddContentView(View view) { if (view != null) decor.AddView(view); }
        public View FindViewById(int id) => decor.FindViewById(id);
        public void AddFlags(WindowManagerFlags flags) { Attributes.Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Attributes.Flags &= ~flags; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask); }
        public void SetSoftInputMode(SoftInput mode) { Attributes.SoftInputMode = mode; }
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetBackgroundDrawable(Drawable drawable) { BackgroundDrawable = drawable; }
        /// <summary>
        /// Always gives true and never throws, while Android's window throws when a feature is
        /// requested after content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        /// <summary>Builds the view tree for a layout resource; the host's layout reader sets it.</summary>
        public static Func<LayoutInflater, int, ViewGroup, bool, View> LayoutReader { get; set; }

        public LayoutInflater(Context context) { Context = context; }
        protected LayoutInflater(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => context?.GetSystemService(Context.LayoutInflaterService) as LayoutInflater ?? new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var reader = LayoutReader;
            if (reader != null) return reader(this, resource, root, attachToRoot);
            // Without a LayoutReader the resource id is ignored and an empty FrameLayout stands
            // in, where Android inflates the layout or throws Resources.NotFoundException for an
            // unknown id.
            var view = new Android.Widget.FrameLayout(Context);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> globalLayout = new List<IOnGlobalLayoutListener>();

        public event EventHandler GlobalLayout;
        /// <summary>
        /// Always true here, while Android's observer can stop being alive, and its add methods
        /// then throw IllegalStateException.
        /// </summary>
        public bool IsAlive => true;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { globalLayout.Add(listener); }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) { globalLayout.Remove(victim); }
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener victim) { globalLayout.Remove(victim); }

        public void DispatchOnGlobalLayout()
        {
            foreach (var l in globalLayout.ToArray()) l.OnGlobalLayout();
            GlobalLayout?.Invoke(this, EventArgs.Empty);
        }

        public interface IOnGlobalLayoutListener : IJavaObject { void OnGlobalLayout(); }
        public interface IOnPreDrawListener : IJavaObject { bool OnPreDraw(); }
        public interface IOnScrollChangedListener : IJavaObject { void OnScrollChanged(); }
    }

    public sealed class MotionEvent : InputEvent
    {
        MotionEvent() { }
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public float X { get; private set; }
        public float Y { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public MetaKeyStates MetaState { get; private set; }
        /// <summary>Stand-in: the view the finger is on (set by StandInRuntime.Tap), since views have no size here.</summary>
        internal View Target { get; set; }
        public float GetX() => X;
        public float GetY() => Y;
        public void SetLocation(float x, float y) { RawX += x - X; RawY += y - Y; X = x; Y = y; }
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, X = x, Y = y, RawX = x, RawY = y, MetaState = metaState };
        public static MotionEvent Obtain(MotionEvent o) =>
            new MotionEvent { DownTime = o.DownTime, EventTime = o.EventTime, Action = o.Action, X = o.X, Y = o.Y, RawX = o.RawX, RawY = o.RawY, MetaState = o.MetaState, Target = o.Target };
    }

    public abstract class InputEvent : Java.Lang.Object
    {
    }

    public class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }
        MotionEvent down;
        /// <summary>
        /// Much simpler than Android's detector: there is no touch slop, timeout or velocity
        /// tracking, so OnShowPress, OnLongPress, OnFling and the double-tap callbacks are never
        /// called, and a Down counts as handled whatever OnDown returns.
        /// </summary>
        public bool OnTouchEvent(MotionEvent ev)
        {
            switch (ev.ActionMasked)
            {
                case MotionEventActions.Down:
                    down = MotionEvent.Obtain(ev);
                    listener.OnDown(ev);
                    return true;
                case MotionEventActions.Up:
                    bool handled = listener.OnSingleTapUp(ev);
                    // OnSingleTapConfirmed runs at once on every Up, right after OnSingleTapUp,
                    // whereas Android waits out the double-tap timeout and skips it when a second
                    // tap follows.
                    if (listener is IOnDoubleTapListener dt) handled |= dt.OnSingleTapConfirmed(ev);
                    down = null;
                    return handled;
                case MotionEventActions.Move:
                    // Distances are measured from the Down point. A Down at x 100 followed by
                    // Moves to 130 and 140 gives distanceX -30 and then -40. Android gives -30 and
                    // then -10, the distance since the previous OnScroll, and only starts
                    // scrolling once the touch slop is passed.
                    return down != null && listener.OnScroll(down, ev, down.GetX() - ev.GetX(), down.GetY() - ev.GetY());
            }
            return false;
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public interface IOnDoubleTapListener : IJavaObject
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public SimpleOnGestureListener() { }
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }

    public interface ISurfaceHolder : IJavaObject
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
        Rect SurfaceFrame { get; }
        bool IsCreating { get; }
        void SetFixedSize(int width, int height);
    }

    public interface ISurfaceHolderCallback : IJavaObject
    {
        void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    /// <summary>A surface view: once it is attached, its holder tells the callbacks that the surface exists (posted, as the phone creates the surface in its next layout pass).</summary>
    public class SurfaceView : View
    {
        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            internal readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
            public void AddCallback(ISurfaceHolderCallback callback) { callbacks.Add(callback); }
            public void RemoveCallback(ISurfaceHolderCallback callback) { callbacks.Remove(callback); }
            public Rect SurfaceFrame { get; } = new Rect();
            public bool IsCreating { get; internal set; }
            public void SetFixedSize(int width, int height) { SurfaceFrame.Set(0, 0, width, height); }
        }
        readonly SurfaceHolder holder = new SurfaceHolder();
        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ISurfaceHolder Holder => holder;
        protected internal override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            Post(() =>
            {
                if (!IsAttachedToWindow) return;
                holder.IsCreating = true;
                foreach (var c in holder.callbacks.ToArray()) c.SurfaceCreated(holder);
                holder.IsCreating = false;
                foreach (var c in holder.callbacks.ToArray()) c.SurfaceChanged(holder, Format.Opaque, Width, Height);
            });
        }
        protected internal override void OnDetachedFromWindow()
        {
            foreach (var c in holder.callbacks.ToArray()) c.SurfaceDestroyed(holder);
            base.OnDetachedFromWindow();
        }
    }

    /// <summary>A placeholder that inflates its layout in its place when it is made visible or inflated.</summary>
    public sealed class ViewStub : View
    {
        public ViewStub(Context context) : base(context) { base.Visibility = ViewStates.Gone; }
        public ViewStub(Context context, int layoutResource) : this(context) { LayoutResource = layoutResource; }
        public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs) { base.Visibility = ViewStates.Gone; }
        public ViewStub(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { base.Visibility = ViewStates.Gone; }
        public int LayoutResource { get; set; }
        public int InflatedId { get; set; } = NoId;
        public LayoutInflater LayoutInflater { get; set; }
        public event EventHandler<InflateEventArgs> InflateEvent;

        public override ViewStates Visibility
        {
            get => base.Visibility;
            set
            {
                base.Visibility = value;
                if (value != ViewStates.Gone && Parent is ViewGroup) Inflate();
            }
        }

        public View Inflate()
        {
            if (!(Parent is ViewGroup parent)) throw new Java.Lang.IllegalStateException("ViewStub must have a non-null ViewGroup viewParent");
            var inflater = LayoutInflater ?? LayoutInflater.From(Context);
            // A LayoutResource of 0 is passed on to the inflater here, where Android's ViewStub
            // throws IllegalArgumentException for an invalid layout resource.
            var view = inflater.Inflate(LayoutResource, parent, false);
            if (InflatedId != NoId) view.Id = InflatedId;
            int index = parent.IndexOfChild(this);
            parent.RemoveViewInLayout(this);
            if (LayoutParameters != null) parent.AddView(view, index, LayoutParameters); else parent.AddView(view, index);
            InflateEvent?.Invoke(this, new InflateEventArgs(this, view));
            return view;
        }

        public class InflateEventArgs : EventArgs
        {
            public InflateEventArgs(ViewStub stub, View inflated) { Stub = stub; Inflated = inflated; }
            public ViewStub Stub { get; }
            public View Inflated { get; }
        }
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> changes = new List<Action>();
        Action endAction, startAction;
        Android.Animation.Animator.IAnimatorListener listener;
        internal ViewPropertyAnimator(View view) { this.view = view; }
        /// <summary>
        /// Duration and StartDelay only reach the ValueAnimator handed to the listener, and nothing
        /// waits on them.
        /// </summary>
        public long Duration { get; private set; } = 300;
        public long StartDelay { get; private set; }
        public ViewPropertyAnimator SetDuration(long duration) { Duration = duration; return this; }
        public ViewPropertyAnimator SetStartDelay(long delay) { StartDelay = delay; return this; }
        /// <summary>
        /// The interpolator is dropped, while Android uses it to shape the animation's progress.
        /// </summary>
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener listener) { this.listener = listener; return this; }
        ViewPropertyAnimator Add(Action a) { changes.Add(a); Schedule(); return this; }
        public ViewPropertyAnimator Alpha(float value) => Add(() => view.Alpha = value);
        public ViewPropertyAnimator TranslationX(float value) => Add(() => view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Add(() => view.TranslationY = value);
        bool scheduled;
        void Schedule() { if (scheduled) return; scheduled = true; Looper.MainLooper.Enqueue(Run, 0); }
        /// <summary>Animations end at once: the values are set and the end actions run.</summary>
        public void Start() { if (scheduled) { Looper.MainLooper.Remove(Run); } Run(); }
        void Run()
        {
            scheduled = false;
            var list = changes.ToArray(); changes.Clear();
            var animator = new Android.Animation.ValueAnimator { Duration = Duration, StartDelay = StartDelay };
            listener?.OnAnimationStart(animator);
            startAction?.Invoke(); startAction = null;
            foreach (var c in list) c();
            var end = endAction; endAction = null;
            end?.Invoke();
            listener?.OnAnimationEnd(animator);
            view.DispatchAnimationEnd(null);
        }
    }
}
