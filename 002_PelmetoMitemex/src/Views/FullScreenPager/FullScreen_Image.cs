/*
 * Shows one image full screen, with a spinner and a text label for when no image can be shown.
 * Every context constructor inflates the layout into this view and then calls OnFinishInflate
 * itself to bind the three child views, so SetData can be called right after construction. SetData
 * either starts an image load or shows the error copy at once. The load result arrives in
 * SuccesfullLoadedImage, which hides the spinner and shows or hides the error label according to
 * that result.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.BL.VO.Media;
using Pelmeto.Mitemex.Views.ImageViews;


namespace Pelmeto.Mitemex.Views.FullScreenPager
{
    public class FullScreen_Image : LinearLayout_Base
    {
        public ImageView_Base Image_FullScreen { get; set; }
        public ProgressBar Loader_Fullscreen { get; set; }
        public TextView EmptyView { get; set; }

        #region Overriden properties and functions

        /// <summary>
        /// Used when the runtime wraps an existing Java object; it does not inflate, so the child
        /// view properties stay null here.
        /// </summary>
        public FullScreen_Image(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FullScreen_Image(Context context) : base(context)
        {
            initialize();
        }

        public FullScreen_Image(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public FullScreen_Image(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public FullScreen_Image(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        #endregion

        #region Support functions

        /// <summary>
        /// Expects an ImageMediaVO; the URL of its full image decides which branch runs.
        /// </summary>
        public void SetData(BaseMediaVO media)
        {
            var MediaItem = media as ImageMediaVO;
            if (!string.IsNullOrEmpty(MediaItem.FullImageUrl))
            {
                EmptyView.Visibility = ViewStates.Gone;
                Image_FullScreen.Visibility = ViewStates.Visible;
                // The spinner is left as the layout set it; it is hidden only once
                // SuccesfullLoadedImage reports a result.
                Image_FullScreen.LoadImage(MediaItem.FullImageUrl, new MyImageCallback(this), true);
            }
            else
            {
                // No data in the data object, show validation label
                Image_FullScreen.Visibility = ViewStates.Gone;
                Loader_Fullscreen.Visibility = ViewStates.Gone;
                EmptyView.Text = AppController.Instance.GetCopy("COPY_ERROR_IMAGE_NOTLOADED");
                EmptyView.Visibility = ViewStates.Visible;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// On a failed load only the spinner and label change; the image view keeps the Visible
        /// state SetData gave it.
        /// </summary>
        public override void SuccesfullLoadedImage(bool loaded)
        {
            Loader_Fullscreen.Visibility = ViewStates.Gone;

            if (loaded)
            {
                EmptyView.Visibility = ViewStates.Gone;
            }
            else
            {
                EmptyView.Text = AppController.Instance.GetCopy("COPY_ERROR_IMAGE_NOTLOADED");
                EmptyView.Visibility = ViewStates.Visible;
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Image_FullScreen = FindViewById<ImageView_Base>(Resource.Id.FullScreenView_Image);
            Loader_Fullscreen = FindViewById<ProgressBar>(Resource.Id.FullScreenView_Loader);
            EmptyView = FindViewById<TextView>(Resource.Id.FullScreenView_EmptyView);
        }

        #endregion

        #region Class specific functions

        /// <summary>
        /// Inflating into this view in code does not make the inflater call this view's
        /// OnFinishInflate, so it is called by hand to bind the children.
        /// </summary>
        private void initialize()
        {
            Inflate(Context, Resource.Layout.View_FullScreen_Image, this);
            OnFinishInflate();
        }

        #endregion

    }
}
