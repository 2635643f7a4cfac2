/*
 * Shows one showtime as a tappable tag, with background, font and color chosen from the sold-out
 * and selected flags. Touch down and up on the touch zone swap between the pressed and default
 * backgrounds. A click either opens the sold-out popup or reports the hour's PrId to the
 * ITicketClickedListener, and with IsLinked it also swaps the hour text for a progress bar. Child
 * lookups and handler wiring happen only in OnFinishInflate, because initialize is empty.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_Ticket : RelativeLayout
    {
        /// <summary>
        /// Read on click: when true, the hour text is replaced by the loader while the listener
        /// handles the selection.
        /// </summary>
        public bool IsLinked { get; set; }
        public TextView TimeTag { get; private set; }
        public int Layout_Ticket { get; private set; }
        public BL.Interfaces.ISelectTicketHour MyController { get; set; }
        public ITicketClickedListener TicketClickedListener { get; set; }
        public TicketHourVO TimeObject { get; set; }
        public RelativeLayout TicketBackground { get; set; }
        public View TicketTouchZone { get; set; }
        public ProgressBar Loader { get; set; }

        public View_MovieDetail_Ticket(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_MovieDetail_Ticket(Context context) : base(context)
        {
            initialize();
        }

        public View_MovieDetail_Ticket(Context context, int layout, BL.Interfaces.ISelectTicketHour ticketController, ITicketClickedListener listener) : base(context)
        {
            TicketClickedListener = listener;
            Layout_Ticket = layout;
            MyController = ticketController;
            initialize();
        }

        public View_MovieDetail_Ticket(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_MovieDetail_Ticket(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_Ticket(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public void SetData(TicketHourVO timeTag)
        {
            TimeObject = timeTag;
            TimeTag.Text = timeTag.Hour;

            // A sold-out hour loses its background (resource 0 clears it) and gets bold dark gray
            // text. Otherwise it gets the selected or default drawable with medium white text.
            if (timeTag.IsSoldout)
            {
                TicketBackground.SetBackgroundResource(0);
                TimeTag.SetTypeface(Constants_Android.TYPEFACE_BOLD, TypefaceStyle.Normal);
                TimeTag.SetTextColor(Constants_Android.MITEMEX_GRAY_DARK);  
            }
            else
            {
                TicketBackground.SetBackgroundResource(timeTag.IsSelected ? Resource.Drawable.movieDetail_tickets_time_select : Resource.Drawable.movieDetail_tickets_time_default);
                TimeTag.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);
                TimeTag.SetTextColor(Constants_Android.MITEMEX_WHITE);    
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            TicketTouchZone = FindViewById<View>(Resource.Id.movieDetail_tickets_touchzone);
            TimeTag = FindViewById<TextView>(Resource.Id.movieDetail_tickets_text);
            TicketBackground = FindViewById<RelativeLayout>(Resource.Id.movieDetail_tickets_background);
            Loader = FindViewById<ProgressBar>(Resource.Id.loader);

            // Touch gives the pressed look, and Click carries the action.
            TicketTouchZone.Click += timeTagClickedHandler;
            TicketTouchZone.Touch += timeTagTouchedHandler;
        }

        private void initialize()
        {
        }

        void timeTagClickedHandler(object sender, EventArgs e)
        {
            // TimeObject must have been set by SetData before any tap, since both handlers read
            // it.
            if (TimeObject.IsSoldout)
            {
                AppController.Instance.DisplaySoldoutHourPopup();
                return;
            }
            if (IsLinked)
            {
                TimeTag.Visibility = ViewStates.Invisible;
                Loader.Visibility = ViewStates.Visible;
            }
            // The listener receives only the PrId. View_MovieDetail_TicketContainer, for example,
            // passes it on to its controller with the hall.
            TicketClickedListener.ticketClicked(TimeObject.PrId);
        }

        void timeTagTouchedHandler(object sender, View.TouchEventArgs e)
        {
            // Sold-out hours never change background on touch. Any action other than Down, Up or
            // Move, such as Cancel, restores the default background so the pressed look does not
            // stick.
            if (!TimeObject.IsSoldout)
            {
                switch (e.Event.Action)
                {
                    case MotionEventActions.Move:
                        break;
                    case MotionEventActions.Down:
                        TicketBackground.SetBackgroundResource(Resource.Drawable.movieDetail_tickets_time_select);
                        break;
                    case MotionEventActions.Up:
                        TicketBackground.SetBackgroundResource(Resource.Drawable.movieDetail_tickets_time_default);
                        break;
                    default:
                        TicketBackground.SetBackgroundResource(Resource.Drawable.movieDetail_tickets_time_default);
                        break;
                }
            }
            // Subscribing to Touch installs a listener that marks the event as handled. The event
            // is therefore passed to OnTouchEvent here so the view keeps its own processing,
            // including the click detection that raises Click.
            TicketTouchZone.OnTouchEvent(e.Event);
        }

    }
}
