/*
 * Fragment that shows a login overlay: a title, a cancel button that closes the popup through
 * AppController, and a nested login card fragment placed in its container. The activity, login
 * controller, listener and popup content come in through the constructor and SetData. When
 * fragment state is saved they are stored as strings through MainApplication.StoreInstanceState,
 * and after recreation OnCreate looks them up again. OnCreateView builds the views, starts the
 * login on the controller and shows the card; SetData redraws immediately only once the view
 * exists.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_Login : Fragment_Base_Support, IOverlayDataholder
	{
		public override string ScreenName { get { return "/app/TAG_SUBSCREEN_OVERLAY_LOGIN"; } }

		public const float POSTER_HEIGHTWIDTHRATIO = 0.66f;

		public TextView OverlayTitle { get; set; }
		public TextView_Base Overlay_Button_CANCEL { get; set; }
		public LinearLayout LoginContainer { get; set; }

		public BasePopupContentVO PopupObject { get; set; }
		public LoginPopupContentVO LoginPopupVO {
			get { return (LoginPopupContentVO) PopupObject; }
		}

		public LoginController Controller { get; set; }
		public AppCompatActivity MyAppCompatActivity { get; set; }

		public IOverlayClickListener OverlayListener { get; set; }

		public Fragment_Init_NoCards CardLogin { get; set; }

		readonly AppController _appController = AppController.Instance;

		/// <summary>
		/// Set at the end of OnCreateView; until then SetData only stores the content.
		/// </summary>
		private bool viewInitialized;

		public View_Overlay_Login ()
		{
			initialize ();
		}

		public View_Overlay_Login (IOverlayClickListener listener, LoginController loginController, AppCompatActivity activity)
		{
			this.MyAppCompatActivity = activity;
			this.Controller = loginController;
			this.OverlayListener = listener;

			initialize ();
		}

		public void SetData (BasePopupContentVO contentVO)
		{
			PopupObject = contentVO;

			if (viewInitialized) updateView ();
		}

		public override void OnSaveInstanceState (Android.OS.Bundle outState)
		{
			// Each reference is stored under a fixed key so that OnCreate can read it back with
			// the same key after the fragment is recreated.
			outState.PutString("MyAppCompatActivity", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(this.MyAppCompatActivity));
			outState.PutString("Controller", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(this.Controller));
			outState.PutString("OverlayListener", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(this.OverlayListener));
			outState.PutString("PopupObject", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(this.PopupObject));

			base.OnSaveInstanceState(outState);
		}

		public override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			if (savedInstanceState != null)
			{
				// The result of this lookup is not assigned; instead, the activity reference is
				// taken from the fragment's current Activity, which after recreation is the new
				// host.
				global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("MyAppCompatActivity"));
				this.MyAppCompatActivity = this.Activity as AppCompatActivity;
				// The as casts leave a field null when the stored value is missing or of another
				// type, rather than throwing.
				this.PopupObject = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("PopupObject")) as BasePopupContentVO;
				this.Controller = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("Controller")) as LoginController;
				this.OverlayListener = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("OverlayListener")) as IOverlayClickListener;
			}

			base.OnCreate(savedInstanceState);
		}

		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment machinery adds the returned view to the
			// container itself.
			Android.Views.View v = inflater.Inflate(Resource.Layout.View_Overlay_Login, container, false);

			OverlayTitle = v.FindViewById<TextView>(Resource.Id.Overlay_Title);
			Overlay_Button_CANCEL = v.FindViewById<TextView_Base> (Resource.Id.Overlay_Button_CANCEL);
			LoginContainer = v.FindViewById<LinearLayout>(Resource.Id.View_Overlay_Login_LoginContainer);

			// The cancel button is optional in the layout; without it, no close handler is
			// attached.
			if (Overlay_Button_CANCEL != null)
			{
				Overlay_Button_CANCEL.ShowTouch = true;
				Overlay_Button_CANCEL.ActionUpColor = Color.White;
				Overlay_Button_CANCEL.Click += hideOverlay;
			}

			if (Controller != null) 
				Controller.StartLogin();

			// The card fragment gets the same activity and controller, so restored values reach it
			// only if OnCreate ran first, which the fragment lifecycle guarantees before
			// OnCreateView.
			CardLogin = new Fragment_Init_NoCards(this.MyAppCompatActivity, this.Controller);
			ShowFragment (Resource.Id.View_Overlay_Login_LoginContainer, CardLogin, "/app/TAG_SUBSCREEN_LOGINCARD", false, false, false); 

			// updateView reads PopupObject without a null check, so it only runs here once
			// PopupObject is set; otherwise SetData applies it later.
			if (PopupObject != null) updateView();
			viewInitialized = true;

			return v;		
		}

		public override void OnResume ()
		{
			base.OnResume ();
		}

		public override void OnPause()
		{
			base.OnPause();
		}

		private void initialize ()
		{
		}

		private void updateView ()
		{
			OverlayTitle.Text = PopupObject.Title;
			Overlay_Button_CANCEL.Text = PopupObject.CancelText;
		}

		private void okClickedHandler (object sender, EventArgs e)
		{
			OverlayListener.OkClicked ();
			OverlayListener.CloseOverlay ();
		}

		private void hideOverlay (object sender, EventArgs e)
		{
			// Closes the popup through the shared AppController rather than through the overlay
			// listener.
			_appController.ClosePopup ();
		}

	}
}
