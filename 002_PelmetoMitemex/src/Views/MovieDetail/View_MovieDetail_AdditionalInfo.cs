/*
 * Shows one additional movie info entry: an optional icon, a text, and a progress loader shown
 * while the icon loads. Constructors inflate the layout and bind the child views. SetData then
 * stores the value object in DataObject, resets the view to a loading state and fills it. The
 * image load reports back through OnSuccess or OnError, and both end in SuccesfullLoadedImage,
 * which hides the loader and shows the image only on success.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;


using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
	public class View_MovieDetail_AdditionalInfo : LinearLayout_Base, IMyImageCallBackListener
	{
		#region Actions

		public ImageView_Base AdditionalInfoImage { get; private set; }
		public TextView AdditionalInfoText { get; private set; }

		public ProgressBar Loader { get; private set; }


		#endregion

		#region Constructors

		/// <summary>
		/// Used when wrapping an existing Java instance; it inflates nothing, so the child
		/// properties stay unset here.
		/// </summary>
		public View_MovieDetail_AdditionalInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View_MovieDetail_AdditionalInfo(Context context) : base(context)
		{
			initialize();
		}

		public View_MovieDetail_AdditionalInfo(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public View_MovieDetail_AdditionalInfo(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public View_MovieDetail_AdditionalInfo(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		#endregion

		#region Public methodes

		public void SetData(AdditionalMovieInfoVO data)
		{
			DataObject = data;
			resetView();
			updateView();
		}

		#endregion

		#region Protected methodes

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			AdditionalInfoImage = FindViewById<ImageView_Base>(Resource.Id.movieDetailAdditionalInfo_image);
			AdditionalInfoText = FindViewById<TextView>(Resource.Id.movieDetailAdditionalInfo_text);
			Loader = FindViewById<ProgressBar>(Resource.Id.additionalInfoLoader);
		}

		#endregion

		#region Private methodes

		void initialize()
		{
			// Inflating into this and then calling OnFinishInflate binds the child properties
			// before SetData can run. If the view also comes from XML, the framework calls
			// OnFinishInflate again, which only repeats the lookups.
			Inflate(Context, Resource.Layout.view_movieDetail_additional_info, this);
			OnFinishInflate();
		}

		void resetView()
		{
			// The image's visibility is not reset here, so after an entry without an icon it stays
			// Gone until a later load reports success.
			AdditionalInfoText.Visibility = ViewStates.Invisible;
			AdditionalInfoText.Text = "";
			Loader.Visibility = ViewStates.Visible;
		}

		void updateView()
		{
			// A null object hides the whole view; the loader that resetView made visible stays
			// visible inside the gone view.
			if (DataObject == null)
			{
				Visibility = ViewStates.Gone;
				return;
			}
			if (!string.IsNullOrEmpty((DataObject as AdditionalMovieInfoVO).IconLocation))
			{
				AdditionalInfoImage.LoadImage((DataObject as AdditionalMovieInfoVO).IconLocation, new MyImageCallback(this));
			}
			else
			{
				AdditionalInfoImage.Visibility = ViewStates.Gone;
				Loader.Visibility = ViewStates.Gone;
			}

			// The text is filled whether or not an icon exists.
			AdditionalInfoText.Text = (DataObject as AdditionalMovieInfoVO).Information;
			Visibility = ViewStates.Visible;
			AdditionalInfoText.Visibility = ViewStates.Visible;
			RequestLayout();
		}

		public void OnError()
		{
			SuccesfullLoadedImage(false);
		}

		public void OnSuccess()
		{
			SuccesfullLoadedImage(true);
		}

		public override void SuccesfullLoadedImage(bool loaded)
		{
			Loader.Visibility = ViewStates.Gone;
			AdditionalInfoImage.Visibility = loaded ? ViewStates.Visible : ViewStates.Gone;
		}

		#endregion
	}
}
