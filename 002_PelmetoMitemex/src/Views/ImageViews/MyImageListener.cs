/*
 * Glide request listener that places a loaded drawable into MyImageView itself and reports success
 * or failure to an optional callback.
 */
using System;
using Android.Runtime;
using Android.Graphics.Drawables;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Pelmeto.Mitemex.PicassoExtension;

namespace Pelmeto.Mitemex.Views.ImageViews
{
	public class MyImageListener : Java.Lang.Object, IRequestListener
	{
		public MyImageCallback Listener { set; get; }
		public ImageView_Base MyImageView { get; set; }
		public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
		{
			Listener?.OnError();
			// Returning false leaves Glide to handle the failure in its usual way after the
			// callback is told.
			return false;
		}

		public bool OnResourceReady(Java.Lang.Object bitmapDrawable, Java.Lang.Object path, ITarget imageView, Com.Bumptech.Glide.Load.DataSource p3, bool p4)
		{
			MyImageView.SetImageDrawable(bitmapDrawable as BitmapDrawable);
			Listener?.OnSuccess();

			// Returning true tells Glide the result was handled here, so Glide does not update the
			// target itself.
			return true;
		}

	}
}
