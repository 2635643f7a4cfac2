// Stand-in for Mono.Android's android.widget layouts (Android.Widget: FrameLayout, LinearLayout, RelativeLayout, ScrollView, TabHost...): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum LayoutRules { CenterInParent = 13 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) =>
            p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(LayoutParams source) : base((MarginLayoutParams)source) { if (source != null) Gravity = source.Gravity; }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Orientation Orientation { get; set; } = Orientation.Horizontal;
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Horizontal ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) =>
            p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(LayoutParams source) : base((MarginLayoutParams)source) { if (source != null) { Weight = source.Weight; Gravity = source.Gravity; } }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TableRow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams();
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) =>
            p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams() : base(MatchParent, WrapContent) { }
            public LayoutParams(int column) : this() { Column = column; }
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, float initWeight) : base(w, h, initWeight) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int Column { get; set; } = -1;
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int True = -1;
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) =>
            p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            readonly int[] rules = new int[22];
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(LayoutParams source) : base((MarginLayoutParams)source) { if (source != null) Array.Copy(source.rules, rules, rules.Length); }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public void AddRule([GeneratedEnum] LayoutRules verb) { rules[(int)verb] = True; }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Jumps straight to the position in this stub, where Android animates the scroll over a
        /// short time.
        /// </summary>
        public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context) { }
        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TabWidget(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Marks only the child at the index as selected and clears every other child, so an index
        /// out of range clears them all; Android ignores an index that is out of range or already
        /// current.
        /// </summary>
        public void SetCurrentTab(int index) { for (int i = 0; i < ChildCount; i++) GetChildAt(i).Selected = i == index; }
    }

    /// <summary>Tabs with indicators and content (a view, a factory, or an intent whose activity is shown in the tab).</summary>
    public class TabHost : FrameLayout
    {
        readonly List<TabSpec> tabs = new List<TabSpec>();
        int currentTab = -1;
        LocalActivityManager activityManager;
        IOnTabChangeListener tabChangeListener;
        TabWidget tabWidget;
        FrameLayout tabContent;

        public TabHost(Context context) : base(context) { }
        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TabHost(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TabChangeEventArgs> TabChanged;
        public View CurrentView { get; private set; }

        public void Setup()
        {
            // Where no child has the tabs or tab content id, this stub adds a new tab widget or
            // frame layout of its own; Android throws instead when either one is absent.
            tabWidget = FindViewById(Android.Resource.Id.Tabs) as TabWidget;
            if (tabWidget == null) { tabWidget = new TabWidget(Context) { Id = Android.Resource.Id.Tabs }; AddView(tabWidget); }
            tabContent = FindViewById(Android.Resource.Id.TabContent) as FrameLayout;
            if (tabContent == null) { tabContent = new FrameLayout(Context) { Id = Android.Resource.Id.TabContent }; AddView(tabContent); }
        }
        public void Setup(LocalActivityManager activityGroup) { Setup(); activityManager = activityGroup; }

        public TabSpec NewTabSpec(string tag) => new TabSpec(this, tag);

        public void AddTab(TabSpec tabSpec)
        {
            // Adding a tab before any setup makes this stub run Setup itself; Android needs setup
            // to have been called first.
            if (tabWidget == null) Setup();
            // A tab with no indicator view gets a text view showing its label or else its tag in
            // this stub; Android throws when a tab is added with no indicator.
            var indicator = tabSpec.Indicator ?? new TextView(Context) { Text = tabSpec.Label ?? tabSpec.Tag };
            int index = tabs.Count;
            indicator.Click += (s, e) => CurrentTab = index;
            tabWidget.AddView(indicator);
            tabs.Add(tabSpec);
            if (currentTab == -1) CurrentTab = 0;
        }

        public int CurrentTab
        {
            get => currentTab;
            set
            {
                if (value < 0 || value >= tabs.Count || value == currentTab) return;
                if (CurrentView != null) CurrentView.Visibility = ViewStates.Gone;
                currentTab = value;
                var spec = tabs[value];
                // A tab with no content gives a null view here, so the tab shows nothing; Android
                // refuses a tab with no content when it is added.
                var view = spec.GetContentView();
                if (view != null)
                {
                    if (view.Parent == null) tabContent.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
                    view.Visibility = ViewStates.Visible;
                }
                CurrentView = view;
                tabWidget?.SetCurrentTab(value);
                tabChangeListener?.OnTabChanged(spec.Tag);
                TabChanged?.Invoke(this, new TabChangeEventArgs(spec.Tag));
            }
        }

        public sealed class TabSpec : Java.Lang.Object
        {
            readonly TabHost host;
            View contentView;
            int contentId;
            ITabContentFactory factory;
            Intent intent;
            internal TabSpec(TabHost host, string tag) { this.host = host; Tag = tag; }
            public string Tag { get; }
            internal string Label { get; private set; }
            internal View Indicator { get; private set; }
            public TabSpec SetIndicator(View view) { Indicator = view; return this; }
            public TabSpec SetContent(Intent intent) { this.intent = intent; return this; }
            /// <summary>The tab's content; an intent tab starts (or resumes) its activity through the activity manager each time it is shown.</summary>
            internal View GetContentView()
            {
                if (intent != null)
                {
                    if (host.activityManager == null) throw new Java.Lang.IllegalStateException("Did you forget to call 'public void setup(LocalActivityManager activityGroup)'?");
                    return contentView = host.activityManager.StartActivity(Tag, intent).DecorView;
                }
                if (contentView != null) return contentView;
                if (contentId != 0) contentView = host.FindViewById(contentId);
                else if (factory != null) contentView = factory.CreateTabContent(Tag);
                return contentView;
            }
        }

        public interface ITabContentFactory : IJavaObject { View CreateTabContent(string tag); }
        public interface IOnTabChangeListener : IJavaObject { void OnTabChanged(string tabId); }

        public class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId) { TabId = tabId; }
            public string TabId { get; }
        }
    }

    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
