/*
 * Plain RelativeLayout subtype that adds no behavior of its own; it only passes the standard view
 * constructors through, including the JNI handle constructor the Android runtime uses when it
 * wraps an existing native view.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_Button_Base : RelativeLayout
    {
        public Tabbar_Button_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Tabbar_Button_Base(Context context) : base(context)
        {
        }

        public Tabbar_Button_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Tabbar_Button_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public Tabbar_Button_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
    }
}
