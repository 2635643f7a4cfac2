/*
 * Top bar that shows a login prompt, or the user's name with a logout prompt, and starts the
 * matching flow when tapped. UpdateLoginButton reads the controller's login state to set the label
 * text and spinner visibility. OnClick either opens the login popup or shows a confirm dialog
 * whose buttons lead to logout or cancelLogout. The dialog field holds the open dialog only from
 * OnClick until one of those handlers clears it. Touches on the label or the icon go to both
 * views, so they show their pressed colors together.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
	/// <summary>
	/// Registers itself as the label's click and touch listener in OnFinishInflate; clicks arrive
	/// in the OnClick override.
	/// </summary>
	public class View_Bar_LoginLogout : LinearLayout_Base , View.IOnTouchListener
    {
        public TextView_CustomFont Topbar_icon { get; set; }
        public TextView_Base Topbar_UserName { get; set; }
        public ProgressBar Loader { get; set; }
        public MyMitemexOverviewController Controller { get; set; }
        AlertDialog dialog;

		public event EventHandler LoginClickedEventHandler;

		/// <summary>
		/// Neither constructor inflates and initialize is empty, so the children are bound only
		/// when the view comes from XML and OnFinishInflate runs.
		/// </summary>
		public View_Bar_LoginLogout(Context context) : base(context)
		{
			initialize();
		}

		public View_Bar_LoginLogout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

        /// <summary>
        /// Example: logged in with a blank user name shows the spinner and the text " - " followed
        /// by the logout copy; with a name set, the spinner is hidden.
        /// </summary>
        public void UpdateLoginButton()
        {
            if (Controller != null && Controller.IsLoggedIn)
            {
                if (Loader != null)
                {
                    Loader.Visibility = !String.IsNullOrWhiteSpace(Controller.LoggedInUserName)
                        ? ViewStates.Gone
                        : ViewStates.Visible;
                }

                if (Topbar_UserName != null)
                {
                    Topbar_UserName.Text = Controller.LoggedInUserName + " - " + AppController.Instance.GetCopy("COPY_MYMITEMEX_LOGOUT");
                }
            }
            else
            {
                if (Loader != null)
                {
                    Loader.Visibility = ViewStates.Gone;
                }

                if (Topbar_UserName != null)
                {
                    Topbar_UserName.Text = AppController.Instance.GetCopy("COPY_MYMITEMEX_LOGIN");
                }
            }
        }

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

			Topbar_icon = FindViewById<TextView_CustomFont>(Resource.Id.Topbar_icon);
			Topbar_UserName = FindViewById<TextView_Base>(Resource.Id.Topbar_UserName);
			Loader = FindViewById<ProgressBar>(Resource.Id.loader);

			// Only the name label is made clickable; the icon gets touch events for its pressed
			// color, not clicks.
			Topbar_UserName.SetOnClickListener(this);
			Topbar_UserName.SetOnTouchListener(this);
			Topbar_icon.SetOnTouchListener(this);

			Topbar_UserName.ShowTouch = true;
			Topbar_UserName.ActionDownColor = Color.DarkGray;
			Topbar_UserName.ActionUpColor = Color.White;

			Topbar_icon.ShowTouch = true;
			Topbar_icon.ActionDownColor = Color.DarkGray;
			Topbar_icon.ActionUpColor = Color.White;

			Topbar_icon.SetTextSize(ComplexUnitType.Dip, 16);
			Topbar_UserName.SetTextSize(ComplexUnitType.Dip, 14);
		}

		private void initialize()
		{

		}

		public override void OnClick(View v)
		{
            // Controller is read without a null check here, so it must be set before the bar can
            // be tapped.
            if (!Controller.IsLoggedIn)
            {
                // Display the LoginActivity
                AppController.Instance.ShowLoginPopup(null);
                AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MYMITEMEX_LOGIN");
            }
            else
			{
                AlertDialog.Builder builder;
                // From Lollipop on, the dialog uses the platform's light material alert theme;
                // older versions use the context's default.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    builder = new AlertDialog.Builder(Context, Android.Resource.Style.ThemeMaterialLightDialogAlert);
                }
                else
                {
                    builder = new AlertDialog.Builder(Context);
                }

                dialog = builder
                    .SetMessage(AppController.Instance.GetCopy("COPY_MYMITEMEX_LOGOUT_DIALOG_MESSAGE"))
                    .SetPositiveButton(AppController.Instance.GetCopy("COPY_MYMITEMEX_LOGOUT_DIALOG_LOGOUT"), logout)
                    .SetNegativeButton(AppController.Instance.GetCopy("COPY_MYMITEMEX_LOGOUT_DIALOG_CANCEL"), cancelLogout).Show();
			}
		}

		/// <summary>
		/// Raises LoginClickedEventHandler with null arguments before Controller.Logout runs, then
		/// hides the dialog and records the analytics tag.
		/// </summary>
		void logout(Object sender, DialogClickEventArgs args)
		{
			if (LoginClickedEventHandler != null)
			{
				LoginClickedEventHandler(this, null);
			}
			
			Controller.Logout();
            dialog.Hide();
            dialog = null;
            AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MYMITEMEX_LOGOUT");
        }

        /// <summary>
        /// Clears dialog the same way as logout does, so the next OnClick builds a fresh one.
        /// </summary>
        void cancelLogout(Object sender, DialogClickEventArgs args)
        {
            dialog.Hide();
            dialog = null;
            AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MYMITEMEX_CANCELLOGOUT");
        }

        #region Implementation of IOnTouchListener

        /// <summary>
        /// The same event is fed to both views so they change color together; the name label's
        /// result decides whether the touch counts as handled.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            Topbar_icon.OnTouchEvent(e);

            return Topbar_UserName.OnTouchEvent(e);
        }

        #endregion
    }
}
