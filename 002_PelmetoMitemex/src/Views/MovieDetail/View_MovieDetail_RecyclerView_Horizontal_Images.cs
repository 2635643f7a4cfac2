/*
 * Shows a horizontal, scrollable strip of media images, hidden when there is nothing to show.
 * UpdateImages is the entry point: it stores the controller and passes the list to setListView,
 * which copies it into Items. The first call builds the adapter and a horizontal
 * LinearLayoutManager; later calls only hand new data to that adapter. The RecyclerView and its
 * spacing decoration are set up in OnFinishInflate, so a child with id imagesRecyclerView must
 * exist by then.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator;

using static Android.Support.V7.Widget.RecyclerView;

using System.Linq;

using Com.Bumptech.Glide;

using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
	public class View_MovieDetail_RecyclerView_Horizontal_Images : LinearLayout
	{
		#region Actions

		public BaseDetailController DetailController { get; set; }
		public RecyclerView_Base RecyclerView { get; set; }

		public LinearLayoutManager LayoutManager { get; set; }
		public Adapter_RecyclerView_Images RecyclerViewAdapter { get; set; }

		#endregion

		#region Constructors

		public View_MovieDetail_RecyclerView_Horizontal_Images(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View_MovieDetail_RecyclerView_Horizontal_Images(Context context) : base(context)
		{
			initialize();
		}

		public View_MovieDetail_RecyclerView_Horizontal_Images(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public View_MovieDetail_RecyclerView_Horizontal_Images(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public View_MovieDetail_RecyclerView_Horizontal_Images(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		#endregion

		#region Properties

		public IEnumerable<BaseMediaVO> Items { get; set; }
		#endregion

		#region Public methodes

		public void UpdateImages(IEnumerable<BaseMediaVO> list, BaseDetailController controller)
		{
			// A null or empty list hides the view and leaves the stored controller and adapter
			// data unchanged.
			if (list != null && list.Any())
			{
				DetailController = controller;
				setListView(list);
				Visibility = ViewStates.Visible;
			}
			else
			{
				Visibility = ViewStates.Gone;
			}
		}

		#endregion

		#region Protected methodes

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			RecyclerView = FindViewById<RecyclerView_Base>(Resource.Id.imagesRecyclerView);
			// GetDimension returns a float that the cast truncates, so 12.6 becomes 12 pixels; the
			// decorator is set to add no spacing after the last item.
			int space = (int)Context.Resources.GetDimension(Resource.Dimension.posterMargin);
			var decorator = new ItemDecorator_List(space);
			decorator.SpacingOnLastItem = false;
			RecyclerView.AddItemDecoration(decorator);
		}

		#endregion

		#region Private methodes

		/// <summary>
		/// Inflates nothing, so the children must come from XML; otherwise RecyclerView stays null.
		/// </summary>
		void initialize()
		{
		}


		void setListView(IEnumerable<BaseMediaVO> list)
		{
			if (list == null)
			{
				Visibility = ViewStates.Gone;
				Items = new List<BaseMediaVO>();
			}
			else
			{
				// ToList copies the sequence, so later changes to the caller's list do not reach
				// Items.
				Items = list.ToList();
				Visibility = ViewStates.Visible;
			}

			if (RecyclerViewAdapter == null)
			{
				// The controller is passed to the adapter only here. Later UpdateImages calls
				// update DetailController, but they do not pass it to this adapter again.
				RecyclerViewAdapter = new Adapter_RecyclerView_Images(Items, DetailController, Context);
				RecyclerViewAdapter.SetData(Items, "PTAG_IMAGES");


				RecyclerView.Visibility = ViewStates.Visible;
				initRecyclerView(Items);
			}
			else
			{
				RecyclerView.Visibility = ViewStates.Visible;
				// Later updates pass the caller's list rather than the Items copy.
				RecyclerViewAdapter.SetData(list, "PTAG_IMAGES");
			}


			RecyclerView.Invalidate();

		}

		void initRecyclerView(IEnumerable<BaseMediaVO> items)
		{
			// The RecyclerView starts Gone and becomes visible only for a non-empty sequence,
			// which it always is when reached through UpdateImages.
			RecyclerView.Visibility = ViewStates.Gone;
			RecyclerView.OverScrollMode = OverScrollMode.Never;
			RecyclerView.SetAdapter(RecyclerViewAdapter);
			LayoutManager = new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false);
			RecyclerView.SetLayoutManager(LayoutManager);

			if (items != null && items.Any())
			{
				RecyclerView.Visibility = ViewStates.Visible;
			}
		}
		#endregion
	}
}
