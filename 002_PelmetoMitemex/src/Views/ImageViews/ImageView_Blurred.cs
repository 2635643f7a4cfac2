using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.ImageViews
{
	/// <summary>
	/// Image view that can also show a blurred copy of an image. Blurred copies are kept in
	/// FOLDER_BLUR, so the same image, radius and size is blurred only once.
	/// </summary>
	public class ImageView_Blurred : ImageView_Base
	{
		private bool isDisposed;

		/// <summary>
		/// Blur strength used for the blurred copy; LoadBlurredImage sets it before blurring.
		/// </summary>
		public virtual int BlurRadius { get; set; }

		public ImageView_Blurred(Context context) : base(context)
		{
		}

		public ImageView_Blurred(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// Loads the image of url, scaled down to cover width x height, and shows it blurred with
		/// blurRadius (radii above 25 are taken in steps of 25 by MyBitmapFactory). Errors and
		/// success go to listener as with LoadImage.
		/// </summary>
		public async void LoadBlurredImage(string url, int blurRadius, MyImageCallback listener, int width, int height, bool fadeIn)
		{
			BlurRadius = blurRadius;
			int radius = BlurRadius;
			int load = StartLoad();
			Bitmap bitmap = null;

			try
			{
				string localPath = await GetLocalFileAsync(url);
				if (localPath != null)
				{
					bitmap = await Task.Run(() => getBlurredBitmap(localPath, radius, width, height));
				}
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "LoadBlurredImage " + url);
			}

			AppController.Instance.UIThreadDispatcher.Invoke(() => ShowBitmap(load, bitmap, listener, fadeIn));
		}

		/// <summary>
		/// Drops the running load, so a bitmap that arrives later is not shown.
		/// </summary>
		public void CancelBitmap()
		{
			CancelLoad();
		}

		public bool IsDisposed()
		{
			return isDisposed;
		}

		protected override void Dispose(bool disposing)
		{
			isDisposed = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reads the blurred copy from FOLDER_BLUR, or blurs the image and saves the copy there.
		/// </summary>
		private Bitmap getBlurredBitmap(string localPath, int radius, int width, int height)
		{
			string folder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Constants_Android.FOLDER_BLUR);
			string blurredName = System.IO.Path.GetFileNameWithoutExtension(localPath) + "_" + radius + "_" + width + "x" + height;

			if (MyBitmapFactory.DoesBitmapExists(folder + blurredName + ".jpg"))
			{
				return DecodeFile(folder + blurredName + ".jpg", 0, 0);
			}

			Bitmap bitmap = DecodeFile(localPath, width, height);
			if (bitmap == null)
				return null;

			// CreateBlurredImage recycles the bitmap it is given; only the returned one is used.
			Bitmap blurred = MyBitmapFactory.CreateBlurredImage(radius, bitmap, Context);
			MyBitmapFactory.SaveBitmapToMemory(blurred, blurredName, Constants_Android.FOLDER_BLUR);
			return blurred;
		}
	}
}
