/*
 * Base class for pull-to-refresh list fragments that show a filtered collection of T, driven by a
 * sub-filter and its SubFilterBaseController. OnCreate restores the sub-filter, the controller and
 * the items that OnSaveInstanceState stored as MainApplication state strings. OnCreateView then
 * inflates the list layout, binds the injected views and configures the RecyclerView through
 * InitRecyclerView. Subclasses supply ReloadList, which OnResume calls when the controller asks
 * for a reload on sight. They use SetListView to push data into the adapter and
 * OnItemsLoadedCompleted to stop the refresh spinner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;
using HockeyApp;
using Android.OS;
using Android.Support.V7.Widget;

namespace Pelmeto.Mitemex.Fragments {
	public abstract class Fragment_Filter_Base<T> : Fragment_Base_Support, 
												   IOnscrollListener_RecyclerView,
	                                               SwipeRefreshLayout.IOnRefreshListener {

		/// <summary>
		/// Bound by Cheeseknife in OnCreateView and released in OnDestroyView, so it is null
		/// outside the view's lifetime; every use is null-checked.
		/// </summary>
		[InjectView (Resource.Id.EmptyView)]
		public TextView EmptyView { get; set; }

		[InjectView (Resource.Id.Progress_Bar)]
		public ProgressBar Progressbar { get; set; }

		public int Position { get; set; }
		public SubFilterBaseController Controller { get; set; }
		public BaseSubFilterVO SubFilter { get; set; }
		public IEnumerable<T> Items { get; set; }
		private readonly Handler handler = new Handler (Looper.MainLooper);
		public virtual string PicassoTag { get; set; }
		/// <summary>
		/// When nonzero at OnCreateView, this value replaces the list's top padding once and is
		/// then reset to zero.
		/// </summary>
		private int PaddingToSet;

		public Android.Support.V7.Widget.RecyclerView.ItemDecoration ItemDecorator { get; set; }
		public RecyclerView_Base MyRecyclerView { get; set; }
		public Android.Support.V7.Widget.LinearLayoutManager LayoutManager { get; set; }

		[InjectView (Resource.Id.RefreshLayout)]
		public SwipeRefreshLayout RefreshLayout { get; set; }
		public Adapter_RecyclerView_Base<T> RecyclerViewAdapter { get; set; }

		public Fragment_Filter_Base () { }

		public Fragment_Filter_Base (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Used when the fragment is built in code; after recreation the parameterless constructor
		/// runs instead and OnCreate restores these values from saved state.
		/// </summary>
		public Fragment_Filter_Base (BaseSubFilterVO item, SubFilterBaseController controller) {
			SubFilter = item;
			Controller = controller;
		}

		/// <summary>
		/// By default this only ends the refresh animation; subclasses override it to react when
		/// the fragment becomes visible.
		/// </summary>
		public virtual void NotifyFragmentVisible () {
			OnItemsLoadedCompleted ();
		}

		public void OnScrollStateChanged (Android.Support.V7.Widget.RecyclerView recyclerView, int newState) { }

		public virtual void OnScrolled (Android.Support.V7.Widget.RecyclerView recyclerView, int dx, int dy) { }

		public void SetSubFilter (BaseSubFilterVO item) {
			SubFilter = item;
		}

		public virtual void OnRefresh () { }

		/// <summary>
		/// RefreshLayout exists only between OnCreateView and OnDestroyView, hence the null check.
		/// </summary>
		public void OnItemsLoadedCompleted () {
			if (RefreshLayout != null) {
				RefreshLayout.Refreshing = false;
				RefreshLayout.ClearAnimation ();
			}
		}

		/// <summary>
		/// RecyclerViewAdapter must be assigned before this runs, since it is attached as is. The
		/// progress bar follows the Items property: Gone when it has elements, Visible otherwise.
		/// </summary>
		public virtual void InitRecyclerView (IEnumerable<T> items) {
			if (MyRecyclerView != null) {
				MyRecyclerView.OverScrollMode = OverScrollMode.Never;
				MyRecyclerView.HasFixedSize = true;
				MyRecyclerView.SetAdapter (RecyclerViewAdapter);
				LayoutManager = GetLinearLayoutManager ();
				MyRecyclerView.SetLayoutManager (LayoutManager);

				// Only phones get a scroll listener, which is given this fragment as its
				// IOnscrollListener_RecyclerView; tablets get none.
				if (!Constants_Android.IsTablet) {
					MyRecyclerView.AddOnScrollListener (new OnScrollListener_RecyclerView_Base (this));
				}
				if (ItemDecorator != null) {
					MyRecyclerView.AddItemDecoration (ItemDecorator);
				}
			}
			if (Progressbar != null) {
				Progressbar.Visibility = Items.HasItems () ? ViewStates.Gone : ViewStates.Visible;
			}
		}

		/// <summary>
		/// GridLayoutManager derives from LinearLayoutManager, so tablets receive a two-column grid
		/// through the same return type. Auto-measure is off in both cases.
		/// </summary>
		public virtual Android.Support.V7.Widget.LinearLayoutManager GetLinearLayoutManager () {
			if (Constants_Android.IsTablet) {
				var gridLayoutManager =  new GridLayoutManager (this.Activity, 2);
				gridLayoutManager.AutoMeasureEnabled = false;
				return gridLayoutManager;
			} else {
				var linearLayoutManager = new LinearLayoutManager (this.Activity, Android.Support.V7.Widget.LinearLayoutManager.Vertical, false);
				linearLayoutManager.AutoMeasureEnabled = false;
				return linearLayoutManager;
			}
		}

		/// <summary>
		/// Null or empty input leaves the adapter's current data untouched; the empty view is
		/// re-evaluated either way.
		/// </summary>
		public void SetListView (IEnumerable<T> items) {
			if (items != null && items.Any ()) {
				RecyclerViewAdapter.SetData (items);
			}

			CheckEmptyView ();
		}


		/// <summary>
		/// Runs only when both EmptyView and Controller are set. The progress bar becomes Invisible
		/// in both branches, and the empty view is shown only when Items has no elements.
		/// </summary>
		private void CheckEmptyView () {
			if (EmptyView != null && Controller != null) {
				if (!Items.HasItems ()) {
					EmptyView.Visibility = ViewStates.Visible;
					if (Progressbar != null) {
						Progressbar.Visibility = ViewStates.Invisible;
					}
				} else {
					if (Progressbar != null) {
						Progressbar.Visibility = ViewStates.Invisible;
					}
					EmptyView.Visibility = ViewStates.Invisible;
				}
			}
		}

		public abstract void ReloadList ();

		public override void ShowFragment (int id_WhereToAdd, Android.Support.V4.App.Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false) {
			try {
				Android.Support.V4.App.FragmentTransaction fragmentTransaction = ChildFragmentManager.BeginTransaction ();
				fragmentTransaction.SetCustomAnimations (Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_fade_out);
				if (replace) {
					fragmentTransaction.Replace (id_WhereToAdd, fragment, tag);
				}
				else {
					fragmentTransaction.Add (id_WhereToAdd, fragment, tag);
				}
				if (addToBackStack) {
					fragmentTransaction.AddToBackStack (tag);
				}
				// Committing and then executing pending transactions attaches the child fragment
				// before this method returns. Any exception is logged and swallowed.
				fragmentTransaction.Commit ();
				ChildFragmentManager.ExecutePendingTransactions ();
			}
			catch (Exception ex) {
				BzLogging.SendException (ex, "");
			}
		}

		/// <summary>
		/// Keys here must match those read in OnCreate; each object is turned into a string by
		/// MainApplication.StoreInstanceState.
		/// </summary>
		public override void OnSaveInstanceState (Bundle outState) {
			outState.PutString ("SubFilter", MainApplication.StoreInstanceState (SubFilter));
			outState.PutString ("Controller", MainApplication.StoreInstanceState (Controller));
			outState.PutString ("Items", MainApplication.StoreInstanceState (Items));
			base.OnSaveInstanceState (outState);
		}

		public override void OnCreate (Bundle savedInstanceState) {
			try {
				// Restores only when SubFilter is still null. Any failure is logged, and the
				// fragment continues with whatever values were already assigned.
				if (savedInstanceState != null && SubFilter == null) {
					SubFilter = MainApplication.GetInstanceState (savedInstanceState.GetString ("SubFilter")) as BaseSubFilterVO;
					Controller = MainApplication.GetInstanceState (savedInstanceState.GetString ("Controller")) as SubFilterBaseController;
					Items = MainApplication.GetInstanceState (savedInstanceState.GetString ("Items")) as IEnumerable<T>;
				}
			}
			catch (Exception ex) {
				BzLogging.Log ("OnCreate Fragment Base Error: " + ex.Message, "DEBUG", false, false);
			}
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			View item = inflater.Inflate (Resource.Layout.Fragment_list, container, false);
			Cheeseknife.Inject (this, item);

			// The first progress offset comes from the custom1 dimension and is replaced below if
			// actionBarSize resolves.
			RefreshLayout.SetOnRefreshListener (this);
			int offset = (int)Resources.GetDimension (Resource.Dimension.custom1);
			RefreshLayout.SetProgressViewOffset (false, offset, 100);
			// The default top padding is the same custom1 offset, unless PaddingToSet overrides it
			// once.
			if (PaddingToSet != 0) {
				offset = PaddingToSet;
				PaddingToSet = 0;
			}
			MyRecyclerView = item.FindViewById<RecyclerView_Base>(Resource.Id.List_Items);
			MyRecyclerView.SetEmptyView(Progressbar);
			MyRecyclerView.SetPadding(MyRecyclerView.PaddingLeft, offset, MyRecyclerView.PaddingRight, MyRecyclerView.PaddingBottom);
			// Must follow the FindViewById above, because InitRecyclerView skips list setup when
			// MyRecyclerView is null.
			InitRecyclerView (Items);

			TypedValue value = new TypedValue ();
			if (Activity.Theme.ResolveAttribute (Resource.Attribute.actionBarSize, value, true)) {
				int size = TypedValue.ComplexToDimensionPixelSize (value.Data, Resources.DisplayMetrics);
				// The spinner travels from half to one and a half action-bar heights, e.g. 56 px
				// gives start 28 and end 84.
				RefreshLayout.SetProgressViewOffset (true, (int)(size * 0.5), (int)(size * 1.5));
			}
			return item;
		}

		public override void OnDestroyView () {
			Cheeseknife.Reset (this);
			base.OnDestroyView ();
		}

		public override void OnResume () {
			base.OnResume ();
			checkListReload ();
		}

		public override void OnPause () {
			base.OnPause ();
		}

		/// <summary>
		/// A missing controller is reported as a HockeyApp event instead of failing; a reload
		/// happens only when the controller's MustReloadOnSight is true.
		/// </summary>
		private void checkListReload () {
			if (Controller == null) {
				MetricsManager.TrackEvent ("HOCKEY_NULLREFERENCE warning - controller is null in FragmentFilterBase - checkListReload");
				return;
			}
			if (Controller.MustReloadOnSight) {
				ReloadList ();
			}
		}
	}
}
