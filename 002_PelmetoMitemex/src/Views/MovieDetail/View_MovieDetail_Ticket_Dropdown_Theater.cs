/*
 * Theater picker built on the shared ticket dropdown, showing the chosen theater's top and bottom
 * titles and marking favorite theaters with an extra styled character. pickerState separates the
 * first spinner callback from real choices: it is -1 before any data, 0 once SetDropdownData has
 * run, and 1 after the first ItemClicked. That first callback only restores the controller's
 * theater, or the first favorite, into the spinner, while later callbacks call
 * DetailController.ChangeTicketTheater. DetailController must be set before data is loaded or
 * items are picked.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using Pelmeto.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a MovieDetail_Ticket_Dropdown_Theater.
    /// </summary>
    public class View_MovieDetail_Ticket_Dropdown_Theater : View_MovieDetail_Dropdown_Tickets<TheaterCollectionVO>
    {
        #region Properties

        public Adapter_Dropdown_Tickets_Theaters DropDownAdapter { get; private set; }
        /// <summary>
        /// Moves only from -1 to 0 in SetDropdownData and from 0 to 1 in ItemClicked, and never
        /// returns to a lower value.
        /// </summary>
        private int pickerState = -1;
        #endregion Properties

        #region Constructors

        public View_MovieDetail_Ticket_Dropdown_Theater(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)  { }

        public View_MovieDetail_Ticket_Dropdown_Theater(Context context) : base(context) { }

        public View_MovieDetail_Ticket_Dropdown_Theater(Context context, Views.Tickets.IAnswerChosenListener listener, int position) : base(context, listener, position) { }

        public View_MovieDetail_Ticket_Dropdown_Theater(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public View_MovieDetail_Ticket_Dropdown_Theater(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public View_MovieDetail_Ticket_Dropdown_Theater(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        #endregion Constructors

        /// <summary>
        /// When this layout is done inflating we update the data again with favourites
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // During construction the list is still null, so this only reapplies data when a list
            // was already set before a later inflation finished.
            if (DropDownList != null)
            {
                SetDropdownData(DropDownList);
            }
        }

        /// <summary>
        /// Set data to the dropdown view
        /// </summary>
        /// <param name="list"></param>
        public void SetDropdownData(IList<TheaterCollectionVO> list)
        {
            // Resetting initDropdown does not reset pickerState, so after the first callback a
            // reload still leaves later callbacks treated as user selections.
            initDropdown = false;
            if (list == null)
                list = new List<TheaterCollectionVO>();
            DropDownList = list;

            if (DropDownAdapter == null)
                CreateAdapter();

            if (pickerState == -1)
                pickerState = 0;

            PlaceHolder.Text = "";
            DropDownAdapter.SetData(list);
            // The adapter highlight follows the controller's theater, or -1 if it is absent; the
            // spinner position itself is not changed here.
            int index = list.IndexOf(DetailController.SelectedTheater);
            DropDownAdapter.SelectedItem = index;

            setDropdownView(DetailController.SelectedTheater);
        }

        /// <summary>
        /// Initialize this view
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize(); // run on base class

            CreateAdapter(); // create adapter to fill the dropdown view
        }

        /// <summary>
        /// Changes the theater on a user selection; the first selection only shows the current theater.
        /// </summary>
        /// <param name="position"></param>
        protected override void ItemClicked(int position)
        {
            TheaterCollectionVO theater = null;
            int adapterSelectedItem = -1;
            // Once armed, the spinner position is taken as the user's choice and the theater at
            // that position becomes the controller's new theater.
            if (pickerState == 1)
            {
                base.ItemClicked(position); // run on base class
                theater = DropDownList[position];
                DetailController.ChangeTicketTheater(theater);
                adapterSelectedItem = position;
            }
            else
            {
                // While pickerState is still -1 (no data loaded yet) it stays -1, so callbacks
                // keep only restoring the current theater.
                if (pickerState == 0)
                    pickerState = 1;
                initDropdown = true;

                // The controller's selected theater, or the favorite theater when none is selected.
                theater = DetailController.SelectedTheater != null ? DetailController.SelectedTheater : DropDownList.FirstOrDefault(x => x.IsFavorite);

                // Example: list [A, B (favorite), C] with no selected theater picks B at index 1
                // and moves the spinner there; a list with neither a selection nor a favorite
                // yields null and position 0.
                adapterSelectedItem = theater != null ? DropDownList.IndexOf(theater) : 0;
                DropdownPicker.SetSelection(adapterSelectedItem);
            }
            DropDownAdapter.SelectedItem = adapterSelectedItem;
            setDropdownView(theater);
        }

        /// <summary>
        /// Create the adpter for the theater dropdown.
        /// </summary>
        private void CreateAdapter()
        {
            DropDownAdapter = new Adapter_Dropdown_Tickets_Theaters(Context, Resource.Layout.View_DiffDropDown_item, Resource.Id.Dropdown_Item_Text, new List<TheaterCollectionVO>());
            if (DropdownPicker != null)
            {
                DropdownPicker.Adapter = DropDownAdapter;
                DropdownPicker.OnItemSelectedListener = this;
            }
        }

        private void setDropdownView(TheaterCollectionVO theater)
        {
            if (theater != null)
            {
                ChosenItem.Text = theater.TopTitle;

                ///Set the bottom text.
                if (theater.IsFavorite)
                {
                    // For favorites a space and one extra character are appended; e.g. BottomTitle
                    // "Center" becomes "Center b", and the spans below cover position 7 to 8.
                    String index = "b";
                    SpannableStringBuilder str = new SpannableStringBuilder(theater.BottomTitle + " " + index);
                    // Count() enumerates the builder's characters, so Count()-1 to Count() is the
                    // last character, and both the custom typeface and the 0.85 relative size
                    // apply to it alone.
                    str.SetSpan(new CustomTypeFaceSpan("", Constants_Android.TYPEFACE_MITEMEX), str.Count() - 1, str.Count(), SpanTypes.ExclusiveExclusive);
                    str.SetSpan(new RelativeSizeSpan(0.85f), str.Count() - 1, str.Count(), SpanTypes.ExclusiveExclusive);

                    ChosenItem2.TextFormatted = str;
                }
                else
                {
                    System.BzLogging.Log("chosen item " + theater.BottomTitle, "DEBUG");
                    ChosenItem2.Text = theater.BottomTitle;
                }

                Icon.Visibility = Android.Views.ViewStates.Gone;
                // The placeholder depends on Title, not on the TopTitle and BottomTitle that fill
                // the texts; a null theater only logs and leaves the views unchanged.
                PlaceHolder.Visibility = !string.IsNullOrEmpty(theater.Title) ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
            }
            else
                System.BzLogging.Log(String.Format("LOG: {0}", "Theater is null in setdropdownlistener"), "DEBUG");
        }
    }
}
