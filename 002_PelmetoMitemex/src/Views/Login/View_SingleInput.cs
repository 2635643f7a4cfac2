/*
 * Base card for single-field login steps. It inflates a shared layout with a title, content,
 * message, Facebook login button, input container and two text links, then creates an email field
 * inside the container. It registers itself as that field's further listener, so tapping the arrow
 * calls the virtual Further that each card overrides. checkLoginState turns controller results,
 * returned directly or raised through CreateAccountFailedEvent, into loader, arrow and error
 * changes on the field. Construction runs Initialize, inflation, OnFinishInflate, UpdateView,
 * email field creation and SetBottomButtons, in that order.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.Utils.Constants;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;
using IListener = Android.Content.IDialogInterfaceOnClickListener;
using Uri = Android.Net.Uri;
using Android.Support.V7.App;


namespace Pelmeto.Mitemex.Views.Login
{
    public class View_SingleInput : LinearLayout_Base, IFurtherListener
    {
        public TextView Title { get; set; }
        public TextView Content { get; set; }
        public TextView Message { get; set; }
        public LoginButton FaceBookLoginButton { get; set; }
        public LinearLayout InputContainer { get; set; }
        public TextView AlreadyHasAccountButton { get; set; }
        public View_EditText_Login EmailField { get; set; }
        public TextView GoToRegisterButton { get; set; }
        public LoginController LoginController { get; set; }

        public AppCompatActivity MyActivity { get; private set; }

        public View_SingleInput(Context context, LoginController loginController, AppCompatActivity activity) : base(context) {
            // MyActivity must be set before Initialize, because the layout is inflated with it.
            // Initialize and the virtual methods it reaches run in subclass overrides before any
            // subclass constructor body.
            MyActivity = activity;
            LoginController = loginController;
            Initialize();
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            // A tap on the email input only switches the window to pan mode and stops, so the
            // Facebook branch below is not reached.
            if (v.Id == EmailField.InputLayout.EditText.Id)
            {
                ((AppCompatActivity)Context).Window.SetSoftInputMode(SoftInput.AdjustPan);
                return;
            }

            if (v.Id == FaceBookLoginButton.Id)
            {
                EmailField.FurtherIcon.Visibility = ViewStates.Invisible;
                EmailField.Loader.Visibility = ViewStates.Visible;
                AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_LOGIN_FACEBOOK");
                // Removing this view as listener before CallOnClick keeps the call from
                // re-entering this method. Restoring it afterwards lets the next tap reach here
                // again to swap in the loader and log the click.
                FaceBookLoginButton.SetOnClickListener(null);
                FaceBookLoginButton.CallOnClick();
                FaceBookLoginButton.SetOnClickListener(this);
            }
        }

        protected virtual void Initialize()
        {
            LoginController.CreateAccountFailedEvent += accountCreationFailed;
            Inflate(MyActivity, Resource.Layout.layout_singleInput, this);
            OnFinishInflate();
        }

        protected void checkLoginState(LoginStateEnum loginState, View_EditText_Login dropdown)
        {
            // Any earlier error is cleared first. States that only break out, such as
            // CREATE_ACCOUNT_SUCCESS, leave the loader and arrow as they were, so a loader shown
            // for LOGGING_IN stays visible.
            dropdown.HideError();

            switch (loginState)
            {
                case LoginStateEnum.LOGGING_IN:
                    dropdown.FurtherIcon.Visibility = ViewStates.Invisible;
                    dropdown.Loader.Visibility = ViewStates.Visible;
                    break;

                case LoginStateEnum.LOGGED_IN:
                    dropdown.Loader.Visibility = ViewStates.Invisible;
                    dropdown.FurtherIcon.Visibility = ViewStates.Visible;
                    break;

                case LoginStateEnum.WRONG_EMAIL_FORMAT:
                    dropdown.Loader.Visibility = ViewStates.Invisible;
                    dropdown.FurtherIcon.Visibility = ViewStates.Visible;
                    dropdown.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_EMAIL_FORMAT"));
                    break;

                case LoginStateEnum.EMPTY_EMAIL:
                    dropdown.Loader.Visibility = ViewStates.Invisible;
                    dropdown.FurtherIcon.Visibility = ViewStates.Visible;
                    dropdown.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_EMAIL"));
                    break;

                case LoginStateEnum.NO_INTERNET:
                    dropdown.Loader.Visibility = ViewStates.Invisible;
                    dropdown.FurtherIcon.Visibility = ViewStates.Visible;
                    dropdown.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_NO_INTERNET"));
                    break;

                case LoginStateEnum.UNKNOWN_ERROR:
                    dropdown.Loader.Visibility = ViewStates.Invisible;
                    dropdown.FurtherIcon.Visibility = ViewStates.Visible;
                    dropdown.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_ERROR"));
                    break;

                case LoginStateEnum.CREATE_ACCOUNT_DUPLICATE_EMAIL:
                    dropdown.Loader.Visibility = ViewStates.Invisible;
                    dropdown.FurtherIcon.Visibility = ViewStates.Visible;
                    dropdown.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_DUPLICATE_EMAIL"));
                    break;

                case LoginStateEnum.EMPTY_PASSWORD:
                case LoginStateEnum.WRONG_PASSWORD:
                case LoginStateEnum.UNKNOWN_USER:
                case LoginStateEnum.EMPTY_FACEBOOKID:
                case LoginStateEnum.CREATE_ACCOUNT_SUCCESS:

                default:
                    break;
            }
        }

        protected virtual void SetBottomButtons()
        {
            AlreadyHasAccountButton.Click += alreadyHasAccountClickedHandler;
        }

        /// <summary>
        /// Called when the email field's arrow is tapped. This base version does nothing, and the
        /// cards override it to send EmailField.Value to the controller.
        /// </summary>
        public virtual void Further()
        {

        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            AlreadyHasAccountButton.Click -= alreadyHasAccountClickedHandler;
            LoginController.CreateAccountFailedEvent -= accountCreationFailed;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Title = FindViewById<TextView>(Resource.Id.title_login);
            Content = FindViewById<TextView>(Resource.Id.content_login);
            Message = FindViewById<TextView>(Resource.Id.message_login);
            FaceBookLoginButton = FindViewById<LoginButton>(Resource.Id.loginButton_facebook_login);
            FaceBookLoginButton.SetReadPermissions(GeneralConstants.FACEBOOK_PERMISSIONS);
            InputContainer = FindViewById<LinearLayout>(Resource.Id.inputContainer_singleInput_login);
            AlreadyHasAccountButton = FindViewById<TextView_Base>(Resource.Id.textview_alreadyRegistered_login);
            GoToRegisterButton = FindViewById<TextView>(Resource.Id.textview_goToRegister_login);

            AlreadyHasAccountButton.Visibility = ViewStates.Visible;
            // The register link starts hidden; cards that need it, such as the forgot-password
            // card, show it in their own OnFinishInflate after this runs.
            GoToRegisterButton.Visibility = ViewStates.Gone;
            Message.SetTypeface(Constants_Android.TYPEFACE_BOLD, TypefaceStyle.Normal);

            // UpdateView runs before EmailField is created below, so an UpdateView that reaches
            // EmailField here would find it null; the subclass versions reach it only when their
            // card is set.
            UpdateView();

            EmailField = new View_EditText_Email(Context, true, MyActivity);
            EmailField.FurtherListener = this;
            InputContainer.AddView(EmailField);

            SetBottomButtons();
            AlreadyHasAccountButton.Visibility = ViewStates.Visible;

            // The email EditText and the Facebook button both report to this view's OnClick, which
            // tells them apart by view Id.
            EmailField.InputLayout.EditText.SetOnClickListener(this);
            FaceBookLoginButton.SetOnClickListener(this);

        }
        void alreadyHasAccountClickedHandler(object sender, EventArgs e)
        {
            LoginController.GoToLoginCard();
        }

        void accountCreationFailed(LoginStateEnum enumVal)
        {
            // Asynchronous account-creation failures go through the same mapping. For example,
            // CREATE_ACCOUNT_DUPLICATE_EMAIL hides the loader, shows the arrow and displays the
            // duplicate-email copy.
            checkLoginState(enumVal, EmailField);
        }
    }
}
