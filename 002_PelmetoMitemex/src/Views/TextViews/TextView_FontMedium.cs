/*
 * A TextView_Base subclass that centres its text and uses the medium typeface from
 * Constants_Android.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.TextViews
{
	public class TextView_FontMedium : TextView_Base
	{
		/// <summary>
		/// Created from a JNI handle, the view skips initialize and keeps its existing alignment
		/// and typeface.
		/// </summary>
		public TextView_FontMedium(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextView_FontMedium(Context context) : base(context)
		{
			initialize();
		}

		public TextView_FontMedium(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public TextView_FontMedium(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public TextView_FontMedium(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		private void initialize()
		{
			// TextAlignment exists only from API level 17, so older devices rely on Gravity alone.
			if ((int)Build.VERSION.SdkInt >= 17)
            {
                TextAlignment = Android.Views.TextAlignment.Center;
            }
			Gravity = Android.Views.GravityFlags.Center;
			SetTypeface(Pelmeto.Utils.Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);
		}
	}
}
