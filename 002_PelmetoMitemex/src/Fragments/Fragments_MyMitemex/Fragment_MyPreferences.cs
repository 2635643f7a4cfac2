/*
 * Shows the user's preference entries in a pull-to-refresh recycler list backed by a
 * PreferencesDetailController. OnCreateView fills the adapter from the controller's
 * PreferencesList. After that, a swipe rereads that list and PreferencesUpdatedEvent pushes a new
 * one; both redraw the whole adapter and stop the refresh spinner. The event handler is attached
 * when a controller is passed in or created, and detached in OnDestroyView.
 */
using Android.App;
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Com.Lilarcor.Cheeseknife;
using Pelmeto.Utils;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Android.Graphics;
using Android.Gms.Maps;
using Log = Android.Util.Log;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.Views.ImageViews;
using Android.Support.V7.Widget;
using Android.Support.V4.App;
using Android.Graphics.Drawables;
using ZXing;
using ZXing.Common;
using static Android.Support.V4.Widget.SwipeRefreshLayout;
using Android.Support.V4.Widget;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{
    public class Fragment_MyPreferences: Fragment_List_Base<BaseMyMitemexPreferenceHolderVO>, IOnRefreshListener, IJavaObject, IDisposable
    {
        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_MYPREFERENCES";
            }
        }
        
        public PreferencesDetailController MyController { get; set; }

        [InjectView(Resource.Id.swiperefresh)]
        public SwipeRefreshLayout RefreshLayout { get; set; }

        [InjectView(Resource.Id.progressbar_loading)]
        public ImageView_Base GifViewer { get; set; }

        public LinearLayout Fragment_Container { get; set; }        

        public TextView Topbar { get; set; }

        public Fragment_MyPreferences()
        {
        }

        public Fragment_MyPreferences(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            
        }

        /// <summary>
        /// Subscribes at construction, so the handler stays attached from here until OnDestroyView.
        /// </summary>
        public Fragment_MyPreferences(PreferencesDetailController myController)
        {
            MyController = myController;
            MyController.PreferencesUpdatedEvent += preferencesUpdatedHandler;
        }

        /// <summary>
        /// Takes the controller's current PreferencesList as it stands, redraws every row and stops
        /// the spinner. No new load is requested here.
        /// </summary>
        public void OnRefresh()
        {
            Items = MyController.PreferencesList;
            ((Adapter_RecyclerView_MyPreferences)RecyclerViewAdapter).SetData(Items, "");
            RecyclerViewAdapter.NotifyDataSetChanged();
            OnItemsLoadedCompleted();
        }

        /// <summary>
        /// RefreshLayout is null once Cheeseknife.Reset has run in OnDestroyView, hence the check.
        /// </summary>
        public void OnItemsLoadedCompleted()
        {
            if (RefreshLayout != null)
            {
               RefreshLayout.Refreshing = false;
            }
        }

        public override void ReloadList()
        {
            
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Fragment_MyPreferences, container, false);
            Cheeseknife.Inject(this, view);

            RecyclerView = view.FindViewById<RecyclerView_Base>(Resource.Id.list);
            // GetDimension returns pixels as a float, and the cast truncates them. The spinner
            // starts at this offset and ends at 150 pixels, with scaling off.
            var slideDistance = (int)Resources.GetDimension(Resource.Dimension.cardview_habit_image_size);

            RefreshLayout.SetProgressViewOffset(false, slideDistance, 150);
            // This fragment implements IOnRefreshListener, so each swipe calls OnRefresh.
            RefreshLayout.SetOnRefreshListener(this);

            // A fragment the system recreated through the parameterless constructor has no
            // controller yet; it gets a new one, subscribed as the controller constructor does.
            if (MyController == null)
            {
                MyController = new PreferencesDetailController();
                MyController.PreferencesUpdatedEvent += preferencesUpdatedHandler;
            }
            Items = MyController.PreferencesList;
            // The same MyController is passed to the adapter.
            RecyclerViewAdapter = new Adapter_RecyclerView_MyPreferences(Items, MyController, Context);

            InitRecyclerView(Items);
            GifViewer.SetImageResource(Resource.Drawable.animation_loader);

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Detached here rather than in OnPause, so updates that arrive while paused still
            // redraw a live view.
            MyController.PreferencesUpdatedEvent -= preferencesUpdatedHandler;
            Cheeseknife.Reset(this);
        }

        /// <summary>
        /// Same steps as OnRefresh, but with the list carried by the event.
        /// </summary>
        private void preferencesUpdatedHandler(IEnumerable<BaseMyMitemexPreferenceHolderVO> newList)
        {
            Items = newList;
            ((Adapter_RecyclerView_MyPreferences)RecyclerViewAdapter).SetData(Items, "");
            RecyclerViewAdapter.NotifyDataSetChanged();
            OnItemsLoadedCompleted();
        }
    }
}
