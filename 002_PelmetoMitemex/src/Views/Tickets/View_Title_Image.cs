/*
 * Title block that adds a background image to the base text titles. Initialize inflates
 * view_title_image into this view. OnFinishInflate then finds the image view and registers this
 * view as its load listener, so a failed load hides the image through SuccesfullLoadedImage.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Title_Image : View_Title_Base
    {
        public ImageView_Base TitleImage { get; private set; }

        public View_Title_Image(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Title_Image(Context context) : base(context)
        {
            Initialize();
        }

        public View_Title_Image(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public View_Title_Image(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public View_Title_Image(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        public override void Initialize()
        {
            TitleColor = Color.White;
            iconSize = Context.Resources.GetInteger(Resource.Integer.ticket_titles_icon_size);
            Inflate(Context, Resource.Layout.view_title_image, this);
            OnFinishInflate();
        }

        /// <summary>
        /// The base rebuilds the titles first; the image is then shown and loaded only when the
        /// wrapper reports that it has one.
        /// </summary>
        public override void SetData(TicketTitleWrapperVO wrapper)
        {
            base.SetData(wrapper);

            if (TitleWrapperObject.HasImage)
            {
                TitleImage.LoadImage(TitleWrapperObject.BackgroundImage);
                TitleImage.Visibility = ViewStates.Visible;
            }
            else
            {
                TitleImage.Visibility = ViewStates.Gone;
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            TitleImage = FindViewById<ImageView_Base>(Resource.Id.titles_image);
            // Wraps this view so that image load results come back to SuccesfullLoadedImage below.
            TitleImage._listener = new MyImageCallback(this);
        }

        public override void SuccesfullLoadedImage(bool succes)
        {
            // A successful load leaves the visibility as SetData set it; only a failure hides the
            // image.
            if(!succes)
            {
                TitleImage.Visibility = ViewStates.Gone;
            }
        }        
    }
}
