/*
 * Runs a multi-step onboarding and login flow. One inflated layout holds four panels: country,
 * language or theater selection; login; register; and confirmation. The visible panel is chosen
 * from the card type of the LoginController's current step. The controller owns the step state.
 * The fragment subscribes to its events in OnResume and detaches in OnPause, and each event either
 * re-renders through updateLoginViewHandler or shows a status through checkLoginState. Taps go
 * through the single OnClick, either back into controller calls or into a web view activity whose
 * result returns through ProcessIdServerLogin. The controller survives recreation through
 * MainApplication's instance-state store.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Pelmeto;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.Activities.Activities;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.Activities.Activities_MyMitemex;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.Adapters.Base;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Login;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.Login;
using Java.Lang;
using Mitemex.Droid.Pelmeto;
using static Android.Support.V7.Widget.RecyclerView;

namespace Pelmeto.Mitemex.Fragments
{
	/// <summary>
	/// Implements View.IOnClickListener so one OnClick serves every clickable view. It also
	/// implements IProcessIDServerLogin so the web view activity, given this fragment as its
	/// listener, can hand back its result URL.
	/// </summary>
	public class Fragment_Init_NoCards : Fragment_Base_Support, View.IOnClickListener, IProcessIDServerLogin
	{
		#region defines
      
		#endregion
          
		#region values

		/// <summary>
		/// Fixed screen path returned to the base fragment in place of its own screen name.
		/// </summary>
		public override string ScreenName
        {
            get { return "/app/TAG_SUBSCREEN_INIT"; }
        }
		
		#endregion

		#region objects

	    /// <summary>
	    /// Set only by the two-argument constructor, so it stays null when Android builds the
	    /// fragment through the parameterless or JNI constructor; HideKeyBoard casts it.
	    /// </summary>
	    public AppCompatActivity MyActivity { get; private set; }
         
	    /// <summary>
	    /// Filled with an `as` cast, so it is null when the activity does not implement
	    /// IActivityFinishListener.
	    /// </summary>
	    public IActivityFinishListener Listener { get; set; }

	    /// <summary>
	    /// One spinner serves the country, language and theater cards; on each card change its
	    /// adapter's data is replaced with the current step's options.
	    /// </summary>
	    private Spinner _countrySelection;
	    /// <summary>
	    /// Disabled in OnCreateView and only enabled by checkNavigationAbilities when the
	    /// controller reports it can continue.
	    /// </summary>
	    private TextView _countryNextButton;
        private LinearLayout _countryTheaterSelection;
	    private RelativeLayout _countryTheaterSelectionContainer;
	    private TextView _dropdownIcon;
	    /// <summary>
	    /// Shown together with the selection panel and hidden on every login, register and confirm
	    /// card.
	    /// </summary>
	    private ImageView_Base _starIcon;
	    /// <summary>
	    /// Made visible when the country next button is tapped, and hidden again once theater data
	    /// arrives or the card changes to anything but SELECT_THEATER.
	    /// </summary>
	    private ProgressBar _selectionLoader;

	    private LinearLayout _loginContainer;
	    private TextView _loginNextButton;
	    private TextView _loginTitle;
	    private TextView _loginIcon;
	    private TextView _loginNewAccount;
	    private TextView _forgotPassword;
	    private TextView _loginSkip;
	    /// <summary>
	    /// The same input holds the email on LOGIN and the password on LOGIN_PASSWORD; its input
	    /// type and hint are switched per card.
	    /// </summary>
	    private View_Input_Register _loginEmail;
	    private Xamarin.Facebook.Login.Widget.LoginButton _FBLoginButton;
	    private ProgressBar _loginLoader;

	    private LinearLayout _registerContainer;
	    private TextView _registerNextButton;
	    private TextView _registerContent;
	    private TextView _registerIcon;
	    private TextView _registerNewAccount;
	    private TextView _registerSkip;
	    private View_Input_Register _registerEmail;
	    private Xamarin.Facebook.Login.Widget.LoginButton _FBregisterButton;
	    private ProgressBar _registerLoader;

	    private LinearLayout _confirmContainer;
	    private TextView _confirmNextButton;
	    private TextView _confirmBigContent;
	    private TextView _confirmIcon;
	    private TextView _confirmSmallContent;
	    private TextView _confirmSkip;

	    /// <summary>
	    /// Owns the flow state. When it is null, OnCreate, OnResume, OnPause and the Facebook
	    /// success handler each replace it with a fresh instance.
	    /// </summary>
	    private LoginController _loginController;

	    /// <summary>
	    /// Card type that was last rendered; the panel switch in updateLoginViewHandler runs only
	    /// when an incoming card's type differs from it.
	    /// </summary>
	    private LoginCardEnum _currentLoginCardEnum;

        /// <summary>
        /// Used when app code creates the fragment directly with a host activity and an existing
        /// controller.
        /// </summary>
        public Fragment_Init_NoCards(AppCompatActivity activity, LoginController loginController)
	    {
	        MyActivity = activity;

	        this.Listener = activity as IActivityFinishListener;

	        this._loginController = loginController;
	    }

	    /// <summary>
	    /// Required by Xamarin to wrap an existing Java instance; leaves every field unset.
	    /// </summary>
	    public Fragment_Init_NoCards(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
	    {
	    }

	    /// <summary>
	    /// Used by Android when it recreates the fragment; OnCreate then restores or creates the
	    /// controller.
	    /// </summary>
	    public Fragment_Init_NoCards()
	    {
	    }

	    public override void OnSaveInstanceState(Bundle outState)
	    {
	        // The controller object cannot go into a Bundle, so MainApplication keeps it and only
	        // the returned string key is stored.
	        outState.PutString("_loginController", MainApplication.StoreInstanceState(_loginController));

	        base.OnSaveInstanceState(outState);
	    }

	    public override void OnCreate(Bundle savedInstanceState)
	    {
	        base.OnCreate(savedInstanceState);

	        if(savedInstanceState != null)
	        {
	            // The `as` cast yields null when the stored object is missing or is not a
	            // LoginController, which the next check covers.
	            this._loginController = MainApplication.GetInstanceState(savedInstanceState.GetString("_loginController")) as LoginController;
            }

            if(_loginController == null)
	        {
	            this._loginController = new LoginController();
            }
        }

	    public override void OnResume()
	    {
	        base.OnResume();
	        
            // Handlers are attached here and removed in OnPause, so controller events reach the
            // fragment only while it is resumed and never pile up as duplicate subscriptions.
            if (_loginController == null)
	        {
	            this._loginController = new LoginController();
            }

            if (_loginController != null)
	        {
	            // The view handler is subscribed before updateAvailableTheaters, and multicast
	            // delegates run in subscription order. _currentLoginCardEnum is therefore already
	            // updated when updateAvailableTheaters reads it.
	            this._loginController.UpdateCurrentStepEvent += updateLoginViewHandler;
	            this._loginController.UpdateCurrentStepEvent += updateAvailableTheaters;
	            this._loginController.GoToNextCardEvent += updateLoginViewHandler;
	            this._loginController.GoToPreviousCardEvent += updateLoginViewHandler;
                this._loginController.ReCheckCanContinueEvent += checkNavigationAbilities;
	            this._loginController.UserLoginFailedEvent += loginFailed;
	            this._loginController.CreateAccountFailedEvent += loginFailed;
	            this._loginController.RecoverPasswordFailedEvent += loginFailed;

                // Copy updates come from the app-wide controller; ReloadCopy marshals them to the
                // UI thread.
                AppController.Instance.CopyUpdatedEvent += ReloadCopy;
            }
	    }

	    public override void OnPause()
	    {
	        base.OnPause();

            if (_loginController == null)
	        {
	            this._loginController = new LoginController();
            }

            if (_loginController != null)
	        {
	            // Mirrors every subscription made in OnResume; removing a handler that was never
	            // added is a no-op for C# events.
	            this._loginController.UpdateCurrentStepEvent -= updateAvailableTheaters;
	            this._loginController.UpdateCurrentStepEvent -= updateLoginViewHandler;
	            this._loginController.GoToNextCardEvent -= updateLoginViewHandler;
	            this._loginController.GoToPreviousCardEvent -= updateLoginViewHandler;
                this._loginController.ReCheckCanContinueEvent -= checkNavigationAbilities;
	            this._loginController.UserLoginFailedEvent -= loginFailed;
	            this._loginController.CreateAccountFailedEvent -= loginFailed;
	            this._loginController.RecoverPasswordFailedEvent -= loginFailed;
                
                AppController.Instance.CopyUpdatedEvent -= ReloadCopy;
            }
        }

	    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
	    {
	        // attachToRoot is false because the fragment manager attaches the returned view
	        // itself.
	        View view = inflater.Inflate(Resource.Layout.init_screen_1, container, false);

            _countrySelection = view?.FindViewById<Spinner>(Resource.Id.countrySelection);
            _countryNextButton = view?.FindViewById<TextView>(Resource.Id.countryNextButton);
            
            if (_countryNextButton != null) _countryNextButton.Enabled = false;
            _countryTheaterSelection = view?.FindViewById<LinearLayout>(Resource.Id.theaterSelectionContainer);
            _starIcon = view?.FindViewById<ImageView_Base>(Resource.Id.infographic);
            _countryTheaterSelectionContainer = view?.FindViewById<RelativeLayout>(Resource.Id.countryTheaterSelectionContainer);
            _dropdownIcon = view?.FindViewById<TextView>(Resource.Id.theatreSelectorIcon);
            _selectionLoader = view?.FindViewById<ProgressBar>(Resource.Id.selectionLoader);
            // The dropdown icon is a glyph drawn with the app's icon typeface, so its text is a
            // single character.
            _dropdownIcon?.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, Android.Graphics.TypefaceStyle.Normal);
	        if (_dropdownIcon != null) _dropdownIcon.Text = "l";
	        // Both the icon and its container forward taps to the spinner in OnClick.
	        _dropdownIcon?.SetOnClickListener(this);
	        _countryTheaterSelectionContainer?.SetOnClickListener(this);
                        
	        _loginContainer = view?.FindViewById<LinearLayout>(Resource.Id.loginContainer);
	        _loginNextButton = view?.FindViewById<TextView>(Resource.Id.loginNextButton);
	        _loginTitle = view?.FindViewById<TextView>(Resource.Id.loginTitle);
	        _loginIcon = view?.FindViewById<TextView>(Resource.Id.loginIcon);
	        _loginNewAccount = view?.FindViewById<TextView>(Resource.Id.loginNewAccount);
	        _forgotPassword = view?.FindViewById<TextView>(Resource.Id.forgotPassword);
	        _loginSkip = view?.FindViewById<TextView>(Resource.Id.loginSkip);
	        _loginEmail = view?.FindViewById<View_Input_Register>(Resource.Id.loginEmail);
            _FBLoginButton = view?.FindViewById<Xamarin.Facebook.Login.Widget.LoginButton>(Resource.Id.FBLoginButton);
            _loginLoader = view?.FindViewById<ProgressBar>(Resource.Id.loginLoader);
	        // Both Facebook buttons request the same read permissions; their results arrive
	        // through loginCallback.
	        _FBLoginButton?.SetReadPermissions(GeneralConstants.FACEBOOK_PERMISSIONS);
	        _FBLoginButton?.SetOnClickListener(this);
            _loginNewAccount?.SetOnClickListener(this);
	        _forgotPassword?.SetOnClickListener(this);
            
	        _registerContainer = view?.FindViewById<LinearLayout>(Resource.Id.registerContainer);
	        _registerNextButton = view?.FindViewById<TextView>(Resource.Id.registerNextButton);
	        _registerContent = view?.FindViewById<TextView>(Resource.Id.registerContent);
	        _registerIcon = view?.FindViewById<TextView>(Resource.Id.registerIcon);
	        _registerNewAccount = view?.FindViewById<TextView>(Resource.Id.registerNewAccount);
            _registerSkip = view?.FindViewById<TextView>(Resource.Id.registerSkip);
	        _registerEmail = view?.FindViewById<View_Input_Register>(Resource.Id.registerEmail);
            _FBregisterButton = view?.FindViewById<Xamarin.Facebook.Login.Widget.LoginButton>(Resource.Id.FBRegisterButton);
            _registerLoader = view?.FindViewById<ProgressBar>(Resource.Id.registerLoader);
            _FBregisterButton?.SetReadPermissions(GeneralConstants.FACEBOOK_PERMISSIONS);
            _FBregisterButton?.SetOnClickListener(this);
            _registerNewAccount?.SetOnClickListener(this);

            _confirmContainer = view?.FindViewById<LinearLayout>(Resource.Id.confirmContainer);
	        _confirmNextButton = view?.FindViewById<TextView>(Resource.Id.confirmNextButton);
	        _confirmBigContent = view?.FindViewById<TextView>(Resource.Id.confirmBigContent);
	        _confirmIcon = view?.FindViewById<TextView>(Resource.Id.confirmIcon);
	        _confirmSmallContent = view?.FindViewById<TextView>(Resource.Id.confirmSmallContent);
            _confirmSkip = view?.FindViewById<TextView>(Resource.Id.confirmSkip);

            // Needs Context to be an Activity_Base; the casts in setUpCallback dereference the
            // result without a null check.
            setUpCallback();

            // Starts on the selection panel with every other panel hidden, before the controller
            // reports a step.
            if (_loginContainer != null) _loginContainer.Visibility = ViewStates.Gone;
	        if (_loginTitle != null) _loginTitle.Visibility = ViewStates.Gone;
	        if (_registerContainer != null) _registerContainer.Visibility = ViewStates.Gone;
	        if (_confirmContainer != null) _confirmContainer.Visibility = ViewStates.Gone;
	        if (_countryTheaterSelection != null) _countryTheaterSelection.Visibility = ViewStates.Visible;
            if (_starIcon != null) _starIcon.Visibility = ViewStates.Visible;

            // Starts the controller's flow before its current step is read below.
            _loginController?.StartLogin();

            if (_loginLoader != null) _loginLoader.Visibility = ViewStates.Invisible;
            if (_registerLoader != null) _registerLoader.Visibility = ViewStates.Invisible;
            if (_selectionLoader != null) _selectionLoader.Visibility = ViewStates.Invisible;

            // Renders the current step directly because the controller handlers are only attached
            // later, in OnResume, which runs after OnCreateView.
            if (_loginController != null)
	        {
	            updateLoginViewHandler(_loginController.CurrentStep);
	        }

	        // The underline span covers the whole copy string, from index 0 to its length.
	        SpannableString spannableString = new SpannableString(AppController.Instance.GetCopy("FORGOT_PASSWORD_TITLE_FROM_EMAIL"));
	        spannableString.SetSpan(new UnderlineSpan(), 0, spannableString.Length(), SpanTypes.InclusiveExclusive);
	        _forgotPassword.TextFormatted = spannableString;

            return view;
	    }

	    
	    /// <summary>
	    /// Passes the option group's Type and the chosen index to the controller. Expects the
	    /// current step to be a DefaultLoginStepVO; any other step makes the cast null and the call
	    /// throws.
	    /// </summary>
	    private void countrySelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
	    {
	        _loginController?.UpdateCurrentStep(((_loginController.CurrentStep as DefaultLoginStepVO).Option).Type, e.Position); 
	    }

	    /// <summary>
	    /// Re-renders the fragment for a step card. Labels, skip texts and icons are reset on every
	    /// call, but panels are switched only when the card type changes. The method always ends by
	    /// re-evaluating the skip and next controls.
	    /// </summary>
	    private void updateLoginViewHandler(BaseStepVO card)
	    {
	        if (card is DefaultLoginStepVO)
	        {
	            // The adapter is created once, from the first DefaultLoginStepVO seen, and
	            // ItemSelected is subscribed once with it. Later selection cards only swap its
	            // data.
	            if(_countrySelection.Adapter == null)
	            {
	                _countrySelection.Adapter = new Adapter_Dropdown_Tickets(this.Context, Resource.Layout.dropdown_item, Resource.Id.dropdown_item_label,
	                    ((card as DefaultLoginStepVO).Option.Options).ToList());
                    _countrySelection.ItemSelected += countrySelectedHandler;
	            }
            }

            _countryNextButton.Text = AppController.Instance.GetCopy("COPY_TICKETNAVIGATION_NEXT");
            _loginNextButton.Text = AppController.Instance.GetCopy("COPY_TICKETNAVIGATION_NEXT");
	        _registerNextButton.Text = AppController.Instance.GetCopy("COPY_TICKETNAVIGATION_NEXT");
	        // The confirm button defaults to the login copy; success cards overwrite it with their
	        // own label further down.
	        _confirmNextButton.Text = AppController.Instance.GetCopy("LOGIN");

	        _loginTitle.Text = _loginController.TopTitle;

	        SpannableString spannableString7 = new SpannableString(AppController.Instance.GetCopy("COPY_TICKETNAVIGATION_SKIP"));
	        spannableString7.SetSpan(new UnderlineSpan(), 0, spannableString7.Length(), SpanTypes.InclusiveExclusive);
	        _loginSkip.TextFormatted = spannableString7;

	        SpannableString spannableString = new SpannableString(AppController.Instance.GetCopy("CANCEL_BTN"));
	        spannableString.SetSpan(new UnderlineSpan(), 0, spannableString.Length(), SpanTypes.InclusiveExclusive);
	        _registerSkip.TextFormatted = spannableString;

	        SpannableString spannableString3 = new SpannableString(AppController.Instance.GetCopy("CANCEL_BTN"));
	        spannableString3.SetSpan(new UnderlineSpan(), 0, spannableString3.Length(), SpanTypes.InclusiveExclusive);
	        _confirmSkip.TextFormatted = spannableString3;

            _loginIcon.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, Android.Graphics.TypefaceStyle.Normal);
            _loginIcon.Text = "h";
            _registerIcon.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, Android.Graphics.TypefaceStyle.Normal);
            _registerIcon.Text = "h";
            _confirmIcon.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, Android.Graphics.TypefaceStyle.Normal);
            _confirmIcon.Text = "h";



            // Casts with `as` to BaseLoginStepVO, so every card passed in must derive from it.
            // Both loaders are cleared whenever the card type changes.
            if (_currentLoginCardEnum != (card as BaseLoginStepVO).CardType)
            {
                _loginLoader.Visibility = ViewStates.Invisible;
                _registerLoader.Visibility = ViewStates.Invisible;
                _currentLoginCardEnum = (card as BaseLoginStepVO).CardType;

                // On SELECT_THEATER the selection loader is left running. For example, tapping
                // next on the country card shows the loader, and the controller moves to
                // SELECT_THEATER; this branch keeps the loader visible, and
                // updateAvailableTheaters hides it once the theater options are set.
                if(_currentLoginCardEnum != LoginCardEnum.SELECT_THEATER)
                {
                    _selectionLoader.Visibility = ViewStates.Invisible;
                }

                switch (_currentLoginCardEnum)
	            {
                    // Country and language reuse the selection panel; only the spinner's options
                    // change, taken from the controller's current step.
                    case LoginCardEnum.SELECT_COUNTRY:
	                    (_countrySelection.Adapter as Adapter_Dropdown_Tickets).SetData(((_loginController.CurrentStep as DefaultLoginStepVO).Option.Options));
                        _loginContainer.Visibility = ViewStates.Gone;
                        _registerContainer.Visibility = ViewStates.Gone;
                        _loginTitle.Visibility = ViewStates.Gone;
                        _confirmContainer.Visibility = ViewStates.Gone;
                        _countryTheaterSelection.Visibility = ViewStates.Visible;
                        _starIcon.Visibility = ViewStates.Visible;
                        break;
                    case LoginCardEnum.SELECT_LANGUAGE:
                        (_countrySelection.Adapter as Adapter_Dropdown_Tickets).SetData(((_loginController.CurrentStep as DefaultLoginStepVO).Option.Options));
                        _loginContainer.Visibility = ViewStates.Gone;
	                    _registerContainer.Visibility = ViewStates.Gone;
	                    _loginTitle.Visibility = ViewStates.Gone;
	                    _confirmContainer.Visibility = ViewStates.Gone;
	                    _countryTheaterSelection.Visibility = ViewStates.Visible;
	                    _starIcon.Visibility = ViewStates.Visible;
	                    break;
                    // The register panel is shown for any card of this type, but its labels and
                    // email input are filled only when the card is a CreateAccountStepVO.
                    case LoginCardEnum.CREATE_ACCOUNT:
                        _loginContainer.Visibility = ViewStates.Gone;
	                    _registerContainer.Visibility = ViewStates.Visible;
	                    _loginTitle.Visibility = ViewStates.Visible;
	                    _confirmContainer.Visibility = ViewStates.Gone;
	                    _countryTheaterSelection.Visibility = ViewStates.Gone;
	                    _starIcon.Visibility = ViewStates.Gone;

	                    if (card is CreateAccountStepVO)
	                    {
	                        CreateAccountStepVO stepVO24 = card as CreateAccountStepVO;

	                        SpannableString spannableString23 = new SpannableString(stepVO24.AlreadyAccountButtonLabel);
	                        spannableString23.SetSpan(new UnderlineSpan(), 0, spannableString23.Length(), SpanTypes.InclusiveExclusive);
	                        _registerNewAccount.TextFormatted = spannableString23;

	                        _registerContent.Text = stepVO24.Content;

	                        // The input is cleared before its type and hint are set, so text from
	                        // an earlier visit does not carry over.
	                        _registerEmail.ClearData();
                            _registerEmail.InputTypes = InputTypes.TextVariationEmailAddress;
                            _registerEmail.SetHintText(stepVO24.EmailDefaultText);
	                    }
	                    break;
                    // Both success cards share the confirmation panel. The step is marked
                    // continuable before checkNavigationAbilities runs at the end of this method.
                    case LoginCardEnum.CREATE_ACCOUNT_SUCCESS:
	                case LoginCardEnum.FORGOT_PASSWORD_SUCCES:
                        _loginContainer.Visibility = ViewStates.Gone;
	                    _loginTitle.Visibility = ViewStates.Visible;
	                    _registerContainer.Visibility = ViewStates.Gone;
	                    _confirmContainer.Visibility = ViewStates.Visible;
	                    _countryTheaterSelection.Visibility = ViewStates.Gone;
	                    _starIcon.Visibility = ViewStates.Gone;

	                    if (card is AccountCreatedStepVO)
	                    {
	                        AccountCreatedStepVO stepVO34 = card as AccountCreatedStepVO;

	                        _confirmBigContent.Text = stepVO34.Title;
	                        _confirmSmallContent.Text = stepVO34.Content;
	                        _confirmNextButton.Text = stepVO34.LoginButtonLabel;
                            card.CanContinue = true;
                        }
                        break;
                        // LOGIN and LOGIN_PASSWORD share the login panel and differ only in how
                        // the shared input is configured.
                        case LoginCardEnum.LOGIN:
                            _loginContainer.Visibility = ViewStates.Visible;
	                    _loginTitle.Visibility = ViewStates.Visible;
	                    _registerContainer.Visibility = ViewStates.Gone;
	                    _countryTheaterSelection.Visibility = ViewStates.Gone;
	                    _confirmContainer.Visibility = ViewStates.Gone;
	                    _starIcon.Visibility = ViewStates.Gone;

	                    if (card is LoginStepVO)
	                    {
	                        LoginStepVO stepVO29 = card as LoginStepVO;

	                        SpannableString spannableString25 = new SpannableString(stepVO29.RegisterButtonLabel);
	                        spannableString25.SetSpan(new UnderlineSpan(), 0, spannableString25.Length(), SpanTypes.InclusiveExclusive);
	                        _loginNewAccount.TextFormatted = spannableString25;

	                        _loginEmail.InputTypes = InputTypes.TextVariationEmailAddress;
                            _loginEmail.ClearData();
	                        _loginEmail.SetHintText(stepVO29.EmailDefaultText);
	                    }
	                    break;
	                // The email input is turned into a masked password field, with ClassText
	                // combined with TextVariationPassword, and gets the password hint.
	                case LoginCardEnum.LOGIN_PASSWORD:
                        _loginContainer.Visibility = ViewStates.Visible;
	                    _loginTitle.Visibility = ViewStates.Visible;
	                    _registerContainer.Visibility = ViewStates.Gone;
	                    _countryTheaterSelection.Visibility = ViewStates.Gone;
	                    _confirmContainer.Visibility = ViewStates.Gone;
	                    _starIcon.Visibility = ViewStates.Gone;

	                    if (card is LoginStepVO)
	                    {
	                        LoginStepVO stepVO31 = card as LoginStepVO;

	                        SpannableString spannableString27 = new SpannableString(stepVO31.RegisterButtonLabel);
	                        spannableString27.SetSpan(new UnderlineSpan(), 0, spannableString27.Length(), SpanTypes.InclusiveExclusive);
	                        _loginNewAccount.TextFormatted = spannableString27;

	                        _loginEmail.ClearData();
                            _loginEmail.InputTypes = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                            _loginEmail.SetHintText(stepVO31.PasswordDefaultText);
	                    }
	                    break;
	                // Only panel visibility changes; the input keeps whatever configuration the
	                // previous login card left.
	                case LoginCardEnum.FORGOT_PASSWORD:
                        _loginContainer.Visibility = ViewStates.Visible;
	                    _loginTitle.Visibility = ViewStates.Visible;
	                    _registerContainer.Visibility = ViewStates.Gone;
	                    _confirmContainer.Visibility = ViewStates.Gone;
	                    _countryTheaterSelection.Visibility = ViewStates.Gone;
	                    _starIcon.Visibility = ViewStates.Gone;
	                    break;
                    // Shows the selection panel again with the theater options in the shared
                    // spinner.
                    case LoginCardEnum.SELECT_THEATER:
                        (_countrySelection.Adapter as Adapter_Dropdown_Tickets).SetData(((_loginController.CurrentStep as DefaultLoginStepVO).Option.Options));
                        _loginContainer.Visibility = ViewStates.Gone;
	                    _loginTitle.Visibility = ViewStates.Gone;
	                    (_countrySelection.Adapter as Adapter_Dropdown_Tickets).SetData(((_loginController.CurrentStep as DefaultLoginStepVO).Option.Options));
                        _confirmContainer.Visibility = ViewStates.Gone;
	                    _registerContainer.Visibility = ViewStates.Gone;
	                    _countryTheaterSelection.Visibility = ViewStates.Visible;
	                    _starIcon.Visibility = ViewStates.Visible;
	                    break;
	                // An unknown card leaves every panel as it was.
	                case LoginCardEnum.UNKNOWN:
	                    break;
                }

                // After each card change the spinner moves back to its first entry, so it starts
                // at the top of the new option list.
                _countrySelection.SetSelection(0);
	        }

            // Runs even when the card type is unchanged, so a repeated step event still refreshes
            // the skip and next controls.
            checkNavigationAbilities();
	    }

	    /// <summary>
	    /// Refreshes the theater list while the theater card stays in place. It acts only when both
	    /// the rendered card and the incoming card are SELECT_THEATER, and it reads the options
	    /// from the controller's current step, not from the argument.
	    /// </summary>
	    private void updateAvailableTheaters(BaseStepVO card)
	    {
	        if (_currentLoginCardEnum == LoginCardEnum.SELECT_THEATER && (card as BaseLoginStepVO).CardType == LoginCardEnum.SELECT_THEATER)
	        {
	            (_countrySelection.Adapter as Adapter_Dropdown_Tickets).SetData(((_loginController.CurrentStep as DefaultLoginStepVO).Option.Options));

	            _selectionLoader.Visibility = ViewStates.Invisible;
            }
	    }

        /// <summary>
        /// Turns the skip links and next buttons on or off as groups. Disabling also removes the
        /// click listener, so OnClick never sees a tap on an inactive control.
        /// </summary>
        private void checkNavigationAbilities()
	    {
            if (_loginController.CanSkipStep)
            {
                // Chained assignment gives all three skip links the same visibility.
                _loginSkip.Visibility = _confirmSkip.Visibility = _registerSkip.Visibility = ViewStates.Visible;
                _loginSkip.SetOnClickListener(this);
                _registerSkip.SetOnClickListener(this);
                _confirmSkip.SetOnClickListener(this);
            }
            else
            {
                _loginSkip.Visibility = _confirmSkip.Visibility = _registerSkip.Visibility = ViewStates.Gone;
                _loginSkip.SetOnClickListener(null);
                _registerSkip.SetOnClickListener(null);
                _confirmSkip.SetOnClickListener(null);
            }

            // All four next buttons follow the controller's single CanContinue flag, whichever
            // panel is visible.
            if (_loginController.CanContinue)
            {
                _countryNextButton.Enabled = true; 
                _countryNextButton.SetOnClickListener(this);

                _loginNextButton.Enabled = true;
                _loginNextButton.SetOnClickListener(this);

                _registerNextButton.Enabled = true;
                _registerNextButton.SetOnClickListener(this);

                _confirmNextButton.Enabled = true;
                _confirmNextButton.SetOnClickListener(this);
            }
            else
            {
                _countryNextButton.Enabled = false; 
                _countryNextButton.SetOnClickListener(null);

                _loginNextButton.Enabled = false;
                _loginNextButton.SetOnClickListener(null);

                _registerNextButton.Enabled = false;
                _registerNextButton.SetOnClickListener(null);

                _confirmNextButton.Enabled = false;
                _confirmNextButton.SetOnClickListener(null);
            }
        }

	    /// <summary>
	    /// Dispatches by reference comparison against the stored views; a view matching none of
	    /// them is ignored.
	    /// </summary>
	    public void OnClick(View v)
	    {
	        if(v == _countryNextButton)
	        {
	            // The loader stays up until the next step event hides it, either through a card
	            // change or through updateAvailableTheaters.
	            _selectionLoader.Visibility = ViewStates.Visible;
                _loginController.GoToNextStep();
	        }
	        else if(v == _FBLoginButton)
	        {
                // Only records the tap for analytics; the Facebook login result comes back through
                // loginCallback.
                AppController.Instance.AnalyticsManager.RegisterButtonClick(this.Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_LOGIN_FACEBOOK");
            }
	        else if(v == _loginNextButton)
	        {
	            // Login runs in a web view: the loaders go on first, and the result returns
	            // through ProcessIdServerLogin.
	            string loginUrl = IdentityServer.CreateLoginUrl();

	            this.checkLoginState(LoginStateEnum.LOGGING_IN);
	            showWebView(loginUrl);
            }
	        else if(v == _loginSkip)
	        {
	            AppController.Instance.ClosePopup();
	            _loginController.SkipAllSteps();
	        }
	        else if(v == _registerNextButton)
	        {
	            // CreateAccount returns a LoginStateEnum, which checkLoginState turns into loader
	            // and error display.
	            this.checkLoginState(_loginController.CreateAccount(_registerEmail.FilledIntext));
	        }
	        else if(v == _registerSkip)
	        {
	            AppController.Instance.ClosePopup();
	            _loginController.SkipAllSteps();
	        }
	        else if(v == _registerNewAccount)
	        {
	            // The register panel's link leads back to the login card.
	            _loginController.GoToLoginCard();
	        }
	        else if(v == _loginNewAccount)
	        {
	            string registerUrl = IdentityServer.NewAccountUrl;

	            this.checkLoginState(LoginStateEnum.LOGGING_IN);
	            showWebView(registerUrl);
	        }
	        else if(v == _confirmNextButton)
	        {
	            _loginController.GoToLoginCard();
	        }
	        else if(v == _confirmSkip)
	        {
	            _loginController.SkipAllSteps();
	            AppController.Instance.ClosePopup();
	        }
	        else if(v == _dropdownIcon || v == _countryTheaterSelectionContainer)
	        {
	            // Forwards the tap to the spinner so it opens its dropdown.
	            _countrySelection.PerformClick();
	        }
	        else if(v == _forgotPassword)
	        {
	            // Uses the text in the shared login input as the recovery email; the resulting
	            // state is shown like any other login state.
	            this.checkLoginState(_loginController.RecoverEmail(_loginEmail.FilledIntext, true));
            }
	    }

	    /// <summary>
	    /// The URL is not put on the Intent. A delegate stored on NavigationBridge before
	    /// StartActivity casts the object it receives to Activity_MyMitemex_WebView, passes it the
	    /// captured URL, and sets this fragment as its listener.
	    /// </summary>
	    private void showWebView(string url)
	    {
	        NavigationBridge.FinishedNavigating = delegate(object activity2)
	        {
	            Activity_MyMitemex_WebView activity_MyMitemex_WebView = (Activity_MyMitemex_WebView)activity2;
	            activity_MyMitemex_WebView.Url = url;
	            activity_MyMitemex_WebView.Listener = this;
	        };
	        Intent intent = new Intent(this.Activity, typeof(Activity_MyMitemex_WebView));
	        this.StartActivity(intent);
	    }

	    /// <summary>
	    /// The one-shot token handler is attached before HandleLoginRequest, so it is in place even
	    /// if the controller raises the event during that call.
	    /// </summary>
	    public void ProcessIdServerLogin(string url)
	    {
            System.BzLogging.Log("Login response received", "IDSERVER response", false, false);

	        _loginController.AccessTokenRetrieved += ControllerAccessTokenRetrieved;
	        _loginController.HandleLoginRequest(url);
	    }

	    /// <summary>
	    /// LOGGED_IN has no case in checkLoginState, so the call only hides both loaders before the
	    /// popup closes.
	    /// </summary>
	    private void ControllerAccessTokenRetrieved(object sender, System.EventArgs e)
	    {
	        checkLoginState(LoginStateEnum.LOGGED_IN);
	        System.BzLogging.Log("Logged in", "DEBUG", false, false);

	        // One-shot handler. Detaching it keeps a later login from running this twice. The login
	        // completes when the user controller reports it, once the user's details are loaded.
	        _loginController.AccessTokenRetrieved -= ControllerAccessTokenRetrieved;

            AppController.Instance.ClosePopup();
	    }

        /// <summary>
        /// The copy event may arrive off the UI thread, so the update is posted to the
        /// application's main synchronization context. Only the country next label is refreshed
        /// here; the other labels pick up new copy on the next step render.
        /// </summary>
        private void ReloadCopy()
	    {
	        Android.App.Application.SynchronizationContext.Post(_ => {
	            if(_countryNextButton != null)
	            {
	                _countryNextButton.Text = AppController.Instance.GetCopy("COPY_TICKETNAVIGATION_NEXT");
                }
	        }, null);
        }

        /// <summary>
        /// Clears focus from the activity's focused view; depends on MyActivity, which only the
        /// two-argument constructor sets.
        /// </summary>
        protected void HideKeyBoard()
        {
            View view = ((Android.App.Activity)MyActivity).CurrentFocus;
            if (view != null)
            {
                view.ClearFocus();
            }
        }

        /// <summary>
        /// Maps a login state onto the UI. Both loaders are hidden first, so LOGGING_IN is the only
        /// state that leaves them visible. Email problems are flagged on both inputs, while
        /// password and unknown-user problems go only to the login input. States without a case,
        /// such as LOGGED_IN, just hide the loaders.
        /// </summary>
        private void checkLoginState(LoginStateEnum loginState)
	    {
	        System.Console.WriteLine(loginState);
            _loginLoader.Visibility = ViewStates.Invisible;
            _registerLoader.Visibility = ViewStates.Invisible;

	        switch (loginState)
	        {
	            case LoginStateEnum.LOGGING_IN:

                    _loginLoader.Visibility = ViewStates.Visible;
	                _registerLoader.Visibility = ViewStates.Visible;

                    break;
                case LoginStateEnum.EMPTY_EMAIL:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_EMAIL"));
	                _registerEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_EMAIL"));

                    break;
                case LoginStateEnum.WRONG_EMAIL_FORMAT:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_EMAIL_FORMAT"));
	                _registerEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_EMAIL_FORMAT"));

                    break;
                case LoginStateEnum.EMPTY_PASSWORD:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMPTY_PASSWORD"));

                    break;
                case LoginStateEnum.WRONG_PASSWORD:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_WRONG_PASSWORD"));

                    break;
	            case LoginStateEnum.UNKNOWN_USER:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_USER"));

                    break;
                case LoginStateEnum.UNKNOWN_ERROR:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_ERROR"));
	                _registerEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_ERROR"));

                    break;
                case LoginStateEnum.NO_INTERNET:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_NO_INTERNET"));
	                _registerEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_NO_INTERNET"));

                    break;
                case LoginStateEnum.CREATE_ACCOUNT_DUPLICATE_EMAIL:

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_DUPLICATE_EMAIL"));
	                _registerEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_DUPLICATE_EMAIL"));

                    break;
	            // Shares its message with CREATE_ACCOUNT_DUPLICATE_EMAIL.
	            case LoginStateEnum.EMAIL_EXISTS:

                    _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_DUPLICATE_EMAIL"));
                    _registerEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_DUPLICATE_EMAIL"));

                    break;
                // Reuses the unknown-user message and flags only the login input.
                case LoginStateEnum.EMAIL_DOESNT_EXISTS:

                    _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_UNKNOWN_USER"));

                    break;
                case LoginStateEnum.EMAIL_NOT_VERIFIED :

	                _loginEmail.SetError(true, AppController.Instance.GetCopy("COPY_ERROR_LOGINSTATE_EMAIL_NOTVERIFIED"));
	                break;
            }
	    }

        /// <summary>
        /// Adapts the controller's failure events, which all carry a LoginStateEnum, to
        /// checkLoginState.
        /// </summary>
        private void loginFailed(LoginStateEnum enumVal)
	    {
	        checkLoginState(enumVal);
	    }

	    /// <summary>
	    /// Kept in a field so the callback object lives as long as the fragment after it is
	    /// registered with LoginManager.
	    /// </summary>
	    private FacebookCallback<Xamarin.Facebook.Login.LoginResult> loginCallback;
        /// <summary>
        /// On success the Facebook access token goes to the controller's Login with the FACEBOOK
        /// provider, and the returned state is displayed. Cancel and error are only logged.
        /// </summary>
        private void setUpCallback()
	    {
	        loginCallback = new FacebookCallback<Xamarin.Facebook.Login.LoginResult>
	        {
	            HandleSuccess = (Xamarin.Facebook.Login.LoginResult loginResult) =>
	            {
	                if(_loginController == null)
	                {
	                    _loginController = new LoginController();
                    }
	                checkLoginState(_loginController.Login(loginResult.AccessToken.Token, LoginThirdPartyEnum.FACEBOOK));
                },
	            HandleCancel = () =>
	            {
	                handleCancelFBLogin();
	            },
	            HandleError = (Xamarin.Facebook.FacebookException loginError) =>
	            {
	                handleErrorFBLogin(loginError);
                }
	        };

            // Registers only when the host activity has a callback manager; without one, Facebook
            // login results never reach loginCallback.
            if ((Context as Activity_Base).CallbackManager != null)
	        {
	            Xamarin.Facebook.Login.LoginManager.Instance.RegisterCallback(((Context as Activity_Base).CallbackManager),
	                loginCallback);
            }
        }

	    /// <summary>
	    /// Cancellation is logged only; the loaders and errors stay as they were.
	    /// </summary>
	    private void handleCancelFBLogin()
	    {
	        System.BzLogging.Log("LOG: " + "CANCEL LOGIN", "DEBUG", false, false);
        }

        /// <summary>
        /// The exception is not inspected; only a fixed message is logged.
        /// </summary>
        private void handleErrorFBLogin(Xamarin.Facebook.FacebookException error)
	    {
            System.BzLogging.Log("LOG: " + "FAILED LOGIN", "DEBUG", false, false);
        }

        #endregion
    }
}
