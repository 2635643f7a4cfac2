/*
 * A button that adds nothing to View_RippleView yet: each constructor forwards its arguments to
 * the ripple base, and all of them except the JNI handle one then call an empty initialize hook.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Pelmeto.Mitemex.Views.Effects;

namespace Pelmeto.Mitemex.Views.CustomButton
{
    public class View_Button_Base : View_RippleView
    {
        /// <summary>
        /// Used when the runtime wraps an existing Java instance, so initialize is not run for it.
        /// </summary>
        public View_Button_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        public View_Button_Base(Context context) : base(context) {
            initialize();
        }

        public View_Button_Base(Context context, IAttributeSet attrs) : base(context, attrs) {
            initialize();
        }

        public View_Button_Base(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            initialize();
        }

        void initialize()
        {
        }   

    }
}
