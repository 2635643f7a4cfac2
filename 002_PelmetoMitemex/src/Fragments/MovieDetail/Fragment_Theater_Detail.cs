/*
 * Base fragment for a cinema's detail screen, built on the shared detail fragment. OnCreateView
 * inflates the layout, binds the annotated views, and calls Initialize. Initialize renders the
 * controller's current cinema through TheaterDetailUpdated, which loads the background images and
 * fills the header, image slider, prices, map and hall sections. While the fragment is resumed, it
 * listens to the controller's update event and to the program button, and it detaches both in
 * OnPause. The program button takes the user to the movies for this cinema. OnDestroyView releases
 * the background views and resets the map flag, so a rebuilt view shows the map again.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.Views;
using Pelmeto.Mitemex.Views.CustomButton;
using Pelmeto.Mitemex.Views.TheaterDetail;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using System;
using Math = System.Math;

namespace Pelmeto.Mitemex.Fragments.MovieDetail
{
    public abstract class Fragment_Theater_Detail : Fragment_Detail_Base, IMyClickListener
    {
        #region Constructors
        public Fragment_Theater_Detail() : base() { }

        public Fragment_Theater_Detail(BaseDetailController controller) : base (controller) { }

        public Fragment_Theater_Detail(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #endregion
        #region Overrides
        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_THEATER_DETAIL";
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null when BaseDetail is unset or is not a TheaterVO.
        /// </summary>
        public TheaterVO TheaterDetail
        {
            get { return BaseDetail as TheaterVO; }
        }

        public TheaterDetailController TheaterDetailController
        {
            get
            {
                return _baseDetailController as TheaterDetailController;
            }
        }

        [InjectView(Resource.Id.fragment_theater_detail_button)]
        public View_Button_Overlay_Oval TheaterDetailProgramButton { get; set; }

        [InjectView(Resource.Id.fragment_theater_detail_program_text)]
        public TextView TheaterDetailProgramText { get; set; }

        [InjectView(Resource.Id.fragment_theater_detail_header_address_line2)]
        public TextView TheaterAddressLine2 { get; set; }

        [InjectView(Resource.Id.fragment_theater_detail_prices_container)]
        public LinearLayout TheaterDetailPricesContainer { get; set; }

        [InjectView(Resource.Id.fragment_theater_detail_prices_lines)]
        public LinearLayout TheaterDetailPricesLines { get; set; }

        [InjectView(Resource.Id.fragment_theater_detail_location_container)]
        public View_TheaterDetail_Location TheaterDetailLocationContainer { get; set; }

        [InjectView(Resource.Id.fragment_theater_detail_hall_information_container)]
        public LinearLayout TheaterDetailHallInformationContainer { get; set; }
        [InjectView(Resource.Id.fragment_theater_detail_innerscrollview_container)]
        public LinearLayout InnerScrollViewContainer { get; set; }

        [InjectView(Resource.Id.fragment_theatre_detail_prices_title)]
        public TextView PricesTitle { get; set; }

        /// <summary>
        /// Reuses the base class's movie title and subtitle views for the cinema's name and first
        /// address line.
        /// </summary>
        public TextView TheaterTitle
        {
            get { return MovieTitle; }
            set { MovieTitle = value; }
        }

        public TextView TheaterAddressLine1
        {
            get { return MovieSubtitle; }
            set { MovieSubtitle = value; }
        }
        #endregion


        /// <summary>
        /// Stores the cinema as the current detail and then refreshes every section. Images are
        /// reloaded only when the background URL is non-empty and differs from the last one used.
        /// </summary>
        protected virtual void TheaterDetailUpdated(TheaterVO baseDetail)
		{
			BaseDetail = baseDetail;

			GetInitialDimensionsOfComponents ();

			if (TheaterDetail != null && !urlOfBlurredImage.Equals (TheaterDetail.BackgroundImage) && !string.IsNullOrEmpty (TheaterDetail.BackgroundImage)) {
				urlOfBlurredImage = TheaterDetail.BackgroundImage;
				// The first new URL loads only the thumbnail, with no callback. Any later new URL
				// loads the full background with this fragment as its load callback. The blurred
				// layer is reloaded at radius 20 in both cases.
				if (!thumbImageLoaded) {
					thumbImageLoaded = true;
                    BackgroundImageThumb.LoadImage (TheaterDetail.BackgroundImage, null, true, Constants_Android.SCREEN_WIDTH, Constants_Android.SCREEN_HEIGHT);
				} else {
					thumbImageLoaded = true;
                    BackgroundImage.LoadImage(TheaterDetail.BackgroundImage, new Pelmeto.Mitemex.PicassoExtension.MyImageCallback(this), true, Constants_Android.SCREEN_WIDTH, Constants_Android.SCREEN_HEIGHT);
				}
				BackgroundImageBlur.LoadBlurredImage (TheaterDetail.BackgroundImage, 20, null, Constants_Android.SCREEN_WIDTH, Constants_Android.SCREEN_HEIGHT, true);

			}

			setTitleBar ();
			setHeader ();
			// The slider, prices, location and hall helpers read TheaterDetail without a null
			// check, so they are skipped when no cinema is set.
			if (TheaterDetail == null)
				return;
			setImageSlider();
			setPrices();
			setLocation();
			setHallInformation();
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate (Resource.Layout.fragment_theaterdetails, container, false);
            // Fills every InjectView property from the inflated view. This must run before
            // Initialize, which uses those views.
            Cheeseknife.Inject(this, view);

			TitleBarLoader = view.FindViewById<Android.Widget.ProgressBar> (Resource.Id.fragment_detail_comingsoon_title_bar_loader);
			if (TitleBarLoader != null) {
				TitleBarLoader.Visibility = ViewStates.Invisible;
			}

			Initialize ();

			TheaterDetailProgramText.Text = AppController.Instance.GetCopy ("COPY_THEATERDETAIL_PROGRAMMATION");

			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
		}

		public override void OnResume()
		{
			base.OnResume ();

			// Listeners are attached here and removed in OnPause, so clicks and controller updates
			// reach the fragment only while it is resumed.
			if (TheaterDetailProgramButton != null) {
				TheaterDetailProgramButton.MyClickListener = this;
			}

			if(TheaterDetailController != null)
			{
				// Subscribes with a named method rather than a lambda, so the matching -= in
				// OnPause removes the same delegate.
				TheaterDetailController.TheaterDetailsUpdatedEvent += theaterDetailsUpdatedHandler;
			}
		}

		public override void OnPause()
		{
			base.OnPause ();

			if (TheaterDetailProgramButton != null) {
				TheaterDetailProgramButton.MyClickListener = null;
			}

			if(TheaterDetailController != null)
			{
				TheaterDetailController.TheaterDetailsUpdatedEvent -= theaterDetailsUpdatedHandler;
			}
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
            BackgroundImageBlur.Dispose();
            BackgroundImageThumb.Dispose();
            // Lets setLocation show the map again when the view is rebuilt.
            mapInitialized = false;
        
            Cheeseknife.Reset(this);
		}
		#region IMyClickListener implementation

		public void OnClick ()
		{
			// Detaching the listener stops repeated taps from navigating twice. It is attached
			// again by OnResume or the next setHeader.
			TheaterDetailProgramButton.MyClickListener = null;
			TheaterDetailController.GoToMoviesMatchingTheater ();
			AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_THEATERDETAIL_PROGRAMMATION");
		}

		#endregion

		protected override void Initialize ()
		{
			base.Initialize ();

			// TheaterDetailController may be null here; a null cinema skips the helpers that
			// dereference TheaterDetail.
			TheaterDetailUpdated (TheaterDetailController?.Theater);
			// Returns the content to the top after it has been filled.
			ScrollView?.SmoothScrollTo (0, 0);

			if(PricesTitle != null)
			{
				PricesTitle.Text = AppController.Instance.GetCopy("COPY_THEATERDETAIL_PRICES");
			}
		}

		protected override void setHeader()
		{
			if(TheaterDetail != null)
			{
				TheaterTitle.Text = TheaterDetail.Title;
				TheaterAddressLine1.Text = TheaterDetail.Address;
				TheaterAddressLine2.Text = TheaterDetail.PostalCode + " " + TheaterDetail.City;
			}
			// Runs even when there is no cinema, so the program button is always wired after a
			// header refresh.
			TheaterDetailProgramButton.MyClickListener = this;
			updateHeader = true;
		}

		protected override void setImageSlider ()
		{
			base.setImageSlider ();

			// Slider images come from the cinema's media list. The call is skipped when the slider
			// view is absent.
			HorizontalScrollView_Images?.UpdateImages(TheaterDetail.MediaList, TheaterDetailController);
		}

		void theaterDetailsUpdatedHandler(TheaterVO theater) => TheaterDetailUpdated(theater);

		void setPrices()
		{
			// A null or empty price list hides the whole prices block. Otherwise old rows are
			// cleared and one row is inflated per price, so three prices give three rows.
			if(TheaterDetail.Prizes != null && TheaterDetail.Prizes.Count > 0)
			{
				TheaterDetailPricesLines.RemoveAllViews ();
				TheaterDetailPricesContainer.Visibility = ViewStates.Visible;

				var inflater = (LayoutInflater)Context.GetSystemService (Context.LayoutInflaterService);

				foreach(var price in TheaterDetail.Prizes)
				{
					var priceRowView = (CellTheaterDetailPriceLine)inflater.Inflate (Resource.Layout.cell_theaterdetails_price_row, TheaterDetailPricesLines, false);
					priceRowView.SetData (price.FormattedPrice, price.Description);
					TheaterDetailPricesLines.AddView (priceRowView);
				}
			}
			else
			{
				TheaterDetailPricesContainer.Visibility = ViewStates.Gone;
			}
		}

        /// <summary>
        /// True once the map has been shown for the current view. It keeps setLocation from adding
        /// the map again on later updates.
        /// </summary>
        private bool mapInitialized;

		void setLocation()
		{
			// A cinema without an address hides the location section entirely.
			if(string.IsNullOrEmpty(TheaterDetail.Address))
			{
				TheaterDetailLocationContainer.Visibility = ViewStates.Gone;
				return;
			}

			if (!mapInitialized)
			{
				// The map is skipped when both coordinates are within 0.1 of zero. For example,
				// (0.05, 0.02) skips the map and (52.1, 4.3) shows it. mapInitialized stays false
				// on a skip, so a later update with other coordinates can still show the map.
				if (!(Math.Abs(TheaterDetail.Latitude) < 0.1 && Math.Abs(TheaterDetail.Longitude) < 0.1))
				{
					mapInitialized = true;
					TheaterDetailLocationContainer.MyActivity = this.Activity;
					TheaterDetailLocationContainer.ShowMap(ChildFragmentManager, TheaterDetail);
				}
			}
		}

		void setHallInformation()
		{
			// All screens are shown in one inflated view, which replaces any earlier one. With no
			// screens, the section is hidden.
			if(TheaterDetail.Screens != null && TheaterDetail.Screens.Count > 0)
			{
				TheaterDetailHallInformationContainer.RemoveAllViews ();

				var inflater = (LayoutInflater)Context.GetSystemService (Context.LayoutInflaterService);
				var view = (View_TheaterDetail_Hall_Information)inflater.Inflate (Resource.Layout.view_theaterdetail_hall_information, TheaterDetailHallInformationContainer, false);
				view.SetData (TheaterDetail.Screens);

                TheaterDetailHallInformationContainer.AddView (view);

                TheaterDetailHallInformationContainer.Visibility = ViewStates.Visible;
			}
			else
			{
				TheaterDetailHallInformationContainer.Visibility = ViewStates.Gone;
			}
		}

	}
}
