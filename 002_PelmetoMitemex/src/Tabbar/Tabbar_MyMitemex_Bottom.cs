/*
 * Bottom bar with two fixed text tabs whose labels come from copy keys for erasing notifications
 * and changing notification settings. After inflation it finds the two item views in its own
 * layout and inflates their content. It then wraps each one with its index and record, so clicks
 * reach this bar as index 0 or 1, and marks the first as selected. Tabbar_Item_MyMitemex is the
 * item type it expects, and it reports itself as not clickable.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using System;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_MyMitemex_Bottom : Tabbar_Base<Tabbar_TextItemWrapper, Tabbar_TextItem_Base>
    {
        #region Public Properties and Fields

        /// <summary>
        /// Set to true once the bar has been inflated; nothing in this class clears it.
        /// </summary>
        public bool IsHidden { get; set; }
        public int InitialHeight { get; set; }

        #endregion
        #region Constructors

        public Tabbar_MyMitemex_Bottom(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {            
        }

        public Tabbar_MyMitemex_Bottom(Context context)
            : base(context)
        {
            initialize();
        }

        public Tabbar_MyMitemex_Bottom(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_MyMitemex_Bottom(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            initialize();
        }
        #endregion           

        #region Overrides of Tabbar_Base<Tabbar_TextItemWrapper,Tabbar_TextItem_Base>

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            try
            {
                IsHidden = true;

                Tabbar_TextItem_Base item = null;
                var tabbarVMs = new List<TabBarButtonVO> 
                { 
                    new TabBarButtonVO(AppController.Instance.GetCopy("COPY_MYMITEMEX_NOTIFICATIONS_NOTIFICATIONS_ERASE"), 0, ""),
                    new TabBarButtonVO(AppController.Instance.GetCopy("COPY_MYMITEMEX_NOTIFICATIONS_NOTIFICATIONS_CHANGE_SETTINGS"), 1, ""),
                };

                // The cast to Tabbar_Item_MyMitemex throws if the layout uses another view type;
                // the catch below then logs it and leaves the bar with fewer tabs.
                item = FindViewById<Tabbar_Item_MyMitemex>(Resource.Id.mInboxItem);
                // SetLayout has to run before the wrapper is built, because the wrapper's
                // constructor writes the title into Tabbar_Text, which SetLayout looks up.
                item.SetLayout(Resource.Layout.Tabbar_TabItem_MyMitemex);
                // The index passed here is what the click handler sends back, and it matches the
                // item's position in TabItems: 0, then 1.
                TabItems.Add(new Tabbar_TextItemWrapper(this, 0, item, tabbarVMs[0]));

                item = FindViewById<Tabbar_Item_MyMitemex>(Resource.Id.mSettingsItem);
                item.SetLayout(Resource.Layout.Tabbar_TabItem_MyMitemex);
                TabItems.Add(new Tabbar_TextItemWrapper(this, 1, item, tabbarVMs[1]));

                // TabItems[0] is the erase tab added above.
                SelectedTab = TabItems[0].TabbarItem;
                SelectedTab.SetSelected(true);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so inflation of the bar completes even when setup
                // fails.
                BzLogging.SendException(ex, "");
            }
        }
     
        #endregion

        void initialize()
        {
        }
    }

    public class Tabbar_Item_MyMitemex : Tabbar_TextItem_Base
    {
        #region Overrides of Tabbar_TextItem_Base

        /// <summary>
        /// The getter always returns false, so C# code reading Clickable sees these items as not
        /// clickable, whatever was assigned.
        /// </summary>
        public override bool Clickable { get { return false; } }

        #endregion

        #region Constructors

        public Tabbar_Item_MyMitemex(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Tabbar_Item_MyMitemex(Context context)
            : base(context)
        {
            initialize();
        }

        public Tabbar_Item_MyMitemex(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_Item_MyMitemex(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        #endregion
        void initialize()
        {
        }
    }
}
