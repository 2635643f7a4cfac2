/*
 * Shows the My Mitemex overview as a recycler list backed by a MyMitemexOverviewController, with a
 * login/logout bar shown in every country except Switzerland. OnCreateView takes Items from the
 * controller's BaseCollectionList and builds the adapter before calling the base OnCreateView,
 * which returns the view that is then searched for the bar and title. Later data arrives through
 * DataCollectionCollectedHandler. OnResume reloads the list when the controller sets
 * MustReloadOnSight. The login bar's button is refreshed after each of these.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.Views.MyMitemex;
using Com.Lilarcor.Cheeseknife;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{


    public class Fragment_MyMitemex:Fragment_Vertical_List_Overview
    {
        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_MYMITEMEX";
            }
        }
        
        public View_Bar_LoginLogout LoginLogoutBar { get; set; }
        public TextView Titlebar { get; set; }        

        public Fragment_MyMitemex() : base() {}

        public Fragment_MyMitemex(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Items passed here are replaced in OnCreateView by the controller's BaseCollectionList.
        /// </summary>
        public Fragment_MyMitemex(BaseOverviewController controller, int layoutResourceToInflate, IEnumerable<BaseCollectionVO> items, bool fullscreen = false) : base(controller, layoutResourceToInflate, fullscreen)
        {
            Items = items;            
        }

        /// <summary>
        /// Ignores dataList and reads the controller's BaseCollectionList instead, turning null
        /// into an empty list. SetListView runs only when there is at least one item, so an empty
        /// result leaves the shown list as it was.
        /// </summary>
        protected override void DataCollectionCollectedHandler(IEnumerable<BaseCollectionVO> dataList)
        {
            IEnumerable<BaseCollectionVO> items = base.Controller.BaseCollectionList;
            if (items == null)
            {
                items = new List<BaseCollectionVO>();
            }
            Items = items;
            if (Items != null && Items.Any())
            {
                SetListView();
            }
            LoginLogoutBar?.UpdateLoginButton();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout id and the adapter are both set before the base OnCreateView call below.
            inflatedLayoutResource = Resource.Layout.Fragment_MyMitemex;

            if (Controller == null)
            {
                Controller = new MyMitemexOverviewController();
                BzLogging.Log("Recreating MyMitemexOverviewController", "DEBUG", false, false);
            }

            Items = Controller.BaseCollectionList;
            if (Items == null)
            {
                Items = new List<BaseCollectionVO>();
                BzLogging.Log("Items in MyMitemexOverviewController BaseCollectionList is null", "DEBUG", false, false);
            }

            // ToList hands the adapter a new list, so later reassignments of Items do not reach
            // it.
            Adapter_RecyclerView = new Adapters.Adapter_RecyclerView_BaseCollection(Items.ToList(), Context, Controller);

            var view = base.OnCreateView(inflater, container, savedInstanceState);         
            
            LoginLogoutBar = view.FindViewById<View_Bar_LoginLogout>(Resource.Id.fragment_myinfo_login);

            if (LoginLogoutBar != null)
            {
                // Gone rather than Invisible, so in Switzerland the bar takes no space in the
                // layout.
                LoginLogoutBar.Visibility = AppController.Instance.Country == CountryEnum.SWITZERLAND ? ViewStates.Gone : ViewStates.Visible;
                // The as cast gives null when the controller is another BaseOverviewController
                // type.
                LoginLogoutBar.Controller = Controller as MyMitemexOverviewController;
            }

            Titlebar = view.FindViewById<TextView>(Resource.Id.topbartext);
            if (Titlebar != null)
            {
                Titlebar.Text = AppController.Instance.GetCopy("COPY_TITLE_MYMITEMEX");
            }
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (LoginLogoutBar != null)
            {
                // Attached here and detached in OnPause, so clicks refresh the bar only while the
                // fragment is resumed.
                LoginLogoutBar.LoginClickedEventHandler += loginClickedHandler;
            }
            checkListReload();
            if (LoginLogoutBar != null)
            {
                LoginLogoutBar.UpdateLoginButton();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            if (LoginLogoutBar != null)
            {
                LoginLogoutBar.LoginClickedEventHandler -= loginClickedHandler;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Cheeseknife.Reset(this);
        }

        private void loginClickedHandler(object sender, EventArgs e)
        {
            LoginLogoutBar?.UpdateLoginButton();
        }

        /// <summary>
        /// Reloads only when the controller sets MustReloadOnSight. The flag is read but not
        /// cleared here.
        /// </summary>
        private void checkListReload()
        {
            if (Controller == null)
            {
                return;
            }

            if (Controller.MustReloadOnSight)
            {
                ReloadList();
                LoginLogoutBar?.UpdateLoginButton();
            }
        }
    }
}
