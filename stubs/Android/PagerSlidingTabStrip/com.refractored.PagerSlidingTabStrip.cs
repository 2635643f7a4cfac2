// Stand-in for PagerSlidingTabStrip (com.refractored, Xamarin port of astuetz/PagerSlidingTabStrip): only the members the app calls.
using System;
using System.Collections.Generic;

namespace com.refractored
{
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Support.V4.View;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    public interface IOnTabReselectedListener : IJavaObject
    {
        void OnTabReselected(int position);
    }

    /// <summary>
    /// A row of tabs for a ViewPager, one text tab per page with the adapter's page title. Tapping
    /// a tab shows its page (or reports a reselect when it already shows); the pager's page events
    /// are passed on to OnPageChangeListener. The tabs are made again when the adapter is notified.
    /// </summary>
    public class PagerSlidingTabStrip : HorizontalScrollView
    {
        readonly LinearLayout tabsContainer;
        readonly PageListener pageListener;
        ViewPager pager;
        Typeface tabTypeface;
        TypefaceStyle tabTypefaceStyle = TypefaceStyle.Bold;

        public PagerSlidingTabStrip(Context context) : this(context, null) { }
        public PagerSlidingTabStrip(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public PagerSlidingTabStrip(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            FillViewport = true;
            // attrs only reach the base view; the library's own XML attributes for indicator
            // colour, underline and tab padding are not read.
            tabsContainer = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            tabsContainer.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            AddView(tabsContainer);
            pageListener = new PageListener(this);
        }

        protected PagerSlidingTabStrip(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ViewPager.IOnPageChangeListener OnPageChangeListener { get; set; }

        public IOnTabReselectedListener OnTabReselectedListener { get; set; }

        /// <summary>Height of the line under the selected tab, in pixels.</summary>
        public int IndicatorHeight { get; set; } = 8;

        /// <summary>The tab showing the pager's current page.</summary>
        public int CurrentPosition { get; private set; }

        public void SetViewPager(ViewPager pager)
        {
            if (pager == null) throw new ArgumentNullException(nameof(pager));
            if (pager.Adapter == null) throw new Java.Lang.IllegalStateException("ViewPager does not have adapter instance.");
            this.pager?.Adapter?.RemoveObserver(NotifyDataSetChanged);
            this.pager = pager;
            pager.Adapter.RemoveObserver(NotifyDataSetChanged);
            pager.Adapter.AddObserver(NotifyDataSetChanged);
            pager.RemoveOnPageChangeListener(pageListener);
            pager.AddOnPageChangeListener(pageListener);
            NotifyDataSetChanged();
        }

        /// <summary>Makes the tabs again from the pager's adapter.</summary>
        public void NotifyDataSetChanged()
        {
            tabsContainer.RemoveAllViews();
            var adapter = pager?.Adapter;
            if (adapter == null) return;
            int count = adapter.Count;
            for (int position = 0; position < count; position++)
                AddTextTab(position, adapter.GetPageTitle(position));
            CurrentPosition = System.Math.Min(pager.CurrentItem, System.Math.Max(0, count - 1));
            UpdateTabStyles();
        }

        public void SetTypeface(Typeface typeface, TypefaceStyle style)
        {
            tabTypeface = typeface;
            tabTypefaceStyle = style;
            UpdateTabStyles();
        }

        void AddTextTab(int position, string title)
        {
            var tab = new TextView(Context) { Text = title ?? "", Gravity = GravityFlags.Center, Focusable = true };
            tab.SetSingleLine();
            tab.Click += (sender, e) =>
            {
                if (pager.CurrentItem != position) pager.CurrentItem = position;
                else OnTabReselectedListener?.OnTabReselected(position);
            };
            tabsContainer.AddView(tab, position, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
        }

        void UpdateTabStyles()
        {
            for (int i = 0; i < tabsContainer.ChildCount; i++)
            {
                if (!(tabsContainer.GetChildAt(i) is TextView tab)) continue;
                // Only the typeface and selection are set; the library also applies tab text size,
                // colour and all-caps.
                tab.SetTypeface(tabTypeface, tabTypefaceStyle);
                tab.Selected = i == CurrentPosition;
            }
        }

        sealed class PageListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            readonly PagerSlidingTabStrip strip;
            public PageListener(PagerSlidingTabStrip strip) { this.strip = strip; }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
                // Only forwards the event; the library also scrolls the strip to keep the tab in
                // view and redraws the indicator, which nothing draws here.
                strip.OnPageChangeListener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            }

            public void OnPageSelected(int position)
            {
                strip.CurrentPosition = position;
                strip.UpdateTabStyles();
                strip.OnPageChangeListener?.OnPageSelected(position);
            }

            public void OnPageScrollStateChanged(int state)
            {
                strip.OnPageChangeListener?.OnPageScrollStateChanged(state);
            }
        }
    }
}
