/*
 * Tablet "My" overview screen. It shows a header with the login state and one profile button per
 * entry in the overview controller's collection. Views are bound by Cheeseknife injection in
 * OnCreateView and released in OnDestroyView. The controller comes from the constructor or from
 * saved instance state. Between OnResume and OnPause the fragment listens for login clicks and for
 * new collections from the controller; either one refreshes the header, and a new collection
 * rebuilds the button list. makeList reuses existing button views and trims any extras, so
 * repeated reloads do not pile up views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.Views.MyMitemex;
using Pelmeto.Utils;
using Mitemex.Droid;
using Com.Lilarcor.Cheeseknife;
using Pelmeto.Mitemex.Views.ImageViews;
using Android.Widget;
using Pelmeto.Mitemex.BL.Enum;
using Android.Graphics;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex.MyKinepoilisOverview {
	public class Fragment_MyMitemex_Tablet : Fragment_Base_Support {

		#region Properties

		public override string ScreenName {
			get {
				return "PTAG_MYMITEMEX";
			}
		}
		/// <summary>
		/// The controller is the only data source. It stays null if neither the constructor nor
		/// saved state supplied it, and every use checks for that except the button's IsLoggedIn
		/// cast in setheader.
		/// </summary>
		BaseOverviewController myController;

		[InjectView (Resource.Id.scrollProfile)]
		ScrollView MyScrollView { get; set; }

		[InjectView (Resource.Id.lytMyMitemexContainer)]
		LinearLayout MyFunctionsContainer { get; set; }

		[InjectView (Resource.Id.txtMyMitemexTitle)]
		TextView Title { get; set; }

		[InjectView (Resource.Id.txtMyMitemexSubTitle)]
		TextView SubTitle { get; set; }

		[InjectView (Resource.Id.btnMyMitemexProfile)]
		View_Bar_LoginLogout LoginLogoutButton { get; set; }

		[InjectView(Resource.Id.imgBackground)]
		ImageView_Base BackgroundImage { get; set; }

		#endregion

		#region Constructor

		public Fragment_MyMitemex_Tablet() { }
		public Fragment_MyMitemex_Tablet(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Fragment_MyMitemex_Tablet(BaseOverviewController myController) {
			this.myController = myController;
		}
		#endregion
		 
		#region Statemanagement

		public override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutString ("myController", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState (myController));

			base.OnSaveInstanceState (outState);
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			// The controller is restored before base.OnCreate so it is already set when later
			// lifecycle steps read it.
			if (savedInstanceState != null){
				myController = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState (savedInstanceState.GetString("myController")) as BaseOverviewController;
			}

			base.OnCreate (savedInstanceState);
		}

		#endregion

		#region Lifecycle

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = inflater.Inflate (Resource.Layout.view_mymitemex, container, false);
			// Fills every [InjectView] property from the inflated view; the members below depend
			// on that having happened.
			Cheeseknife.Inject (this, v);

			// The profile column takes 45% of the screen width, for example 720 px on a 1600 px
			// wide tablet.
			MyScrollView.LayoutParameters.Width = (int)(Pelmeto.Utils.Constants_Android.SCREEN_WIDTH * 0.45f);

			BackgroundImage.LoadFile ("Mitemex/Images/", Pelmeto.Utils.Constants_Android.BACKGROUND_SNAPSHOT_URL, ".jpg");

			if (myController?.BaseCollectionList != null) {
				makeList (myController.BaseCollectionList.ToList());

				// Looks up the same id the injection already bound, replacing the property with
				// the view found here.
				LoginLogoutButton = v.FindViewById<View_Bar_LoginLogout> (Resource.Id.btnMyMitemexProfile);
				if (LoginLogoutButton != null) {
					// The cast assumes the overview controller is a MyMitemexOverviewController;
					// any other controller type throws here.
					LoginLogoutButton.Controller = (MyMitemexOverviewController)myController;
				}
			}

			var parameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			LoginLogoutButton.Topbar_UserName.LayoutParameters = parameters;
			// 8 dp of vertical padding, converted to pixels by density: 16 px at density 2.
			var translation = (int)(8 * this.Context.Resources.DisplayMetrics.Density);
			LoginLogoutButton.Topbar_UserName.SetPadding(LoginLogoutButton.Topbar_UserName.PaddingLeft,
				translation, LoginLogoutButton.Topbar_UserName.PaddingRight, translation);
			LoginLogoutButton.Topbar_UserName.Gravity = GravityFlags.Center;

			if (AppController.Instance.Country == CountryEnum.SWITZERLAND) {
				// Invisible rather than Gone, so the header layout keeps the button's space.
				LoginLogoutButton.Visibility = ViewStates.Invisible;
			}

			setheader ();
			return v;
		}

		public override void OnDestroyView ()
		{
			Cheeseknife.Reset (this);
			base.OnDestroyView ();
		}

		#endregion

		public override void OnResume ()
		{
			base.OnResume ();
			// Each resume adds one subscription and OnPause removes it, so a fragment that is
			// paused and resumed keeps a single handler on each event.
			if (LoginLogoutButton != null)
				LoginLogoutButton.LoginClickedEventHandler += loginClickedHandler;

			if (this.myController != null) 
				this.myController.DataCollectionCollectedEvent += DataCollectionCollectedHandler;
			
			// Picks up changes made while the screen was not visible, then refreshes the header
			// for the current login state.
			checkListReload ();
			setheader ();
		}

		public override void OnPause ()
		{
			base.OnPause ();
			// Unlike OnResume the button has no null check, so a null button throws here.
			LoginLogoutButton.LoginClickedEventHandler -= loginClickedHandler;
			if (this.myController != null)
				this.myController.DataCollectionCollectedEvent -= DataCollectionCollectedHandler;
		}

		#region MyMitemex

		private void checkListReload(){
			if (myController == null) {
				return;
			}

			// Rebuilds only when the controller asks for it; otherwise the list built earlier
			// stays as it is.
			if (myController.MustReloadOnSight) {
				if (LoginLogoutButton != null)
				LoginLogoutButton.UpdateLoginButton ();


				makeList (myController.BaseCollectionList.ToList());
			}
		}

		/// <summary>
		/// Raised by the controller with a new collection; the header is refreshed too because the
		/// login state may have changed with it.
		/// </summary>
		void DataCollectionCollectedHandler (IEnumerable<BaseCollectionVO> dataList)
		{
			setheader ();
			makeList (dataList.ToList());
		}

		void loginClickedHandler(object sender, EventArgs e){
			LoginLogoutButton.UpdateLoginButton ();
		}
		#endregion

		#region Logic

		/// <summary>
		/// The login button is refreshed even when there is no controller; the rest of the header
		/// needs the controller as a MyMitemexOverviewController.
		/// </summary>
		private void setheader(){
			LoginLogoutButton.UpdateLoginButton ();
			if (myController == null) {
				return;
			}
			if (!((MyMitemexOverviewController)myController).IsLoggedIn) {
				LoginLogoutButton.SetBackgroundResource (Resource.Drawable.icon_avatar_inverted);
				Title.Text = AppController.Instance.GetCopy ("MY_MITEMEX_PLEASE_LOG_IN_TITLE");
				SubTitle.Text = AppController.Instance.GetCopy ("MY_MITEMEX_PLEASE_LOG_IN_SUBTITLE");
			} else {
				LoginLogoutButton.SetBackgroundResource (Resource.Drawable.icon_mymitemex_profileimage);
				Title.Text = ((MyMitemexOverviewController)myController).LoggedInUserName;
				SubTitle.Text = "";
			}
		}

		/// <summary>
		/// Existing child views are rebound in place; only items beyond the current child count
		/// inflate a new button with a 15 dp top margin. Only newly inflated buttons get
		/// MyController. Children past the item count are then removed, so an empty list clears the
		/// container.
		/// </summary>
		private void makeList (IList<BaseCollectionVO> functions) {
			LayoutInflater inflater = (LayoutInflater)Context.GetSystemService (Android.Content.Context.LayoutInflaterService);
			int i = 0;
			foreach (BaseCollectionVO item in functions) {

				View_MyMitemex_ProfileButton profileButton;
				// Assumes every child already in the container is a profile button, since it is
				// cast without a check.
				if (MyFunctionsContainer.ChildCount > i) {
					profileButton = (View_MyMitemex_ProfileButton)MyFunctionsContainer.GetChildAt (i);
					profileButton.SetData (item);
				} else {
					profileButton = (View_MyMitemex_ProfileButton)inflater.Inflate (Resource.Layout.view_mymitemex_profilebutton, MyFunctionsContainer, false);
					profileButton.MyController = myController;
					profileButton.SetData (item);
					LinearLayout.LayoutParams par = (LinearLayout.LayoutParams)profileButton.LayoutParameters;
					par.SetMargins (0, (int)(this.Context.Resources.DisplayMetrics.Density * 15f), 0, 0);
					profileButton.LayoutParameters = par;
					MyFunctionsContainer.AddView (profileButton);
				}
				i++;
			}

			if (MyFunctionsContainer.ChildCount > functions.Count) {
				// Removes from the end so the remaining indices stay valid. With 5 children and 3
				// items, index 4 is removed, then index 3.
				for (int k = MyFunctionsContainer.ChildCount-1; k >= functions.Count; k--) {
					MyFunctionsContainer.RemoveViewAt (k);
				}
			}
		}

		#endregion
	}
}
