/*
 * Shows a row of media thumbnails, each bound by RecyclerViewHolder_Images, with items past the
 * first few sliding in from the right. A tap opens Activity_Images_Fullscreen and hands it the
 * detail controller and the tapped index through NavigationBridge.FinishedNavigating. The clicked
 * flag blocks further taps until that callback runs.
 */
namespace Pelmeto.Mitemex.Adapters
{
	using Android.Content;
	using Android.Support.V7.Widget;
	using Android.Views;
	using Pelmeto.Mitemex.Activities.Activities.Detail;
	using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
	using Pelmeto.Mitemex.BL.VO.BaseVO;
	using Pelmeto.Mitemex.RecyclerViewHolders;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Activities;
	using c = BL.Controllers.AppController;

	public class Adapter_RecyclerView_Images : Adapter_RecyclerView_Base<BaseMediaVO>
	{
		public BaseDetailController DetailController { get; set; }

		public IEnumerable<BaseMediaVO> Items { get; private set; }

		/// <summary>
		/// Set on the first accepted tap and cleared only inside the FinishedNavigating callback,
		/// so taps made while the fullscreen screen is opening are dropped.
		/// </summary>
		bool clicked;


		public override AnimationDirection AnimationDirection
		{
			get
			{
				return AnimationDirection.InFromRight;
			}
		}

		public Adapter_RecyclerView_Images(IEnumerable<BaseMediaVO> items, BaseDetailController detailController, Context context)
		{
			this.DetailController = detailController;
			this.Context = context;
			itemsNotToAnimate = Context.Resources.GetInteger(Resource.Integer.items_not_animate);
			// The tag argument is not read by this SetData, which only stores the items and
			// refreshes.
			this.SetData(items, TAG_PICASSO: "PTAG_IMAGES");
		}

		public override void SetData(IEnumerable<BaseMediaVO> items, string TAG_PICASSO)
		{
			try
			{
				this.Items = items;
				NotifyDataSetChanged();
			}
			catch (System.Exception ex)
			{
				BzLogging.SendException(ex, "");
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.images_cell, parent, false);
			var vh = new RecyclerViewHolder_Images(itemView, OnClick);
			return vh;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var item = this.Items.ElementAt(position);
			(holder as RecyclerViewHolder_Images).SetData(item);

			// Rows before itemsNotToAnimate appear without animation; later rows run the entry
			// animation each time they are bound.
			if (position >= itemsNotToAnimate)
			{
				this.RunAnimation(holder, position, duration: defaultItemAnimationDuration, animationDirection: this.AnimationDirection);
			}
		}

		public override int ItemCount
		{
			get
			{
				return this.Items.Count();
			}
		}

		private void OnClick(int position)
		{
			if (!clicked)
			{
				clicked = true;

				// With 3 items, positions 0 to 2 pass; position 3 gives 2 < 3, so the tap is
				// logged and dropped.
				if ((this.Items.Count() - 1) < position)
				{

					BzLogging.Log("Adapter_RecyclerView_Images > OnClick > position is higher than Items count");
					return;
				}

				// The callback is assigned before the activity starts so it is in place when
				// navigation finishes; it gives the new activity the controller and the starting
				// index.
				NavigationBridge.FinishedNavigating = delegate (object activityDiscover)
				{
					var activity = (Activity_Images_Fullscreen)activityDiscover;
					activity.Controller = this.DetailController;
					activity.InitialItem = position;
					this.clicked = false;
				};

				var intent = new Android.Content.Intent(Context, typeof(Activity_Images_Fullscreen));
				Context.StartActivity(intent);
				// The controller is told which media item was tapped right after the activity is
				// requested.
				this.DetailController.ShowMediaFullScreen(this.Items.ElementAt(position));
			}
		}
	}
}
