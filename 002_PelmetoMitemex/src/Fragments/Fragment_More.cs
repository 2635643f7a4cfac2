/*
 * Shows the More screen as a vertical list whose items come from a MoreOverviewController.
 * OnCreateView picks the More layout and creates the controller if none was given. It builds the
 * adapter from a copy of the controller's list and only then lets the base inflate, after which it
 * fills the title bar. Later data arrivals and every resume reload the list from the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.Delegates;

namespace Pelmeto.Mitemex.Fragments {
	public class Fragment_More : Fragment_Vertical_List_Overview {
		public override string ScreenName {
			get {
				return "/app/TAG_SUBSCREEN_MORE";
			}
		}

		// Titlebar
		public TextView Titlebar { get; set; }

		public Fragment_More() {

		}

		public Fragment_More(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer) {

		}

		public Fragment_More(BaseOverviewController controller, int layoutResourceToInflate, IEnumerable<BaseCollectionVO> items, bool fullscreen = false)
			: base(controller, layoutResourceToInflate, fullscreen) {
			// These items are replaced in OnCreateView by the controller's list.
			this.Items = items;
		}
		/// <summary>
		/// The list passed in is ignored; the controller's list is read again, and the view is
		/// redrawn only when that list holds at least one item.
		/// </summary>
		protected override void DataCollectionCollectedHandler(IEnumerable<BaseCollectionVO> dataList)
		{
			this.Items = this.Controller.BaseCollectionList ?? new List<BaseCollectionVO>();
			if(this.Items != null && this.Items.Any())
			{
				this.SetListView();
			}
		}

		public override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			this.inflatedLayoutResource = Resource.Layout.__Fragment__More;
			if(this.Controller == null)
            {
				this.Controller = new MoreOverviewController();
				System.BzLogging.Log("Recreating MoreOverviewController", "DEBUG", false, false);
			}

			this.Items = this.Controller.BaseCollectionList;

			if(this.Items == null)
            {
				this.Items = new List<BaseCollectionVO>();
				System.BzLogging.Log("Items in MoreOverviewController BaseCollectionList is null", "DEBUG", false, false);
			}

			this.Adapter_RecyclerView = new Adapters.Adapter_RecyclerView_BaseCollection(Items.ToList(), this.Context, Controller);

			var baseView = base.OnCreateView(inflater, container, savedInstanceState);
			this.Titlebar = baseView.FindViewById<TextView>(Resource.Id.Layout_More_TextView_Titlebar);
			if(this.Titlebar != null) {
				this.Titlebar.Text = AppController.Instance.GetCopy("COPY_TITLE_MORE");
			}

			return baseView;
		}

		public override void OnResume() {
			base.OnResume();
			this.checkListReload();
		}

		public override void OnDestroy() {
			base.OnDestroy();
			// Clears the Cheeseknife view bindings for this fragment after the base teardown.
			Cheeseknife.Reset(this);
		}

		/// <summary>
		/// Reloads only when a controller exists, which OnCreateView normally ensures.
		/// </summary>
		private void checkListReload() {
			if(this.Controller == null) {
				return;
			}
			this.ReloadList();
		}
	}
}
