/*
 * Adds a date dropdown and a theater dropdown to the two dropdown containers of the inherited
 * ticket component, and passes data and the MovieDetailController on to them. The dropdowns are
 * created in OnFinishInflate or in DelayedInflateMovieDetail. The setters below dereference them,
 * so one of those two must have run first.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_TicketComponent : View_TicketComponent
    {
        
        public View_MovieDetail_Ticket_Dropdown_Dates DropdownDate { get; set; }
        public View_MovieDetail_Ticket_Dropdown_Theater DropdownTheater { get; set; }
        public MovieDetailController DetailController { get; private set; }

        
        public View_MovieDetail_TicketComponent(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public View_MovieDetail_TicketComponent(Context context) : base(context)
        {
        }
        
        /// <summary>
        /// The layout id goes into the inherited Layout_Ticket. This constructor does nothing else.
        /// </summary>
        public View_MovieDetail_TicketComponent(Context context, int layout) : base(context)
        {
            Layout_Ticket = layout;
        }
        
        public View_MovieDetail_TicketComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        
        public View_MovieDetail_TicketComponent(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_MovieDetail_TicketComponent(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
        
        /// <summary>
        /// The theater list is passed on unchanged and is handled inside the dropdown.
        /// </summary>
        public void SetTheaterDropDown(IList<TheaterCollectionVO> theaterList)
        {
            DropdownTheater.SetDropdownData(theaterList);
        }

        public void SetDatesDropDown(IList<TicketDateVO> datesList)
        {
            DropdownDate.SetDropdownData(datesList);
        }

        /// <summary>
        /// The same controller instance is given to both dropdowns.
        /// </summary>
        public void SetDetailController(MovieDetailController controller)
        {
            DropdownDate.DetailController = controller;
            DropdownTheater.DetailController = controller;
        }
        
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            
            // The containers come from the inflated layout. If either is missing, the
            // null-conditional AddView leaves that dropdown created but not attached.
            Dropdown_Container1 = FindViewById<LinearLayout>(Resource.Id.movieDetail_ticket_dropdown_container1);
            Dropdown_Container2 = FindViewById<LinearLayout>(Resource.Id.movieDetail_ticket_dropdown_container2);
            
            DropdownDate = new View_MovieDetail_Ticket_Dropdown_Dates(Context);
            DropdownTheater = new View_MovieDetail_Ticket_Dropdown_Theater(Context);
            
            Dropdown_Container1?.AddView(DropdownDate);
            Dropdown_Container2?.AddView(DropdownTheater);
        }

        /// <summary>
        /// Delayed Inflation. to optimise speed and load time
        /// </summary>
        public void DelayedInflateMovieDetail()
        {
            // Creates a new pair of dropdowns and adds them the way OnFinishInflate does. The
            // properties then refer to this new pair.
            DropdownDate = new View_MovieDetail_Ticket_Dropdown_Dates(Context);
            DropdownTheater = new View_MovieDetail_Ticket_Dropdown_Theater(Context);

            Dropdown_Container1?.AddView(DropdownDate);
            Dropdown_Container2?.AddView(DropdownTheater);
        }
    }
}
