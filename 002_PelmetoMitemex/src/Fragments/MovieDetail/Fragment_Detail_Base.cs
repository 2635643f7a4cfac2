/*
 * A scrolling detail screen: this fragment binds the header, the title bar and the scroll view,
 * and fades a blurred background and dark overlays in as the user scrolls. On phones, Initialize
 * makes the fragment the scroll listener. GetInitialDimensionsOfComponents hooks a global layout
 * handler that runs once after each setHeader call. That handler sizes the play button area and
 * the gradient and sets playButtonContainerHeight, which OnScrolled uses to grow the title bar.
 * The controller and the detail VO are stored through MainApplication when state is saved and
 * restored in OnCreate. DisableTouch blocks the window until SetPlayButtonAndHeaderVisible fades
 * the header in and unblocks it.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid;
using Mitemex.Droid.Pelmeto;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Mitemex.Views.NoInternetBar;
using Pelmeto.Mitemex.Views.ScrollViews_Custom;
using System;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using static Pelmeto.Utils.Constants_Android;

namespace Pelmeto.Mitemex.Fragments.MovieDetail
{
    public class Fragment_Detail_Base : Fragment_Base_Support, IScrollViewScrollListener
    {
        /// <summary>
        /// It is disposed in OnDestroyView only when no instance state was saved, because saved
        /// state still points to it for the restore in OnCreate.
        /// </summary>
        public BaseDetailController _baseDetailController;

        /// <summary>
        /// The scroll offset over which the blur fades in: an offset of 300 gives alpha 300 / 600 =
        /// 0.5.
        /// </summary>
        public const float BLUR_DISTANCE = 600;
        public const float FADE_DISTANCE = 600;
        public const int BLUR_FACTOR = 20;

        public BaseDetailVO BaseDetail { get; set; }
        [InjectView(Resource.Id.TitleBar)]
        public View_TitleBar TitleBar { get; set; }
        [InjectView(Resource.Id.TitleBar_Title)]
        public TextView TitleBar_Title { get; set; }
        [InjectView(Resource.Id.TitleBarLoader)]
        protected ProgressBar TitleBarLoader { get; set; }
        [InjectView(Resource.Id.Header_Container)]
        public LinearLayout Header_Container { get; set; }
        [InjectView(Resource.Id.BackgroundImageThumb)]
        public ImageView_Base BackgroundImageThumb { get; set; }
        [InjectView(Resource.Id.BackgroundImage)]
        public ImageView_Base BackgroundImage { get; set; }
        [InjectView(Resource.Id.BackgroundImageBlur)]
        public ImageView_Blurred BackgroundImageBlur { get; set; }
        [InjectView(Resource.Id.PlayButtonContainer)]
        public RelativeLayout PlayButtonContainer { get; set; }
        [InjectView(Resource.Id.MovieTitle)]
        public TextView MovieTitle { get; set; }
        [InjectView(Resource.Id.MovieSubtitle)]
        public TextView MovieSubtitle { get; set; }
        [InjectView(Resource.Id.ScrollView)]
        public ScrollView_Base ScrollView { get; set; }
        [InjectView(Resource.Id.HorizontalScrollView_Images)]
        public View_MovieDetail_RecyclerView_Horizontal_Images HorizontalScrollView_Images { get; set; }
        [InjectView(Resource.Id.TitleBar_Title)]
        public TextView TitleBarText { get; set; }
        [InjectView(Resource.Id.NoInternetBar)]
        public View_Bar_NoInternetBar NoInternetBar { get; set; }
        [InjectView(Resource.Id.InfoContainer)]
        public MyFlowLayout InfoContainer { get; set; }
        [InjectView(Resource.Id.ScoreContainer)]
        public MyFlowLayout ScoreContainer { get; set; }
        [InjectView(Resource.Id.GenreContainer)]
        public MyFlowLayout GenreContainer { get; set; }
        [InjectView(Resource.Id.DarkOverlay)]
        public View DarkOverlay { get; set; }
        [InjectView(Resource.Id.DarkGradient)]
        public View DarkGradient { get; set; }


        /// <summary>
        /// Set to 1 only on phones, in Initialize.
        /// </summary>
        public float BLUR_MARGIN;

        public override string ScreenName => "/app/TAG_SUBSCREEN_DETAIL_BASE";

        public string urlOfBlurredImage = "";
        public IPlayButtonConfiguration configuration;
        /// <summary>
        /// This is SCREEN_HEIGHT minus the header height, set in CalculateLayoutHeight; OnScrolled
        /// subtracts it from the offset before the title bar grows.
        /// </summary>
        public int playButtonContainerHeight;

        public ViewTreeObserver vtoForTitle;
        /// <summary>
        /// setHeader sets this and CalculateLayoutHeight clears it, so the layout work runs once
        /// per header update.
        /// </summary>
        public bool updateHeader = false;
        protected bool thumbImageLoaded = false;

        /// <summary>
        /// A multiplier on the header height that gives the height of DarkGradient.
        /// </summary>
        public double gradientHeight = 2;
        /// <summary>
        /// It is set on pause, so a screen that is shown again is not scrolled back to the top.
        /// </summary>
        private bool alreadyScrolledToTop;

        public Fragment_Detail_Base() { }

        public Fragment_Detail_Base(BaseDetailController controller)
        {
            _baseDetailController = controller;
        }

        public Fragment_Detail_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }


   
        /// <summary>
        /// Offsets between 0 and BLUR_DISTANCE scale three views: at 300 the blur alpha is 0.5, the
        /// overlay is 0.3 and the gradient is 0.5. At 0 only the blur is hidden, and at
        /// BLUR_DISTANCE or more it is fully shown, while the overlay and gradient keep their last
        /// values.
        /// </summary>
        public virtual void OnScrolled(EScrolled scrolled, int contentOffsetY, int distance)
        {
            if (contentOffsetY < BLUR_DISTANCE
                && contentOffsetY != 0)
            {
                float alpha = (float)contentOffsetY / BLUR_DISTANCE;

                if (BackgroundImageBlur != null && !BackgroundImageBlur.IsDisposed())
                    BackgroundImageBlur.Alpha = alpha;

                float blurOpacity = alpha;

                if (DarkOverlay != null)
                    DarkOverlay.Alpha = blurOpacity * 0.6f; //max 0.6

                if (DarkGradient != null)
                    DarkGradient.Alpha = 1f - blurOpacity;
            }
            else if (contentOffsetY == 0)
            {
                if (BackgroundImageBlur != null && !BackgroundImageBlur.IsDisposed())
                    BackgroundImageBlur.Alpha = 0;
            }
            else
            {
                if (BackgroundImageBlur != null && !BackgroundImageBlur.IsDisposed())
                    BackgroundImageBlur.Alpha = 1;
            }

            // The title bar grows only after the offset passes playButtonContainerHeight, capped
            // at its initial height: with a height of 56 and a container of 1520, an offset of
            // 1540 gives 20, and an offset below 1520 gives 0.
            TitleBar.LayoutParameters.Height = Math.Max(0, Math.Min(TitleBar.InitialHeight, contentOffsetY - playButtonContainerHeight));
            TitleBar.RequestLayout();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // The keys must match the ones read back in OnCreate.
            outState.PutString("_baseDetailController", MainApplication.StoreInstanceState(_baseDetailController));
            outState.PutString("BaseDetail", MainApplication.StoreInstanceState(BaseDetail));

            base.OnSaveInstanceState(outState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            //restore stuff
            if (savedInstanceState != null)
            {
                // This restores state before base.OnCreate runs; the "as" casts give null if the
                // stored object has another type.
                _baseDetailController = MainApplication.GetInstanceState(savedInstanceState.GetString("_baseDetailController")) as BaseDetailController;
                BaseDetail = MainApplication.GetInstanceState(savedInstanceState.GetString("BaseDetail")) as BaseDetailVO;
            }

            base.OnCreate(savedInstanceState);
        }

        public override void OnPause()
        {
            base.OnPause();
            alreadyScrolledToTop = true;
        }

        public override void OnDestroyView()
        {
            // The scroll view is released first, then the layout handler is removed, but only
            // while the observer is still alive, since a dead observer can't be used.
            ScrollView?.OnDispose();

            if (vtoForTitle != null)
            {
                if (vtoForTitle.IsAlive)
                    vtoForTitle.GlobalLayout -= CalculateLayoutHeight;
                vtoForTitle = null;
            }

            try
            {
                // Dispose may fail if the view was already disposed, so a failure is logged and
                // teardown goes on.
                ScrollView?.Dispose();
            }
            catch (Exception)
            {
                System.BzLogging.Log("Couldn't dispose ScrollView again in Fragment_Detail_Base");
            }

            View?.Dispose();

            if (!InstanceSaved)
                _baseDetailController?.Dispose();

            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            // Clearing the listener drops the scroll view's reference to this fragment.
            if (ScrollView != null)
                ScrollView.ScrollListener = null;
            base.OnDestroy();
        }

        protected void DisableTouch()
        {
            // The whole window stops taking touches until SetPlayButtonAndHeaderVisible clears the
            // flag.
            Activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
        }


        protected virtual void Initialize()
        {
            // Tablets get no scroll listener, so their blur and title bar effects never run.
            if (!IsTablet)
            {
                BLUR_MARGIN = 1f;
                ScrollView.ScrollListener = this;
            }
            TitleBar_Title.SetTypeface(TYPEFACE_MEDIUM, TypefaceStyle.Normal);
        }

        protected virtual void setTitleBar()
        {
            // The text is null when there is no detail or no unformatted title.
            TitleBar_Title.Text = BaseDetail?.UnformattedTitle?.ToUpper();
        }

        protected virtual void setHeader()
        {
            //Movie title & subtitle
            if (BaseDetail != null)
            {
                MovieTitle.Text = BaseDetail.Title?.Trim();
                MovieSubtitle.Text = BaseDetail.SubTitle?.Trim();

                // The title is hidden on tablets even when it has text.
                MovieTitle.Visibility = !string.IsNullOrEmpty(BaseDetail.Title) && !IsTablet ? ViewStates.Visible : ViewStates.Gone;
                MovieSubtitle.Visibility = !string.IsNullOrEmpty(BaseDetail.SubTitle) ? ViewStates.Visible : ViewStates.Gone;

            }
            //always show that containter
            Header_Container.Visibility = ViewStates.Visible;
            Header_Container.Alpha = 1;

            // This arms CalculateLayoutHeight for the next global layout pass.
            updateHeader = true;
        }


        /// <summary>
        /// This is an empty hook for subclasses to fill.
        /// </summary>
        protected virtual void setImageSlider()
        {
        }

        protected void GetInitialDimensionsOfComponents()
        {
            // The handler is registered once, and the observer is kept so OnDestroyView can remove
            // it.
            if (!IsTablet && vtoForTitle == null)
            {
                vtoForTitle = Header_Container.ViewTreeObserver;
                vtoForTitle.GlobalLayout += CalculateLayoutHeight;
            }
        }

        protected virtual void CalculateLayoutHeight(object sender, EventArgs e)
        {
            if (updateHeader)
            {
                // GlobalLayout fires on every layout pass; the flag limits the work to one pass
                // after setHeader.
                updateHeader = false;// for some reason this method is called many times, this prevents it to.
                // With a play button height of 0, UpdateViews sets the container height to
                // SCREEN_HEIGHT minus the header height.
                configuration = new PlayButtonConfigurationClass(View.Height, 0, Header_Container.Height);
                configuration.UpdateViews(PlayButtonContainer, Header_Container);


                // With a screen of 1920 and a header of 400, this gives 1520.
                playButtonContainerHeight = SCREEN_HEIGHT - Header_Container.Height;


                // With a header of 400 and the default gradientHeight of 2, the gradient is 800
                // high.
                DarkGradient.LayoutParameters.Height = (int)(Header_Container.Height * gradientHeight);



            }
        }


        protected void SetPlayButtonAndHeaderVisible()
        {
            // Both views fade to full opacity over 1000 ms.
            PlayButtonContainer.Animate().SetDuration(1000).Alpha(1).Start();
            Header_Container.Animate().SetDuration(1000).Alpha(1).Start();
            if (!alreadyScrolledToTop)
                ScrollView?.SmoothScrollTo(0, 0);

            // This undoes DisableTouch so the screen takes touches again.
            Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
        }

    }
}
