/*
 * An oval overlay button with no behaviour of its own. It passes every constructor to
 * View_Button_Base and then runs an empty initialize hook, except in the JNI handle constructor.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Pelmeto.Mitemex.Views.CustomButton
{
	public class View_Button_Overlay_Oval : View_Button_Base
	{
        public View_Button_Overlay_Oval(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_Button_Overlay_Oval(Context context) : base(context) {
            initialize();
        }

        public View_Button_Overlay_Oval(Context context, IAttributeSet attrs) : base(context, attrs) {
            initialize();
        }

        public View_Button_Overlay_Oval(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            initialize();
        }

        void initialize()
        {
        }
    }
}
