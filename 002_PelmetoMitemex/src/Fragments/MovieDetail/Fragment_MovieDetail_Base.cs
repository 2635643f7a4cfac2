/*
 * Shows the detail screen for one movie as an Android fragment, built on a shared detail fragment
 * and driven by a MovieDetailController. OnCreateView inflates the layout, injects the views and
 * calls Initialize. OnResume subscribes to the controller's detail and ticket-date events and
 * redraws the screen, and OnPause unsubscribes. movieDetailUpdated is the central dispatcher: it
 * stores the new detail in BaseDetail, then redraws either every section (flag ALL) or only the
 * sections named by the change flags. Bottom bar clicks come back through TabbarItemClicked, which
 * logs an analytics event and hands the action to the controller.
 */
namespace Pelmeto.Mitemex.Fragments.MovieDetail
{
    using System;
    using System.Linq;
    using Android.Content;
    using Android.OS;
    using Android.Util;
    using System.Collections.Generic;
    using Com.Lilarcor.Cheeseknife;
    using Android.Widget;
    using Android.Views;
    using Android.Graphics;
    using Pelmeto.Mitemex.Tabbar;
    using Pelmeto.Mitemex.Tabbar.TabbarV2;
    using Pelmeto.Mitemex.Views.MovieDetail;
    using Pelmeto.Utils;
    using Pelmeto.Mitemex.Interfaces;
    using Pelmeto.Mitemex.BL.Controllers;
    using Pelmeto.Mitemex.BL.Enum;
    using Pelmeto.Mitemex.BL.VO;
    using Pelmeto.Mitemex.Fragments.SplashScreen;
    using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
    using Pelmeto.Mitemex.BL.VO.Movie;
    using Pelmeto.Mitemex.BL.VO.BaseVO;
    using Pelmeto.Mitemex.BL.VO.Tickets;
    using Pelmeto.Mitemex.Views.ImageViews;
    using Pelmeto.Mitemex.Views.TextViews;
    using Pelmeto.Mitemex.Activities;
    using Pelmeto.Mitemex.Activities.Activities.Detail;
    using Pelmeto.Mitemex.BL.VO.Theater;
    using global::Mitemex.Droid;
    using global::Mitemex.Droid.Pelmeto;
    using Pelmeto.Mitemex.PicassoExtension;
    using Constants = Pelmeto.Mitemex.Utils.Constants.CopyConstants;

    /// <summary>
    /// Abstract fragment that adds movie sections on top of the shared detail fragment: genres,
    /// scores, info row, short content, cast, reviews, tickets and a play button. It registers
    /// itself as its own bottom bar's click listener.
    /// </summary>
    public abstract class Fragment_MovieDetail_Base
        : Fragment_Detail_Base, ITabbarListener
    {
        #region Android UI properties
        /// <summary>
        /// Spinner for the ticket section. movieDatesUpdated shows it only while the status is
        /// COLLECTING.
        /// </summary>
        [InjectView(Resource.Id.Loader)]
        public ProgressBar Loader { get; set; }

        /// <summary>
        /// Trailer button. Initialize attaches its click handler through setPlayButton, and
        /// movieDetailUpdated hides it when the movie has no VideoUrl.
        /// </summary>
        [InjectView(Resource.Id.TV_MOVIEDETAIL_PLAY)]
        public TextView PlayButton { get; set; }

        [InjectView(Resource.Id.View_BottomBar)]
        public Tabbar_MovieDetail_Bottom BottomBar { get; set; }

        [InjectView(Resource.Id.View_Shortcontent)]
        public View_MovieDetail_ShortContent ShortContent { get; set; }

        [InjectView(Resource.Id.View_Directors)]
        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors HorizontalScrollView_Directors { get; set; }

        [InjectView(Resource.Id.View_Actors)]
        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors HorizontalScrollView_Actors { get; set; }

        [InjectView(Resource.Id.View_AdditionalInfo)]
        public LinearLayout AdditionalInfo { get; set; }

        [InjectView(Resource.Id.View_Reviews)]
        public View_MovieDetail_Reviews ReviewsComponent { get; set; }

        /// <summary>
        /// Ticket section. Its visibility follows the ticket status handled in movieDatesUpdated.
        /// </summary>
        [InjectView(Resource.Id.View_Tickets)]
        public View_MovieDetail_TicketComponent TicketsComponent { get; set; }

        #endregion

        #region properties
        public override string ScreenName
        {
            get { return "/app/TAG_SUBSCREEN_MOVIE_DETAIL"; }
        }

        /// <summary>
        /// Typed view of BaseDetail. Because of the "as" cast it is null when BaseDetail is empty
        /// or holds another detail type.
        /// </summary>
        public MovieDetailVO MovieDetail
        {
            get
            {
                return BaseDetail as MovieDetailVO;
            }
        }

        /// <summary>
        /// Typed view of the base controller. It is null when that controller is not a
        /// MovieDetailController, which is why Initialize, OnResume and OnPause check it first.
        /// </summary>
        public MovieDetailController MovieDetailController
        {
            get
            {
                return _baseDetailController as MovieDetailController;
            }
        }

        /// <summary>
        /// Set by the controller constructor, or restored in OnCreate from the saved state.
        /// TabbarItemClicked calls it after navigating to tickets.
        /// </summary>
        public IActivityFinishListener FinishListener { get; protected set; }
        #endregion

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor. On that path
        /// FinishListener comes back through OnCreate, not from here.
        /// </summary>
        public Fragment_MovieDetail_Base()
        {
        }

        public Fragment_MovieDetail_Base(BaseDetailController controller, IActivityFinishListener finishListener)
            : base(controller)
        {
            this.FinishListener = finishListener;
        }

        /// <summary>
        /// Used by the Xamarin.Android runtime when it wraps an existing Java object.
        /// </summary>
        public Fragment_MovieDetail_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        #region eventhandeling

        /// <summary>
        /// The handler that OnResume subscribes to the controller. It is virtual so subclasses can
        /// react to updates; the base version forwards to movieDetailUpdated.
        /// </summary>
        protected virtual void MovieDetailUpdatedEvent(BaseDetailVO movie, IEnumerable<MovieDetailChangedEnum> changedVal)
        {
            this.movieDetailUpdated(movie, changedVal);
        }
        #endregion



        #region ITabbarListener implementation
        /// <summary>
        /// sequenceNumber is the tab position: 0 marks the movie as watched, 1 opens tickets, 2
        /// adds it to the wishlist. Any other value does nothing. Each handled case logs its button
        /// tag before calling the controller.
        /// </summary>
        public void TabbarItemClicked(int sequenceNumber)
        {
            switch (sequenceNumber)
            {
                case 0: // watchMovie
                AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIEDETAIL_SEEN");
                this.MovieDetailController.TapWatchedMovie(this.MovieDetail);
                break;
                case 1: // Buy tickets
                AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIEDETAIL_BUYTICKETS");
                this.MovieDetailController.NavigateToTicket();
                // Buying tickets navigates away and then finishes the current activity through the
                // listener.
                this.FinishListener.FinishActivity();
                break;
                case 2: // wishlist
                AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIEDETAIL_LIKEMOVIE");
                this.MovieDetailController.TapAddMovieToWishlist(this.MovieDetail);
                break;
            }
        }
        #endregion



        #region events
        /// <summary>
        /// A Bundle cannot hold the listener object itself. MainApplication.StoreInstanceState
        /// turns it into a string, which is saved under "FinishListener" and read back in OnCreate.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("FinishListener", MainApplication.StoreInstanceState(this.FinishListener));
            base.OnSaveInstanceState(outState);
        }
        #endregion

        #region abstract implementation
        /// <summary>
        /// Runs from OnCreateView right after Cheeseknife.Inject, so the injected views are set.
        /// The base setup runs first. Each block checks its view for null before using it.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // bottomBar
            if (this.BottomBar != null)
            {
                // The height is set from the dimension resource. The tab list shown here is
                // whatever the controller holds now; setBottomBar brings it up to date once the
                // movie arrives.
                this.BottomBar.LayoutParameters.Height = (int)this.Resources.GetDimension(Resource.Dimension.BottomBarHeight);
                if (this.MovieDetailController != null)
                {
                    this.BottomBar.SetTabbar(this.MovieDetailController.TabBarButtonList);
                }
                this.BottomBar.RequestLayout();
                this.BottomBar.InitialHeight = (int)this.Resources.GetDimension(Resource.Dimension.BottomBarHeight);
                this.BottomBar.TabbarClickedListener = this;
            }

            // scrollview
            if(this.ScrollView != null)
            {
                // BlockDescendants stops child views from taking focus, so the scroll view is not
                // pulled towards a focused child. The smooth scroll then starts the page at the
                // top.
                this.ScrollView.DescendantFocusability = DescendantFocusability.BlockDescendants;
                this.ScrollView.SmoothScrollTo(0, 0);
            }

            // initiate play button
            if(this.PlayButton != null)
            {
                // The button text is a single character rendered in the app typeface set just
                // above.
                this.PlayButton.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);
                this.PlayButton.Text = "g";
            }

            // initiate background image
            if(this.BackgroundImageThumb != null)
            {
                this.BackgroundImageThumb.SetScaleType(ImageView.ScaleType.CenterCrop);
                this.BackgroundImageBlur.SetScaleType(ImageView.ScaleType.CenterCrop);
            }
            // Adds the click handler. Initialize runs once per OnCreateView, so each newly
            // inflated button gets one handler.
            this.setPlayButton();
        }
        #endregion

        #region set layout
        /// <summary>
        /// Extends the base header with genres, scores and the info row. Each of these clears its
        /// container first, so repeated calls replace the content rather than append to it.
        /// </summary>
        protected override void setHeader()
        {
            base.setHeader();

            setGenres();
            setScore();
            setInfo();
        }

        protected override void setImageSlider()
        {
            base.setImageSlider();
            // The slider gets the media list and the controller as well.
            this.HorizontalScrollView_Images.UpdateImages(this.BaseDetail.MediaList, this.MovieDetailController);
        }
        #endregion

        #region Lifecycle Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            // savedInstanceState is null on first creation; then the listener passed to the
            // constructor is kept.
            if (savedInstanceState != null)
            {
                this.FinishListener = MainApplication.GetInstanceState(savedInstanceState.GetString("FinishListener")) as IActivityFinishListener;
            }
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.FragmentLayout_MovieDetail, container, false);
            Cheeseknife.Inject(this, view);

            Initialize();

            return view;
        }

        /// <summary>
        /// The fragment subscribes to controller events only while resumed and unsubscribes in
        /// OnPause, so a paused or destroyed view is never updated. Right after subscribing it
        /// draws the current movie with ALL, so changes made while paused are not lost. A movie
        /// still loading is drawn when the controller's update event arrives.
        /// </summary>
        public override void OnResume()
        {
            if (this.MovieDetailController != null)
            {
                this.MovieDetailController.MovieDetailsUpdatedEvent += MovieDetailUpdatedEvent;
                this.MovieDetailController.MovieDatesUpdatedEvent += movieDatesUpdated;
            }
            // The screen is drawn only if the controller already holds a movie; otherwise the
            // first update event draws it.
            if (this.MovieDetailController != null && this.MovieDetailController.Movie != null)
            {
                this.movieDetailUpdated(this.MovieDetailController.Movie, new List<MovieDetailChangedEnum> { MovieDetailChangedEnum.ALL });

                if (TicketsComponent != null)
                {
                    this.TicketsComponent.SetDetailController(this.MovieDetailController);
                }
                // The ticket list comes from the controller's current group, with the theater and
                // date dropdowns filled right after.
                this.setTickets(this.MovieDetailController.CurrentTicketGroup);
                this.setTheatherDropdown();
                this.setDatesDropdown();
            }
            base.OnResume();
        }

        public override void OnPause()
        {
            if (this.MovieDetailController != null)
            {
                this.MovieDetailController.MovieDetailsUpdatedEvent -= MovieDetailUpdatedEvent;
                this.MovieDetailController.MovieDatesUpdatedEvent -= movieDatesUpdated;
            }
            base.OnPause();
        }

        /// <summary>
        /// Clears the child views and disposes the Java peers of the injected views before the base
        /// teardown. Cheeseknife.Reset then clears the injected references, so none of them points
        /// to a destroyed view.
        /// </summary>
        public override void OnDestroyView()
        {
            this.BackgroundImageBlur.Dispose();
            this.BackgroundImageThumb.Dispose();
            this.AdditionalInfo.RemoveAllViews();
            this.AdditionalInfo.Dispose();
            this.HorizontalScrollView_Directors.RemoveAllViews();
            this.HorizontalScrollView_Directors.Dispose();
            this.HorizontalScrollView_Actors.RemoveAllViews();
            this.HorizontalScrollView_Actors.Dispose();
            this.ReviewsComponent.RemoveAllViews();
            this.ReviewsComponent.Dispose();
            this.TicketsComponent.RemoveAllViews();
            this.TicketsComponent.Dispose();
            base.OnDestroyView();
            Cheeseknife.Reset(this);
        }
        #endregion

        #region UI

        /// <summary>
        /// Builds one text block: the description, then a directors section, then an actors
        /// section, each section opened by two blank lines around a title. Example: description "A
        /// story" and directors A, B give "A story\n\n&lt;title&gt;\n\nA, B". With an empty
        /// description the text starts with the newlines.
        /// </summary>
        private void setShortContent()
        {
            var content = "";

            // Description
            if (!string.IsNullOrEmpty(this.MovieDetail.Description))
            {
                content = this.MovieDetail.Description;
            }

            // Directors
            if (this.MovieDetail.Directors != null && this.MovieDetail.Directors.Any())
            {
                content += "\n\n" + AppController.Instance.GetCopy(Constants.COPY_MOVIEDETAIL_DIRECTORS_TITLE) + "\n\n";
                int counter = 0;
                foreach(var director in this.MovieDetail.Directors)
                {
                    // The counter puts ", " in front of every name except the first.
                    content += counter == 0 ? director.UnformattedName : ", " + director.UnformattedName;
                    counter++;
                }
            }

            // Actors
            if (this.MovieDetail.Actors != null && this.MovieDetail.Actors.Any())
            {
                content += "\n\n" + AppController.Instance.GetCopy(Constants.COPY_MOVIEDETAIL_ACTORS_TITLE) + "\n\n";
                int counter = 0;
                foreach (var director in this.MovieDetail.Actors)
                {
                    content += counter == 0 ? director.UnformattedName : ", " + director.UnformattedName;
                    counter++;
                }
            }

            // The text is set with its section title in a single call, so a later rebuild replaces
            // the whole block.
            ShortContent.SetData(AppController.Instance.GetCopy(Constants.COPY_MOVIEDETAIL_SHORTCONTENT_TITLE), content);
        }

        private void setAdditionalInformation()
        {
            // Clears the container so that each call shows exactly one freshly filled info
            // container.
            this.AdditionalInfo.RemoveAllViews();

            var contentView = new View_MovieDetail_AdditionalInfo_Container(Activity);
            contentView.SetData(this.MovieDetail.AdditionalInformation);
            this.AdditionalInfo.AddView(contentView);
        }

        private void setReviews()
        {
            this.ReviewsComponent.SetData(AppController.Instance.GetCopy(Constants.COPY_MOVIEDETAIL_REVIEWS_TITLE), this.MovieDetail.Reviews);
        }

        private void setTickets(IList<TicketGroupVO> ticketGroup)
        {
            // The ticket section is always set to the linked ticket layout with IsLinked true
            // before its data is passed.
            this.TicketsComponent.Layout_Ticket = Resource.Layout.View_MovieDetail_TheatreTicketContainer_Linked;
            this.TicketsComponent.IsLinked = true;
            this.TicketsComponent.SetData(ticketGroup, this.MovieDetailController, false);
        }

        private void setTheatherDropdown()
        {
            // A null theater list leaves the dropdown as it is.
            var theaters = this.MovieDetailController.TheatersForMovie;
            if(theaters != null)
            {
                this.TicketsComponent.SetTheaterDropDown(theaters);
            }
        }

        private void setDatesDropdown()
        {
            // A null date list leaves the dropdown as it is.
            var dates = this.MovieDetailController.DatesForMovie;
            if(dates != null)
            {
                this.TicketsComponent.SetDatesDropDown(dates);
            }
        }

        private void setBottomBar()
        {
            // The tab list read in Initialize may have been built before the movie was loaded
            // (without TICKETS); the controller rebuilds it once the movie is known. A changed
            // list is drawn again, posted to the main queue, and the data is set once its items are there.
            var tabs = this.MovieDetailController.TabBarButtonList;
            // Compares tab numbers in order; a bar with no data objects counts as empty. Example:
            // the bar shows [0, 2] and the controller now holds [0, 1, 2], so the bar is rebuilt.
            if (!tabs.Select(x => x.TabBarNr).SequenceEqual(this.BottomBar.TabbarListDataObjects?.Select(x => x.TabBarNr) ?? new int[0]))
            {
                this.BottomBar.SetTabbar(tabs);
            }
            if (this.BottomBar.TabbarList.Count < tabs.Count)
            {
                // Retries every 100 ms until the bar holds at least as many items as the list;
                // only then is the movie data applied.
                this.BottomBar.PostDelayed(setBottomBar, 100);
                return;
            }
            this.BottomBar.SetData(this.MovieDetail);
        }

        private void setGenres()
        {
            this.GenreContainer.RemoveAllViews();

            View_MovieDetail_Genre genreContainer = null;
            // Switzerland gets an empty suffix and every other country gets "b". The suffix is
            // passed to each genre view.
            var iconEnding = AppController.Instance.Country == BL.Enum.CountryEnum.SWITZERLAND ? "" : "b";

            // A null genre list leaves the container empty.
            if (this.MovieDetail.Genres != null)
            {
                foreach (var genre in this.MovieDetail.Genres)
                {
                    genreContainer = new View_MovieDetail_Genre(Activity, this.MovieDetailController);
                    genreContainer.SetData(iconEnding, genre);
                    this.GenreContainer.AddView(genreContainer);
                }
            }
        }

        private void setScore()
        {
            this.ScoreContainer.RemoveAllViews();
            // Converts dp to pixels: 30dp for the IMDb icon and 20dp for the visitor icon. At
            // density 2.0 that gives 60 px and 40 px.
            var decimalImdb = (int)(30f * Context.Resources.DisplayMetrics.Density);
            var decimalMitemex = (int)(20f * Context.Resources.DisplayMetrics.Density);

            this.addScoreView(this.MovieDetail.IMDBScore, Resource.Drawable.score_imdb_thin, decimalImdb);
            this.addScoreView(this.MovieDetail.VisitorScore, Resource.Drawable.score_mitemex_thin, decimalMitemex);
        }

        private void addScoreView(double score, int resourceId, int size)
        {

            // Scores with an absolute value of 0.1 or less show nothing, so 0 adds no view. The
            // icon height is 0.8 of its width; for size 60 that is 48 high and 60 wide.
            if(Math.Abs(score) > 0.1)
            {
                var scoreView = new View_MovieDetail_Score(Activity);
                var layout = scoreView.Icon.LayoutParameters;
                layout.Height = (int)(size * 0.8);
                layout.Width = size;
                scoreView.Icon.LayoutParameters = layout;

                // The view is added to the container before its icon and text are set.
                this.ScoreContainer.AddView(scoreView);
                scoreView.SetData(resourceId, score.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the info row in a fixed order: rating images, country, duration, release date.
        /// Items are spaced 25dp apart.
        /// </summary>
        private void setInfo()
        {
            this.InfoContainer.RemoveAllViews();
            this.InfoContainer.HorizontalSpacing = (int)(25f * this.Context.Resources.DisplayMetrics.Density);
            View_MovieDetail_Info infoView = null;
            ImageView_Base ratingImage = null;

            // Movie rating from API
            if (this.MovieDetail.Ratings != null)
            {
                foreach (var rating in this.MovieDetail.Ratings)
                {
                    // Ratings without an image URL are skipped. Each image sits in its own
                    // LinearLayout as a 20dp square, stretched by FitXy.
                    if (rating.ImageUrl != null)
                    {
                        var layout = new LinearLayout(this.Context);
                        ratingImage = new ImageView_Base(this.Context);
                        var layoutDimension = (int)(20f * this.Context.Resources.DisplayMetrics.Density);

                        ratingImage.LayoutParameters = new ViewGroup.LayoutParams(layoutDimension, layoutDimension);
                        ratingImage.SetScaleType(ImageView.ScaleType.FitXy);
                        ratingImage.LoadImage(rating.ImageUrl, null, true, 0, 0);

                        layout.AddView(ratingImage);
                        this.InfoContainer.AddView(layout);
                    }
                }
            }

            // Movie details country
            if (!string.IsNullOrEmpty(this.MovieDetail.CountryName))
            {
                // The country uses an empty icon string, so only the text is passed.
                infoView = new View_MovieDetail_Info(Activity);
                infoView.SetData("", this.MovieDetail.CountryName);
                this.InfoContainer.AddView(infoView);
            }

            // Movie details duration
            if (!string.IsNullOrEmpty(this.MovieDetail.FormattedDuration))
            {
                infoView = new View_MovieDetail_Info(Activity);
                infoView.SetData("j", this.MovieDetail.Duration != 0 ? this.MovieDetail.FormattedDuration : "-");
                this.InfoContainer.AddView(infoView);
            }

            // Movie details release date
            if(!string.IsNullOrEmpty(this.MovieDetail.ReleaseDate))
            {
                var releaseDate = new TextView_Base(this.Context);
                releaseDate.Text = AppController.Instance.GetCopy(Constants.COPY_MOVIEDETAIL_RELEASE) + " " + this.MovieDetail.ReleaseDate;
                releaseDate.SetTextColor(Color.White);
                // GetDimension returns pixels, so dividing by density turns the value back into dp
                // for SetTextSize. Example: 28 px at density 2.0 gives 14dp.
                releaseDate.SetTextSize(ComplexUnitType.Dip, this.Context.Resources.GetDimension(Resource.Dimension.shortContentTextSize) / this.Context.Resources.DisplayMetrics.Density);
                releaseDate.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

                this.InfoContainer.AddView(releaseDate);
            }
        }

        /// <summary>
        /// BaseDetail is set first so MovieDetail reflects the new value. The flags are copied to
        /// an array because Contains is called on them many times. A NONE flag suppresses every
        /// redraw, even when other flags are present.
        /// </summary>
        private void movieDetailUpdated(BaseDetailVO baseDetail, IEnumerable<MovieDetailChangedEnum> changedVal)
        {
            this.BaseDetail = baseDetail;
            this.GetInitialDimensionsOfComponents();
            var changed = changedVal.ToArray();

            if(this.MovieDetail != null && !changed.Contains(MovieDetailChangedEnum.NONE))
            {
                this.PlayButton.Visibility = String.IsNullOrWhiteSpace(this.MovieDetail.VideoUrl) ? ViewStates.Gone : ViewStates.Visible;

                // ALL reloads the background if its URL changed, redraws every section and
                // returns, so the single flags below are not checked.
                if (changed.Contains(MovieDetailChangedEnum.ALL))
                {
                    // urlOfBlurredImage holds the last background URL that was loaded. The first
                    // change goes to the thumbnail and sets thumbImageLoaded; later changes go to
                    // BackgroundImage. The blurred copy is reloaded at screen size on every
                    // change.
                    if (!this.urlOfBlurredImage.Equals(this.MovieDetail.BackgroundImage))
                    {
                        this.urlOfBlurredImage = this.MovieDetail.BackgroundImage;

                        if (!this.thumbImageLoaded)
                        {
                            this.thumbImageLoaded = true;
                            this.BackgroundImageThumb.LoadImage(this.MovieDetail.BackgroundImage, null, false, 0, 0);
                        }
                        else
                        {
                            this.BackgroundImage.LoadImage(this.MovieDetail.BackgroundImage, new MyImageCallback(this), false, 0, 0);
                        }

                        this.BackgroundImageBlur.LoadBlurredImage(this.MovieDetail.BackgroundImage, 20, null, Constants_Android.SCREEN_WIDTH, Constants_Android.SCREEN_HEIGHT, false);
                    }

                    this.setTitleBar();
                    this.setHeader();
                    this.setShortContent();
                    this.setImageSlider();
                    this.setAdditionalInformation();
                    this.setReviews();
                    this.setBottomBar();
                    return;
                }

                // The same background check for partial updates. Here the image callback is
                // attached to the thumbnail load instead of the BackgroundImage load.
                if (!this.urlOfBlurredImage.Equals(this.MovieDetail.BackgroundImage))
                {
                    this.urlOfBlurredImage = this.MovieDetail.BackgroundImage;
                    if (!this.thumbImageLoaded)
                    {
                        this.thumbImageLoaded = true;
                        this.BackgroundImageThumb.LoadImage(this.MovieDetail.BackgroundImage, new MyImageCallback(this), false, 0, 0);
                    }
                    else
                    {
                        this.BackgroundImage.LoadImage(this.MovieDetail.BackgroundImage, null, false, 0, 0);
                    }

                    this.urlOfBlurredImage = this.MovieDetail.BackgroundImage;
                    this.BackgroundImageBlur.LoadBlurredImage(this.MovieDetail.BackgroundImage, 20, null, Constants_Android.SCREEN_WIDTH, Constants_Android.SCREEN_HEIGHT, false);
                }

                // ACTORS, DIRECTORS and SUMMARY all rebuild the whole short content because it is
                // one text block. If several of them are set, it is rebuilt once per flag.
                if (changed.Contains(MovieDetailChangedEnum.ACTORS))
                {
                    this.setShortContent();
                }

                if (changed.Contains(MovieDetailChangedEnum.BASIC_DATA))
                {
                    this.setTitleBar();
                }

                if (changed.Contains(MovieDetailChangedEnum.DIRECTORS))
                {
                    this.setShortContent();
                }

                if (changed.Contains(MovieDetailChangedEnum.GENRE))
                {
                    this.setGenres();
                }

                if (changed.Contains(MovieDetailChangedEnum.IMAGES))
                {
                    this.setImageSlider();
                }

                // Liked or watched changes reach the bar through setBottomBar, which passes the
                // current movie to it.
                if (changed.Contains(MovieDetailChangedEnum.LIKED) || changed.Contains(MovieDetailChangedEnum.WATCHED))
                {
                    this.setBottomBar();
                }

                if (changed.Contains(MovieDetailChangedEnum.REVIEWS))
                {
                    this.setReviews();
                }

                if (changed.Contains(MovieDetailChangedEnum.SCORE))
                {
                    this.setScore();
                }

                if (changed.Contains(MovieDetailChangedEnum.SUMMARY))
                {
                    this.setShortContent();
                }
            }
        }

        /// <summary>
        /// COLLECTING shows the ticket section with the spinner. COLLECTED hides the spinner, gives
        /// the controller to the section and fills the dates, theaters and tickets. NOT_AVAILABLE
        /// and NOT_COLLECTED hide both.
        /// </summary>
        private void movieDatesUpdated(MovieDetailController.TicketStatus status, IList<TicketGroupVO> ticketGroup)
        {
            switch (status)
            {
                case MovieDetailController.TicketStatus.COLLECTED:
                    this.TicketsComponent.Visibility = ViewStates.Visible;
                    this.Loader.Visibility = ViewStates.Gone;
                    this.TicketsComponent.SetDetailController(this.MovieDetailController);

                    this.setDatesDropdown();
                    this.setTheatherDropdown();
                    this.setTickets(ticketGroup);
                    break;
                case MovieDetailController.TicketStatus.COLLECTING:
                    this.TicketsComponent.Visibility = ViewStates.Visible;
                    this.Loader.Visibility = ViewStates.Visible;
                    break;
                case MovieDetailController.TicketStatus.NOT_AVAILABLE:
                    this.Loader.Visibility = ViewStates.Gone;
                    this.TicketsComponent.Visibility = ViewStates.Gone;
                    break;
                case MovieDetailController.TicketStatus.NOT_COLLECTED:
                    this.Loader.Visibility = ViewStates.Gone;
                    this.TicketsComponent.Visibility = ViewStates.Gone;
                    break;
            }
        }

        /// <summary>
        /// Playback depends on VideoVO, while the button's visibility depends on VideoUrl. With a
        /// VideoVO the fullscreen image activity is started; without one a short toast is shown.
        /// </summary>
        private void setPlayButton()
        {
            this.PlayButton.Click += (sender, e) =>
                              {
                                  if (this.MovieDetail != null && this.MovieDetail.VideoVO != null)
                                  {
                                      AppController.Instance.AnalyticsManager.RegisterButtonClick(this.Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIEDETAIL_        AYTRAILER_BIG");
                                      // The callback is set before StartActivity. It casts the
                                      // object it receives to the fullscreen activity, sets
                                      // trailer mode and passes the video as the only media item.
                                      NavigationBridge.FinishedNavigating = (object activityDiscover) =>
                                      {
                                              var discoverFragment = (Activity_Images_Fullscreen)activityDiscover;
                                              discoverFragment.ShowTrailer = true;
                                              discoverFragment.MediaItems = new List<BaseMediaVO>() { this.MovieDetail.VideoVO };
                                      };
                                      var intent = new Intent(this.Context, typeof(Activity_Images_Fullscreen));
                                      this.Activity.StartActivity(intent);
                                  }
                                  else
                                  {
                                      // The toast is shown only when the fragment still has an
                                      // activity that is not finishing.
                                      if (this.Activity != null && !this.Activity.IsFinishing)
                                      {
                                          Toast.MakeText(this.Activity, AppController.Instance.GetCopy(Constants.COPY_MESSAGE_NOVIDEO), ToastLength.Short).Show();
                                      }
                                  }
                              };
        }
        #endregion
    }
}
