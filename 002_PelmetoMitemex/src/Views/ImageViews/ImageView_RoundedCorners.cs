/*
 * Draws its image inside a rounded rectangle with a 10 dp corner radius: OnDraw clips the canvas
 * to that shape, paints a transparent rectangle below the top corner band, then lets the base
 * class draw the image within the clip.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace Pelmeto.Mitemex.Views.ImageViews
{
	public class ImageView_RoundedCorners : ImageView_Base
	{

		public ImageView_RoundedCorners(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ImageView_RoundedCorners(Context context) : base(context)
		{
			intialize();
		}

		public ImageView_RoundedCorners(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			intialize();
		}

		protected override void OnDraw(Canvas canvas)
		{

			float scaledPx = Context.Resources.DisplayMetrics.Density;

			Path clipPath = new Path();
			RectF rect = new RectF(0, 0, Width, Height);
			Paint p = new Paint();
			p.AntiAlias = true;
			p.Color = Color.Transparent;
			p.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));

			// Radius in pixels, e.g. a density of 3 gives 30 px for every corner.
			float r = 10 * scaledPx;
			try
			{
				clipPath.AddRoundRect(rect, r, r, Path.Direction.Cw);
				canvas.ClipPath(clipPath);
			}
			catch (Exception ex)
			{
				// If clipping fails, the error is reported and drawing goes on without the rounded
				// clip.
				ex.SendException("");
			}

			//determine height
			int height = canvas.Height;

			//determine width 
			int width = canvas.Width;

			//convert corner radius to int 
			int cornerInt = (int)r;

			//create new rect to replace square corners
			Rect replacementRect = new Rect(0, cornerInt, width, height);

			p.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
			canvas.DrawRect(replacementRect, p);

			base.OnDraw(canvas);

		}

		private void intialize()
		{

		}
	}
}
