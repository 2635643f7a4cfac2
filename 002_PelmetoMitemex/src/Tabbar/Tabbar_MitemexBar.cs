/*
 * Main five-tab bar. After its XML children are inflated, it wraps each tab view with its sequence
 * number and the matching entry of AppController's tab button list, hides all badges and selects
 * the first tab. On a tab click it notifies the listener through the base class, logs an analytics
 * click and moves the selection to the clicked tab. The positions passed to the image and badge
 * setters are list indexes, which equal the sequence numbers 0 to 4 because the tabs are added in
 * that order.
 */
using Android.Content;
using Android.Util;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_MitemexBar : Tabbar_Base<Tabbar_IconItemWrapper, Tabbar_IconItem_Base>
    {
        private readonly AppController _appController = AppController.Instance;

        public Tabbar_MitemexBar(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Tabbar_MitemexBar(Context context) : base(context)
        {
            initialize();
        }

        public Tabbar_MitemexBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_MitemexBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public void SetTabImageHidden(int position, bool hidden)
        {
            TabItems[position].SetTabImageHidden(hidden);
        }

        public void SetTabBadgeHidden(int position, bool hidden)
        {
            TabItems[position].SetTabBadgeHidden(hidden);
        }

        public override void TabbarItemClicked(int sequenceNumber)
        {
            base.TabbarItemClicked(sequenceNumber);
            // The analytics key ends with the sequence number, so tab 2 logs a key ending in NR2.
            AppController.Instance.AnalyticsManager.RegisterButtonClick(this.Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TABBAR_NR" + sequenceNumber);
            SelectedTab.SetSelected(false);
            // The wrapper is found by SequenceNumber; a number outside 0 to 4 finds nothing and
            // fails on TabbarItem.
            SelectedTab = TabItems.FirstOrDefault(x => x.SequenceNumber ==sequenceNumber).TabbarItem;
            SelectedTab.SetSelected(true);
        }
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Tabbar_Item_Main tabItem;
            // The list must hold at least five entries; entry n configures the tab with sequence
            // number n.
            IList<TabBarButtonVO> tabbarInformation = _appController.TabBarButtonList;

            tabItem = FindViewById<Tabbar_Item_Main>(Resource.Id.view_Tabbar_item_1);
            tabItem.SetLayout(Resource.Layout.Row_Tabbar_Main);
            TabItems.Add(new Tabbar_IconItemWrapper(this, 0, tabItem, tabbarInformation[0]));

            tabItem = FindViewById<Tabbar_Item_Main>(Resource.Id.view_Tabbar_item_2);
            tabItem.SetLayout(Resource.Layout.Row_Tabbar_Main);
            TabItems.Add(new Tabbar_IconItemWrapper(this, 1, tabItem, tabbarInformation[1]));

            tabItem = FindViewById<Tabbar_Item_Main>(Resource.Id.view_Tabbar_item_3);
            tabItem.SetLayout(Resource.Layout.Row_Tabbar_Main);
            TabItems.Add(new Tabbar_IconItemWrapper(this, 2, tabItem, tabbarInformation[2]));

            tabItem = FindViewById<Tabbar_Item_Main>(Resource.Id.view_Tabbar_item_4);
            tabItem.SetLayout(Resource.Layout.Row_Tabbar_Main);
            TabItems.Add(new Tabbar_IconItemWrapper(this, 3, tabItem, tabbarInformation[3]));

            tabItem = FindViewById<Tabbar_Item_Main>(Resource.Id.view_Tabbar_item_5);
            tabItem.SetLayout(Resource.Layout.Row_Tabbar_Main);
            TabItems.Add(new Tabbar_IconItemWrapper(this, 4, tabItem, tabbarInformation[4]));


            // Badges start hidden; callers show them later through SetTabBadgeHidden.
            foreach (Tabbar_IconItemWrapper item in TabItems)
            {
                item.SetTabBadgeHidden(true);
            }

            // The first tab, sequence number 0, starts selected.
            SelectedTab = TabItems[0].TabbarItem;
            SelectedTab.SetSelected(true);
        }

        private void initialize()
        {
        }
    }
}
