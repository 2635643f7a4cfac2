/*
 * Create-account card built on the single-input layout, with Facebook login alongside email.
 * Further sends the typed email to LoginController.CreateAccount and shows the state through the
 * shared handler. Binding also registers a FacebookCallback; on success it passes the access token
 * to LoginController.Login as a Facebook login and shows the result through this class's own state
 * handler. Cancel and error only log and bring back the arrow that the Facebook button click
 * replaced with the loader.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Android.Views.InputMethods;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Login;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Content.Res;
using Android.Widget;
using Android.Text;

namespace Pelmeto.Mitemex.Views.Login
{
	public class View_Register : View_SingleInput, IFurtherListener
	{
		FacebookCallback<LoginResult> loginCallback;

		public ICallbackManager CallbackManager { get; private set; }

		public CreateAccountStepVO CreateCardAccountCard {
			get {
				// Null when DataObject is not a CreateAccountStepVO, and UpdateView then only
				// logs.
				return DataObject as CreateAccountStepVO;
			}
		}

		public View_Register(FragmentActivity activity, LoginController loginController, AppCompatActivity myActivity) : base(activity, loginController, myActivity) { }

		public override void Further()
		{
			LoginStateEnum loginState = LoginController.CreateAccount(EmailField.Value);
			checkLoginState(loginState, EmailField);
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			// Binding runs from the base constructor, so the Facebook callback is built and
			// registered before the view is shown.
			setUpCallback();
		}

		public override void UpdateView()
		{
			if (CreateCardAccountCard != null) {
				Title.Text = CreateCardAccountCard.Title;

				if (!string.IsNullOrEmpty(CreateCardAccountCard.Content)) {
					Content.Text = CreateCardAccountCard.Content;
					Content.Visibility = Android.Views.ViewStates.Visible;
				}
				else {
					Content.Visibility = Android.Views.ViewStates.Gone;
				}

				if (!string.IsNullOrEmpty(CreateCardAccountCard.SubTitle)) {
					Message.Text = CreateCardAccountCard.SubTitle;
					Message.Visibility = Android.Views.ViewStates.Visible;
				}
				else {
					Message.Visibility = Android.Views.ViewStates.Gone;
				}

				EmailField.SetData(this.CreateCardAccountCard.EmailDefaultText);

				SpannableString content = new SpannableString(CreateCardAccountCard.AlreadyAccountButtonLabel);
				content.SetSpan(new UnderlineSpan(), 0, content.Length(), SpanTypes.InclusiveExclusive);
				AlreadyHasAccountButton.TextFormatted = content;
			}
			else {
				BzLogging.Log("LOG: " + "CreateCardAccountCard IS NULL IN VIEW_REGISTER.CS", "DEBUG", false, false);
			}
		}

		void setUpCallback()
		{
			// On success, the result of LoginController.Login goes through the one-argument
			// checkLoginState below, which resets the field before applying the state; cancel and
			// error ignore their arguments.
			loginCallback = new FacebookCallback<LoginResult> {
				HandleSuccess = loginResult => { checkLoginState(LoginController.Login(loginResult.AccessToken.Token, LoginThirdPartyEnum.FACEBOOK)); },
				HandleCancel = () => { handleCancelFBLogin(); },
				HandleError = loginError => { handleErrorFBLogin(); },
			};

			// Registration happens only when the hosting Activity_Base has a CallbackManager;
			// without one the callback is built but never receives results.
			if ((Context as Activity_Base).CallbackManager != null)
				LoginManager.Instance.RegisterCallback((Context as Activity_Base).CallbackManager, loginCallback);
		}

		void handleCancelFBLogin()
		{
			BzLogging.Log("LOG: " + "CANCEL LOGIN", "DEBUG", false, false);

			// Undoes the loader swap made when the Facebook button was tapped in
			// View_SingleInput.OnClick.
			EmailField.FurtherIcon.Visibility = ViewStates.Visible;
			EmailField.Loader.Visibility = ViewStates.Invisible;
		}

		void handleErrorFBLogin()
		{
			BzLogging.Log("LOG: " + "FAILED LOGIN", "DEBUG", false, false);

			// Same restoration as a cancelled login; the FacebookException is not inspected.
			EmailField.FurtherIcon.Visibility = ViewStates.Visible;
			EmailField.Loader.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Facebook-login variant of the base state handler; every state except LOGGING_IN hides
		/// the loader.
		/// </summary>
		void checkLoginState(LoginStateEnum loginState)
		{
			// The field is reset first, so any state not named below, such as
			// CREATE_ACCOUNT_DUPLICATE_EMAIL, ends with no error, the loader hidden and the arrow
			// shown.
			EmailField.HideError();
			EmailField.Loader.Visibility = ViewStates.Invisible;
			EmailField.FurtherIcon.Visibility = ViewStates.Visible;

			switch (loginState) {
				case LoginStateEnum.LOGGING_IN:
					EmailField.FurtherIcon.Visibility = ViewStates.Invisible;
					EmailField.Loader.Visibility = ViewStates.Visible;
					break;
				case LoginStateEnum.LOGGED_IN:
					EmailField.Loader.Visibility = ViewStates.Invisible;
					EmailField.FurtherIcon.Visibility = ViewStates.Visible;
					break;
				case LoginStateEnum.WRONG_EMAIL_FORMAT:
					EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_EMAIL_FORMAT"));
					break;
				case LoginStateEnum.EMPTY_EMAIL:
					EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_EMAIL"));
					break;
				case LoginStateEnum.NO_INTERNET:
					EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_NO_INTERNET"));
					break;
				case LoginStateEnum.EMPTY_PASSWORD:
					EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_PASSWORD"));
					break;
				case LoginStateEnum.UNKNOWN_ERROR:
					EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_ERROR"));
					break;
			}
		}
	}
}
