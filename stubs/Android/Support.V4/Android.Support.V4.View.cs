// Stand-in for the Android support library's android.support.v4.view and .view.animation (Xamarin.Android.Support.Core.UI / Compat): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V4.View
{
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Java.Lang;
    using View = Android.Views.View;
    using ViewGroup = Android.Views.ViewGroup;

    /// <summary>The pages of a ViewPager: the pager asks it to instantiate and destroy the pages around the current one.</summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        readonly List<Action> observers = new List<Action>();

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual void StartUpdate(ViewGroup container) { }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => InstantiateItem((View)container, position);

        public virtual Java.Lang.Object InstantiateItem(View container, int position) => throw new UnsupportedOperationException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => DestroyItem((View)container, position, @object);

        public virtual void DestroyItem(View container, int position, Java.Lang.Object @object) => throw new UnsupportedOperationException("Required method destroyItem was not overridden");

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }

        public virtual void FinishUpdate(ViewGroup container) { }

        public virtual IParcelable SaveState() => null;

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual ICharSequence GetPageTitleFormatted(int position) => null;

        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        /// <summary>Tells the pagers (and tab strips) showing this adapter that the pages changed.</summary>
        public virtual void NotifyDataSetChanged()
        {
            Action[] current;
            lock (observers) current = observers.ToArray();
            foreach (var observer in current) observer();
        }

        internal void AddObserver(Action observer) { lock (observers) observers.Add(observer); }
        internal void RemoveObserver(Action observer) { lock (observers) observers.Remove(observer); }
    }

    /// <summary>
    /// Pages through its adapter's items: it keeps the current page and OffscreenPageLimit pages on
    /// each side instantiated, and tells its listeners when another page is selected. As on Android,
    /// the pages are first made in the first layout pass (on the main queue), afterwards at once.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        sealed class ItemInfo
        {
            public Java.Lang.Object Object;
            public int Position;
        }

        readonly List<ItemInfo> items = new List<ItemInfo>();
        readonly List<IOnPageChangeListener> pageChangeListeners = new List<IOnPageChangeListener>();
        IOnPageChangeListener onPageChangeListener;
        PagerAdapter adapter;
        int currentItem;
        int offscreenPageLimit = 1;
        bool firstLayout = true;
        bool layoutScheduled;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
            /// <summary>
            /// This stub never calls OnPageScrollStateChanged, because nothing is dragged or
            /// settles. Android reports the dragging, settling and idle states here.
            /// </summary>
            void OnPageScrollStateChanged(int state);
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.RemoveObserver(DataSetChanged);
                    adapter.StartUpdate(this);
                    foreach (var ii in items) adapter.DestroyItem(this, ii.Position, ii.Object);
                    adapter.FinishUpdate(this);
                    items.Clear();
                    currentItem = 0;
                }
                adapter = value;
                if (adapter != null)
                {
                    adapter.AddObserver(DataSetChanged);
                    Populate();
                }
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, false);
        }

        /// <summary>
        /// The smoothScroll flag is ignored and the page switches at once. Android animates the
        /// move when the flag is true.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = System.Math.Max(0, System.Math.Min(item, adapter.Count - 1));
            bool changed = item != currentItem;
            currentItem = item;
            Populate();
            if (changed) DispatchOnPageSelected(item);
            if (!firstLayout) DispatchOnPageScrolled(item, 0f, 0);
        }

        /// <summary>Pages kept on each side of the current one (at least 1).</summary>
        public int OffscreenPageLimit
        {
            get => offscreenPageLimit;
            set
            {
                int limit = System.Math.Max(1, value);
                if (limit == offscreenPageLimit) return;
                offscreenPageLimit = limit;
                Populate();
            }
        }

        /// <summary>Pixels between pages.</summary>
        public int PageMargin { get; set; }

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            if (listener != null) lock (pageChangeListeners) pageChangeListeners.Add(listener);
        }

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener)
        {
            lock (pageChangeListeners) pageChangeListeners.Remove(listener);
        }

        public void SetOnPageChangeListener(IOnPageChangeListener listener) { onPageChangeListener = listener; }

        /// <summary>Raised with the listeners' OnPageSelected when another page becomes the current one.</summary>
        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        IOnPageChangeListener[] Listeners()
        {
            lock (pageChangeListeners)
            {
                var all = pageChangeListeners.ToList();
                // The listener set with SetOnPageChangeListener is called after the added ones
                // here. Android's ViewPager calls it before them.
                if (onPageChangeListener != null) all.Add(onPageChangeListener);
                return all.ToArray();
            }
        }

        void DispatchOnPageSelected(int position)
        {
            foreach (var l in Listeners()) l.OnPageSelected(position);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(position));
        }

        /// <summary>
        /// This is only called from SetCurrentItem, once per call and with zero offset. Android
        /// reports OnPageScrolled over and over, with the fraction and pixels, as the pages move.
        /// </summary>
        void DispatchOnPageScrolled(int position, float offset, int offsetPixels)
        {
            foreach (var l in Listeners()) l.OnPageScrolled(position, offset, offsetPixels);
        }

        public override void RequestLayout()
        {
            base.RequestLayout();
            if (!firstLayout || layoutScheduled) return;
            layoutScheduled = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                layoutScheduled = false;
                firstLayout = false;
                Populate();
            });
        }

        /// <summary>Instantiates the pages within OffscreenPageLimit of the current one and destroys the rest (before the first layout pass: schedules it).</summary>
        void Populate()
        {
            if (firstLayout)
            {
                RequestLayout();
                return;
            }
            if (adapter == null) return;
            int count = adapter.Count;
            adapter.StartUpdate(this);
            if (count <= 0)
            {
                foreach (var ii in items) adapter.DestroyItem(this, ii.Position, ii.Object);
                items.Clear();
                adapter.FinishUpdate(this);
                return;
            }
            currentItem = System.Math.Max(0, System.Math.Min(currentItem, count - 1));
            int start = System.Math.Max(0, currentItem - offscreenPageLimit);
            int end = System.Math.Min(count - 1, currentItem + offscreenPageLimit);
            foreach (var ii in items.Where(i => i.Position < start || i.Position > end).ToList())
            {
                items.Remove(ii);
                adapter.DestroyItem(this, ii.Position, ii.Object);
            }
            for (int position = start; position <= end; position++)
            {
                if (items.Any(i => i.Position == position)) continue;
                items.Add(new ItemInfo { Object = adapter.InstantiateItem(this, position), Position = position });
            }
            items.Sort((a, b) => a.Position.CompareTo(b.Position));
            var current = items.FirstOrDefault(i => i.Position == currentItem);
            adapter.SetPrimaryItem(this, currentItem, current?.Object);
            adapter.FinishUpdate(this);
        }

        /// <summary>The adapter's NotifyDataSetChanged: pages whose position is now None are destroyed, moved ones follow, then the window is filled again.</summary>
        void DataSetChanged()
        {
            int newCount = adapter.Count;
            int newCurrentItem = currentItem;
            bool needPopulate = items.Count < offscreenPageLimit * 2 + 1 && items.Count < newCount;
            bool updating = false;
            foreach (var ii in items.ToList())
            {
                int newPosition = adapter.GetItemPosition(ii.Object);
                if (newPosition == PagerAdapter.PositionUnchanged) continue;
                if (newPosition == PagerAdapter.PositionNone)
                {
                    items.Remove(ii);
                    if (!updating) { adapter.StartUpdate(this); updating = true; }
                    adapter.DestroyItem(this, ii.Position, ii.Object);
                    needPopulate = true;
                    if (currentItem == ii.Position) newCurrentItem = System.Math.Max(0, System.Math.Min(currentItem, newCount - 1));
                    continue;
                }
                if (ii.Position != newPosition)
                {
                    if (ii.Position == currentItem) newCurrentItem = newPosition;
                    ii.Position = newPosition;
                    needPopulate = true;
                }
            }
            if (updating) adapter.FinishUpdate(this);
            items.Sort((a, b) => a.Position.CompareTo(b.Position));
            if (needPopulate)
            {
                bool changed = newCurrentItem != currentItem;
                currentItem = newCurrentItem;
                Populate();
                if (changed) DispatchOnPageSelected(currentItem);
            }
        }
    }
}

namespace Android.Support.V4.View.Animation
{
    /// <summary>Material "linear out, slow in" curve: the cubic Bézier (0, 0, 0.2, 1).</summary>
    public class LinearOutSlowInInterpolator : Java.Lang.Object, Android.Views.Animations.IInterpolator
    {
        public LinearOutSlowInInterpolator() { }

        public float GetInterpolation(float input)
        {
            if (input <= 0f) return 0f;
            if (input >= 1f) return 1f;
            // Solve x(t) = input for the curve's parameter t, then return y(t).
            double lo = 0, hi = 1, t = input;
            // Forty halvings of [0, 1] pin t to within about 1e-12. The support library instead
            // reads a precomputed table of samples and interpolates between them, so results can
            // differ slightly in the last digits.
            for (int i = 0; i < 40; i++)
            {
                t = (lo + hi) / 2;
                if (Bezier(t, 0.0, 0.2) < input) lo = t; else hi = t;
            }
            return (float)Bezier(t, 0.0, 1.0);
        }

        static double Bezier(double t, double p1, double p2)
        {
            double u = 1 - t;
            return 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t;
        }
    }
}
