/*
 * Lists NotificationVO messages in a RecyclerView and marks each one as seen when it is bound. The
 * same controller object serves two roles. As IGotoDetail it opens the tapped notification, and
 * cast to ICheckAsSeen it records seen messages. Items past the first few animate up from the
 * bottom.
 */
namespace Pelmeto.Mitemex.Adapters
{
	using Android.Content;
	using Android.Support.V7.Widget;
	using Android.Views;
	using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
	using Pelmeto.Mitemex.BL.VO.MyMitemex;
	using Pelmeto.Mitemex.RecyclerViewHolders;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Mitemex.Adapters;
	using c = BL.Controllers.AppController;
	using Pelmeto.Mitemex.BL.Interfaces;
	using Pelmeto.Mitemex.Utils;
    using Pelmeto.Utils;
    using Pelmeto.Mitemex.BL.Controllers;

    public class Adapter_RecyclerView_MyNotifications : Adapter_RecyclerView_Base<NotificationVO>
	{
		public IEnumerable<NotificationVO> Items { get; private set; }

		public override AnimationDirection AnimationDirection
		{
			get
			{
				return AnimationDirection.UpFromBottom;
			}
		}

		public IGotoDetail GoToDetailController { get; private set; }
		/// <summary>
		/// Derived from the goToDetailController argument with as, so it is null when that object
		/// does not implement ICheckAsSeen, and seen-marking is then skipped.
		/// </summary>
		public ICheckAsSeen CheckAsSeenController { get; private set; }

		public Adapter_RecyclerView_MyNotifications(IEnumerable<NotificationVO> items, Context context, IGotoDetail goToDetailController)
		{
			this.Items = items;
			this.Context = context;
			this.GoToDetailController = goToDetailController;
			CheckAsSeenController = goToDetailController as ICheckAsSeen;
			itemsNotToAnimate = Context.Resources.GetInteger(Resource.Integer.items_not_animate);

		}

		public override void SetData(IEnumerable<NotificationVO> items, string TAG_PICASSO)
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
			// Rows use the mygenres_cell layout with a RecyclerViewHolder_MyNotification holder.
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.mygenres_cell, parent, false);
			var vh = new RecyclerViewHolder_MyNotification(itemView, OnClick);
			return vh;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			NotificationVO item = this.Items.ElementAt(position);

            if (CheckAsSeenController != null)
            {
                // Marking happens on every bind, so a message counts as seen once its row is
                // displayed, and again each time the row is re-bound.
                CheckAsSeenController.CheckMessageIsSeen(item);
            }

			(holder as RecyclerViewHolder_Base).SetData(item);

			// Only positions at or after itemsNotToAnimate get the slide-up animation.
			if (position >= itemsNotToAnimate)
			{
				this.RunAnimation(holder, position, defaultItemAnimationDuration, this.AnimationDirection);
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
			// A tap looks up the notification by position and passes it straight to the detail
			// controller, with no range check.
			GoToDetailController.GoToDetail(this.Items.ElementAt(position));
		}
	}
}
