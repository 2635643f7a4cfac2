/*
 * A text view that centres its text and applies the app's custom typeface whenever it is built
 * from a Context; the JNI handle constructor skips this setup.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.TextViews
{
    public class TextView_CustomFont : TextView_Base
    {
		public TextView_CustomFont(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextView_CustomFont(Context context) : base(context)
		{
			this.initialize();
		}

		public TextView_CustomFont(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.initialize();
		}


		public TextView_CustomFont(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			this.initialize();
		}


		public TextView_CustomFont(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			this.initialize();
		}

        void initialize()
        {
			// we check on Textalignment, because Android seems to have problems with setting the alignment via XML. By setting it in code this problem is solved
			if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
			{
				// TextAlignment exists only from API 17, hence the version check; the Gravity
				// setting below centres text on every version.
				this.TextAlignment = TextAlignment.Center;
			}

			this.Gravity = GravityFlags.Center;
            // Runs after the base constructor has applied XML attributes, so it overrides any
            // typeface or gravity given there.
            this.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);
        }
    }
}
