/*
 * Login card offering e-mail and password sign-in plus a Facebook button. It reports progress by
 * switching the password field between its forward icon and a loader, and shows error copy under
 * either field. The constructor that takes a controller and an activity subscribes to the
 * controller's failure event and the user controller's login event, inflates the layout and runs
 * OnFinishInflate, which builds both input fields, registers the Facebook callback and wires the
 * buttons. Manual logins go through Further and Facebook logins through the callback; both end in
 * checkLoginState, and the subscriptions are removed on detach.
 */
using Android.Content;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Views.Login;
using Android.Support.V7.App;
using Pelmeto.Mitemex.BL.VO.Login;
using Xamarin.Facebook;
using Android.Runtime;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;
using Pelmeto.Mitemex.Views.TextViews;
using System;
using static Android.Views.View;
using Pelmeto.Mitemex.Utils.Constants;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Android.App;

namespace Pelmeto.Mitemex.Views.Login
{
    public class View_Login : LinearLayout_Base, IOnKeyListener, IFurtherListener
    {
        /// <summary>
        /// Built in setUpCallback and registered with the Facebook LoginManager only when the
        /// hosting activity exposes a callback manager.
        /// </summary>
        FacebookCallback<LoginResult> loginCallback;
        public LoginStepVO LoginCard { get; set; }
        public LoginController Controller { get; set; }

        /// <summary>
        /// Used as the inflation context and handed to both input fields; only the controller
        /// constructor assigns it.
        /// </summary>
        public AppCompatActivity MyActivity { get; private set; }
        public TextView Title { get; private set; }
        public LoginButton FaceBookLoginButton { get; private set; }
        public LinearLayout InputContainer { get; private set; }
        public TextView_Base RegisterButton { get; private set; }
        public TextView_Base ForgotPasswordButton { get; private set; }
        public View_EditText_Login EmailField { get; private set; }
        public View_EditText_Login PasswordField { get; private set; }

        public View FBLoginTouchZone { get; set; }

        public View_Login(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Only this constructor runs initialize, and Controller must be assigned before that call
        /// because initialize subscribes to its failure event straight away.
        /// </summary>
        public View_Login(Context context, LoginController loginController, AppCompatActivity activity) : base(context)
        {
            this.MyActivity = activity;
            this.Controller = loginController;
            initialize();
        }

        public View_Login(Context context, LoginStepVO loginCard) : base(context)
        {
        }

        public View_Login(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_Login(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_Login(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Handler called from ViewEditText.
        /// </summary>
        public void Further()
        {
            // The password goes with the e-mail the controller kept; the result is shown through
            // checkLoginState.
            LoginStateEnum result = Controller.ManualLogin(PasswordField.Value);
            checkLoginState(result);
        }

        public void SetData(LoginStepVO loginCard)
        {
            // Stores the card before UpdateView, which leaves the view untouched while LoginCard
            // is null.
            this.LoginCard = loginCard;
            UpdateView();
        }

        public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Enter moves focus to the password field. The method returns true for every key,
            // Enter or not, so each key event is reported as consumed.
            if (keyCode == Keycode.Enter)
            {
                PasswordField.RequestFocus();
            }

            return true;
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            // Only the Facebook button is handled here: the loader is shown and the click is
            // logged before the SDK login starts.
            if (v.Id == FaceBookLoginButton.Id)
            {
                PasswordField.FurtherIcon.Visibility = ViewStates.Invisible;
                PasswordField.Loader.Visibility = ViewStates.Visible;

                AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_LOGIN_FACEBOOK");

                // Clearing the listener keeps CallOnClick from dispatching back into this method,
                // which would repeat without end; the listener is restored afterwards for the next
                // click.
                FaceBookLoginButton.SetOnClickListener(null);
                FaceBookLoginButton.CallOnClick();
                FaceBookLoginButton.SetOnClickListener(this);
            }
        }

        public override void UpdateView()
        {
            // Without a card nothing changes, so the labels keep what the layout or an earlier
            // card set.
            if (LoginCard != null)
            {
                Title.Text = LoginCard.Title;

                EmailField.SetData(LoginCard.EmailDefaultText);
                PasswordField.SetData(LoginCard.PasswordDefaultText);

                FaceBookLoginButton.Text = LoginCard.LoginWithFacebookButtonLabel;

                // The span runs from 0 to the string length, so the whole label is underlined. For
                // example, a 12-character label gets one span over indices 0 to 12; with
                // InclusiveExclusive, text inserted at the start would join the span but text
                // appended at the end would not.
                SpannableString newRegisterButtonText = new SpannableString(LoginCard.RegisterButtonLabel);
                newRegisterButtonText.SetSpan(new UnderlineSpan(), 0, newRegisterButtonText.Length(),
                    SpanTypes.InclusiveExclusive);

                RegisterButton.TextFormatted = newRegisterButtonText;

                SpannableString newNoAccountButtonText = new SpannableString(LoginCard.ForgotPasswordButtonLabel);
                newNoAccountButtonText.SetSpan(new UnderlineSpan(), 0, newNoAccountButtonText.Length(),
                    SpanTypes.InclusiveExclusive);

                ForgotPasswordButton.TextFormatted = newNoAccountButtonText;

            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            
            ((AppCompatActivity)Context).Window.SetSoftInputMode(SoftInput.AdjustPan);

            Title = FindViewById<TextView>(Resource.Id.viewLogin_title);
            FaceBookLoginButton = FindViewById<LoginButton>(Resource.Id.btn_facebook_login);
            InputContainer = FindViewById<LinearLayout>(Resource.Id.inputContainer);
            RegisterButton = FindViewById<TextView_Base>(Resource.Id.viewLogin_register);
            ForgotPasswordButton = FindViewById<TextView_Base>(Resource.Id.viewLogin_forgotPassword);

            // Runs after the Facebook button is found, and casts Context to Activity_Base to reach
            // its callback manager.
            setUpCallback();

            // The fields are created in code rather than found in the layout. The e-mail field is
            // a View_EditText_Email held as a View_EditText_Login, and the boolean argument is
            // true only for the password field.
            EmailField = new View_EditText_Email(Context, false, MyActivity);
            PasswordField = new View_EditText_Login(Context, true, MyActivity);
            // Lets the password field call Further on this view.
            PasswordField.FurtherListener = this;
            // Text class combined with the password variation, so typed characters are masked.
            PasswordField.InputField.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;

            InputContainer.AddView(EmailField);
            InputContainer.AddView(PasswordField);

            // On the constructor path LoginCard is still null here, so the labels are filled later
            // by SetData.
            if (LoginCard != null)
            {
                UpdateView();
            }

            RegisterButton.ShowTouch = true;
            // Both links get the same pressed colour when ShowTouch is on.
            RegisterButton.ActionDownColor = this.Resources.GetColor(Resource.Color.bgLightGray);
            ForgotPasswordButton.ShowTouch = true;
            ForgotPasswordButton.ActionDownColor = this.Resources.GetColor(Resource.Color.bgLightGray);

            // These handlers only ask the controller to switch to another card.
            RegisterButton.Click += registerClickedHandler;
            ForgotPasswordButton.Click += forgotPasswordClickedHandler;
            
            FaceBookLoginButton.SetReadPermissions(GeneralConstants.FACEBOOK_PERMISSIONS);
            // Set after the permissions are configured so that clicks on the Facebook button reach
            // OnClick above.
            FaceBookLoginButton.SetOnClickListener(this);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            // Removes the handlers added in initialize; otherwise the singleton's event would keep
            // a reference to this detached view.
            Controller.UserLoginFailedEvent -= loginFailed;
            UserController.Instance.UserLoggedInEvent -= userLoggedIn;
        }

        void initialize()
        {
            // Subscriptions come before inflation; Controller must already be set, since it is
            // dereferenced here.
            Controller.UserLoginFailedEvent += loginFailed;
            UserController.Instance.UserLoggedInEvent += userLoggedIn;

            // Inflates with MyActivity as context and this view as parent, then calls
            // OnFinishInflate directly to look up the children and build the fields.
            Inflate(MyActivity, Resource.Layout.View_Login, this);

            OnFinishInflate();
        }

        void setUpCallback()
        {
            // On success the Facebook access token is exchanged for a login through the
            // controller, and the returned state is shown; cancel and error only log and restore
            // the forward icon.
            loginCallback = new FacebookCallback<LoginResult>
            {
                HandleSuccess = (loginResult) =>
                {
                    checkLoginState(Controller.Login(loginResult.AccessToken.Token, LoginThirdPartyEnum.FACEBOOK));
                },
                HandleCancel = () => { handleCancelFBLogin(); },
                HandleError = (loginError) => { handleErrorFBLogin(); }
            };

            // Without a callback manager the callback is never registered, so Facebook results do
            // not reach this view.
            if ((Context as Activity_Base).CallbackManager != null)
            {
                LoginManager.Instance.RegisterCallback((Context as Activity_Base).CallbackManager, loginCallback);
            }
        }

        /// <summary>
        /// Cancel and error differ only in the logged text; both put the password field back to its
        /// idle look.
        /// </summary>
        private void handleCancelFBLogin()
        {
            BzLogging.Log(string.Format("LOG: {0}", "CANCEL LOGIN"), "DEBUG", false, false);
            PasswordField.FurtherIcon.Visibility = ViewStates.Visible;
            PasswordField.Loader.Visibility = ViewStates.Invisible;
        }

        private void handleErrorFBLogin()
        {
            BzLogging.Log(string.Format("LOG: {0}", "FAILED LOGIN"), "DEBUG", false, false);
            PasswordField.FurtherIcon.Visibility = ViewStates.Visible;
            PasswordField.Loader.Visibility = ViewStates.Invisible;
        }

        void registerClickedHandler(object sender, System.EventArgs e)
        {
            Controller.GoToCreateAccountCard();
        }

        void forgotPasswordClickedHandler(object sender, System.EventArgs e)
        {
            Controller.GoToForgotPasswordCard();
        }

        /// <summary>
        /// Raised by UserController for any completed login; here it only hides the loader and
        /// shows the forward icon again.
        /// </summary>
        void userLoggedIn(LoginStateEnum enumVal)
        {
            PasswordField.FurtherIcon.Visibility = ViewStates.Visible;
            PasswordField.Loader.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Clears both errors first so only the current state's message is shown. Every state
        /// except LOGGING_IN hides the spinner; unlisted states show no error.
        /// </summary>
        void checkLoginState(LoginStateEnum loginState)
        {
            EmailField.HideError();
            PasswordField.HideError();
            PasswordField.Loader.Visibility = ViewStates.Invisible;
            PasswordField.FurtherIcon.Visibility = ViewStates.Visible;

            // Example: EMPTY_EMAIL keeps the idle icon set above and puts the empty-email copy on
            // the e-mail field, while the password field stays without an error.
            switch (loginState)
            {
                case LoginStateEnum.LOGGING_IN:
                    PasswordField.FurtherIcon.Visibility = ViewStates.Invisible;
                    PasswordField.Loader.Visibility = ViewStates.Visible;
                    break;

                case LoginStateEnum.LOGGED_IN:
                    PasswordField.Loader.Visibility = ViewStates.Invisible;
                    PasswordField.FurtherIcon.Visibility = ViewStates.Visible;
                    break;

                // Format and empty-address errors go under the e-mail field; all other listed
                // errors go under the password field.
                case LoginStateEnum.WRONG_EMAIL_FORMAT:
                    EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_EMAIL_FORMAT"));
                    break;

                case LoginStateEnum.EMPTY_EMAIL:
                    EmailField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_EMAIL"));
                    break;
                case LoginStateEnum.NO_INTERNET:
                    PasswordField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_NO_INTERNET"));
                    break;
                case LoginStateEnum.EMPTY_PASSWORD:
                    PasswordField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_PASSWORD"));
                    break;

                case LoginStateEnum.UNKNOWN_USER:
                    PasswordField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_USER"));
                    break;

                case LoginStateEnum.UNKNOWN_ERROR:
                    PasswordField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_ERROR"));
                    break;

                case LoginStateEnum.WRONG_PASSWORD:
                    PasswordField.ShowError(AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_PASSWORD"));
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Failures raised through the controller's event follow the same display path as states
        /// returned directly by Login and ManualLogin.
        /// </summary>
        void loginFailed(LoginStateEnum enumVal)
        {
            checkLoginState(enumVal);
        }
    }
}
