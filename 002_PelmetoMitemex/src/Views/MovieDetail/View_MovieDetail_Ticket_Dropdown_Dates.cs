/*
 * Date picker built on the shared ticket dropdown: a transparent spinner backed by a date adapter,
 * with the chosen day and formatted date written into the visible text views. SetDropdownData
 * loads a list and selects the controller's current SelectedDate. Spinner callbacks reach
 * ItemClicked, which pushes the picked date to DetailController. DetailController must be assigned
 * before data is set or an item is picked, because both paths read or call it.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.TextViews;
using System;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a View_MovieDetail_Ticket_Dropdown_Dates.
    /// </summary>
    public class View_MovieDetail_Ticket_Dropdown_Dates : View_MovieDetail_Dropdown_Tickets<TicketDateVO>
    {
        #region Properties

        public Adapter_Dropdown_Tickets_Date DropDownAdapter { get; private set; }

        #endregion Properties

        #region Constructors

        public View_MovieDetail_Ticket_Dropdown_Dates(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_MovieDetail_Ticket_Dropdown_Dates(Context context) : base(context) { }

        public View_MovieDetail_Ticket_Dropdown_Dates(Context context, Views.Tickets.IAnswerChosenListener listener, int position) : base(context, listener, position) {  }

        public View_MovieDetail_Ticket_Dropdown_Dates(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public View_MovieDetail_Ticket_Dropdown_Dates(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public View_MovieDetail_Ticket_Dropdown_Dates(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) {  }

        #endregion Constructors
        
        /// <summary>
        /// Set data to the dropdown view
        /// </summary>
        /// <param name="list"></param>
        public void SetDropdownData(IList<TicketDateVO> list)
        {
            // The same list is kept in DropDownList so ItemClicked can map a spinner position back
            // to a date.
            DropDownList = list;
            if (DropDownAdapter == null)
                CreateAdapter();
            DropDownAdapter.SetData(list);

            // IndexOf returns -1 when the controller's date is not in the list, and that value
            // goes to both the adapter and the spinner.
            int index = list.IndexOf(DetailController.SelectedDate);
            DropDownAdapter.SetSelectedItem(index);
            DropdownPicker.SetSelection(index);
            setDropdownView(DetailController.SelectedDate);
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            ChosenItem2.SetTextColor(Color.White);
            Icon.SetTextColor(Color.White);
        }

        /// <summary>
        /// Every call forwards the date to the controller. The first call only sets initDropdown,
        /// while later ones also sync the adapter highlight and the spinner position.
        /// </summary>
        protected override void ItemClicked(int position)
        {
            base.ItemClicked(position);
            TicketDateVO date = DropDownList[position];
            DetailController.ChangeTicketDate(date);

            if (initDropdown)
            {
                DropDownAdapter.SetSelectedItem(position);
                DropdownPicker.SetSelection(position);
            }
            else
                initDropdown = true;

            setDropdownView(date);
        }

        protected override void Initialize()
        {
            base.Initialize();
            CreateAdapter();
        }

        /// <summary>
        /// Create the adpter for the date dropdown.
        /// </summary>
        private void CreateAdapter()
        {
            // Starts with an empty list that SetDropdownData fills later; the spinner is hooked up
            // only if it has already been looked up.
            DropDownAdapter = new Adapter_Dropdown_Tickets_Date(Context, Resource.Layout.View_DiffDropDown_item, Resource.Id.Dropdown_Item_Text, new List<TicketDateVO>());
            if (DropdownPicker != null)
            {
                DropdownPicker.Adapter = DropDownAdapter;
                DropdownPicker.OnItemSelectedListener = this;
            }
        }

        /// <summary>
        /// A null date leaves the text views as they were. The placeholder stays visible unless
        /// both Day and FormattedDate are non-empty; e.g. Day "Mon" with an empty FormattedDate
        /// keeps it shown.
        /// </summary>
        private void setDropdownView(TicketDateVO date)
        {
            if (date != null)
            {
                ChosenItem.Text = date.Day;
                ChosenItem2.Text = date.FormattedDate;
                ///Set visibility
                Icon.Visibility = Android.Views.ViewStates.Gone;
                PlaceHolder.Visibility = !string.IsNullOrEmpty(date.Day) && !string.IsNullOrEmpty(date.FormattedDate) ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
                return;
            }
        }
    }
}
