/*
 * A ticket option picker that places an invisible Spinner over a flow layout showing the chosen
 * option's title and, when IsFavorite is set, a second glyph. Rendering happens in updateView,
 * which waits until the child views are found, DropdownObject is set and the adapter exists, so
 * OnFinishInflate, SetData and Initialize may come in any order. Spinner selections reach
 * dropdownItemClicked, which skips the first one and afterwards reports the index to
 * LoginController.UpdateCurrentStep and redraws the chosen item.
 */
using System;
using Android.Content;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using Pelmeto.Utils;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.TextViews;
using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Dropdown : RelativeLayout, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Set by the first dropdownItemClicked call, which does nothing else; every later call
        /// updates the shown item.
        /// </summary>
        protected bool isDropdownInitialized = false;
        private bool viewCreated;

        public TicketOptionVO DropdownObject { get; protected set; }

        public FragmentActivity MyActivity { get; set; }
        public LoginController CoreController { get; set; }
        public Spinner DropdownPicker { get; private set; }
        public Adapter_Dropdown_Tickets DropDownAdapter { get; private set; }
        public MyFlowLayout ChosenItem { get; set; }
        public TextView DropdownArrow { get; protected set; }
        public TextView Placeholder { get; set; }

        public View_Dropdown(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Dropdown(Context context) : base(context)
        {
        }

        public View_Dropdown(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_Dropdown(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_Dropdown(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Only this constructor sets MyActivity and CoreController; CoreController is called for
        /// every selection after the first.
        /// </summary>
        public View_Dropdown(FragmentActivity activity, LoginController loginController, int position) : base(activity)
        {
            MyActivity = activity;
            CoreController = loginController;
        }

        public void Initialize()
        {
            // Starts with an empty list; options are loaded from DropdownObject in updateView.
            DropDownAdapter = new Adapter_Dropdown_Tickets(this.Context,
                                                              Resource.Layout.View_Dropdown_Ticket_ListItem,
                                                              Resource.Id.dropdownListItemTitle,
															  new List<DropdownOptionVO>());
            // DropdownPicker is found in OnFinishInflate, so this has to follow inflation.
            DropdownPicker.Adapter = DropDownAdapter;
            updateView();
        }

        public virtual void SetData(TicketOptionVO dropdownObject, int selectOption = 0)
        {
            DropdownObject = dropdownObject;
            updateView();
        }

        public virtual void UpdateOptions(TicketOptionVO dropdownObject)
        {
            DropdownObject = dropdownObject;
            // Before OnFinishInflate the object is only stored and shown later by updateView.
            if (viewCreated)
            {
                DropDownAdapter.SetData(dropdownObject.Options);
                // With coreUpdate false the controller is not called and the Spinner is not moved;
                // only the shown item is redrawn. Before the first selection callback this call
                // only sets isDropdownInitialized.
                dropdownItemClicked(getOptionPosition(DropdownObject), false);
            }
        }
		public void OnItemSelected(AdapterView parent, View view, int position, long id)
		{
			// The first callback after the listener is attached goes in with index 0 and only
			// marks the dropdown initialized.
			if (isDropdownInitialized)
			{
				dropdownItemClicked(position);
			}
            else
            {
                dropdownItemClicked(0);
            }
		}
		public void OnNothingSelected(AdapterView parent)
		{
			BzLogging.Log(string.Format("LOG: {0}", "Nothing selected in View_Dropdown"), "DEBUG");
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
            this.DropdownPicker = FindViewById<Spinner>(Resource.Id.dropdownPicker);
            this.DropdownArrow = FindViewById<TextView_CustomFont>(Resource.Id.textCalendarFilterDropDownArrow);
            this.Placeholder = FindViewById<TextView>(Resource.Id.txtPlaceHolder);
            this.ChosenItem = FindViewById<MyFlowLayout>(Resource.Id.flowLayout1);
            this.ChosenItem.SetBackgroundColor(Pelmeto.Utils.Constants_Android.MITEMEX_GRAY_LIGHT);
            DropdownArrow.Text = "l";
            Placeholder.Visibility = ViewStates.Visible;
			// Alpha 0 hides the Spinner while it still takes taps; ChosenItem shows the selection
			// instead.
			DropdownPicker.Alpha = 0f;
            // Set before updateView so that data from an earlier SetData is shown once the adapter exists.
            this.viewCreated = true;
            updateView();
		}

        private void updateView()
        {
            if(this.viewCreated && this.DropdownObject != null && this.DropDownAdapter != null)
            {
                Placeholder.Text = DropdownObject.PlaceholderText;
                DropDownAdapter.SetData(DropdownObject.Options);
                var position = getOptionPosition(DropdownObject);
                DropdownPicker.SetSelection(position);
                setViewForSelectedItems(position);

                // The listener is attached only after the selection and the first redraw are done.
                DropdownPicker.OnItemSelectedListener = this;
            }
        }
        private int getOptionPosition(TicketOptionVO option)
        {
            int returnPosition = 0;
            // A null SelectedOption, or one whose Position is 0, maps to index 0; otherwise the
            // index comes from matching Id, e.g. Id 7 stored at index 3 of Options gives 3.
            if (DropdownObject.SelectedOption != null && DropdownObject.SelectedOption.Position != 0)
            {
                returnPosition = DropdownObject.Options.IndexOf(DropdownObject.Options.FirstOrDefault(x => x.Id == DropdownObject.SelectedOption.Id));
            }
            else
            {
                returnPosition = 0;
            }
            return returnPosition;
        }
        private void dropdownItemClicked(int position, bool coreUpdate = true)
        {
            if (isDropdownInitialized)
            {
                if (coreUpdate)
                {
                    // The controller is updated before SetSelection moves the Spinner to the same
                    // index.
                    CoreController.UpdateCurrentStep(this.DropdownObject.Type, position);
                    DropdownPicker.SetSelection(position);
                }
                
                setViewForSelectedItems(position);
            }
            else
            {
                this.isDropdownInitialized = true;
            }
        }

        private void setViewForSelectedItems(int position)
        {
            // position has to be a valid index into Options.
            var option = DropdownObject.Options[position];
            setTextViewAnswer(option);
            // The placeholder hides once the option has a title, and shows again for an option
            // with an empty title.
            Placeholder.Visibility = !string.IsNullOrEmpty(option.Title) ? ViewStates.Gone : ViewStates.Visible;
            DropDownAdapter.SetSelectedItemBlack(position);
        }

        private void setTextViewAnswer(DropdownOptionVO option)
        {
            // Clearing first means ChosenItem only ever holds the current option's views.
            this.ChosenItem.RemoveAllViews();
            
            var textView = new TextView(this.Context);
            textView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            textView.SetTextColor(Pelmeto.Utils.Constants_Android.MITEMEX_BLUE_SELECTED);
            textView.Text = option.Title;
            this.ChosenItem.AddView(textView);

            if (option.IsFavorite)
            {
                var textView2 = new TextView_CustomFont(this.Context);
				textView2.SetTextColor(Pelmeto.Utils.Constants_Android.MITEMEX_BLUE_SELECTED);
                textView2.Text = "b";
                this.ChosenItem.AddView(textView2);
            }
        }
    }
}
