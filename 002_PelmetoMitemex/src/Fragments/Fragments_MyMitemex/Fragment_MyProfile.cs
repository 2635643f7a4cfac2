/*
 * Builds the profile screen from three collaborators: a link controller that supplies the title,
 * email and option list, an overview controller that drives the login/logout bar, and a finish
 * listener. The three arrive through the constructor. OnSaveInstanceState stores each one through
 * MainApplication under a fixed key, and OnCreate reads them back before the base OnCreate runs,
 * so a recreated fragment recovers them. OnCreateView fills the header texts and hides the bar for
 * the terms controller. It then rebuilds the option buttons, one per entry in the controller's
 * options list. Between OnResume and OnPause, a tap on the bar's login button asks the finish
 * listener to end the activity.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.Views.MyMitemex;

using Com.Lilarcor.Cheeseknife;


using Mitemex.Droid.Pelmeto;


namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{
    /// <summary>
    /// The controllers and finish listener must be supplied by the three-argument constructor or
    /// restored from saved state. OnCreateView and the logout handler depend on them.
    /// </summary>
    public class Fragment_MyProfile : Fragment_Base_Support
    {
        #region GETTERS AND SETTERS

        public override string ScreenName {
            get { return "/app/TAG_SUBSCREEN_MYPROFILE"; }
        }

        /// <summary>
        /// Found by id in OnCreateView rather than injected, and its Controller is assigned there.
        /// </summary>
        public View_Bar_LoginLogout LoginLogoutBar { get; set; }

        [InjectView(Resource.Id.MyProfile_MyProfileOptions_Container)]
        public LinearLayout FunctionsContainer { get; set; }

        [InjectView(Resource.Id.MyProfile_EmailInformation_UserInformationText)]
        public TextView Topbar_UserInformationText { get; set; }

        [InjectView(Resource.Id.MyProfile_ProfileOptions_EmailInformation_EmailText)]
        public TextView Topbar_UserEmailText { get; set; }

        /// <summary>
        /// Declared as the base link controller type; OnCreateView checks whether it is a
        /// TermsDetailController to decide if the login bar is shown.
        /// </summary>
        public BaseMymitemexLinkController MyProfileController { get; private set; }
       
        public MyMitemexOverviewController MyMitemexOverviewController { get; private set; }

        /// <summary>
        /// Invoked by logoutClickedHandler to close the hosting activity.
        /// </summary>
        public IActivityFinishListener FinishListener { get; set; }

        #endregion

        #region CONSTRUCTORS 

        public Fragment_MyProfile() { }

        public Fragment_MyProfile(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Fragment_MyProfile(BaseMymitemexLinkController controller, MyMitemexOverviewController myMitemexOverviewController, IActivityFinishListener finishListener)
        {
            MyProfileController = controller;
            MyMitemexOverviewController = myMitemexOverviewController;
            FinishListener = finishListener;
        }
        #endregion

        #region LIFECYCLE METHODS 

		/// <summary>
		/// Each object goes through MainApplication.StoreInstanceState, and the returned string is
		/// put in the bundle. OnCreate reads back with the same three keys, so a key renamed here
		/// must also change there.
		/// </summary>
		public override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutString ("MyProfileController", MainApplication.StoreInstanceState (MyProfileController));
            outState.PutString ("MyMitemexOverviewController", MainApplication.StoreInstanceState (MyMitemexOverviewController));
            outState.PutString ("FinishListener", MainApplication.StoreInstanceState (FinishListener));
            
			base.OnSaveInstanceState (outState);
		}

        public override void OnCreate(Bundle savedInstanceState)
        {
			// Only runs on recreation. The as-casts leave a property null if the restored object
			// is not of the expected type.
			if (savedInstanceState != null) {
                MyProfileController = MainApplication.GetInstanceState (savedInstanceState.GetString ("MyProfileController")) as BaseMymitemexLinkController;
                MyMitemexOverviewController = MainApplication.GetInstanceState(savedInstanceState.GetString("MyMitemexOverviewController")) as MyMitemexOverviewController; 
                FinishListener = MainApplication.GetInstanceState(savedInstanceState.GetString("FinishListener")) as IActivityFinishListener;
			}
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Fragment_MyProfile, container, false);

            //Inflate all UI components.
            Cheeseknife.Inject(this, view);

            LoginLogoutBar = view.FindViewById<View_Bar_LoginLogout>(Resource.Id.MyMitemexLoginLogoutBar);
            // The bar's controller is assigned before UpdateLoginButton is called.
            LoginLogoutBar.Controller = MyMitemexOverviewController;
            LoginLogoutBar.UpdateLoginButton();
            // The null-conditional accesses leave both texts null when no profile controller is
            // present.
            Topbar_UserInformationText.Text = MyProfileController?.Title;
            Topbar_UserEmailText.Text = MyProfileController?.LoggedInEmail;

            // The terms screen hides the login/logout bar entirely (Gone, so it takes no layout
            // space).
            if (MyProfileController is TermsDetailController)
            {
                LoginLogoutBar.Visibility = ViewStates.Gone;
            }

            // Passes the controller's option list, or null if there is no controller.
            setFunctions(this.MyProfileController?.MyProfileOptionsList);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribed only while resumed; OnPause removes it, so repeated resumes attach it
            // once each.
            LoginLogoutBar.LoginClickedEventHandler += logoutClickedHandler;
        }

        public override void OnPause()
        {
            base.OnPause();

            LoginLogoutBar.LoginClickedEventHandler -= logoutClickedHandler;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Cheeseknife.Reset(this);
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Clears the container first, so a repeated call does not stack duplicate buttons. Each
        /// option becomes a button with a zero-based position, so three options give buttons at
        /// positions 0, 1 and 2. An option that is not a MyMitemexProfileItemVO reaches SetData as
        /// null.
        /// </summary>
        private void setFunctions(IList<BaseCollectionVO> functions)
        {
            FunctionsContainer.RemoveAllViews();
            View_MyMitemex_Function_Button functionButton = null;

            var counter = 0;
            foreach (BaseCollectionVO function in functions)
            {
                functionButton = new View_MyMitemex_Function_Button(Activity, counter, MyProfileController);

				functionButton.SetData(function as MyMitemexProfileItemVO);
                FunctionsContainer.AddView(functionButton);
                counter++;
            }

        }   

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Wired to the bar's LoginClickedEventHandler; it ends the hosting activity through the
        /// finish listener.
        /// </summary>
        private void logoutClickedHandler(object sender, EventArgs e)
        {
			FinishListener.FinishActivity ();
        }
        #endregion
    }
}
