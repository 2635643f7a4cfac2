/*
 * A TextView_Base whose two context constructors replace the background with a white PaintDrawable
 * with 20 pixel corner radii.
 */
using Android.OS;
using Android.Util;
using Android.Content;
using Pelmeto.Utils;
using Android.Graphics;
using System;

namespace Pelmeto.Mitemex.Views.TextViews
{
	public class TextView_RoundedCorner : TextView_Base
	{
		/// <summary>
		/// The JNI constructor leaves the background as it is.
		/// </summary>
		public TextView_RoundedCorner(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextView_RoundedCorner(Context context) : base(context)
        {
			intialize();
        }

        public TextView_RoundedCorner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
			intialize();
        }

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
		}

		void intialize()
        {
			var shape = new Android.Graphics.Drawables.PaintDrawable(Color.White);
			shape.SetCornerRadius(20);
			Background = shape;
        }
	}
}
