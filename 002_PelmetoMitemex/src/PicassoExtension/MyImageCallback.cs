/*
 * Adapts image load success and failure into a single boolean notification on an optional
 * listener: OnSuccess reports true, OnError reports false, and both do nothing when no listener
 * was given.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;

namespace Pelmeto.Mitemex.PicassoExtension
{
	public class MyImageCallback
	{
		public IMyImageCallBackListener Listener { get; private set; }

		public MyImageCallback(IMyImageCallBackListener listener)
		{
			Listener = listener;
		}

		public void OnError()
		{
			if (Listener != null)
			{
				Listener.SuccesfullLoadedImage(false);
			}
		}

		public void OnSuccess()
		{
			if (Listener != null)
			{
				Listener.SuccesfullLoadedImage(true);
			}
		}
	}
}
