/*
 * Icon tab item for movie detail that differs from its base only in reporting itself as not
 * clickable.
 */
using System;
using Android.Content;
using Android.Util;
using Pelmeto.Mitemex.Views.MovieDetail;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_Item_MovieDetail : Tabbar_IconItem_Base
    {
        /// <summary>
        /// Reading Clickable from managed code always gives false.
        /// </summary>
        public override bool Clickable => false;

        /// <summary>
        /// Runtime wrapping constructor; it does not call initialize.
        /// </summary>
        public Tabbar_Item_MovieDetail(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Tabbar_Item_MovieDetail(Context context) : base(context)
        {
            initialize();
        }

        public Tabbar_Item_MovieDetail(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_Item_MovieDetail(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public Tabbar_Item_MovieDetail(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Empty hook run by each context-based constructor.
        /// </summary>
        private void initialize()
        {
        }
    }
}
