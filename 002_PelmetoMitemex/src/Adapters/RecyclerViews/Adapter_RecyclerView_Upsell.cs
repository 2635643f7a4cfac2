/*
 * Shows upsell events inside a ticket popup. It relies on Adapter_RecyclerView_BaseCollection for
 * item handling and overrides that class's layout and holder factories. Every collection type is
 * shown as a Cell_RecyclerView_Events row through RecyclerViewHolder_Ticket_Event, which also
 * receives the popup Action and the ticket content.
 */
namespace Pelmeto.Mitemex.Adapters.RecyclerViews
{
    using Android.Content;
    using Android.Views;
    using Pelmeto.Mitemex.BL.VO.BaseVO;
    using Pelmeto.Mitemex.BL.VO.PopupContent;
    using Pelmeto.Mitemex.RecyclerViewHolders;
    using Pelmeto.Utils;
    using System;
    using System.Collections.Generic;

    public class Adapter_RecyclerView_Upsell : Adapter_RecyclerView_BaseCollection
    {
        /// <summary>
        /// The callback given to every event holder this adapter creates.
        /// </summary>
        public Action<BasePopupContentVO> Action { get; private set; }

        public UpsellTicketPopupContentVO TicketContentVO { get; set; }

        public Adapter_RecyclerView_Upsell(IList<BaseCollectionVO> items, Context context, Object controller, UpsellTicketPopupContentVO contentVO, Action<BasePopupContentVO> action) : base(items, context, controller)
        {
            Action = action;
            TicketContentVO = contentVO;
        }

        /// <summary>
        /// Returns the same layout whatever the collection type.
        /// </summary>
        public override int GetCollectionViewCellLayout(BaseCollectionVO.CollectionType type)
        {
            return Resource.Layout.Cell_RecyclerView_Events;
        }

        public override RecyclerViewHolder_Base GetCollectionViewCellLayout(BaseCollectionVO.CollectionType type, View itemView, Action<int> listener, Object controller)
        {
            // The holder gets the base's item listener, the popup Action and the Context.
            return new RecyclerViewHolder_Ticket_Event(itemView, listener, Action, Context);
        }

        /// <summary>
        /// ContentVO is set before the base binding call, so the holder already carries the ticket
        /// content when it is bound.
        /// </summary>
        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            (holder as RecyclerViewHolder_Ticket_Event).ContentVO = TicketContentVO;
            base.OnBindViewHolder(holder, position);
        }
    }
}
