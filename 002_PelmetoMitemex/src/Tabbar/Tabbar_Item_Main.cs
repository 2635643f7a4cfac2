/*
 * Icon tab item used for the main tab bar slots, built on Tabbar_IconItem_Base with no behavior of
 * its own.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_Item_Main : Tabbar_IconItem_Base
    {
        /// <summary>
        /// This JNI handle constructor skips initialize, unlike the four context-based
        /// constructors.
        /// </summary>
        public Tabbar_Item_Main(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Tabbar_Item_Main(Context context) : base(context)
        {
            initialize();
        }

        public Tabbar_Item_Main(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_Item_Main(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public Tabbar_Item_Main(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Empty hook called at the end of each context-based constructor.
        /// </summary>
        private void initialize()
        {
        }
    }
}
