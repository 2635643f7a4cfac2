/*
 * Tablet layout of the theater detail screen, which adds a poster beside the details. After the
 * base builds the view, it switches to the blurred background under a dark overlay and hides the
 * movie title and separator. It also keeps the poster invisible while listening for the poster's
 * first layout. That layout sizes the poster's width from its height and shows it when the width
 * is nonzero; image-load reports and theater updates then show the poster and fill it.
 */
using System;

using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.Views;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.Fragments.MovieDetail;
using Pelmeto.Mitemex.PicassoExtension;

using Com.Lilarcor.Cheeseknife;
namespace Pelmeto.Mitemex.Fragments.TheaterDetail
{
    public class Fragment_Theater_Detail_Tablet: Fragment_Theater_Detail, Android.Views.View.IOnLayoutChangeListener {

        /// <summary>
        /// Height-to-width ratio of the poster: a poster 456 px high gets a width of 456 / 1.52 =
        /// 300 px.
        /// </summary>
        protected const double RATIO_IMAGE = 1.52;
        [InjectView(Resource.Id.DetailScreen_Movie_Poster)]
        Views.MovieDetail.View_TheaterDetail_Poster Poster { get; set; }
        [InjectView(Resource.Id.DetailScreen_PosterMovie_Separator)]
        View Seperator { set; get; }

        public Fragment_Theater_Detail_Tablet() {
        }

        public Fragment_Theater_Detail_Tablet(BaseDetailController controller) : base(controller) {
        }

        public Fragment_Theater_Detail_Tablet(IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer){ }



        /// <summary>
        /// Runs once, because the listener removes itself after the first layout. A height of 0
        /// gives width 0, which keeps the poster invisible.
        /// </summary>
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom) {
            this.Poster.LayoutParameters.Width = (int)(this.Poster.Height / RATIO_IMAGE);
            Poster.RemoveOnLayoutChangeListener(this);
            Poster.Visibility = Poster.LayoutParameters.Width != 0 ? ViewStates.Visible : ViewStates.Invisible;
        }

        public override void SuccesfullLoadedImage(bool loaded)
        {
            // The poster is shown and its loader hidden whatever the loaded argument says.
            this.Poster.Visibility = ViewStates.Visible;
            this.Poster.Loader.Visibility = ViewStates.Invisible;
        }

        protected override void TheaterDetailUpdated(TheaterVO baseDetail)
        {
            base.TheaterDetailUpdated(baseDetail);
            // The base is updated first; a null detail leaves the poster as it was.
            if (baseDetail != null)
                this.Poster.SetData(baseDetail);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var baseView = base.OnCreateView(inflater, container, savedInstanceState);

            this.DarkOverlay.Alpha = 0.6f;
            this.BackgroundImageBlur.Alpha = 1.0f;
            this.BackgroundImageBlur.Visibility = ViewStates.Visible;
            this.BackgroundImage.Visibility = ViewStates.Invisible;
            this.DarkOverlay.Visibility = ViewStates.Visible;
            this.TitleBar.LayoutParameters.Height = this.TitleBar.InitialHeight;

            // Registered while the poster is hidden, so it stays hidden until OnLayoutChange or an
            // image-load report shows it.
            this.Poster.AddOnLayoutChangeListener(this);
            this.Poster.ImgLove.Visibility = ViewStates.Invisible;
            this.Poster.ImgWantToSee.Visibility = ViewStates.Invisible;
            this.Poster.Visibility = ViewStates.Invisible;

            this.MovieTitle.Visibility = ViewStates.Gone;
            this.Seperator.Visibility = ViewStates.Gone;

            //PICASSO CALLBACKS
            this.Poster.PosterImageView._listener = new MyImageCallback(this);


            var imageView = TheaterDetailPricesContainer.FindViewById<ImageView>(Resource.Id.Layout_Film_Event_ListItem_ImageView_Separator);
            imageView.Visibility = ViewStates.Invisible;

            return baseView;
        }

        public override void OnDestroyView() {
            // Removes the listener in case the first layout never happened, before the base tears
            // the view down.
            this.Poster.RemoveOnLayoutChangeListener(this);
            base.OnDestroyView();
        }

        public override void OnResume() {
            base.OnResume();
        }

        public override void OnPause() {
            base.OnPause();
        }

    }
}
