// Stand-in for Mono.Android's android.view.View and ViewGroup (Android.Views): only the members the app calls.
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
    /// <summary>A view of the tree: it keeps its state (id, text in subclasses, visibility, enabled, tag, layout params...).</summary>
    public class View : Java.Lang.Object, Drawable.ICallback
    {
        public const int NoId = -1;
        ViewStates visibility = ViewStates.Visible;
        bool enabled = true, selected, activated, pressed;
        ViewGroup.LayoutParams layoutParams;
        ViewTreeObserver treeObserver;
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        IOnFocusChangeListener focusChangeListener;
        readonly List<IOnLayoutChangeListener> layoutChangeListeners = new List<IOnLayoutChangeListener>();
        bool focused;
        int left, top, right, bottom;

        public View(Context context) { Context = context; }
        /// <summary>
        /// The attribute set and default style are ignored by these constructors in this stub,
        /// whereas Android reads XML attributes such as id, padding, background and visibility from
        /// them.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public virtual Resources Resources => Context?.Resources ?? Resources.System;
        public virtual int Id { get; set; } = NoId;
        public virtual Java.Lang.Object Tag { get; set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set { if (visibility == value) return; visibility = value; OnVisibilityChanged(this, value); RequestLayout(); }
        }
        public virtual bool Enabled { get => enabled; set { enabled = value; RefreshDrawableState(); } }
        public virtual bool Selected { get => selected; set { selected = value; RefreshDrawableState(); } }
        public virtual bool Pressed { get => pressed; set { pressed = value; RefreshDrawableState(); } }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public bool IsFocused => focused;
        public bool IsInEditMode => false;
        public bool IsAttachedToWindow { get; private set; }
        public bool IsShown
        {
            get
            {
                View v = this;
                while (v != null) { if (v.visibility != ViewStates.Visible) return false; v = v.Parent as View; }
                return true;
            }
        }

        public virtual float Alpha { get; set; } = 1f;
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public int Left { get => left; set => left = value; }
        public int Top { get => top; set => top = value; }
        public int Right { get => right; set => right = value; }
        public int Bottom { get => bottom; set => bottom = value; }
        public int Width => right - left;
        public int Height => bottom - top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public virtual int MinimumWidth { get; private set; }
        public virtual int MinimumHeight { get; private set; }
        public void SetMinimumWidth(int minWidth) { MinimumWidth = minWidth; }
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; RequestLayout(); }
        public int ScrollX { get; set; }
        public int ScrollY { get; set; }
        public virtual void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            if (oldX == x && oldY == y) return;
            ScrollX = x; ScrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, x, y, oldX, oldY));
        }
        public virtual OverScrollMode OverScrollMode { get; set; } = OverScrollMode.IfContentScrolls;
        public virtual TextAlignment TextAlignment { get; set; } = TextAlignment.Gravity;
        public virtual bool DrawingCacheEnabled { get; set; }
        /// <summary>A bitmap of the view's size (nothing is rendered into it).</summary>
        public Bitmap GetDrawingCache(bool autoScale) => Width > 0 && Height > 0 ? Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888) : null;
        public bool WillNotDraw { get; private set; }
        public void SetWillNotDraw(bool willNotDraw) { WillNotDraw = willNotDraw; }
        public LayerType LayerType { get; private set; }
        public virtual void SetLayerType(LayerType layerType, Paint paint) { LayerType = layerType; }
        /// <summary>
        /// A new Binder is made on each call in this stub, so two reads never compare equal; on
        /// Android an attached view returns its window's one token every time.
        /// </summary>
        public IBinder WindowToken => IsAttachedToWindow ? new Binder() : null;

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParams;
            set { layoutParams = value; RequestLayout(); }
        }

        public IViewParent Parent { get; internal set; }
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        /// <summary>
        /// Each view gets its own observer here, so a global-layout listener fires only when that
        /// view's Layout runs; on Android an attached view returns the observer shared by its whole
        /// window.
        /// </summary>
        public ViewTreeObserver ViewTreeObserver => treeObserver ?? (treeObserver = new ViewTreeObserver());

        // Background
        public virtual Drawable Background { get; set; }
        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        public virtual void SetBackgroundResource(int resid) { BackgroundResourceId = resid; Background = resid == 0 ? null : Resources.GetDrawable(resid); }
        public int BackgroundResourceId { get; private set; }
        public virtual void InvalidateDrawable(Drawable drawable) { Invalidate(); }
        public virtual void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when) { Looper.MainLooper.Enqueue(what.Run, System.Math.Max(0, when - SystemClock.UptimeMillis())); }
        /// <summary>
        /// This stub has an empty body, so a scheduled drawable callback still runs; Android
        /// removes the pending callback.
        /// </summary>
        public virtual void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what) { }
        /// <summary>
        /// This stub has an empty body, so background and other drawables never get new state;
        /// Android passes the view's drawable state to them here.
        /// </summary>
        protected virtual void DrawableStateChanged() { }
        public void RefreshDrawableState() { DrawableStateChanged(); }

        // Events and listeners
        /// <summary>Xamarin's form of the one click listener: handlers added here share the slot that SetOnClickListener sets, and the last one set wins.</summary>
        public event EventHandler Click
        {
            add { if (!(clickListener is ClickHandlers)) SetOnClickListener(new ClickHandlers()); ((ClickHandlers)clickListener).Handlers += value; }
            remove { if (clickListener is ClickHandlers c) c.Handlers -= value; }
        }
        sealed class ClickHandlers : Java.Lang.Object, IOnClickListener
        {
            public EventHandler Handlers;
            public void OnClick(View v) => Handlers?.Invoke(v, EventArgs.Empty);
        }
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        public void SetOnClickListener(IOnClickListener l) { if (l != null) Clickable = true; clickListener = l; }
        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }
        public void AddOnLayoutChangeListener(IOnLayoutChangeListener l) { layoutChangeListeners.Add(l); }
        public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener l) { layoutChangeListeners.Remove(l); }

        /// <summary>Runs the click listener; true if there was one.</summary>
        public virtual bool PerformClick()
        {
            if (clickListener == null) return false;
            clickListener.OnClick(this);
            return true;
        }
        public bool CallOnClick() => PerformClick();

        public virtual bool DispatchTouchEvent(MotionEvent e) => DispatchToSelf(e);
        /// <summary>View's own part of DispatchTouchEvent (a view group's, after its children).</summary>
        internal bool DispatchToSelf(MotionEvent e)
        {
            if (!enabled) return OnTouchEvent(e);
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            var h = Touch;
            if (h != null) { var args = new TouchEventArgs(true, e); h(this, args); if (args.Handled) return true; }
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!enabled) return Clickable || LongClickable;
            if (!Clickable && !LongClickable) return false;
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down: Pressed = true; break;
                case MotionEventActions.Up: if (Pressed) { Pressed = false; PerformClick(); } break;
                case MotionEventActions.Cancel: Pressed = false; break;
            }
            return true;
        }

        // Focus
        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);
        public bool RequestFocus(FocusSearchDirection direction)
        {
            // Focusable and FocusableInTouchMode are not checked in this stub, so any shown view
            // takes focus; Android returns false for a view that cannot take focus.
            if (!IsShown) return false;
            var root = RootView;
            var old = root.FindFocus();
            if (old == this) return true;
            old?.SetFocused(false);
            SetFocused(true);
            return true;
        }
        public virtual void ClearFocus() { if (focused) SetFocused(false); }
        void SetFocused(bool value)
        {
            focused = value;
            OnFocusChanged(value, FocusSearchDirection.Down, null);
            focusChangeListener?.OnFocusChange(this, value);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(value));
        }
        protected virtual void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect) { }
        public virtual View FindFocus() => focused ? this : null;

        // Tree
        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        protected internal virtual View FindViewTraversal(int id) => Id == id ? this : null;
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);
        /// <summary>Posts an action to the main queue.</summary>
        public bool Post(Action action) { Looper.MainLooper.Enqueue(action, 0); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Looper.MainLooper.Enqueue(action, delayMillis); return true; }
        public virtual void BringToFront() { if (Parent is ViewGroup p) p.BringChildToFront(this); }
        /// <summary>
        /// This stub returns window coordinates, whereas Android also adds the window's own offset
        /// on the screen.
        /// </summary>
        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);
        public void GetLocationInWindow(int[] location)
        {
            float x = 0, y = 0;
            View v = this;
            while (v != null) { x += v.left + v.TranslationX - (v == this ? 0 : v.ScrollX); y += v.top + v.TranslationY - (v == this ? 0 : v.ScrollY); v = v.Parent as View; }
            location[0] = (int)x; location[1] = (int)y;
        }

        // Attach
        internal void DispatchAttachedToWindow()
        {
            if (IsAttachedToWindow) return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
            if (this is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) g.GetChildAt(i).DispatchAttachedToWindow();
        }
        internal void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow) return;
            if (this is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) g.GetChildAt(i).DispatchDetachedFromWindow();
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
            ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
        }
        /// <summary>Attaches a view tree that is shown as a window root (the host does this for content views).</summary>
        public void AttachAsWindowRoot() { DispatchAttachedToWindow(); Post(SizePass); }
        /// <summary>
        /// The sizes of the phone's layout pass, in part (posted, as the phone lays out after a window is attached or a view
        /// added): a window root takes the display's size and each view laid out as match_parent both ways takes its parent's,
        /// with OnSizeChanged; other views keep theirs.
        /// </summary>
        internal void SizePass()
        {
            if (!IsAttachedToWindow) return;
            if (!(Parent is View p)) SizeTo(Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels, Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels);
            else if (LayoutParameters is ViewGroup.LayoutParams lp && lp.Width == ViewGroup.LayoutParams.MatchParent && lp.Height == ViewGroup.LayoutParams.MatchParent && p.Width > 0) SizeTo(p.Width, p.Height);
        }
        void SizeTo(int w, int h)
        {
            if (w != Width || h != Height) { int ow = Width, oh = Height; SetFrame(left, top, left + w, top + h); OnSizeChanged(w, h, ow, oh); }
            if (this is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) g.GetChildAt(i).SizePass();
        }
        public void DetachAsWindowRoot() => DispatchDetachedFromWindow();
        protected internal virtual void OnAttachedToWindow() { }
        protected internal virtual void OnDetachedFromWindow() { }
        protected virtual void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility) { }
        protected internal virtual void OnFinishInflate() { }
        /// <summary>Called by the layout reader when it has added all children.</summary>
        public void PerformFinishInflate() => OnFinishInflate();

        // Measure / layout / draw
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { OnMeasure(widthMeasureSpec, heightMeasureSpec); }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));
        }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        public static int GetDefaultSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);
            return mode == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        }
        public static int ResolveSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec); int specSize = MeasureSpec.GetSize(measureSpec);
            return mode == MeasureSpecMode.Exactly ? specSize : mode == MeasureSpecMode.AtMost ? System.Math.Min(size, specSize) : size;
        }
        public virtual void Layout(int l, int t, int r, int b)
        {
            int ol = left, ot = top, or = right, ob = bottom;
            bool changed = SetFrame(l, t, r, b);
            if (changed && (r - l != or - ol || b - t != ob - ot)) OnSizeChanged(r - l, b - t, or - ol, ob - ot);
            OnLayout(changed, l, t, r, b);
            if (changed)
            {
                foreach (var li in layoutChangeListeners.ToArray()) li.OnLayoutChange(this, l, t, r, b, ol, ot, or, ob);
                LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, ol, ot, or, ob));
            }
            treeObserver?.DispatchOnGlobalLayout();
        }
        protected virtual bool SetFrame(int l, int t, int r, int b)
        {
            bool changed = left != l || top != t || right != r || bottom != b;
            left = l; top = t; right = r; bottom = b;
            return changed;
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }
        /// <summary>
        /// This stub has an empty body, so no measure or layout pass follows; sizes change only
        /// through Layout or the posted SizePass. Android schedules a new layout pass here.
        /// </summary>
        public virtual void RequestLayout() { }
        bool drawPosted;
        /// <summary>As on the phone, a shown view that is invalidated is drawn again on the main queue (once for several calls).</summary>
        public virtual void Invalidate()
        {
            if (drawPosted || !IsAttachedToWindow || !IsShown) return;
            drawPosted = true;
            Looper.MainLooper.Enqueue(() => { drawPosted = false; if (IsAttachedToWindow && IsShown) Draw(new Canvas()); }, 0);
        }
        public void PostInvalidateDelayed(long delayMilliseconds) { PostDelayed(Invalidate, delayMilliseconds); }
        public virtual void Draw(Canvas canvas) { Background?.Draw(canvas); OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }

        // Animation
        public Android.Views.Animations.Animation Animation { get; set; }
        public virtual void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.RunOn(this);
        }
        public void ClearAnimation() { Animation?.Cancel(); Animation = null; }
        /// <summary>Raised when an animation of this view ends (its view animation or its Animate() animator); the app subscribes to it.</summary>
        public event EventHandler<Android.Views.Animations.Animation.AnimationEndEventArgs> AnimationEnd;
        protected virtual void OnAnimationStart() { }
        protected virtual void OnAnimationEnd() { }
        internal void DispatchAnimationEnd(Android.Views.Animations.Animation animation)
        {
            OnAnimationEnd();
            AnimationEnd?.Invoke(this, new Android.Views.Animations.Animation.AnimationEndEventArgs(animation));
        }
        internal void DispatchAnimationStart() => OnAnimationStart();
        public ViewPropertyAnimator Animate() => animator ?? (animator = new ViewPropertyAnimator(this));
        ViewPropertyAnimator animator;

        public override string ToString() => GetType().FullName + (Id != NoId ? "{#" + Id.ToString("x") + "}" : "");

        public static class MeasureSpec
        {
            const int ModeShift = 30;
            const int ModeMask = 3 << ModeShift;
            public static int MakeMeasureSpec(int size, [GeneratedEnum] MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
        public interface IOnFocusChangeListener : IJavaObject { void OnFocusChange(View v, bool hasFocus); }
        public interface IOnKeyListener : IJavaObject { bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e); }
        public interface IOnLayoutChangeListener : IJavaObject { void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom); }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            { Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom; }
            public int Left { get; } public int Top { get; } public int Right { get; } public int Bottom { get; }
            public int OldLeft { get; } public int OldTop { get; } public int OldRight { get; } public int OldBottom { get; }
        }
        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY) { V = v; ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY; }
            public View V { get; }
            public int ScrollX { get; } public int ScrollY { get; } public int OldScrollX { get; } public int OldScrollY { get; }
        }
        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }
            public View AttachedView { get; }
        }
        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }
            public View DetachedView { get; }
        }
    }

    public enum FocusSearchDirection { Down = 130 }

    public interface IBinder : IJavaObject { }
    internal sealed class Binder : Java.Lang.Object, IBinder { }

    /// <summary>A view that holds children: a real list, kept in order.</summary>
    public abstract class ViewGroup : View, IViewParent, IViewManager
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public virtual DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            var lp = child.LayoutParameters;
            if (lp == null) lp = GenerateDefaultLayoutParams();
            AddView(child, index, lp);
        }
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (!CheckLayoutParams(@params)) @params = GenerateLayoutParams(@params);
            child.LayoutParameters = @params;
            // An index past the end appends the child in this stub, whereas Android throws
            // IndexOutOfBoundsException for any index greater than the child count.
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow) { child.DispatchAttachedToWindow(); if (Width > 0) child.Post(child.SizePass); }
            RequestLayout();
        }
        public virtual void RemoveView(View view)
        {
            int i = children.IndexOf(view);
            if (i >= 0) RemoveViewAt(i);
        }
        public virtual void RemoveViewAt(int index)
        {
            var child = children[index];
            if (child.IsFocused) child.ClearFocus();
            children.RemoveAt(index);
            child.Parent = null;
            if (child.IsAttachedToWindow) child.DispatchDetachedFromWindow();
            OnViewRemoved(child);
            RequestLayout();
        }
        public void RemoveViewInLayout(View view) => RemoveView(view);
        public virtual void RemoveAllViews() { while (children.Count > 0) RemoveViewAt(children.Count - 1); }
        public virtual void UpdateViewLayout(View view, LayoutParams @params) { view.LayoutParameters = @params; }
        public virtual void BringChildToFront(View child)
        {
            if (children.Remove(child)) children.Add(child);
        }
        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }
        /// <summary>
        /// This stub only forwards the request to the parent and keeps no flag, so
        /// OnInterceptTouchEvent is still called; on Android the flag stops this group from
        /// intercepting until the gesture ends.
        /// </summary>
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { (Parent as IViewParent)?.RequestDisallowInterceptTouchEvent(disallowIntercept); }
        IViewParent IViewParent.Parent => Parent;
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // This stub hit-tests each event again, so a move or up outside the child that took
            // the down goes elsewhere; Android sends the rest of the gesture to the child that
            // took the down event.
            if (!OnInterceptTouchEvent(e))
            {
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    var c = children[i];
                    if (c.Visibility != ViewStates.Visible) continue;
                    float x = e.GetX() + ScrollX - c.Left - c.TranslationX, y = e.GetY() + ScrollY - c.Top - c.TranslationY;
                    if (x < 0 || y < 0 || x >= c.Width || y >= c.Height) continue;
                    var ce = MotionEvent.Obtain(e); ce.SetLocation(x, y);
                    if (c.DispatchTouchEvent(ce)) return true;
                }
            }
            return base.DispatchTouchEvent(e);
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        /// <summary>
        /// This stub always gives wrap_content for both sizes; Android reads layout_width and
        /// layout_height from the attributes and throws when they are missing.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;
        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        protected internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var c in children.ToArray()) { var v = c.FindViewTraversal(id); if (v != null) return v; }
            return null;
        }
        public override View FindFocus()
        {
            if (IsFocused) return this;
            foreach (var c in children) { var f = c.FindFocus(); if (f != null) return f; }
            return null;
        }
        public override void ClearFocus() { base.ClearFocus(); FindFocus()?.ClearFocus(); }
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var specMode = MeasureSpec.GetMode(spec);
            int size = System.Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (childDimension == LayoutParams.MatchParent) return MeasureSpec.MakeMeasureSpec(size, specMode == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : specMode);
            return MeasureSpec.MakeMeasureSpec(size, specMode == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : MeasureSpecMode.AtMost);
        }
        /// <summary>
        /// Android declares this method abstract; here it has an empty body, so subclasses that do
        /// not override it never place their children.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
        /// <summary>
        /// Children are drawn onto the same canvas with no translation to their position and no
        /// clipping, whereas Android offsets and clips the canvas for each child.
        /// </summary>
        protected override void DispatchDraw(Canvas canvas) { foreach (var c in children.ToArray()) if (c.Visibility == ViewStates.Visible) DrawChild(canvas, c, SystemClock.UptimeMillis()); }
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime) { child.Draw(canvas); return false; }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { if (source != null) { Width = source.Width; Height = source.Height; } }
            public LayoutParams(Context c, IAttributeSet attrs) { Width = WrapContent; Height = WrapContent; }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public MarginLayoutParams(MarginLayoutParams source) : base(source)
            {
                if (source != null) { LeftMargin = source.LeftMargin; TopMargin = source.TopMargin; RightMargin = source.RightMargin; BottomMargin = source.BottomMargin; }
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected MarginLayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }
}
