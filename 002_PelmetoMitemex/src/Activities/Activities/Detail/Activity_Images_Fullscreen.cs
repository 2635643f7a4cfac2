/*
 * Pages full screen through the media items of a movie or theater detail controller. OnCreate
 * first runs any pending NavigationBridge callback, which may set Controller or other properties.
 * Then it restores Controller from the bundle if there is one, takes the media list from the
 * controller unless ShowTrailer is set, and only after that builds the pager adapter. Page
 * selections are forwarded to that adapter.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View.Animation;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Android.Support.V4.View;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Controllers;
using System.Linq;
using Android.Runtime;
using Mitemex.Droid.Pelmeto;
using Android.Content.Res;

namespace Pelmeto.Mitemex.Activities.Activities.Detail
{
    /// <summary>
    /// Orientation and screen size changes are handled in place, so rotating does not recreate the
    /// activity and the pager keeps its adapter and page.
    /// </summary>
    [Activity(Label = "Activity_Images_Fullscreen",Theme = "@style/Theme.AppCompat.Dark.NoActionBar", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class Activity_Images_Fullscreen : Activity_Overlay_Base, ViewPager.IOnPageChangeListener
    {
        public BaseDetailController Controller { get; set; }
        public IList<BaseMediaVO> MediaItems { get; set; }
        [InjectView(Resource.Id.FullscreenPager)]
        public ViewPager FullScreenPager { get; set; }
        public Adapter_ViewPager_FullScreenImages Adapter { get; set; }
        public int InitialItem { get; set; }
        public bool ShowTrailer { get; set; }
		public override string ScreenName
		{
			get
			{
				return "/app/TAG_SCREEN_FULLSCREENIMAGE";
			}
		}

		public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        /// <summary>
        /// Only page selection is acted on: the new position goes to the adapter, and the scroll
        /// callbacks above are left empty.
        /// </summary>
        public void OnPageSelected(int position)
        {
            Adapter.OnPageSelected(position);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();

            Finish();
        }

		protected override void OnCreate(Bundle bundle)
        {
            // This is assigned before base.OnCreate, so the base call already sees the value.
            UseDefaultOrientation = false;

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Layout_Activity_Images_Fullscreen);

            // Injection runs after SetContentView because the pager is looked up in the layout
            // just inflated.
            Cheeseknife.Inject(this);

            if (NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            // On restore, the saved controller replaces anything the navigation callback set.
            if (bundle != null)
            {
                Controller = MainApplication.GetInstanceState(bundle.GetString("Controller")) as BaseDetailController;								
			}

            if (!ShowTrailer)
            {
                // ToList copies the media into a new list, so the adapter does not follow later
                // changes to the controller's list; a controller of neither type leaves MediaItems
                // as it was.
                if (Controller is MovieDetailController)
                    MediaItems = (Controller as MovieDetailController).Movie.MediaList.ToList();
                else if (Controller is TheaterDetailController)
                    MediaItems = (Controller as TheaterDetailController).Theater.MediaList.ToList();
            }

            // The adapter is built on a fresh start and on a restore alike; with no media items the
            // pager stays empty and InitialItem is ignored.
            if (MediaItems != null && MediaItems.Count != 0)
            {
                Adapter = new Adapter_ViewPager_FullScreenImages(MediaItems, this);
                FullScreenPager.Adapter = Adapter;
                FullScreenPager.AddOnPageChangeListener(this);
                // This is set after the adapter is attached so the index refers to the new items;
                // for example, InitialItem 2 opens on the third item.
                FullScreenPager.CurrentItem = InitialItem;
            }
        }

		protected override void OnSaveInstanceState(Bundle outState)
		{
			// Only the controller is saved; OnCreate rebuilds MediaItems from it when ShowTrailer
			// is false.
			outState.PutString("Controller", MainApplication.StoreInstanceState(Controller));
			base.OnSaveInstanceState(outState);
		}

		public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
