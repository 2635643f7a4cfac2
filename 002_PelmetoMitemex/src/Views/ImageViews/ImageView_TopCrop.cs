/*
 * Scales the image so it fully covers the view while keeping its proportions, anchored at the
 * top-left so any overflow is cut off at the bottom or right. The scale is recomputed from the
 * padded view size whenever the frame is set and after every layout.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.ImageViews
{
	public class ImageView_TopCrop : ImageView
	{
		public ImageView_TopCrop(Context context) : base(context)
		{
			initialize();
		}

		public ImageView_TopCrop(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ImageView_TopCrop(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public ImageView_TopCrop(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public ImageView_TopCrop(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout(changed, left, top, right, bottom);
			recomputeImgMatrix();
		}

		protected override bool SetFrame(int l, int t, int r, int b)
		{
			recomputeImgMatrix();
			return base.SetFrame(l, t, r, b);
		}

		private void recomputeImgMatrix()
		{
			if (Drawable != null)
			{
				Matrix matrix = ImageMatrix;

				float scale;
				int viewWidth = Width - PaddingLeft - PaddingRight;
				int viewHeight = Height - PaddingTop - PaddingBottom;
				int drawableWidth = Drawable.IntrinsicWidth;
				int drawableHeight = Drawable.IntrinsicHeight;

				// Cross-multiplying compares aspect ratios without dividing: a 200x100 image in a
				// 400x300 area gives 60000 > 40000, so height decides, the scale is 3, and the
				// 600x300 result loses 200 px on the right.
				if (drawableWidth * viewHeight > drawableHeight * viewWidth)
				{
					scale = (float)viewHeight / (float)drawableHeight;
				}
				else
				{
					scale = (float)viewWidth / (float)drawableWidth;
				}

				matrix.SetScale(scale, scale);

				ImageMatrix = matrix;
			}
		}

		private void initialize()
		{
			// Matrix mode makes the view draw with ImageMatrix, which holds only a scale, so no
			// centering is applied.
			this.SetScaleType(ScaleType.Matrix);
		}
	}
}
