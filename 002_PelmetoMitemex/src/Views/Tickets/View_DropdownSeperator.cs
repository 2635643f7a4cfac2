/*
 * Separator row for a dropdown list that shows one line of text. initialize inflates the separator
 * layout into this view and then calls OnFinishInflate directly to look up SerperatorText, which
 * SetData writes to.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_DropdownSeperator : LinearLayout_Base
    {
        public TextView SerperatorText { get; set; }

        /// <summary>
        /// This constructor skips initialize, so SerperatorText is not looked up; SetData needs it.
        /// </summary>
        public View_DropdownSeperator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_DropdownSeperator(Context context) : base(context)
        {
            initialize();
        }

        public View_DropdownSeperator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_DropdownSeperator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_DropdownSeperator(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public void SetData(string text)
        {
            SerperatorText.Text = text;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            SerperatorText = FindViewById<TextView>(Resource.Id.dropdownItemSeperatorText);  
        }

        private void initialize()
        {
            // Passing this as root attaches the layout's views as children, which lets
            // FindViewById in OnFinishInflate find them.
            Inflate(Context, Resource.Layout.view_item_dropdown_seperator, this);
            OnFinishInflate();
        }
    }
}
