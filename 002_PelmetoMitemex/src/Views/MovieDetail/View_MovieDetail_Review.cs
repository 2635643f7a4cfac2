/*
 * Shows one review card with an optional title, the review text and an optional image loaded from
 * a URL, with a progress bar shown while it loads. SetData fills the texts and starts the load.
 * This view is the IMyImageCallBackListener handed to the load, and SuccesfullLoadedImage hides
 * the progress bar and keeps or hides the image. The target image size is read from dimension
 * resources in initialize and passed to each load.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    
    public class View_MovieDetail_Review : RelativeLayout, IMyImageCallBackListener
    {
        /// <summary>
        /// Target size in pixels for the image load, truncated from dimension resources. It stays 0
        /// until initialize runs.
        /// </summary>
        private int imageHeight;
        private int imageWidth;
        
        public ImageView_Base Image { get; set; }
        public ProgressBar Loader { get; set; }
        public TextView ReviewText { get; set; }
        public ReviewVO Review { get; set; }
        public TextView ReviewTitle { get; set; }
        
        public View_MovieDetail_Review(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public View_MovieDetail_Review(Context context) : base(context)
        {
            initialize();
        }
        
        public View_MovieDetail_Review(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }
        
        public View_MovieDetail_Review(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_Review(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public void SetData(ReviewVO review)
        {
            Review = review;
            
            ReviewText.Text = review.Review;
            ReviewTitle.Text = review.Title;
            // An empty title is collapsed so it leaves no gap above the review text.
            if (!string.IsNullOrEmpty(review.Title))
            {
                ReviewTitle.Visibility = ViewStates.Visible;   
            }
            else
            {
                ReviewTitle.Visibility = ViewStates.Gone;
            }
            if (!string.IsNullOrEmpty(review.ImageUrl))
            {
                // The MyImageCallback is built around this view, which is the listener whose
                // SuccesfullLoadedImage updates the loader and the image.
                Image.LoadImage(review.ImageUrl, new MyImageCallback(this), true, imageWidth, imageHeight);
                Loader.Visibility = ViewStates.Visible;
                Image.Visibility = ViewStates.Visible;
            }
            else
            {
                // Without a URL nothing is loaded, so both the image and the loader are hidden.
                Image.Visibility = ViewStates.Gone;
                Loader.Visibility = ViewStates.Gone;
            }
        }

        public void SuccesfullLoadedImage(bool loaded)
        {
            // The loader is hidden either way. A failed load also hides the image area instead of
            // leaving an empty frame.
            if (loaded)
            {
                Loader.Visibility = ViewStates.Gone;
                Image.Visibility = ViewStates.Visible;
            }
            else
            {
                Loader.Visibility = ViewStates.Gone;
                Image.Visibility = ViewStates.Gone;
            }
        }
        
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Image = FindViewById<ImageView_Base>(Resource.Id.movieDetailReviews_image);
            Loader = FindViewById<ProgressBar>(Resource.Id.loader);
            ReviewText = FindViewById<TextView>(Resource.Id.movieDetailReviews_text);
            ReviewTitle = FindViewById<TextView>(Resource.Id.movieDetailReviews_subtitle);
            ReviewTitle.SetTypeface(Constants_Android.TYPEFACE_BOLD, Android.Graphics.TypefaceStyle.Normal);
        }

        private void initialize()
        {
            Inflate(Context, Resource.Layout.View_MovieDetail_Review, this);
            OnFinishInflate();
            // GetDimension returns pixels as a float and the cast drops the fraction, so 120.75
            // becomes 120.
            imageHeight = (int) Resources.GetDimension(Resource.Dimension.movieDetail_reviews_image_height);
            imageWidth = (int) Resources.GetDimension(Resource.Dimension.movieDetail_reviews_image_width);
        }
        
    }
}
