using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using System;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a View_MovieDetail_Ticket_Dropdown.
    /// </summary>
    public class View_MovieDetail_Dropdown_Tickets<T> : LinearLayout_Base, Android.Widget.AdapterView.IOnItemSelectedListener
    {

        /// <summary>
        /// Stays false until the first selection event has been handled. The spinner reports an
        /// item when it is first set up, and the subclasses use this flag to tell that event apart
        /// from a real user choice.
        /// </summary>
        protected bool initDropdown = false;

        /// <summary>
        /// Set by the subclasses. ItemClicked indexes into it with the spinner position, so it must
        /// hold the same items in the same order as the adapter.
        /// </summary>
        public IList<T> DropDownList { get; protected set; }

        public ITheaterDatePicker DetailController { get; set; }

        /// <summary>
        /// Header dropdown spinner control.
        /// </summary>
        public Spinner DropdownPicker { get; set; }

        /// <summary>
        /// Chosen item
        /// </summary>
        public TextView ChosenItem { get; set; }

        /// <summary>
        /// Chosen item
        /// </summary>
        public TextView ChosenItem2 { get; set; }

        /// <summary>
        /// Icon
        /// </summary>
        public Pelmeto.Mitemex.TextViews.TextView_CustomFont Icon { get; set; }

        /// <summary>
        /// Placeholder
        /// </summary>
        public TextView PlaceHolder { get; set; }

        /// <summary>
        /// Arrow indicator
        /// </summary>
        public Pelmeto.Mitemex.TextViews.TextView_CustomFont ArrowIndicator { get; set; }

        /// <summary>
        /// Flow layout
        /// </summary>
        public MyFlowLayout UnderLine { get; set; }

        public View_MovieDetail_Dropdown_Tickets(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// constructor - create en inflate view
        /// </summary>
        /// <param name="context"></param>
        public View_MovieDetail_Dropdown_Tickets(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// constructor - create inflate view
        /// </summary>
        /// <param name="context"></param>
        /// <param name="listener"></param>
        /// <param name="position"></param>
        public View_MovieDetail_Dropdown_Tickets(Context context, Views.Tickets.IAnswerChosenListener listener, int position) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// constructor - create inflate view
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public View_MovieDetail_Dropdown_Tickets(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// constructor - create inflate view
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        /// <param name="defStyleAttr"></param>
        public View_MovieDetail_Dropdown_Tickets(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        /// <summary>
        /// constructor - create inflate view
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        /// <param name="defStyleAttr"></param>
        /// <param name="defStyleRes"></param>
        public View_MovieDetail_Dropdown_Tickets(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }


        /// <summary>
        /// Event to determine what item is chosen
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="view"></param>
        /// <param name="position"></param>
        /// <param name="id"></param>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // Every selection goes to ItemClicked, including the one the spinner fires by itself
            // when it is set up.
            System.BzLogging.Log("item selected " + position, "DEBUG");
            ItemClicked(position);
        }

        /// <summary>
        /// Nothing happens when nothing is selected
        /// </summary>
        /// <param name="parent"></param>
        public void OnNothingSelected(AdapterView parent)
        {
        }

        /// <summary>
        /// Does nothing here; the subclasses change the controller's date or theater in it.
        /// </summary>
        protected virtual void ItemClicked(int position)
        {

        }

        /// <summary>
        /// Inflates the layout into this view and then looks up the children at once, because a
        /// view built in code gets no OnFinishInflate call from the framework.
        /// </summary>
        protected virtual void Initialize()
        {
            Inflate(Context, Resource.Layout.View_MovieDetail_TicketsDropDown, this);
            OnFinishInflate();
        }

        /// <summary>
        /// Can run twice for a view inflated from XML, once from Initialize and once from the
        /// framework, so everything here has to be safe to repeat.
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            DropdownPicker = FindViewById<Spinner>(Resource.Id.Dropdown_DateTime_Spinner);
            ChosenItem = FindViewById<TextView>(Resource.Id.Dropdown_Text1);
            ChosenItem2 = FindViewById<TextView>(Resource.Id.Dropdown_Text2);
            UnderLine = FindViewById<MyFlowLayout>(Resource.Id.Dropdown_UnderLine);
            PlaceHolder = FindViewById<TextView>(Resource.Id.Dropdown_PlaceHolder);
            ArrowIndicator = FindViewById<Pelmeto.Mitemex.TextViews.TextView_CustomFont>(Resource.Id.Dropdown_pickerArrow);
            Icon = FindViewById<Pelmeto.Mitemex.TextViews.TextView_CustomFont>(Resource.Id.Dropdown_Icon);

            ChosenItem2.SetTextColor(Android.Graphics.Color.White);
            Icon.SetTextColor(Android.Graphics.Color.White);

            // The spinner is fully transparent, so the user sees the text and icon views on top
            // while taps still open the spinner's list.
            DropdownPicker.Alpha = 0;
            DropdownPicker.SetSelection(0);
            PlaceHolder.Text = "";
            // These letters are glyphs in a custom icon font, not words.
            Icon.Text = "b";
            ArrowIndicator.Text = "l";

            ChosenItem2.Gravity = GravityFlags.Start;
            Icon.Gravity = GravityFlags.Start;
        }
    }
}
