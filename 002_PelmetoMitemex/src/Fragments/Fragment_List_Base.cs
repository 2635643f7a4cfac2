/*
 * Base class for vertical list fragments of T in which a progress bar takes the list's place while
 * there are no items. InitRecyclerView needs RecyclerView, RecyclerViewAdapter and Progressbar
 * assigned first. It hides the list, configures it and hands the items to SetListView, which
 * toggles visibility between the list and the progress bar. UpdateListItems handles later data the
 * same way, except that empty data hides both views and calls ShowNoData. Items survive recreation
 * as a MainApplication state string written in OnSaveInstanceState and read back in OnCreate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Fragments {
	public abstract class Fragment_List_Base<T> : Fragment_Base_Support, 
		                                          IMyImageCallBackListener, 
		                                          IOnscrollListener_RecyclerView {

		public override string ScreenName => "/app/TAG_SUBSCREEN_VERTICAL_LIST";
		public IEnumerable<T> Items { get; set; }

		public RecyclerView_Base RecyclerView { get; set; }
		public LinearLayoutManager LayoutManager { get; set; }
		public Adapter_RecyclerView_Base<T> RecyclerViewAdapter { get; set; }		

		public string PicassoTag { get; set; }

		[InjectView (Resource.Id.MyProgressBar)]
		public ProgressBar Progressbar { get; set; }

		/// <summary>
		/// Starts as an empty list, so Items is non-null until OnCreate possibly replaces it; the
		/// "as" cast there yields null when the restored value is not an IEnumerable&lt;T&gt;.
		/// </summary>
		public Fragment_List_Base () {
			Items = new List<T> ();
		}

		public Fragment_List_Base (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }


		/// <summary>
		/// The list starts hidden behind the progress bar; SetListView then decides the final state
		/// from the items.
		/// </summary>
		public virtual void InitRecyclerView (IEnumerable<T> items) {
			RecyclerView.Visibility = ViewStates.Gone;
			RecyclerView.OverScrollMode = OverScrollMode.Never;
			Progressbar.Visibility = ViewStates.Visible;
			RecyclerView.SetAdapter (RecyclerViewAdapter);
			LayoutManager = GetLinearLayoutManager ();
			RecyclerView.SetLayoutManager (LayoutManager);
			if (!Constants_Android.IsTablet) {
				RecyclerView.AddOnScrollListener (new OnScrollListener_RecyclerView_Base (this));
			}

			SetListView (items);
		}

		public virtual Android.Support.V7.Widget.LinearLayoutManager GetLinearLayoutManager () {
			return new LinearLayoutManager (this.Activity, Android.Support.V7.Widget.LinearLayoutManager.Vertical, false);
		}

		/// <summary>
		/// Null or empty input counts as still loading: the list stays Gone, the progress bar
		/// Visible, and the adapter keeps its previous data.
		/// </summary>
		public void SetListView (IEnumerable<T> items) {
			if (items != null && items.Any()) {
				RecyclerViewAdapter.SetData(items);
                RecyclerView.Visibility = ViewStates.Visible;
				Progressbar.Visibility = ViewStates.Gone;
			} else {
				RecyclerView.Visibility = ViewStates.Gone;
				Progressbar.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Unlike SetListView, empty input here is treated as final: both views are hidden and
		/// ShowNoData is called.
		/// </summary>
		public void UpdateListItems(IEnumerable<T> items) {
			if (items != null && items.Any ()) {
				RecyclerViewAdapter.SetData (items);
				RecyclerView.Visibility = ViewStates.Visible;
				Progressbar.Visibility = ViewStates.Gone;
			} else {
				RecyclerView.Visibility = ViewStates.Gone;
				Progressbar.Visibility = ViewStates.Gone;
                ShowNoData();
            }
		}

        /// <summary>
        /// Empty by default; subclasses override it to present a no-data state.
        /// </summary>
        public virtual void ShowNoData() {

        }


		public abstract void ReloadList ();

		public override void ShowFragment (int id_WhereToAdd, Android.Support.V4.App.Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false) {
			try {
				Android.Support.V4.App.FragmentTransaction fragmentTransaction = ChildFragmentManager.BeginTransaction ();
				if (replace) {
					fragmentTransaction.Replace (id_WhereToAdd, fragment, tag);
				}
				else {
					fragmentTransaction.Add (id_WhereToAdd, fragment, tag);
				}
				if (addToBackStack) {
					fragmentTransaction.AddToBackStack (tag);
				}
				// Executing pending transactions right after Commit makes the child fragment
				// attached on return. Exceptions are logged and swallowed.
				fragmentTransaction.Commit ();
				ChildFragmentManager.ExecutePendingTransactions ();
			}
			catch (Exception ex) {
				BzLogging.SendException (ex, "");
			}
		}

		#region RecyclerView

		public void OnScrollStateChanged (Android.Support.V7.Widget.RecyclerView recyclerView, int newState) {
		}

		public virtual void OnScrolled (Android.Support.V7.Widget.RecyclerView recyclerView, int dx, int dy) {
		}

		#endregion

		#region PicassoImath
		/// <summary>
		/// Image-load results are ignored here.
		/// </summary>
		public override void SuccesfullLoadedImage (bool loaded) {
			
		}
		#endregion


		public override void OnSaveInstanceState (Bundle outState) {
			outState.PutString ("Items", MainApplication.StoreInstanceState (Items));
			base.OnSaveInstanceState (outState);
		}

		/// <summary>
		/// Items are restored after base.OnCreate, overwriting the empty list set by the
		/// constructor.
		/// </summary>
		public override void OnCreate (Bundle savedInstanceState) {
			base.OnCreate (savedInstanceState);
			if (savedInstanceState != null) {
				Items = MainApplication.GetInstanceState (savedInstanceState.GetString ("Items")) as IEnumerable<T>;
			}
		}
	}
}
