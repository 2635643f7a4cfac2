/*
 * Runs the splash screen, which fills a grid with image URLs and pulses a star animation in a
 * loop. When the images are ready and app data is synced, it leaves the loop and routes the user
 * onward. Each pulse end calls CheckAppStart, which either starts another pulse or calls
 * CheckShowApp. When the grid finishes animating, or the device goes offline after sync, a delayed
 * blurred snapshot of the screen is saved and CheckAppStart runs again. CheckShowApp runs
 * checkInit, checkOpenX and checkStartMainActivity in that order on the UI thread. The shared flag
 * occupied lets only the first path that applies take over the screen.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelmeto.Utils;
using HockeyApp;
using HockeyApp.Android;
using Android.Graphics;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Fragments.SplashScreen
{
    public class Fragment_SplashScreen : Fragment_Base_Support
    {
        #region GETTERS AND SETTERS

        public override string ScreenName
        {
            get { return "/app/TAG_SUBSCREEN_SPLASHSCREEN"; }
        }

		/// <summary>
		/// Filled by showSplashScreenImagesHandler and read by loadGrid to build the grid cells.
		/// </summary>
		public IList<string> ImageUrls { get; set; }

        public override int FadeDuration
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Set in OnAttach by casting the context, so attaching to any other activity type throws
        /// InvalidCastException.
        /// </summary>
        public Activity_SplashScreen MyActivity { get; private set; }

        public Fragment_Base_Support FragmentInit { get; set; }

        public ImageView_Base Icon { get; set; }

        public RelativeLayout ScreenshotView { get; set; }

        public LinearLayout AnimationContainer { get; set; }

        public Pelmeto.Mitemex.Views.MyGridView.GridView_NoScroll ImageGrid { get; set; }

        public ImageView_Base BlurredImage { get; set; }

        #endregion

        #region MEMBER VARIABLES 

        private readonly AppController _appController = AppController.Instance;
        /// <summary>
        /// Grid geometry below is computed once in initialize and reused by loadGrid for the
        /// adapter.
        /// </summary>
        private int heightOfImage;
        private int widthOfImage;
        private int rows;
        private int imagesInRow;
        /// <summary>
        /// Tile height divided by tile width.
        /// </summary>
        private const double RATIO_IMAGE = 1.52;
        /// <summary>
        /// True once the grid has finished animating, or whenever the device is offline, so the
        /// start flow does not wait for images without a connection.
        /// </summary>
        private bool imagesLoaded;
        private bool openXAlreadyCalled;
        /// <summary>
        /// Set by whichever of checkInit, checkOpenX or checkStartMainActivity claims the screen
        /// first; it blocks the others on later CheckShowApp passes.
        /// </summary>
        public bool occupied;
        /// <summary>
        /// Set when the init flow's star animation begins. It stops RestartHeartBeat from pulsing
        /// again and lets checkInit pass a second time to show the init fragment.
        /// </summary>
        private bool readyToStartInitFlow;
        private bool initCalled;
        private Animation pulse;

        /// <summary>
        /// Pixel height of AnimationContainer. It is read when a heartbeat starts and again after
        /// the next layout change, and animateStar uses it.
        /// </summary>
        private int height;

		/// <summary>
		/// Handed to the init fragment and kept across recreation through instance state.
		/// </summary>
		private LoginController loginController;

        #endregion

        #region CONSTRUCTORS 
        public Fragment_SplashScreen() { }

		public Fragment_SplashScreen(LoginController loginController){
			this.loginController = loginController;
		}

        public Fragment_SplashScreen(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region METHODS 

        /// <summary>
        /// Called back by ImageGridAdapter. After a 1000 ms delay on a continuation, takeSnapshot
        /// switches to the UI thread to capture the screen.
        /// </summary>
        public void GridAnimated()
        {
            imagesLoaded = true;
            Task.Delay(1000).ContinueWith((t) =>
            {
                takeSnapshot();
            });
        }

        /// <summary>
        /// Resumes the pulse loop, unless the init flow has already started moving the star away.
        /// </summary>
        public void RestartHeartBeat()
        {
            if (!readyToStartInitFlow)
            {
                startHeartBeat();
            }
        }

		public override void OnSaveInstanceState (Bundle outState)
		{
			// Stored through MainApplication under the same key that OnCreate reads back.
			outState.PutString ("loginController", MainApplication.StoreInstanceState (loginController));
			base.OnSaveInstanceState (outState);
		}

        #endregion

        #region LIFECYCLE METHODS 
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            MyActivity = (Activity_SplashScreen)context;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			if (savedInstanceState != null) {
				loginController = MainApplication.GetInstanceState (savedInstanceState.GetString ("loginController")) as LoginController;
			}

            // 4 columns on tablets and 2 otherwise; this must be set before initialize, which
            // divides by it.
            imagesInRow = Constants_Android.IsTablet ? 4 : 2;
            initialize();

			HockeyApp.MetricsManager.TrackEvent("MITEMEX APP STARTED");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Fragment_SplashScreen, container, false);

            ImageGrid = view.FindViewById<Pelmeto.Mitemex.Views.MyGridView.GridView_NoScroll>(Resource.Id.GridView_ImageView);
            Icon = view.FindViewById<ImageView_Base>(Resource.Id.SplashScreen_PelmetoIcon);
            ScreenshotView = view.FindViewById<RelativeLayout>(Resource.Id.SplashScreen_ScreenshotView);
            AnimationContainer = view.FindViewById<LinearLayout>(Resource.Id.SplashScreen_AnimationContainer);
            BlurredImage = view.FindViewById<ImageView_Base>(Resource.Id.SplashScreen_BlurredBackground);

            // Without URLs yet, waits for ShowSplashScreenImagesEvent, whose handler unsubscribes
            // itself. Otherwise it builds the grid at once.
            if (!_appController.SplashScreenImageUrls.Any())
            {
                _appController.ShowSplashScreenImagesEvent += showSplashScreenImagesHandler;
            }
            else
            {
                showSplashScreenImagesHandler(_appController.SplashScreenImageUrls);
            }
            // The heartbeat starts whether or not images are available.
            startHeartBeat();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Connectivity changes are only handled while the fragment is resumed.
            AppController.Instance.InternetChangedEvent += internetchanged;
        }

        public override void OnPause()
        {
            base.OnPause();
            AppController.Instance.InternetChangedEvent -= internetchanged;
        }

        #endregion

        #region EVENT HANDLERS

        private void showSplashScreenImagesHandler(IEnumerable<string> images)
        {
            // Unsubscribes first, so the event builds the grid at most once per subscription.
            _appController.ShowSplashScreenImagesEvent -= showSplashScreenImagesHandler;

            ImageUrls = images.ToList();
            loadGrid();
        }

        private void internetchanged(bool internetStatus)
        {
            // Once true, imagesLoaded stays true; losing the connection also sets it.
            imagesLoaded = imagesLoaded || !internetStatus;
            // When data is already synced and the connection drops, the snapshot is taken after
            // 1000 ms, the same path as GridAnimated.
            if (_appController.IsSynced && !internetStatus)
            {
                Task.Delay(1000).ContinueWith((t) =>
                {
                    takeSnapshot();
                });
            }
        }

        #endregion

        #region PRIVATE METHODS 

        private void initialize()
        {
            // Starting offline counts the images as already loaded.
            imagesLoaded = !AppController.Instance.InternetStatus;
            // Example: width 1090 with 2 columns gives (1090-10)/2 = 540. The height is then 540 ×
            // 1.52 = 820.8, truncated to 820. A screen height of 1920 gives 1920/820 = 2 with a
            // remainder of 280, so rows is rounded up to 3.
            widthOfImage = (Constants_Android.SCREEN_WIDTH - 10) / imagesInRow;
            heightOfImage = (int)(widthOfImage * (float)RATIO_IMAGE);
            rows = Constants_Android.SCREEN_HEIGHT / heightOfImage;
            if (Constants_Android.SCREEN_HEIGHT % heightOfImage != 0)
            {
                rows += 1;
            }
        }

        private void loadGrid()
        {
            //We create a new list which has a multiple of the amount of rows and the amount of columns.
            ImageGrid.NumColumns = imagesInRow;
            // Pads the URL list to exactly imagesInRow × rows cells. For example, 2 columns, 3
            // rows and 4 URLs give u0, u1, u2, u3, u3, u3. With no URLs, every cell gets null from
            // LastOrDefault.
            IList<string> imagesFromList = ImageUrls.ToList();
            IList<string> imagesToGrid = new List<string>();
            for (int i = 0; i < imagesInRow * rows; i++)
            {
                if (imagesFromList.Count > i)
                {
                    imagesToGrid.Add(ImageUrls[i]);
                }
                else
                {
                    imagesToGrid.Add(ImageUrls.LastOrDefault());
                }
            }
            // GridAnimated is handed over as the completion callback, and each tile is sized from
            // the computed width and height.
            ImageGridAdapter adapter = new ImageGridAdapter(MyActivity, GridAnimated, imagesToGrid, new MyImageCallback(this), widthOfImage, heightOfImage);
            ImageGrid.Adapter = adapter;
        }

        private void startHeartBeat()
        {
            // Runs on the UI thread. Each call loads a fresh pulse animation, hooks its end to
            // starAnimationEnded, and subscribes one layout change so height can be updated after
            // layout.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                pulse = AnimationUtils.LoadAnimation(MyActivity, Resource.Animation.animation_page_star_pulse);
                pulse.AnimationEnd += starAnimationEnded;
                pulse.SetInterpolator(MyActivity, global::Android.Resource.Interpolator.Linear);
                AnimationContainer.StartAnimation(pulse);
                // This can still be 0 before the first layout pass, which is why
                // animationContainerChanged reads it again.
                height = AnimationContainer.Height;
                AnimationContainer.LayoutChange += animationContainerChanged;
            });
        }

        private void animationContainerChanged(object sender, View.LayoutChangeEventArgs e)
        {
            // Unsubscribes itself, so only the first layout change after a heartbeat updates
            // height.
            AnimationContainer.LayoutChange -= animationContainerChanged;
            height = AnimationContainer.Height;
        }

        private void starAnimationEnded(object sender, Animation.AnimationEndEventArgs e)
        {
            CheckAppStart();
        }

        /// <summary>
        /// Ready only when images are loaded and app data is synced. Otherwise the finished pulse's
        /// handler is detached and a new pulse starts, whose end calls back here, keeping the loop
        /// going.
        /// </summary>
        public void CheckAppStart()
        {
            BzLogging.Log($"LOG: Appdata is loaded: {_appController.IsSynced}", "DEBUG", false, false);
            if (imagesLoaded && _appController.IsSynced)
            {
                CheckShowApp();
            }
            else
            {
                // Detaching before startHeartBeat replaces pulse stops the finished animation from
                // still referring to this handler.
                pulse.AnimationEnd -= starAnimationEnded;
                startHeartBeat();
            }
        }

        private void takeSnapshot()
        {
            // Captures ScreenshotView through its drawing cache, blurs it with radius 15, and
            // saves it under BACKGROUND_SNAPSHOT_URL in "Mitemex/Images/". Any exception is
            // reported, and CheckAppStart still runs afterwards.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                try
                {
                    BzLogging.Log($"LOG: this is my context {Context}", "DEBUG", false, false);
                    ScreenshotView.DrawingCacheEnabled = true;
                    Bitmap bitmapOriginal = ScreenshotView.GetDrawingCache(true);

                    if (bitmapOriginal != null)
                    {
                        // Blurring needs a Context, so the save is skipped when the fragment has
                        // no Context or no MyActivity.
                        if (MyActivity != null && Context != null)
                        {
                            Bitmap bitmapBlurred = MyBitmapFactory.CreateBlurredImage(15, bitmapOriginal, Context);
                            MyBitmapFactory.SaveBitmapToMemory(bitmapBlurred, Constants_Android.BACKGROUND_SNAPSHOT_URL, "Mitemex/Images/");
                        }
                        ScreenshotView.DrawingCacheEnabled = false;
                    }
                }
                catch (Exception ex)
                {
                    BzLogging.SendException(ex, String.Empty);
                }
                CheckAppStart();
            });
        }

        /// <summary>
        /// Moves the star container up, shrinks it to half size and fades it out over 750 ms;
        /// FillAfter keeps the final state. Example: screen height 1920, logo height 200 and
        /// container height 400 give an upward move of 1920 - (100 + 100) = 1720 px, with the scale
        /// pivot at (200, 200).
        /// </summary>
        private void animateStar()
        {

            if (Context != null && this.AnimationContainer != null)
            {
                AnimationSet animationset = new AnimationSet(true);
                animationset.Interpolator = new DecelerateInterpolator();
                animationset.Duration = 750;
                animationset.FillAfter = true;
                animationset.FillEnabled = true;

                int logoHeight = (int) Context.Resources.GetDimension(Resource.Dimension.LogoImageView);
                var moveDistance = Constants_Android.SCREEN_HEIGHT - (logoHeight*0.5f + height * 0.25f);
                var fadeDistance = height*0.5f;//in pixels

                Animation TA = new TranslateAnimation(0, 0, 0, -moveDistance);
                TA.Interpolator = new DecelerateInterpolator();
               
                Animation ScA = new ScaleAnimation(1, 0.5f, 1, 0.5f, fadeDistance, fadeDistance);
                ScA.Interpolator = new DecelerateInterpolator();

                Animation Fr = new AlphaAnimation(1, 0);
                Fr.Interpolator = new DecelerateInterpolator();

                // When the move ends, CheckShowApp runs again, which is the second pass of
                // checkInit.
                TA.AnimationEnd += moveEndHandler;

                animationset.AddAnimation(TA);
                animationset.AddAnimation(ScA);
                animationset.AddAnimation(Fr);

                this.AnimationContainer.StartAnimation(animationset);
            }
            else
            {
                // Records which reference was null, as no animation runs in that case.
                HockeyApp.Android.Metrics.MetricsManager.TrackEvent("animate star null : " + (Context == null ? "context is null " : "") + " " + (AnimationContainer == null ? "Animation container is null" : ""));
            }
        }

        private void moveEndHandler(object sender, Animation.AnimationEndEventArgs e)
        {
            CheckShowApp();
        }


        /// <summary>
        /// The fixed order gives the init flow precedence over the OpenX path, and the OpenX path
        /// precedence over the main activity, because each claims occupied.
        /// </summary>
        public void CheckShowApp(){
            _appController.UIThreadDispatcher.Invoke (() => {
                checkInit ();
                checkOpenX ();
                checkStartMainActivity ();
            });
        }

		/// <summary>
		/// Check if init flow needs to be shown.
		/// </summary>
        private void checkInit()
        {
            // Works in two stages. The first pass claims occupied, sets readyToStartInitFlow and
            // starts the star animation. The pass after the move ends gets through because
            // readyToStartInitFlow is set; it then sets initCalled and shows the init fragment.
            // initCalled stops any third pass.
            if (_appController.ShowInitFlow)
            {
                if (!occupied || readyToStartInitFlow)
                {
                    if (!initCalled)
                    {
                        occupied = true;
                        if (!readyToStartInitFlow) 
                        {
                            readyToStartInitFlow = true;
                            animateStar();
                        }
                        else
                        {
                            initCalled = true;
                            showInit();    
                        }

                    }
                }
            }
        }

		/// <summary>
		/// Check to see if the open x need to be shown.
		/// </summary>
        private void checkOpenX()
        {
            if (_appController.ShowOpenXAdd)
            {
                // Runs at most once, and only when no popup is showing and no other path has
                // claimed the screen.
                bool canStart = !openXAlreadyCalled && !_appController.IsShowingPopup && !occupied;
                if (canStart)
                {
                    occupied = true;
                    openXAlreadyCalled = true;
					// From here the activity takes over the OpenX step.
					MyActivity.NotifyImagesLoaded ();
                }
            }
        }

		/// <summary>
		/// Check to start the main activity.
		/// </summary>
        private void checkStartMainActivity()
        {
			// Only when no OpenX ad is pending and nothing has claimed the screen. If a popup is
			// showing, it subscribes to ClosePopupEvent, whose handler runs CheckShowApp again.
			if (!_appController.ShowOpenXAdd && !occupied) {

				occupied = true;
				if (!_appController.IsShowingPopup) 
				{
					// Requires the fragment to still be attached. It starts the main activity and
					// finishes the splash activity, so Back does not return to it.
					if (IsAdded && Activity != null) {
						Intent intent = new Intent (MyActivity, typeof (global::Mitemex.Droid.Pelmeto.Mitemex.Activities.Activity_Main));
						StartActivity (intent);
                        Activity.Finish();
					}
                }
                else
                {
                    _appController.ClosePopupEvent += closePopupHandler;
                }
            }
        }

		void showInit()
		{
            // The init fragment is shown inside the SplashScreen_ScreenshotView container.
            FragmentInit = new Fragment_Init_NoCards(MyActivity, loginController);
			ShowFragment(Resource.Id.SplashScreen_ScreenshotView, FragmentInit, "/app/TAG_SUBSCREEN_INIT", false);
		}

		void closePopupHandler(object sender, EventArgs e)
		{
			// Unsubscribes itself before running the checks again.
			_appController.ClosePopupEvent -= closePopupHandler;
			this.CheckShowApp();
		}

        #endregion
    }
}
