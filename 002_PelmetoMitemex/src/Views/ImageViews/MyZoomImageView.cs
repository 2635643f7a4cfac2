using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.ImageViews
{
	/// <summary>
	/// Sizes itself to the drawable's aspect ratio, keeping whichever dimension the parent fixes
	/// exactly.
	/// </summary>
	public class MyZoomImageView : ImageView_Base
	{

		private ImageChangeListener imageChangeListener;
		private bool scaleToWidth; // Flag that determines whether to scale up or down

		public MyZoomImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public MyZoomImageView(Context context) : base(context)
		{
			initialize();
		}

		public MyZoomImageView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public void setImageBitmap(Bitmap bm)
		{
			base.SetImageBitmap(bm);
			if (imageChangeListener != null)
			{
				// The listener gets true when the image was cleared with null.
				imageChangeListener.changed(bm == null);
			}
		}

		public void setImageDrawable(Drawable d)
		{
			base.SetImageDrawable(d);
			if (imageChangeListener != null)
			{
				imageChangeListener.changed(d == null);
			}
		}

		public void setImageResource(int id)
		{
			base.SetImageResource(id);
		}

		public ImageChangeListener getImageChangeListener()
		{
			return imageChangeListener;
		}

		public void setImageChangeListener(ImageChangeListener imageChangeListener)
		{
			this.imageChangeListener = imageChangeListener;
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// Get the MeasureSpec mode and size for width and height.  Do not
			// handle the case where the mode is UNSPECIFIED.
			MeasureSpecMode widthMode = MeasureSpec.GetMode(widthMeasureSpec);
			MeasureSpecMode heightMode = MeasureSpec.GetMode(heightMeasureSpec);
			int width = MeasureSpec.GetSize(widthMeasureSpec);
			int height = MeasureSpec.GetSize(heightMeasureSpec);

			// Decide whether to set width or height scaling flag.
			// The '==' should be OK here, since we are dealing with constants.
			if (widthMode == MeasureSpecMode.Exactly)
			{
				scaleToWidth = true; // We should scale up/down the height
			}
			else if (heightMode == MeasureSpecMode.Exactly)
			{
				scaleToWidth = false; // We should scale up/down the width
			}
			else
			{
				// This is the case if we don't have a fixed size from the
				// parent
				throw new Java.Lang.IllegalStateException("width or height needs to be set to match_parent or a specific dimension");
			}

			// Check if we have a valid image - if not - simply set the view
			// dimensions
			if (Drawable == null || Drawable.IntrinsicWidth == 0)
			{
				// The IntrinsicWidth check keeps the division by imgWidth below from dividing by
				// zero.
				base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
				return;
			}

			if (scaleToWidth)
			{
				// We are scaling up or down to match the available width
				// Width is as large as possible, change height to correct ratio
				int imgWidth = Drawable.IntrinsicWidth;
				int imgHeight = Drawable.IntrinsicHeight;
				// Example: width 1080 and an 800x600 image give scaledHeight 810. With a height
				// limit of 600, height becomes 600 and width 600*800/600 = 800. Integer division
				// truncates.
				int scaledHeight = width * imgHeight / imgWidth;

				if (height > 0 && scaledHeight > height)
				{
					// We are too big in height - scale down to the available
					// height instead
					scaledHeight = height;
					width = scaledHeight * imgWidth / imgHeight;
				}

				SetScaleType(ScaleType.CenterCrop);
				SetMeasuredDimension(width, scaledHeight);
			}
			else
			{
				// Scale up or down to match the available height
				// Height is as large as possible, change width to correct
				// ratio

				int padding = 0;
				// The grandparent must be a RelativeLayout or the cast throws. Its vertical
				// padding is subtracted after the width is computed from the full height. Example:
				// height 1000, a 500x1000 image and 40 px padding give width 500 and height 960.
				if (Parent != null && Parent.Parent != null)
				{
					padding += ((RelativeLayout)Parent.Parent).PaddingTop;
					padding += ((RelativeLayout)Parent.Parent).PaddingBottom;
				}

				int imgWidth = Drawable.IntrinsicWidth;
				int imgHeight = Drawable.IntrinsicHeight;
				width = height * imgWidth / imgHeight;
				height = height - padding;
				SetMeasuredDimension(width, height);
			}
		}


		private void initialize()
		{
		}

		/// <summary>
		/// Notified after setImageBitmap or setImageDrawable; isEmpty is true when null was set.
		/// </summary>
		public interface ImageChangeListener
		{
			void changed(bool isEmpty);
		}
	}
}
