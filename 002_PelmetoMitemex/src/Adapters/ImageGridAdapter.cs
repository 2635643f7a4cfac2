/*
 * Feeds a grid of image URLs into fixed-size ImageView_Base cells and fades newly created cells in
 * one after another. GetView creates or reuses a cell, starts a staggered fade for new cells
 * through AnimateView, and loads the image. Each started fade raises started, and OnAnimationEnded
 * raises counter. When the two become equal, ActionAfterAllAnimated runs on the UI thread.
 */
namespace Pelmeto.Mitemex.Adapters
{
	using System;
	using Android.App;
	using Android.Content;
	using Android.Support.V7.Widget;
	using Android.Util;
	using Android.Views;
	using Android.Widget;
	using Pelmeto.Mitemex.BL.Controllers;
	using Pelmeto.Mitemex.PicassoExtension;
	using Pelmeto.Mitemex.Views;
	using Java.Lang;
	using System.Collections.Generic;
	using Android.Animation;
	using Android.Views.Animations;
	using View = Android.Views.View;

	public class ImageGridAdapter : BaseAdapter, IAnimationListener
	{
		/// <summary>
		/// Used both as the length of each fade in milliseconds and as the gap between the start
		/// times of consecutive fades.
		/// </summary>
		const int FADE_DURATION = 300;

		public Context MyContext { get; private set; }

		public IList<string> MyImages { get; private set; }

		public override Java.Lang.Object GetItem(int position)
		{
			string item = this.MyImages[position];
			BzLogging.Log(position.ToString() + " - " + item, "DEBUG");
			// The image source string is returned as the item.
			return this.MyImages[position];
		}

		public override long GetItemId(int position)
		{
			// Every item reports id 0.
			return 0;
		}

		public override int Count
		{
			get
			{
				return this.MyImages.Count;
			}
		}

		public MyImageCallback CallbackListener { get; private set; }

		public int ImageWidth { get; private set; }
		public int ImageHeight { get; private set; }

		public Action ActionAfterAllAnimated { get; private set; }

		public ImageGridAdapter(Context myContext, Action animationListener, IList<string> myImages, MyImageCallback listener, int width, int height)
		{
			this.MyContext = myContext;
			this.MyImages = myImages;
			this.CallbackListener = listener;
			this.ActionAfterAllAnimated = animationListener;
			this.ImageWidth = width;
			this.ImageHeight = height;
		}

		public void SetData(IList<string> images)
		{
			this.MyImages = images;
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Counts finished fades; the final callback runs when it catches up with the fades started.
		/// </summary>
		int counter;

		/// <summary>
		/// Counts fades started by AnimateView.
		/// </summary>
		int started;

		/// <summary>
		/// Is expected to be called as each fade ends, through the Animation_Listener created with
		/// this adapter in AnimateView.
		/// </summary>
		public void OnAnimationEnded()
		{
			this.counter++;
			// Fires when every fade that was started has finished.
			if (counter == this.started)
			{
				// The final callback is posted to the UI thread through the app's dispatcher.
				AppController.Instance.UIThreadDispatcher.Invoke(this.ActionAfterAllAnimated);
			}
		}

		/// <summary>
		/// Makes sure position 0 fades in only the first time a fresh cell is built for it; later
		/// fresh cells for position 0 keep their default alpha and get no fade.
		/// </summary>
		bool createdFirstCell = false;

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled view is reused as is, with its alpha already faded, so only newly built
			// cells are animated.
			var imageView = (Pelmeto.Mitemex.Views.ImageViews.ImageView_Base)convertView;

			if (imageView == null)
			{
				imageView = new Pelmeto.Mitemex.Views.ImageViews.ImageView_Base(MyContext);
				imageView.LayoutParameters = new Android.Widget.AbsListView.LayoutParams(this.ImageWidth, this.ImageHeight);

				if (position == 0)
				{
					if (!createdFirstCell)
					{
						createdFirstCell = true;
						// The cell starts almost transparent so that the fade to full alpha is
						// visible.
						imageView.Alpha = 0.01f;
						AnimateView(imageView, position);
					}
				} else
				{
					createdFirstCell = true;
					imageView.Alpha = 0.01f;
					AnimateView(imageView, position);
				}
			}
			string src = this.MyImages[position];
			(imageView as Pelmeto.Mitemex.Views.ImageViews.ImageView_Base).LoadImage(src, this.CallbackListener, true, 0, 0);

			return imageView;
		}

		public void AnimateView(View view, int position)
		{
			// started is raised before the animation starts, so it counts this fade before its end
			// can be reported.
			this.started++;
			// The start delay grows with position: position 0 starts at 500 ms, and position 2
			// starts at 500 + 2 × 300 = 1100 ms and ends at 1400 ms.
			view.Animate().SetDuration(FADE_DURATION).Alpha(1).SetStartDelay(500 + (position * FADE_DURATION)).SetListener(new Pelmeto.Mitemex.Views.Animation_Listener(this)).SetInterpolator(new LinearInterpolator()).Start();
		}

	}
}
