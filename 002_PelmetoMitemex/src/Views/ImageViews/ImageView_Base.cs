using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.ImageViews
{
	/// <summary>
	/// ImageView that shows the image of a URL or of a file the app saved. URLs are fetched once
	/// into the app's image folder by the app's image controller and read from there afterwards.
	/// Each load reports its result to a MyImageCallback; only the newest load of a view is shown,
	/// so a reused cell never gets the image of its previous item.
	/// </summary>
	public class ImageView_Base : ImageView
	{
		/// <summary>
		/// Length of the fade-in in milliseconds.
		/// </summary>
		protected const int FADE_DURATION = 300;

		/// <summary>
		/// The callback that the one-argument LoadImage and LoadFile report to.
		/// </summary>
		public MyImageCallback _listener;

		/// <summary>
		/// Counts the loads started on this view; a result is shown only while its number is still
		/// the newest.
		/// </summary>
		private int loadNumber;

		/// <summary>
		/// True from the start of a load until its image is shown or the load has failed.
		/// </summary>
		public bool IsLoading { get; private set; }

		/// <summary>
		/// When set, a loaded image is scaled to fit inside the view, centred and keeping its ratio.
		/// </summary>
		public bool FitCenter { get; set; }

		public ImageView_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ImageView_Base(Context context) : base(context)
		{
		}

		public ImageView_Base(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void LoadImage(string url)
		{
			LoadImage(url, _listener);
		}

		public void LoadImage(string url, MyImageCallback listener)
		{
			LoadImage(url, listener, true);
		}

		public void LoadImage(string url, MyImageCallback listener, bool fadeIn)
		{
			LoadImage(url, listener, fadeIn, 0, 0);
		}

		/// <summary>
		/// Loads the image of url into this view. With fadeIn the image fades in once it is set.
		/// A width and height above 0 scale the bitmap down until it just covers that size, which
		/// keeps big images small in memory; 0, 0 keeps the image's own size. An empty url or a
		/// failed download reports an error.
		/// </summary>
		public async void LoadImage(string url, MyImageCallback listener, bool fadeIn, int width, int height)
		{
			int load = StartLoad();
			Bitmap bitmap = null;

			try
			{
				string localPath = await GetLocalFileAsync(url);
				if (localPath != null)
				{
					bitmap = await Task.Run(() => DecodeFile(localPath, width, height));
				}
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "LoadImage " + url);
			}

			AppController.Instance.UIThreadDispatcher.Invoke(() => ShowBitmap(load, bitmap, listener, fadeIn));
		}

		/// <summary>
		/// Shows a file the app saved itself: folderPath, fileName and extension are joined below the
		/// app's personal folder the way MyBitmapFactory.SaveBitmapToMemory writes them, so
		/// ("Mitemex/Images/", "snapshot", ".jpg") reads the snapshot the splash screen saved.
		/// </summary>
		public async void LoadFile(string folderPath, string fileName, string extension)
		{
			int load = StartLoad();
			string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			string path = System.IO.Path.Combine(folder, folderPath) + fileName + extension;
			Bitmap bitmap = null;

			try
			{
				bitmap = await Task.Run(() => DecodeFile(path, 0, 0));
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "LoadFile " + path);
			}

			AppController.Instance.UIThreadDispatcher.Invoke(() => ShowBitmap(load, bitmap, _listener, false));
		}

		/// <summary>
		/// Sizes the view as a poster of the given height; the width follows from
		/// POSTER_WIDHT_HEIGHT_RATIO, so a height of 456 px gives a width of 300 px.
		/// </summary>
		public void UpdatePosterSize(int height)
		{
			if (LayoutParameters == null || height <= 0)
				return;

			LayoutParameters.Height = height;
			LayoutParameters.Width = (int)(height / Constants_Android.POSTER_WIDHT_HEIGHT_RATIO);
			RequestLayout();
		}

		/// <summary>
		/// Starts a new load: older loads still running will no longer be shown.
		/// </summary>
		protected int StartLoad()
		{
			IsLoading = true;
			return ++loadNumber;
		}

		/// <summary>
		/// Drops the running load, so its result is not shown when it arrives.
		/// </summary>
		protected void CancelLoad()
		{
			loadNumber++;
			IsLoading = false;
		}

		/// <summary>
		/// The local file of the image of url, downloaded first when needed; null when url is empty
		/// or the image can't be had.
		/// </summary>
		protected async Task<string> GetLocalFileAsync(string url)
		{
			var imageController = AppController.Instance.ImageController;
			if (string.IsNullOrEmpty(url) || imageController == null)
				return null;

			return await imageController.GetImageAsync(url);
		}

		/// <summary>
		/// Reads a bitmap from a file; null when the file is missing or no image. A width and height
		/// above 0 scale it down, keeping its ratio, to the smallest size that still covers them.
		/// </summary>
		protected Bitmap DecodeFile(string path, int width, int height)
		{
			if (!File.Exists(path))
				return null;

			byte[] data = File.ReadAllBytes(path);
			Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);

			if (bitmap != null && width > 0 && height > 0 && bitmap.Width > 0 && bitmap.Height > 0)
			{
				// Example: a 2000x1000 image for 500x500 gives scale 0.5 and a 1000x500 bitmap.
				float scale = Math.Max((float)width / bitmap.Width, (float)height / bitmap.Height);
				if (scale < 1)
				{
					bitmap = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * scale), (int)(bitmap.Height * scale), true);
				}
			}

			return bitmap;
		}

		/// <summary>
		/// Runs on the UI thread: sets the bitmap of load and reports to listener, unless a newer
		/// load was started or the load was cancelled meanwhile.
		/// </summary>
		protected void ShowBitmap(int load, Bitmap bitmap, MyImageCallback listener, bool fadeIn)
		{
			if (load != loadNumber)
				return;

			IsLoading = false;

			if (bitmap == null)
			{
				listener?.OnError();
				return;
			}

			if (FitCenter)
			{
				SetScaleType(ScaleType.FitCenter);
			}

			if (fadeIn)
			{
				// The drawable fades in, not the view, so callers stay free to animate the view's
				// own alpha (the splash grid, the blurred backdrop that follows the scroll).
				var fade = new TransitionDrawable(new Drawable[] { new ColorDrawable(Color.Transparent), new BitmapDrawable(Resources, bitmap) });
				SetImageDrawable(fade);
				fade.StartTransition(FADE_DURATION);
			}
			else
			{
				SetImageBitmap(bitmap);
			}

			listener?.OnSuccess();
		}
	}
}
