/*
 * A dialog fragment shows a DatePickerDialog preset to today and forwards the picked date through
 * OnTimeSet. The receiver is the explicit DatePickerListener if set, else the parent fragment,
 * else the activity, when either implements IDatePickerListener.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;

namespace Pelmeto.Mitemex.Fragments
{
    public class Fragment_TimePicker : Android.Support.V4.App.DialogFragment, IDialogInterface, DatePickerDialog.IOnDateSetListener
	{

		/// <summary>
		/// Stays null when the parameterless constructor is used, so date delivery then relies on
		/// the parent-fragment or activity fallback.
		/// </summary>
		public IDatePickerListener DatePickerListener { get; set; }

        public Fragment_TimePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Fragment_TimePicker()
        {
        }

        public Fragment_TimePicker(IDatePickerListener datePickerListener)
        {
            DatePickerListener = datePickerListener;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            BzLogging.Log(string.Format("LOG: {0}, {1}, {2}", year, monthOfYear, dayOfMonth), BzLogLevel.DEBUG.ToString());
            // The order of fallbacks decides the receiver; if none implements the interface, the
            // date is dropped silently.
            var listener = DatePickerListener ?? (ParentFragment as IDatePickerListener) ?? (Activity as IDatePickerListener);
            // monthOfYear is passed through as Android's zero-based month, so March arrives as 2.
            listener?.OnTimeSet(year, monthOfYear, dayOfMonth);
        }

        public void Cancel()
        {
            // Only the explicit listener hears of a cancel; the parent-fragment and activity
            // fallbacks are not told.
            DatePickerListener?.Cancel();
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            
            // Use the current date as the default date in the picker
            Calendar c = Calendar.Instance;
            int year = c.Get(CalendarField.Year);
            // Calendar months are zero-based as well, which matches what DatePickerDialog expects.
            int month = c.Get(CalendarField.Month);
            int day = c.Get(CalendarField.DayOfMonth);

            // Create a new instance of DatePickerDialog and return it
            OnCancel(this);
            // Passing this as the date-set listener routes the user's choice to OnDateSet.
            return new DatePickerDialog(Activity, this, year, month, day);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
