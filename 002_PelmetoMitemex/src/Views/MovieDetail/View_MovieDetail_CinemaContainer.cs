/*
 * Shows one ticket group as a subtitle above a column of per-hall ticket containers, and matches
 * that column to the group's CinemaHalls on each SetData call. Existing children are reused in
 * place, missing ones are inflated from the ticket-container layout, and extra ones are removed
 * from the end. The subtitle and column views are looked up in OnFinishInflate, so the view must
 * come from a layout with the subTitle_txt and container ids before SetData runs. Layout_Ticket,
 * MyController and IsLinked should be set beforehand because they are handed down to the children.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.Movie;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a View_MovieDetail_CinemaContainer.
    /// </summary>
    public class View_MovieDetail_CinemaContainer : LinearLayout
    {
        /// <summary>
        /// Layout resource id given to each newly created ticket container; reused containers keep
        /// the value they already had.
        /// </summary>
        public int Layout_Ticket { get; set; }

        public TextView SubTitle { get; set; }

        public LinearLayout CinemaContainer { get; set; }

        public IList<LinearLayout> TicketContainers { get; set; }
        public ISelectTicketHour MyController { get; set; }

        public bool IsLinked {get; set;}

        public View_MovieDetail_CinemaContainer(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_MovieDetail_CinemaContainer(Context context) : base(context)
        {
            initialize();
        }

        public View_MovieDetail_CinemaContainer(Context context, int layout, ISelectTicketHour controller) : base(context)
        {
            Layout_Ticket = layout;
            MyController = controller;
            initialize();
        }

        public View_MovieDetail_CinemaContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_MovieDetail_CinemaContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_CinemaContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="ticketgroup">Ticketgroup.</param>
        public void SetData(TicketGroupVO ticketgroup, bool isCard = false)
        {
            SubTitle.Text = ticketgroup.Title;

            LayoutInflater li = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            int index = 0;
            View_MovieDetail_TicketContainer tc;

            foreach (CinemaHallForTicketVO cinemaHall in ticketgroup.CinemaHalls)
            {
                // Children at positions below the current child count are reused: only their
                // controller and hall data are refreshed, and the card flag is passed as false.
                if (CinemaContainer.ChildCount > index)
                {
					tc = (View_MovieDetail_TicketContainer)CinemaContainer.GetChildAt(index);
                    tc.MyController = MyController;
                    tc.SetData(cinemaHall, false);
                }
                else
                {
					// Inflating with the column as root but attachToRoot false gives the child the
					// column's layout parameters; it is added explicitly once its data is set.
					tc = (View_MovieDetail_TicketContainer)li.
						Inflate(Resource.Layout.View_MovieDetail_TicketContainer, CinemaContainer, false);
                    tc.Layout_Ticket = Layout_Ticket;
                    tc.MyController = MyController;
                    tc.IsLinked = IsLinked;
                    tc.SetData(cinemaHall, isCard);
                    CinemaContainer.AddView(tc);
                }
                index++;
            }
            // Trims leftovers from the end so earlier indices stay valid; e.g. 5 children and 2
            // halls removes indices 4, 3 and 2 in that order.
            if (CinemaContainer.ChildCount > ticketgroup.CinemaHalls.Count)
            {
                for (int i = CinemaContainer.ChildCount - 1; i >= ticketgroup.CinemaHalls.Count; i--)
                {
                    CinemaContainer.RemoveViewAt(i);
                }
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            SubTitle = FindViewById<TextView>(Resource.Id.subTitle_txt);

            CinemaContainer = FindViewById<LinearLayout>(Resource.Id.container);

        }

        private void initialize()
        {
            TicketContainers = new List<LinearLayout>();
        }
    }
}
