/*
 * A TextView_CustomFont subclass that adds only a settable Position; each constructor forwards
 * unchanged to the base.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;
using System;

namespace Pelmeto.Mitemex.Views.TextViews
{
    public class TextView_CustomFont_Rating : TextView_CustomFont
    {
        /// <summary>
        /// Plain storage; nothing in this class reads it, so its meaning is set by the code that
        /// assigns it.
        /// </summary>
        public int Position { get; set; }

		public TextView_CustomFont_Rating(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextView_CustomFont_Rating(Context context) : base(context)
        {
        }

		public TextView_CustomFont_Rating(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

		public TextView_CustomFont_Rating(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

		public TextView_CustomFont_Rating(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
    }
}
