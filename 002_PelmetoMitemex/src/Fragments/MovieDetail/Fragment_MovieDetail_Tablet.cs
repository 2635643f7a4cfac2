/*
 * Tablet layout of the movie detail screen, built on the shared movie detail fragment. After the
 * base view is built, it adjusts the base overlays and bars and sets up an extra poster view that
 * stays hidden. A one-shot layout listener sizes the poster from its measured height. The
 * image-load callback makes the poster visible once its picture has arrived. Whenever the movie
 * data changes or the fragment resumes, the poster gets the new data.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.Views.MovieDetail;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.Fragments.MovieDetail
{
    public class Fragment_MovieDetail_Tablet : Fragment_MovieDetail_Base, View.IOnLayoutChangeListener
    {
        #region Properties

        [InjectView(Resource.Id.view_moviedetail_movieposter)]
        View_MovieDetail_MoviePoster Poster { get; set; }

        [InjectView(Resource.Id.fragment_moviedetail_tablet_seperator)]
        View Seperator { get; set; }

        #endregion

        #region Constructors

        public Fragment_MovieDetail_Tablet() : base() { }

        public Fragment_MovieDetail_Tablet(BaseDetailController controller, IActivityFinishListener finishListener) : base (controller, finishListener) { }

        public Fragment_MovieDetail_Tablet(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        #endregion

        /// <summary>
        /// Lets the base class apply the change first, then passes the updated MovieDetail on to
        /// the poster.
        /// </summary>
        protected override void MovieDetailUpdatedEvent(BaseDetailVO movie, IEnumerable<MovieDetailChangedEnum> changedVal)
        {
            base.MovieDetailUpdatedEvent(movie, changedVal);

            Poster.SetData(MovieDetail);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is built first, so the injected views set below already exist.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            DarkOverlay.Alpha = 0.6f;
            BackgroundImageBlur.Alpha = 1f;

            TitleBar.LayoutParameters.Height = TitleBar.InitialHeight;
            BottomBar.Visibility = ViewStates.Visible;
            PlayButton.Visibility = ViewStates.Invisible;

            // Registered before the first layout pass so that OnLayoutChange can size the poster
            // once its height is known.
            Poster.AddOnLayoutChangeListener(this);
            Poster.PlayIcon.Visibility = ViewStates.Invisible;
            Poster.ImgLove.Visibility = ViewStates.Invisible;
            Poster.ImgWantToSee.Visibility = ViewStates.Invisible;
            Poster.MyController = MovieDetailController;
            Poster.SetBackgroundColor(Color.White);
            // The poster stays invisible until SuccesfullLoadedImage runs after its image loads.
            Poster.Visibility = ViewStates.Invisible;
            MovieTitle.Visibility = ViewStates.Gone;
            Seperator.Visibility = ViewStates.Gone;
            // Routes the poster image's load result to this fragment, which then reveals the
            // poster.
            Poster.PosterImageView._listener = new PicassoExtension.MyImageCallback(this);

            return view;
        }

        public override void OnDestroyView()
        {
            // Removes the listener in case the view is destroyed before any layout change fires.
            Poster.RemoveOnLayoutChangeListener(this);
            base.OnDestroyView();
        }

        public override void OnResume()
        {
            base.OnResume();
      
            // On resume, the poster gets the movie held by the controller. The null checks skip
            // this when there is no controller, no movie yet, or no poster.
            if (MovieDetailController != null && MovieDetailController.Movie != null && Poster != null)
            {
                Poster.SetData(MovieDetailController.Movie);
            }
        }

        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Width follows height divided by 1.52, truncated to an int. For example, a height of
            // 760 gives a width of 500.
            Poster.LayoutParameters.Width = (int)(Poster.Height / 1.52f);
            Poster.UpdateSize();
            // Removed after the first call, so the sizing runs only once per registration. This
            // also stops the size change from retriggering the listener.
            Poster.RemoveOnLayoutChangeListener(this);
        }

        public override void SuccesfullLoadedImage(bool loaded)
        {
            // Shows the poster and hides its loader only if both views still exist, for example
            // not after the view has been torn down.
            if (Poster != null && Poster.Loader != null)
            {
                Poster.Visibility = ViewStates.Visible;
                Poster.Loader.Visibility = ViewStates.Invisible;
            }
        }
    }
}
