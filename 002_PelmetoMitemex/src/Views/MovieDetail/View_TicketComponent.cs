/*
 * A ticket section made of a title filled from the app copy text and a column holding one cinema
 * container per ticket group. SetData rebuilds that column from scratch whenever it gets a
 * non-empty list. It inflates each container and hands it Layout_Ticket, IsLinked and the supplied
 * controller before filling it. Those two properties are copied only at creation, so they must be
 * set before SetData. The title and column are looked up in OnFinishInflate, so the view must come
 * from a layout with the ticket_container id.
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
    /// This is a View_TicketComponent.
    /// </summary>
    public class View_TicketComponent : LinearLayout_Base
    {
        /// <summary>
        /// Copied into each cinema container when SetData creates it; changing it afterwards does
        /// not affect containers that already exist.
        /// </summary>
        public bool IsLinked { get; set; }
        public int Layout_Ticket { get; set; }

        /// <summary>
        /// Title textview
        /// </summary>
        public TextView Title { get; set; }

        public LinearLayout TicketContainer { get; set; }

        public LinearLayout Dropdown_Container1 { get; set; }
        public LinearLayout Dropdown_Container2 { get; set; }

        public View_TicketComponent(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_TicketComponent(Context context) : base(context)
        {
            initialize();
        }

        public View_TicketComponent(Context context, int layout) : base(context)
        {
            Layout_Ticket = layout;
            initialize();
        }

        public View_TicketComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_TicketComponent(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_TicketComponent(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Sets the data.  Removes all old cinema groups and adds one container per group, if the new list contains anything.
        /// </summary>
        /// <param name="list">List.</param>
        /// <param name="controller">Controller.</param>
        /// <param name="isCardDetail">Is card detail.</param>
        public void SetData(IList<TicketGroupVO> list, ISelectTicketHour controller, bool isCardDetail = false)
        {
            // A null or empty list returns early and leaves the previously shown groups in place;
            // only a non-empty list clears them.
            if (list != null)
            {
                if (list != null && list.Count != 0)
                {
                    TicketContainer.RemoveAllViews();

                    View_MovieDetail_CinemaContainer ct = null;
                    LayoutInflater li = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);

                    foreach (TicketGroupVO cinemaGroup in list)
                    {
                        // Unlike the per-hall column inside each container, nothing is reused
                        // here: e.g. three groups always produce three freshly inflated containers
                        // in list order.
                        ct = (View_MovieDetail_CinemaContainer)li.Inflate(Resource.Layout.View_MovieDetail_CinemaContainer, TicketContainer, false);
                        ct.Layout_Ticket = Layout_Ticket;
                        ct.MyController = controller;
                        ct.IsLinked = IsLinked;
                        ct.SetData(cinemaGroup, isCardDetail);
                        TicketContainer.AddView(ct);
                    }
                }
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Title = FindViewById<TextView>(Resource.Id.title_txt);
            TicketContainer = FindViewById<LinearLayout>(Resource.Id.ticket_container);

            // The title view is optional in the layout; when present, it gets the text for the
            // COPY_BUY_TICKETS key from AppController.
            if (Title != null)
            {
                Title.Text = AppController.Instance.GetCopy("COPY_BUY_TICKETS");
            }
        }

        private void initialize()
        { }
    }
}
