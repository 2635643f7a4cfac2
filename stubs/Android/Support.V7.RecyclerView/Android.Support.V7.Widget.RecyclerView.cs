// Stand-in for the Android support library's RecyclerView (Xamarin.Android.Support.v7.RecyclerView: android.support.v7.widget): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V7.Widget
{
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;

    /// <summary>
    /// A list that asks its adapter for one view holder per item and shows their item views, laid
    /// out on the main queue after the adapter is set or notified (no recycling: every item gets
    /// its own view). Needs a layout manager to show anything, as on Android.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;

        readonly List<ItemDecoration> itemDecorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ViewHolder> attached = new List<ViewHolder>();
        readonly DataObserver observer;
        readonly State state = new State();
        Adapter adapter;
        LayoutManager layoutManager;
        bool layoutScheduled;

        public RecyclerView(Context context) : this(context, null) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new DataObserver(this); }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new DataObserver(this); }

        /// <summary>Kept as set: the size does not depend on the adapter's contents.</summary>
        public virtual bool HasFixedSize { get; set; }

        public virtual Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
            {
                this.adapter.UnregisterAdapterDataObserver(observer);
                this.adapter.OnDetachedFromRecyclerView(this);
            }
            RemoveAllItemViews();
            this.adapter = adapter;
            if (adapter != null)
            {
                adapter.RegisterAdapterDataObserver(observer);
                adapter.OnAttachedToRecyclerView(this);
            }
            ScheduleLayout();
        }

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            if (layout == layoutManager) return;
            if (layout?.RecyclerView != null && layout.RecyclerView != this)
                throw new ArgumentException("LayoutManager " + layout + " is already attached to a RecyclerView: " + layout.RecyclerView);
            if (layoutManager != null) layoutManager.RecyclerView = null;
            RemoveAllItemViews();
            layoutManager = layout;
            if (layout != null) layout.RecyclerView = this;
            ScheduleLayout();
        }

        public virtual void AddItemDecoration(ItemDecoration decor)
        {
            if (decor == null) return;
            // Decorations only draw in this stub. GetItemOffsets is never called, so they reserve
            // no space, whereas Android adds the offsets to each item's insets during layout.
            itemDecorations.Add(decor);
            Invalidate();
        }

        public virtual void AddOnScrollListener(OnScrollListener listener)
        {
            if (listener != null) scrollListeners.Add(listener);
        }

        public virtual ViewHolder GetChildViewHolder(View child)
        {
            if (child != null && child.Parent != this)
                throw new ArgumentException("View " + child + " is not a direct child of " + this);
            return (child?.LayoutParameters as LayoutParams)?.ViewHolder;
        }

        public virtual int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;

        /// <summary>The item decorations draw under the items.</summary>
        protected override void OnDraw(Canvas c)
        {
            base.OnDraw(c);
            foreach (var decor in itemDecorations.ToArray()) decor.OnDraw(c, this, state);
        }

        void ScheduleLayout()
        {
            if (layoutScheduled) return;
            layoutScheduled = true;
            new Handler(Looper.MainLooper).Post(LayoutItems);
        }

        void InvalidateHolders()
        {
            foreach (var holder in attached) holder.Invalid = true;
            ScheduleLayout();
        }

        void RemoveAllItemViews()
        {
            foreach (var holder in attached.ToArray())
            {
                adapter?.OnViewDetachedFromWindow(holder);
                RemoveView(holder.ItemView);
                adapter?.OnViewRecycled(holder);
                holder.Owner = null;
            }
            attached.Clear();
        }

        /// <summary>The layout pass: a fresh holder for every item, bound and added in adapter order, then the scroll listeners hear of it.</summary>
        void LayoutItems()
        {
            layoutScheduled = false;
            RemoveAllItemViews();
            if (adapter == null || layoutManager == null) return;
            int count = adapter.ItemCount;
            state.ItemCount = count;
            // Every item is created and bound on each pass, whether or not it is on screen.
            // Android binds only the items the layout manager places in view.
            for (int position = 0; position < count; position++)
            {
                int viewType = adapter.GetItemViewType(position);
                var holder = adapter.OnCreateViewHolder(this, viewType);
                if (holder == null) throw new InvalidOperationException("The adapter's OnCreateViewHolder returned no holder for view type " + viewType);
                holder.ItemViewType = viewType;
                holder.Owner = this;
                holder.Position = position;
                holder.Invalid = false;
                adapter.OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
                var view = holder.ItemView;
                var lp = view.LayoutParameters as LayoutParams;
                if (lp == null)
                {
                    if (view.LayoutParameters is MarginLayoutParams margins) lp = new LayoutParams(margins);
                    else if (view.LayoutParameters != null) lp = new LayoutParams(view.LayoutParameters);
                    else lp = layoutManager.GenerateDefaultLayoutParams();
                }
                lp.ViewHolder = holder;
                // A new holder's view that already has a parent is detached and reused here.
                // Android throws IllegalStateException for such a view.
                if (view.Parent is ViewGroup oldParent) oldParent.RemoveView(view);
                AddView(view, -1, lp);
                attached.Add(holder);
                adapter.OnViewAttachedToWindow(holder);
            }
            foreach (var listener in scrollListeners.ToArray()) listener.OnScrolled(this, 0, 0);
        }

        sealed class DataObserver : AdapterDataObserver
        {
            readonly RecyclerView owner;
            public DataObserver(RecyclerView owner) { this.owner = owner; }
            public override void OnChanged() => owner.InvalidateHolders();
            public override void OnItemRangeChanged(int positionStart, int itemCount) => owner.InvalidateHolders();
            public override void OnItemRangeInserted(int positionStart, int itemCount) => owner.InvalidateHolders();
            public override void OnItemRangeRemoved(int positionStart, int itemCount) => owner.InvalidateHolders();
        }

        /// <summary>Makes a view holder per item, binds an item into it, and tells its observers about changes.</summary>
        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public virtual bool OnFailedToRecycleView(Java.Lang.Object holder) => false;

            public virtual void RegisterAdapterDataObserver(AdapterDataObserver observer)
            {
                // A null observer is ignored here, but Android throws IllegalArgumentException. A
                // duplicate throws IllegalStateException in both.
                if (observer == null) return;
                lock (observers)
                {
                    if (observers.Contains(observer)) throw new Java.Lang.IllegalStateException("Observer " + observer + " is already registered.");
                    observers.Add(observer);
                }
            }

            public virtual void UnregisterAdapterDataObserver(AdapterDataObserver observer)
            {
                // A null or unregistered observer is ignored here. Android throws
                // IllegalArgumentException for null and IllegalStateException for an observer that
                // was not registered.
                if (observer == null) return;
                lock (observers) observers.Remove(observer);
            }

            AdapterDataObserver[] Observers() { lock (observers) return observers.ToArray(); }

            public void NotifyDataSetChanged() { foreach (var o in Observers()) o.OnChanged(); }
            public void NotifyItemChanged(int position) => NotifyItemRangeChanged(position, 1);
            public void NotifyItemRangeChanged(int positionStart, int itemCount) { foreach (var o in Observers()) o.OnItemRangeChanged(positionStart, itemCount); }
            public void NotifyItemInserted(int position) { foreach (var o in Observers()) o.OnItemRangeInserted(position, 1); }
            public void NotifyItemRemoved(int position) { foreach (var o in Observers()) o.OnItemRangeRemoved(position, 1); }
        }

        /// <summary>Hears an adapter's change notifications.</summary>
        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            protected AdapterDataObserver() { }
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
        }

        /// <summary>An item view and where it stands in the list.</summary>
        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; set; }

            public int ItemViewType { get; internal set; }

            internal RecyclerView Owner { get; set; }
            internal int Position { get; set; } = NoPosition;
            internal bool Invalid { get; set; }

            /// <summary>The item's position in the adapter; NoPosition when the holder is not shown or the data changed since it was bound.</summary>
            public int AdapterPosition => Owner == null || Invalid ? NoPosition : Position;

            public override string ToString() => "ViewHolder{position=" + Position + " type=" + ItemViewType + "}";
        }

        /// <summary>Places the items; the list shows nothing without one.</summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal RecyclerView RecyclerView { get; set; }

            public virtual bool AutoMeasureEnabled { get; set; }

            public abstract LayoutParams GenerateDefaultLayoutParams();
        }

        /// <summary>Draws around the items and reserves space for it.</summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
                outRect.Set(0, 0, 0, 0);
            }
        }

        /// <summary>Hears the list scroll (and lay out, as a scroll by 0, 0).</summary>
        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener() { }
            protected OnScrollListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// This is never called in this stub, which does not scroll. Only OnScrolled(0, 0) is
            /// sent, after each layout pass.
            /// </summary>
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }

        /// <summary>What the current layout pass knows (the number of items).</summary>
        public class State : Java.Lang.Object
        {
            public State() { }
            public int ItemCount { get; internal set; }
        }

        /// <summary>Layout params of an item view; they know the view's holder.</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(LayoutParams source) : base((MarginLayoutParams)source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }

            internal ViewHolder ViewHolder { get; set; }
        }
    }

    /// <summary>Lays the items out in a vertical or horizontal line.</summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            if (orientation != Horizontal && orientation != Vertical) throw new ArgumentException("invalid orientation:" + orientation);
            Context = context;
            Orientation = orientation;
            ReverseLayout = reverseLayout;
            AutoMeasureEnabled = true;
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        /// <summary>
        /// The setter accepts any value here. Android's setOrientation throws
        /// IllegalArgumentException unless the value is Horizontal or Vertical.
        /// </summary>
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }

        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Horizontal
                ? new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent)
                : new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
    }

    /// <summary>Lays the items out in a grid of SpanCount columns.</summary>
    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            if (spanCount < 1) throw new ArgumentException("Span count should be at least 1. Provided " + spanCount);
            SpanCount = spanCount;
        }

        /// <summary>
        /// Only the constructor checks the count. Android's setSpanCount also throws
        /// IllegalArgumentException for values below 1.
        /// </summary>
        public int SpanCount { get; set; }

        /// <summary>
        /// This returns plain RecyclerView.LayoutParams. Android's GridLayoutManager returns its
        /// own LayoutParams subclass, which carries the span index and size.
        /// </summary>
        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Horizontal
                ? new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent)
                : new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
    }
}
