/*
 * Shows a row of tabs built from TabBarButtonVO records, by default the app controller's
 * TabBarButtonList. OnFinishInflate finds the container and separator, loads the records and calls
 * RedrawItems, which inflates one TabLayout view per record, numbers the views from 0 and adds
 * them to TabContainer with equal widths. Item clicks come back through TabbarItemClicked, which
 * passes the index to TabbarClickedListener and then records SelectedPosition. Once the container
 * has a real height, OnGlobalLayout stretches every item to it. MakeSmaller and MakeBigger resize
 * the bar in steps and set IsHidden at the limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
namespace Pelmeto.Mitemex.Tabbar.TabbarV2
{
    public abstract class TabbarV2_Base : RelativeLayout, ITabbarItemListener, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Properties

        //Style properties
        public abstract int TabLayout { get; }

        public bool IsHidden { get; set; }
        /// <summary>
        /// Height that MakeBigger grows back to; while it is 0, any MakeBigger call clamps the
        /// height to 0 and clears IsHidden.
        /// </summary>
        public int InitialHeight { get; set; }

        public IList<TabBarButtonVO> TabbarListDataObjects { get; set; }
        public ITabbarListener TabbarClickedListener { get; set; }
        protected readonly AppController _appController = AppController.Instance;

        public bool HasVisibleTabItems
        {
            get
            {
                return TabbarList != null && TabbarList.Any();
            }
        }

        public bool HasTabList
        {
            get
            {
                return TabbarListDataObjects != null && TabbarListDataObjects.Any();
            }
        }

        public LinearLayout TabContainer { get; set; }
        public IList<Tabbarv2_Item_Base> TabbarList { get; set; }
        public View View_Seperator { get; set; }

        public int SelectedPosition { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor skips Initialize, so TabbarList stays null until RedrawItems assigns a
        /// list.
        /// </summary>
        public TabbarV2_Base(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public TabbarV2_Base(Context context) : base(context)
        {
            Initialize();

        }

        public TabbarV2_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public TabbarV2_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public TabbarV2_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        #endregion

        #region Methods

        protected virtual void Initialize()
        {
            TabbarList = new List<Tabbarv2_Item_Base>();
            SelectedPosition = 0;
        }

        /// <summary>
        /// Matches by TabBarNr, replaces that item's record and refreshes only its badge; a record
        /// with no matching item changes nothing.
        /// </summary>
        internal void SetTabBadge(TabBarButtonVO tabBarButtonVo)
        {
            var tabItem = TabbarList.FirstOrDefault(x => x.TabbarItem.TabBarNr == tabBarButtonVo.TabBarNr);
            if (tabItem != null)
            {
                tabItem.TabbarItem = tabBarButtonVo;
                tabItem.SetBadgeImage(tabBarButtonVo.BadgeNr);
            }
        }

        public virtual void TabbarItemClicked(int sequenceNumber)
        {
            // The listener is called before SelectedPosition changes, so during the callback
            // SelectedPosition still holds the previous tab.
            if (sequenceNumber >= 0 && sequenceNumber < TabbarList.Count && HasVisibleTabItems)
            {
                TabbarClickedListener.TabbarItemClicked(sequenceNumber);
                SelectedPosition = sequenceNumber;
            }
        }

        /// <summary>
        /// Example with Height 150: MakeSmaller(60) gives 90, then 30, then -30, which is clamped
        /// to 0 and sets IsHidden.
        /// </summary>
        public virtual void MakeSmaller(int amount)
        {
            LayoutParameters.Height -= amount;
            if(LayoutParameters.Height <= 0)
            {
                LayoutParameters.Height = 0;
                IsHidden = true;
            }
        }

        /// <summary>
        /// IsHidden is cleared only at the top limit: starting from 0 with InitialHeight 150,
        /// MakeBigger(100) leaves a height of 100 and the bar still hidden.
        /// </summary>
        public virtual void MakeBigger(int amount)
        {
            LayoutParameters.Height += amount;
            if(LayoutParameters.Height >= InitialHeight)
            {
                LayoutParameters.Height = InitialHeight;
                IsHidden = false;
            }
        }

        public void HideSeperator(bool hidden)
        {
            View_Seperator.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            Invalidate();
        }

        public void SetHeightSeperator(int height)
        {
            View_Seperator.LayoutParameters.Height = height;
            Invalidate();
        }
        #endregion

        #region Overrides of RelativeLayout

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            TabContainer = FindViewById<LinearLayout>(Resource.Id.Tabbar_TabContainer);
            View_Seperator = FindViewById<View>(Resource.Id.View_Seperator);
            LoadTabbarListDataObjects();
            RedrawItems();
        }
        #endregion

        /// <summary>
        /// Subclasses can override this to supply other records; RedrawItems draws whatever this
        /// leaves in TabbarListDataObjects.
        /// </summary>
        protected virtual void LoadTabbarListDataObjects()
        {
            TabbarListDataObjects = _appController.TabBarButtonList;
        }

        /// <summary>
        /// Item inflation and setup are posted to the UI thread, so exceptions there are not seen
        /// by the caller; AddView goes through the UI thread dispatcher.
        /// </summary>
        protected virtual void RedrawItems()
        {
            // Clears the views and starts a new TabbarList, so a second call (a new tab list)
            // starts the positions from 0 again; items of an earlier call still being built are
            // left out.
            TabContainer.RemoveAllViews();
            var list = TabbarList = new List<Tabbarv2_Item_Base>();

            Android.App.Application.SynchronizationContext.Post(_ =>
            {

                // HasTabList is checked when the posted work runs, not when RedrawItems is called;
                // a null or empty record list at that point leaves the bar without items.
                if(HasTabList)
                {
                    var inflater = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
                    var index = 0;
                    // ToList copies the records, so changes to the source during the loop do not
                    // disturb the iteration; index makes each SequenceNumber equal the item's
                    // place in list.
                    foreach (var tabItem in TabbarListDataObjects.ToList())
                    {
                        // The root view of the TabLayout layout must be a Tabbarv2_Item_Base, or
                        // this cast throws.
                        var tabbarItem = (Tabbarv2_Item_Base) inflater.Inflate(TabLayout, null);
                        tabbarItem.SequenceNumber = index;
                        tabbarItem.Listener_TabbarItemClicked = this;
                        // SetData below shows the badge again unless BadgeNr is 0, so a BadgeNr of
                        // 3 ends up visible and a BadgeNr of 0 stays hidden.
                        tabbarItem.SetTabBadgeHidden(true);
                        tabbarItem.Clickable = true;

                        list.Add(tabbarItem);

                        tabbarItem.SetData(tabItem);

                        tabbarItem.LayoutParameters = new RelativeLayout.LayoutParams(0, RelativeLayout.LayoutParams.WrapContent);

                        // Width 0 with weight 1 shares the row equally; for example, four tabs in
                        // 1080 pixels get 270 pixels each.
                        var lparams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 1);
                        _appController.UIThreadDispatcher.Invoke(() =>
                        {
                            if (list == TabbarList)
                                TabContainer.AddView(tabbarItem, lparams);
                        });
                        index++;
                    }

                    // The posted RequestLayout forces a layout pass after the items are queued, so
                    // OnGlobalLayout gets to read the container's height.
                    TabContainer.ViewTreeObserver.AddOnGlobalLayoutListener(this);
                    Android.App.Application.SynchronizationContext.Post(_ => TabContainer.RequestLayout(), null);
                }
            }, null);

        }

        public virtual void OnGlobalLayout()
        {
            // Passes that report height 0 are ignored and the listener stays registered; the first
            // nonzero height removes it, so the loop below runs once.
            if (TabContainer.Height != 0)
            {
                if ((int)Build.VERSION.SdkInt < 16)
                    ViewTreeObserver.RemoveGlobalOnLayoutListener(this);
                else
                    ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                foreach (var tabbarItem in TabbarList)
                {
                    var viewParameters = tabbarItem.LayoutParameters;
                    viewParameters.Height = TabContainer.Height;
                    tabbarItem.LayoutParameters = viewParameters;
                }
            }
        }
    }
}
