/*
 * Shows one cinema hall as a room label and number above a flow layout of showtime tags, one
 * View_MovieDetail_Ticket per hour. SetData reuses existing tags by position, inflates new ones
 * when there are more hours and removes the extras when there are fewer. Each new tag reports
 * clicks back to this view, which sends the chosen hour id and the hall to the ISelectTicketHour
 * controller.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.Views.CustomFlowLayout;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_TicketContainer : LinearLayout, ITicketClickedListener
    {
        /// <summary>
        /// Copied to each tag when it is inflated. Tags that already exist keep the value they were
        /// created with; the same holds for MyController.
        /// </summary>
        public bool IsLinked { get; set; }
        public int Layout_Ticket { get; set; }
        
        public TextView Room { get; private set; }
        public TextView RoomNR { get; private set; }
        public MyFlowLayout TicketsHoursContainer { get; private set; }
        public CinemaHallForTicketVO CinemaHall { get; private set; }
        public BL.Interfaces.ISelectTicketHour MyController { get; set; }

        
        public View_MovieDetail_TicketContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_MovieDetail_TicketContainer(Context context) : base(context)
        {
            initialize();
        }

        public View_MovieDetail_TicketContainer(Context context, int layout, BL.Interfaces.ISelectTicketHour controller) : base(context)
        {
            Layout_Ticket = layout;
            MyController = controller;
            initialize();
        }

        public View_MovieDetail_TicketContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_MovieDetail_TicketContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_TicketContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public void SetData(CinemaHallForTicketVO cinemaHall, bool isCard)
        {
            CinemaHall = cinemaHall;
            // isCard turns both labels black. A false value leaves whatever color they already
            // have.
            if (isCard)
            {
                Room.SetTextColor(Color.Black);
                RoomNR.SetTextColor(Color.Black);
            }
            Room.Text = BL.Controllers.AppController.Instance.GetCopy("COPY_MYMITEMEX_CARD_ROOM");
            RoomNR.Text = CinemaHall.HallNumber.ToString();
            View_MovieDetail_Ticket temp;
            var li = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
            var count = 0;
            // Example: with 3 existing tags and 5 hours, tags 0 to 2 are updated and 2 more are
            // inflated. With 5 tags and 2 hours, tags 0 and 1 are updated and then 4, 3 and 2 are
            // removed.
            foreach (var hour in CinemaHall.Hours)
            {
                if (TicketsHoursContainer.ChildCount > count)
                {
                    temp = (View_MovieDetail_Ticket) TicketsHoursContainer.GetChildAt(count);
                    temp.SetData(hour);
                }
                else
                {
                    // Inflated with attachToRoot false, so the flow layout's layout params apply
                    // but the tag must be added explicitly below. The cast requires the layout's
                    // root to be a View_MovieDetail_Ticket.
                    temp = (View_MovieDetail_Ticket)li.Inflate(Resource.Layout.View_MovieDetail_Ticket, TicketsHoursContainer, false);
                    temp.MyController = MyController;
                    temp.TicketClickedListener = this;
                    temp.IsLinked = IsLinked;
                    temp.SetData(hour);
                    TicketsHoursContainer.AddView(temp);
                }
                count++;
            }
            if (TicketsHoursContainer.ChildCount > CinemaHall.Hours.Count)
            {
                // Removal runs from the last index down so the lower indices stay valid while
                // children are removed.
                for (var i = TicketsHoursContainer.ChildCount - 1; i >= CinemaHall.Hours.Count; i--)
                {
                    TicketsHoursContainer.RemoveViewAt(i);
                }
                
            }
        }

        public void ticketClicked(string identifier)
        {
            // The hall stored by SetData is sent along so the controller knows which room the hour
            // belongs to, so SetData must have run first.
            MyController.SelectTicketHour(identifier, CinemaHall, true);
        }
        
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Room = FindViewById<TextView>(Resource.Id.tickets_room_room);
            RoomNR = FindViewById<TextView>(Resource.Id.tickets_room_number);
            TicketsHoursContainer = FindViewById<MyFlowLayout>(Resource.Id.tickets_container);
            
            Room.SetTypeface(Pelmeto.Utils.Constants_Android.TYPEFACE_HEAVY, TypefaceStyle.Normal);
            RoomNR.SetTypeface(Pelmeto.Utils.Constants_Android.TYPEFACE_HEAVY, TypefaceStyle.Normal);
        }

        private void initialize()
        {
        }
    }
}
