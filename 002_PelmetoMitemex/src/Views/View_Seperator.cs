/*
 * A separator view whose managed constructors inflate the InfoLineSeperator layout and then call
 * OnFinishInflate, which only runs the base implementation.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Util;

namespace Pelmeto.Mitemex.Views
{
    public class View_Seperator : View
    {
        /// <summary>
        /// Used when wrapping an existing Java object; it skips initialize and inflates nothing.
        /// </summary>
        public View_Seperator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Seperator(Context context) : base(context)
        {
            initialize();
        }

        public View_Seperator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_Seperator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_Seperator(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Adds nothing to the base, so calling it from initialize has no further effect.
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
