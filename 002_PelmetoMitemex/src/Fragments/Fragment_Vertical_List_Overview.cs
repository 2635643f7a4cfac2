/*
 * Shows a vertical list of BaseCollectionVO taken from a BaseOverviewController, inside a layout
 * resource chosen by whoever creates the fragment. The constructor stores the controller, the
 * layout id and the fullscreen flag; OnSaveInstanceState and OnCreate carry these, plus Items,
 * across recreation. OnCreateView inflates that layout, finds the list and progress bar, and sets
 * up the list, which stays hidden until there are items. While the fragment is resumed it listens
 * to the controller's DataCollectionCollectedEvent. Each event reloads Items from
 * BaseCollectionList and shows them through SetListView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Fragments {
	public class Fragment_Vertical_List_Overview : Fragment_Base_Support, 
		                                            IOnscrollListener_RecyclerView {
		/// <summary>
		/// Layout id inflated in OnCreateView; it is kept in saved state as an int so a recreated
		/// fragment inflates the same layout.
		/// </summary>
		protected int inflatedLayoutResource;

		public Adapter_RecyclerView_Base<BaseCollectionVO> Adapter_RecyclerView { get; set; }
		public LinearLayoutManager LayoutManager { get; set; }
		public override string ScreenName => "/app/TAG_SUBSCREEN_VERTICAL_LIST";
		public IEnumerable<BaseCollectionVO> Items { get; set; }
		public BaseOverviewController Controller { get; set; }
		public RecyclerView_Base RecyclerView { get; set; }
		public ProgressBar MyProgressbar { get; set; }

		public Fragment_Vertical_List_Overview () { }

		public Fragment_Vertical_List_Overview (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Fragment_Vertical_List_Overview (BaseOverviewController controller, int layoutResourceToInflate, bool fullscreen = false) {
			Controller = controller;
			inflatedLayoutResource = layoutResourceToInflate;
			Fullscreen = fullscreen;
		}

		/// <summary>
		/// Controller must be set. Items is replaced even when the new list is null or empty, but
		/// only a non-empty list is pushed to the view; otherwise the list keeps showing its
		/// earlier state.
		/// </summary>
		public virtual void ReloadList () {
			Items = Controller.BaseCollectionList;
			if (Items != null && Items.Any ()) {
				SetListView ();
			}
		}

		/// <summary>
		/// A null controller list becomes an empty one, so SetListView always runs and the progress
		/// bar is hidden even when there are no items.
		/// </summary>
		public virtual void OnItemsLoadedCompleted () {
			Items = Controller.BaseCollectionList ?? new List<BaseCollectionVO> ();
			SetListView ();
		}

		/// <summary>
		/// Views exist only after OnCreateView, so each is null-checked; the list becomes visible
		/// whatever Items holds.
		/// </summary>
		public void SetListView () {
			Adapter_RecyclerView?.SetData (Items);
			if (RecyclerView != null) {
				RecyclerView.Visibility = ViewStates.Visible;
			}
			if (MyProgressbar != null) {
				MyProgressbar.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Raised by the controller while subscribed in OnResume; the event's list argument is
		/// ignored in favour of the controller's BaseCollectionList.
		/// </summary>
		protected virtual void DataCollectionCollectedHandler (IEnumerable<BaseCollectionVO> dataList) {
			ReloadList ();
		}

		public override void OnSaveInstanceState (Bundle outState) {
			outState.PutString ("Controller", MainApplication.StoreInstanceState (Controller));
			outState.PutString ("Items", MainApplication.StoreInstanceState (Items));
			outState.PutInt ("inflatedLayoutResource", inflatedLayoutResource);
			outState.PutBoolean ("Fullscreen", Fullscreen);
			base.OnSaveInstanceState (outState);
		}

		protected virtual void InitRecyclerView () {
			if (RecyclerView != null) {
				RecyclerView.Visibility = ViewStates.Gone;
				RecyclerView.OverScrollMode = OverScrollMode.Never;
				RecyclerView.SetAdapter (Adapter_RecyclerView);
				LayoutManager = new LinearLayoutManager (Activity, LinearLayoutManager.Vertical, false);
				RecyclerView.SetLayoutManager (LayoutManager);
				if (!Constants_Android.IsTablet) {
					RecyclerView.AddOnScrollListener (new OnScrollListener_RecyclerView_Base (this));
				}
				// Adds a divider drawable between rows through ItemDecoration_List_Custom.
				var divider = Context.Resources.GetDrawable (Resource.Drawable.divider_list);
				var itemDeco = new ItemDecoration_List_Custom (divider);
				RecyclerView.AddItemDecoration (itemDeco);

                // The list is shown at once only when restored or preset Items already has
                // elements; otherwise it waits for SetListView.
                if (Items != null && Items.Any())
                {
                    RecyclerView.Visibility = ViewStates.Visible;
                }
            }
		}

		/// <summary>
		/// State is restored before base.OnCreate; keys match those written in OnSaveInstanceState.
		/// </summary>
		public override void OnCreate (Bundle savedInstanceState) {
			if (savedInstanceState != null) {
				Controller = MainApplication.GetInstanceState (savedInstanceState.GetString ("Controller")) as
					BaseOverviewController;
				inflatedLayoutResource = savedInstanceState.GetInt("inflatedLayoutResource");
				Fullscreen = savedInstanceState.GetBoolean ("Fullscreen");
				Items = MainApplication.GetInstanceState (savedInstanceState.GetString ("Items")) as IEnumerable<BaseCollectionVO>;
			}
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState) {
			View item = inflater.Inflate (inflatedLayoutResource, container, false);
			Cheeseknife.Inject (this, item); 
			RecyclerView = item.FindViewById<RecyclerView_Base> (Resource.Id.List_Items);
			MyProgressbar = item.FindViewById<ProgressBar> (Resource.Id.MyProgressBar);
			// Fullscreen clears left, right and bottom padding and keeps the layout's top padding.
			if (Fullscreen) {
				RecyclerView.SetPadding (0, RecyclerView.PaddingTop, 0, 0);
				RecyclerView.RequestLayout ();
			}

			InitRecyclerView ();
			return item;
		}

		public override void OnResume () {
			base.OnResume ();
			if(Controller != null) {
				// Subscribing here and unsubscribing in OnPause keeps the handler attached only
				// while resumed and prevents double subscription across resume cycles.
				Controller.DataCollectionCollectedEvent += DataCollectionCollectedHandler;
			}
		}

		public override void OnPause () {
			base.OnPause ();
			if (Controller != null) {
				Controller.DataCollectionCollectedEvent -= DataCollectionCollectedHandler;
			}
		}

		public override void OnDestroyView () {
			base.OnDestroyView ();
			Cheeseknife.Reset (this);
		}

		#region RecyclerView

		public void OnScrollStateChanged (Android.Support.V7.Widget.RecyclerView recyclerView, int newState) {
		}

		public void OnScrolled (Android.Support.V7.Widget.RecyclerView recyclerView, int dx, int dy) {

		}

		#endregion
	}
}
