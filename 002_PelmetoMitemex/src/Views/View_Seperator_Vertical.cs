/*
 * A separator view built the same way as View_Seperator: its managed constructors inflate the same
 * InfoLineSeperator layout and then call OnFinishInflate, which only runs the base implementation.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Util;

namespace Pelmeto.Mitemex.Views
{
    public class View_Seperator_Vertical : View
    {
        /// <summary>
        /// Used when wrapping an existing Java object; it skips initialize and inflates nothing.
        /// </summary>
        public View_Seperator_Vertical(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Seperator_Vertical(Context context) : base(context)
        {
            initialize();
        }

        public View_Seperator_Vertical(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_Seperator_Vertical(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_Seperator_Vertical(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Only defers to the base, so the manual call in initialize adds no behaviour of its own.
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
        }

        private void initialize()
        {
            View.Inflate(Context, Resource.Layout.InfoLineSeperator, null);

            OnFinishInflate();
        }
    }
}
