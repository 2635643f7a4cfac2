// Stand-in for Mono.Android's android.widget (Android.Widget: images, progress, adapters and adapter views, toasts, media...): only the members the app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        Drawable drawable;
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Drawable Drawable => drawable;
        public int ImageResourceId { get; private set; }
        ScaleType scaleType = ScaleType.FitCenter;
        /// <summary>
        /// A null scale type falls back to FitCenter in this stub; Android throws a
        /// NullPointerException for null.
        /// </summary>
        public virtual void SetScaleType(ScaleType scaleType) { this.scaleType = scaleType ?? ScaleType.FitCenter; }
        public virtual void SetImageDrawable(Drawable drawable) { if (this.drawable != null) this.drawable.Callback = null; this.drawable = drawable; if (drawable != null) drawable.Callback = this; ImageResourceId = 0; Invalidate(); }
        public virtual void SetImageBitmap(Bitmap bm) { SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm)); }
        public virtual void SetImageResource(int resId) { SetImageDrawable(resId == 0 ? null : Resources.GetDrawable(resId)); ImageResourceId = resId; }
        public Matrix ImageMatrix { get; set; } = new Matrix();
        protected override bool SetFrame(int l, int t, int r, int b) => base.SetFrame(l, t, r, b);

        /// <summary>The image scale types, as Xamarin binds them (a class with static instances).</summary>
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name, int ordinal) { this.name = name; Ordinal = ordinal; }
            public int Ordinal { get; }
            public static readonly ScaleType Matrix = new ScaleType("MATRIX", 0);
            public static readonly ScaleType FitXy = new ScaleType("FIT_XY", 1);
            public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER", 3);
            public static readonly ScaleType CenterCrop = new ScaleType("CENTER_CROP", 6);
            public static readonly ScaleType CenterInside = new ScaleType("CENTER_INSIDE", 7);
            public override string ToString() => name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; Focusable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>An empty view that only takes room.</summary>
    public sealed class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Space(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class ProgressBar : View
    {
        int progress, max = 100;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>A toast: shown toasts are remembered (the host can print the last one).</summary>
    public class Toast : Java.Lang.Object
    {
        public static Toast LastShown { get; private set; }
        public Toast(Context context) { Context = context; }
        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public bool IsShowing { get; private set; }
        public static Toast MakeText(Context context, string text, [GeneratedEnum] ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        /// <summary>
        /// Only records the toast and the time it was shown; nothing is drawn or queued here, where
        /// Android queues the toast with the system to be drawn.
        /// </summary>
        public virtual void Show() { IsShowing = true; LastShown = this; ShownAt = DateTime.UtcNow; }
        /// <summary>Stand-in: when it was shown; it shows for 2 s (short) or 3.5 s (long), as on a phone.</summary>
        public DateTime ShownAt { get; private set; }
        public bool IsOnScreen => IsShowing && DateTime.UtcNow - ShownAt < TimeSpan.FromSeconds(Duration == ToastLength.Long ? 3.5 : 2);
    }

    // Adapters ---------------------------------------------------------------------------------

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        /// <summary>
        /// A repeated observer is ignored here, where Android throws IllegalStateException because
        /// it is already registered.
        /// </summary>
        public virtual void RegisterDataSetObserver(Android.Database.DataSetObserver observer) { if (!observers.Contains(observer)) observers.Add(observer); }
        /// <summary>
        /// An observer that was never registered is ignored here; Android throws
        /// IllegalStateException for it.
        /// </summary>
        public virtual void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) { observers.Remove(observer); }
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    /// <summary>An adapter over a list of items: each row is inflated from the resource and its text view shows the item's text.</summary>
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        protected readonly List<object> items;
        readonly int resource, fieldId;
        int dropDownResource;
        bool notifyOnChange = true;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, (IList)null) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, (IList)null) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList objects) : this(context, textViewResourceId, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            Context = context;
            this.resource = dropDownResource = resource;
            fieldId = textViewResourceId;
            items = objects == null ? new List<object>() : objects.Cast<object>().ToList();
        }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { items = new List<object>(); }

        public Context Context { get; }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Wrap(items[position]);
        public override long GetItemId(int position) => position;
        static Java.Lang.Object Wrap(object o) => o == null ? null : o as Java.Lang.Object ?? new Java.Lang.String(o.ToString());
        void Changed() { if (notifyOnChange) NotifyDataSetChanged(); }
        public void AddAll(ICollection collection) { foreach (var o in collection) items.Add(o); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public override void NotifyDataSetChanged() { base.NotifyDataSetChanged(); notifyOnChange = true; }

        public override View GetView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, dropDownResource);
        View CreateView(int position, View convertView, ViewGroup parent, int res)
        {
            var view = convertView ?? LayoutInflater.From(Context).Inflate(res, parent, false);
            // When no text view is found, this stub leaves the row as inflated; Android throws,
            // since its ArrayAdapter needs a text view in the row.
            var text = fieldId == 0 ? view as TextView : view.FindViewById<TextView>(fieldId);
            // A null item shows as empty text here, where Android calls toString on the item and
            // so fails on null.
            if (text != null) text.Text = items[position]?.ToString() ?? "";
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects?.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects?.ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, objects) { }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void AddAll(ICollection<T> collection) { foreach (var o in collection) items.Add(o); NotifyDataSetChanged(); }
    }

    public interface IFilterable : IJavaObject { }

    // Adapter views ----------------------------------------------------------------------------

    /// <summary>A view whose children come from an adapter: one child per item, rebuilt whenever the adapter is set or notified.</summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;
        protected IAdapter adapter;
        AdapterObserver observer;
        int selectedPosition = InvalidPosition;
        IOnItemClickListener itemClickListener;
        IOnItemSelectedListener itemSelectedListener;
        IOnItemLongClickListener itemLongClickListener;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public IAdapter RawAdapter
        {
            get => adapter;
            set
            {
                if (adapter != null && observer != null) adapter.UnregisterDataSetObserver(observer);
                adapter = value;
                if (adapter != null) adapter.RegisterDataSetObserver(observer ?? (observer = new AdapterObserver(this)));
                selectedPosition = reportedPosition = InvalidPosition;
                reportedId = InvalidRowId;
                Populate();
            }
        }
        static Android.OS.Looper Looper() => Android.OS.Looper.MainLooper;
        protected virtual bool SelectsFirstItem => false;
        public long SelectedItemId => selectedPosition >= 0 && adapter != null && selectedPosition < adapter.Count ? adapter.GetItemId(selectedPosition) : InvalidRowId;
        public View SelectedView => selectedPosition >= 0 ? GetChildAt(selectedPosition - FirstVisiblePosition) : null;
        public virtual int FirstVisiblePosition => 0;
        public long GetItemIdAtPosition(int position) => adapter == null || position < 0 || position >= adapter.Count ? InvalidRowId : adapter.GetItemId(position);
        public int GetPositionForView(View view)
        {
            View v = view;
            while (v != null && v.Parent != this) v = v.Parent as View;
            return v == null ? InvalidPosition : IndexOfChild(v) + FirstVisiblePosition;
        }
        public View EmptyView { get; set; }
        public IOnItemClickListener OnItemClickListener { get => itemClickListener; set => itemClickListener = value; }
        public IOnItemSelectedListener OnItemSelectedListener { get => itemSelectedListener; set => itemSelectedListener = value; }
        public IOnItemLongClickListener OnItemLongClickListener { get => itemLongClickListener; set => itemLongClickListener = value; }

        public virtual void SetSelection(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.Count) return;
            selectedPosition = position;
            ScheduleLayout();
        }

        // Android settles the selection and tells a change of it in the next layout pass: a spinner selects its first
        // item once its adapter has items, keeps its position when the data is refilled, and tells the listener only
        // when the position (or its row id) differs from the one it last told. A view that is not shown tells nothing.
        int reportedPosition = InvalidPosition;
        long reportedId = InvalidRowId;
        bool layoutQueued;
        protected internal override void OnAttachedToWindow() { base.OnAttachedToWindow(); ScheduleLayout(); }
        void ScheduleLayout()
        {
            if (layoutQueued) return;
            layoutQueued = true;
            Looper().Enqueue(() => { layoutQueued = false; SettleSelection(); }, 0);
        }
        void SettleSelection()
        {
            int count = adapter?.Count ?? 0;
            if (count == 0) selectedPosition = InvalidPosition;
            else if (selectedPosition >= count) selectedPosition = count - 1;
            else if (selectedPosition < 0 && SelectsFirstItem) selectedPosition = 0;
            for (int i = 0; i < ChildCount; i++) GetChildAt(i).Selected = i + FirstVisiblePosition == selectedPosition;
            long id = SelectedItemId;
            if (!IsShown || (selectedPosition == reportedPosition && id == reportedId)) return;
            reportedPosition = selectedPosition;
            reportedId = id;
            if (selectedPosition < 0) { itemSelectedListener?.OnNothingSelected(this); NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this)); return; }
            var v = SelectedView;
            itemSelectedListener?.OnItemSelected(this, v, selectedPosition, id);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, v, selectedPosition, id));
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (itemClickListener != null) { itemClickListener.OnItemClick(this, view, position, id); handled = true; }
            var h = ItemClick;
            if (h != null) { h(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            return handled;
        }
        bool PerformItemLongClick(View view, int position, long id)
        {
            bool handled = itemLongClickListener?.OnItemLongClick(this, view, position, id) ?? false;
            var h = ItemLongClick;
            if (h != null) { var e = new ItemLongClickEventArgs(true, this, view, position, id); h(this, e); handled |= e.Handled; }
            return handled;
        }

        /// <summary>Creates and adds a view for every item (no recycling).</summary>
        protected virtual void Populate()
        {
            RemoveAllViews();
            if (EmptyView != null) EmptyView.Visibility = adapter == null || adapter.IsEmpty ? ViewStates.Visible : ViewStates.Gone;
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++)
            {
                var child = CreateItemView(i);
                if (child == null) continue;
                int position = i;
                if (child.Parent is ViewGroup old) old.RemoveView(child);
                child.Selected = i == selectedPosition;
                AddView(child);
                child.LongClick += (s, e) => e.Handled = PerformItemLongClick(child, position, adapter.GetItemId(position));
            }
            ScheduleLayout();
        }
        protected virtual bool IsItemClickable => true;

        /// <summary>A touch that no view of an item took clicks that item (a spinner row selects it).</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            View item = e.Target;
            while (item != null && item.Parent != this) item = item.Parent as View;
            if (item == null || !Enabled) return base.OnTouchEvent(e);
            int position = IndexOfChild(item) + FirstVisiblePosition;
            if (e.ActionMasked == MotionEventActions.Up) ItemTapped(item, position);
            return true;
        }
        protected virtual void ItemTapped(View item, int position) { if (IsItemClickable) PerformItemClick(item, position, GetItemIdAtPosition(position)); }
        /// <summary>
        /// Always passes null as the view to reuse, so the adapter builds a new row each time;
        /// Android hands back scrapped rows for reuse.
        /// </summary>
        protected virtual View CreateItemView(int position) => adapter.GetView(position, null, this);

        sealed class AdapterObserver : Android.Database.DataSetObserver
        {
            readonly AdapterView owner;
            public AdapterObserver(AdapterView owner) { this.owner = owner; }
            public override void OnChanged() { owner.Populate(); }
        }

        public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemLongClickListener : IJavaObject { bool OnItemLongClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual T Adapter { get => adapter as T; set => RawAdapter = value; }
    }
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, int viewType) : base(w, h) { ViewType = viewType; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int ViewType { get; set; }
        }
    }

    /// <summary>A list: one child per adapter item (see AdapterView).</summary>
    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int AutoFit = -1;
        public virtual int NumColumns { get; set; } = AutoFit;
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override bool SelectsFirstItem => true;
        public override void SetSelection(int position) => base.SetSelection(position);
    }

    /// <summary>A spinner: its children are the drop-down rows of every item; the first item is selected when an adapter is set.</summary>
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, SpinnerMode mode) : base(context) { Mode = mode; }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr, int mode) : base(context, attrs, defStyleAttr) { Mode = (SpinnerMode)mode; }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public SpinnerMode Mode { get; }
        protected override View CreateItemView(int position) => ((ISpinnerAdapter)adapter).GetDropDownView(position, null, this);
        /// <summary>
        /// Item clicks are never sent from a spinner, so a click listener set on one stays silent
        /// here; Android throws as soon as a click listener is set on a spinner.
        /// </summary>
        protected override bool IsItemClickable => false;
        protected override void ItemTapped(View item, int position) => SetSelection(position);
        public override bool PerformClick() => base.PerformClick();
    }

    public enum SpinnerMode { Dialog = 0, Dropdown = 1 }

    // Pickers, media, popups --------------------------------------------------------------------

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Year { get; private set; } = DateTime.Today.Year;
        public int Month { get; private set; } = DateTime.Today.Month - 1;
        public int DayOfMonth { get; private set; } = DateTime.Today.Day;
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
    }

    public interface IMediaPlayerControl : IJavaObject
    {
        int BufferPercentage { get; }
        int CurrentPosition { get; }
        int Duration { get; }
        bool IsPlaying { get; }
        int AudioSessionId { get; }
        bool CanPause();
        bool CanSeekBackward();
        bool CanSeekForward();
        void Pause();
        void SeekTo(int pos);
        void Start();
    }

    /// <summary>A video view: it keeps the source and the play state (no decoding).</summary>
    public class VideoView : SurfaceView, IMediaPlayerControl
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public VideoView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected VideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Always 100 in this stub; Android reports how much of the media is buffered, and 0 with
        /// no player.
        /// </summary>
        public int BufferPercentage => 100;
        /// <summary>
        /// Reads back the last SeekTo value even with no video; Android gives 0 until the media is
        /// ready to play.
        /// </summary>
        public int CurrentPosition { get; private set; }
        /// <summary>
        /// Always 0 here; Android gives the media's length once it is ready and -1 before.
        /// </summary>
        public int Duration => 0;
        public bool IsPlaying { get; private set; }
        public int AudioSessionId => 0;
        public bool CanPause() => true;
        public bool CanSeekBackward() => true;
        public bool CanSeekForward() => true;
        /// <summary>
        /// Sets the play state whether or not a source is ready; Android starts only a prepared
        /// player and otherwise starts it once preparing ends.
        /// </summary>
        public void Start() { IsPlaying = true; }
        public void Pause() { IsPlaying = false; }
        public void SeekTo(int msec) { CurrentPosition = msec; }
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        /// <summary>
        /// The flag is ignored here; Android hides the fast-forward and rewind buttons when it is
        /// false.
        /// </summary>
        public MediaController(Context context, bool useFastForward) : base(context) { }
        public MediaController(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public IMediaPlayerControl MediaPlayer { get; private set; }
        public bool IsShowing { get; private set; }
        public void SetMediaPlayer(IMediaPlayerControl player) { MediaPlayer = player; }
        /// <summary>
        /// The timeout is ignored and IsShowing stays true; Android hides the controller after the
        /// timeout in milliseconds, or keeps it until hidden when the timeout is 0.
        /// </summary>
        public virtual void Show(int timeout) { IsShowing = true; }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        protected DataSetObserver() { }
        public virtual void OnChanged() { }
    }
}
