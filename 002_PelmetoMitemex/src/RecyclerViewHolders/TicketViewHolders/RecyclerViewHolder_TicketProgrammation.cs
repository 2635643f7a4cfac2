/*
 * Binds a ticket group row by delegating to the item view, which must be a
 * View_MovieDetail_CinemaContainer. SetData gives that view MyTicketsController and the
 * TicketGroupVO and lets it render. The controller must be assigned before binding for the view to
 * receive it. Container is filled by the base constructor's Cheeseknife injection.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Mitemex.RecyclerViewHolders;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders.TicketViewHolders
{
    public class RecyclerViewHolder_TicketProgrammation : BaseViewHolder
    {
        public TicketsController MyTicketsController
        {
            get;
            set;
        }

        [InjectView(Resource.Id.TicketCinemaContainer)]
        public View_MovieDetail_CinemaContainer Container
        {
            get;
            set;
        }

        public bool ShowSeperator
        {
            get;
            internal set;
        }

        public RecyclerViewHolder_TicketProgrammation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
           
        }

        public RecyclerViewHolder_TicketProgrammation(View itemView) : base(itemView)
        {
  
        }

        public override void SetData(object data)
        {
            // The as cast passes null on for any other type. The later ItemView casts throw
            // NullReferenceException if the item view is not a cinema container.
            TicketGroupVO ticketGroup = data as TicketGroupVO;
            (ItemView as View_MovieDetail_CinemaContainer).MyController = MyTicketsController;
            (ItemView as View_MovieDetail_CinemaContainer).SetData(ticketGroup, false);
        }
    }
}
