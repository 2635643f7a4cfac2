/*
 * Grid view whose OnTouchEvent returns false for every event, so the grid neither scrolls by touch
 * nor consumes the event, which then goes back to its parent.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Runtime;

namespace Pelmeto.Mitemex.Views.MyGridView
{
    public class GridView_NoScroll : GridView
    {
        public GridView_NoScroll(Context context) : base(context)
        {
        }

        public GridView_NoScroll(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public GridView_NoScroll(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return (false);
        }
    }
}
