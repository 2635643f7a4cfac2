/*
 * Drives the onboarding and sign-in card flow. On first start it shows a country card and a
 * theater card, then a login slot whose card is swapped among login, password, create-account,
 * forgot-password and confirmation cards. StepList holds the cards in order, with each card's Step
 * equal to its index. SwappeableSteps keeps the swappable cards so each is built once, and
 * _replaceStep is the StepList slot they share. The login, account and recovery methods validate
 * input, start work on UserController or MitemexServiceAccess and return an immediate
 * LoginStateEnum. Final results come back through UserController events, which reopen
 * CanChangeStepContent and then either swap cards or raise failure events on the UI thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Login;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Utils;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Tickets;
using System;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class LoginController
    {
        private TheaterRepository _theaterRepository;
        /// <summary>
        /// Maps a country row id from the country card to a language. Belgian and Luxembourg ids
        /// carry a language suffix, so a suffixed key such as "-nl" and its bare form are separate
        /// entries.
        /// </summary>
        private IDictionary<string, LanguageEnum> _countryMatchingLanguageDictionary;
        /// <summary>
        /// Set when a newly picked country row changes the app's country or language. GoToNextStep
        /// then shows a loading theater card and resyncs before listing theaters.
        /// </summary>
        private bool _canResetUrls = false;
        /// <summary>
        /// Email that passed CheckEmailForLogin. ManualLogin and RecoverEmail without input depend
        /// on it being set first.
        /// </summary>
        private string tempEmail;
        private MitemexServiceAccess _mitemexServiceAccess;
        private AppController _appController;
        private UserController _userController;
        private GeneralRepository _generalRepository;
        private IdentityServerRepository _identityServerRepository;

        /// <summary>
        /// StepList index of the swappable login slot. On startup it is 2, after the country card
        /// (0) and the theater card (1). StartLogin sets it to 0 for a login-only flow, and
        /// updateCurrentStepEventDispatcher recomputes it.
        /// </summary>
        private int _replaceStep = 2;
        /// <summary>
        /// Subscribes to events on the UserController singleton, which then holds a reference to
        /// this controller. Dispose must be called to detach it.
        /// </summary>
        public LoginController()
        {
            IsStartupLogin = true;
            _theaterRepository = new TheaterRepository();
            _mitemexServiceAccess = MitemexServiceAccess.Instance;
            _appController = AppController.Instance;
            _userController = UserController.Instance;
            _identityServerRepository = IdentityServerRepository.Instance;

            _generalRepository = new GeneralRepository();
            StepList = new List<BaseStepVO>();
            SwappeableSteps = new List<BaseStepVO>();

            // The handlers run when UserController reports a result, and they may be invoked off
            // the UI thread.
            _userController.AccountCreatedEvent += accountCreatedHandler;
            _userController.UserLoggedInEvent += userLoggedInHandler;
            _userController.PasswordRecoveredEvent += passwordRecoveredHandler;


            _countryMatchingLanguageDictionary = new Dictionary<string, LanguageEnum> {
                { ((int)CountryEnum.BELGIUM).ToString() + "-nl", LanguageEnum.DUTCH},
                { ((int)CountryEnum.BELGIUM).ToString() + "-fr", LanguageEnum.FRENCH},
                { ((int)CountryEnum.FRANCE).ToString(), LanguageEnum.FRENCH },
                { ((int)CountryEnum.NETHERLANDS).ToString(), LanguageEnum.DUTCH },
                { ((int)CountryEnum.SPAIN).ToString(), LanguageEnum.SPANISH },
                { ((int)CountryEnum.SWITZERLAND).ToString(), LanguageEnum.GERMAN },
                { ((int)CountryEnum.LUXEMBOURG).ToString() + "-fr", LanguageEnum.FRENCH},
                { ((int)CountryEnum.LUXEMBOURG).ToString() + "-en", LanguageEnum.ENGLISH}
            };

        }
        public delegate void UserLoginFailedDelegate(LoginStateEnum enumVal);
        public event UserLoginFailedDelegate UserLoginFailedEvent;
        public event UserLoginFailedDelegate CreateAccountFailedEvent;
        public event UserLoginFailedDelegate RecoverPasswordFailedEvent;
        public delegate void RecheckCanContinueDelegate();
        public event RecheckCanContinueDelegate ReCheckCanContinueEvent;
        public delegate void StepChangedDelegate(BaseStepVO card);
        public event StepChangedDelegate GoToNextCardEvent;
        public event StepChangedDelegate GoToPreviousCardEvent;
        public event StepChangedDelegate UpdateCurrentStepEvent;
        /// <summary>
        /// Id of the last country row applied. Picking the same row again does not re-apply the
        /// country or language, and does not recompute _canResetUrls.
        /// </summary>
        private string _previousOption = string.Empty;
        public void UserLoggedInSuccessFull()
        {
            userLoggedInHandler(LoginStateEnum.LOGGED_IN);
        }

        public bool CanSkipStep { get; private set; }
        /// <summary>
        /// While CanSkipStep is false, the current card decides whether the flow can continue.
        /// While it is true, as on the login slot, only app sync state decides.
        /// </summary>
        public bool CanContinue
        {
            get
            {
                if (!CanSkipStep)
                {
                    return CurrentStep.CanContinue;
                }
                return _appController.IsSynced && CanSkipStep;
            }
        }
        public IList<BaseStepVO> StepList { get; set; }
        public bool IsStartupLogin { get; private set; }
        public bool CanGoBack
        {
            get
            {
                // Step 0 is the first card, so there is nothing to go back to from it.
                return CurrentStep != null && CurrentStep.Step != 0;
            }
        }
        public BaseStepVO CurrentStep { get; private set; }
        public bool CanChangeStepContent { get; private set; }
        public IList<BaseStepVO> SwappeableSteps { get; private set; }
        public bool IsFinalStep
        {
            get
            {
                return (CurrentStep as BaseLoginStepVO).CardType == LoginCardEnum.SELECT_THEATER;
            }
        }

        public string TopTitle
        {
            get
            {
                return _appController.GetCopy("LOGIN");
            }
        }

        /// <summary>
        /// Same wiring as the parameterless constructor, with IsStartupLogin taken from the
        /// argument, but it does not fill _countryMatchingLanguageDictionary.
        /// </summary>
        public LoginController(bool startupLogin)
        {
            IsStartupLogin = startupLogin;
            _theaterRepository = new TheaterRepository();
            _identityServerRepository = IdentityServerRepository.Instance;
            _mitemexServiceAccess = MitemexServiceAccess.Instance;
            _appController = AppController.Instance;
            _userController = UserController.Instance;

            _generalRepository = new GeneralRepository();
            StepList = new List<BaseStepVO>();
            SwappeableSteps = new List<BaseStepVO>();

            _userController.AccountCreatedEvent += accountCreatedHandler;
            _userController.UserLoggedInEvent += userLoggedInHandler;
            _userController.PasswordRecoveredEvent += passwordRecoveredHandler;
        }
        /// <summary>
        /// The startup flow begins with the country card. Otherwise the login card goes straight
        /// into slot 0 and becomes the whole flow.
        /// </summary>
        public void StartLogin()
        {

            if (IsStartupLogin)
            {
                //Add first card

                DefaultLoginStepVO defaultCardVO = new DefaultLoginStepVO(0);

                string question = _appController.GetCopy("FIRSTRUN_SELECT_COUNTRY");
                defaultCardVO.Option = new TicketOptionVO(DropdownTypeEnum.COUNTRY, question);
                defaultCardVO.Option.Options = new List<DropdownOptionVO>();
                // Row 0 is the prompt itself. Its empty Id keeps UpdateCurrentStep from letting
                // the card continue until a real country is chosen.
                defaultCardVO.Option.Options.Add(new DropdownOptionVO() { Id = "", Title = question, Position = 0 });

                IList<CountryVO> countries = _generalRepository.GetAllCountriesForApp();

                // Positions run on across split countries. For example, countries with ids 1 and 2
                // give the rows prompt 0, "1-nl" 1, "1-fr" 2 and "2" 3.
                var pos = 1;
                foreach (CountryVO entry in countries)
                {
                    if (entry.Id == 1)
                    {
                        // These suffixed ids must match keys in
                        // _countryMatchingLanguageDictionary, because UpdateCurrentStep looks the
                        // full id up there.
                        defaultCardVO.Option.Options.Add(new DropdownOptionVO() { Id = entry.Id.ToString() + "-nl", Title = "België", Position = pos });
                        pos++;
                        defaultCardVO.Option.Options.Add(new DropdownOptionVO() { Id = entry.Id.ToString() + "-fr", Title = "Belgique", Position = pos });
                    }
                    else if (entry.Id == 6)
                    {
                        defaultCardVO.Option.Options.Add(new DropdownOptionVO() { Id = entry.Id.ToString() + "-fr", Title = "Luxembourg (FRA)", Position = pos });
                        pos++;
                        defaultCardVO.Option.Options.Add(new DropdownOptionVO() { Id = entry.Id.ToString() + "-en", Title = "Luxemburg (ENG)", Position = pos });
                    }
                    else
                    {
                        defaultCardVO.Option.Options.Add(new DropdownOptionVO() { Id = entry.Id.ToString(), Title = entry.Name, Position = pos });
                    }
                    pos++;

                }


                // No event is raised for the first card, so the view reads CurrentStep after
                // calling StartLogin.
                CurrentStep = defaultCardVO;

                StepList.Add(defaultCardVO);
            }
            else
            {
                // Opens the slot before GoToLoginCard, because checkCardToNavigate does nothing
                // while CanChangeStepContent is false.
                CanChangeStepContent = true;
                _replaceStep = 0;
                GoToLoginCard();
            }
        }

        /// <summary>
        /// Detaches the three UserController handlers added in the constructor. The other
        /// singletons and the events raised by this class are left as they are.
        /// </summary>
        public void Dispose()
        {
            _theaterRepository = null;
            _userController.AccountCreatedEvent -= accountCreatedHandler;
            _userController.UserLoggedInEvent -= userLoggedInHandler;
            _userController.PasswordRecoveredEvent -= passwordRecoveredHandler;
        }

        public void GoToPreviousStep()
        {
            if (CurrentStep.Step == 0)
            {
                return;
            }
            // Leaving the login slot backwards puts the previous card back in charge of
            // CanContinue. Landing on the slot from the card after it makes the slot skippable
            // again.
            if (CurrentStep.Step == _replaceStep)
            {
                CanSkipStep = false;
            }
            else if (CurrentStep.Step - 1 == _replaceStep)
            {
                CanSkipStep = true;
            }
            // Relies on each card's Step matching its StepList index.
            CurrentStep = StepList[CurrentStep.Step - 1];
            dispatchGoToPreviousStepEvent();
        }



        /// <summary>
        /// Records the row picked on the current card. Row 0 is the question itself, so only a
        /// row with an id lets the card continue. A country row sets the app's country and
        /// language; a theater row becomes the favourite theater.
        /// </summary>
        public void UpdateCurrentStep(DropdownTypeEnum type, int position)
        {
            DefaultLoginStepVO step = CurrentStep as DefaultLoginStepVO;
            // Ignores picks that are stale or out of range, such as a row position from a
            // different dropdown type than the current card's.
            if (step == null || step.Option.Type != type || position < 0 || position >= step.Option.Options.Count)
            {
                return;
            }
            DropdownOptionVO option = step.Option.Options[position];
            step.Option.SelectedOption = option;
            step.CanContinue = !string.IsNullOrEmpty(option.Id);
            if (step.CanContinue && type == DropdownTypeEnum.COUNTRY && option.Id != _previousOption)
            {
                _previousOption = option.Id;
                // The country is the part of the id before the dash, while the language uses the
                // full id. For example, "6-en" parses country 6 and looks up the key "6-en".
                CountryEnum country = (CountryEnum)int.Parse(option.Id.Split('-')[0]);
                LanguageEnum language = _countryMatchingLanguageDictionary[option.Id];
                // The flag is computed before the app values are overwritten, so it records
                // whether this pick changed anything.
                _canResetUrls = country != _appController.Country || language != _appController.Language;
                _appController.Country = country;
                _appController.Language = language;
            }
            else if (step.CanContinue && type == DropdownTypeEnum.THEATER)
            {
                // The theater choice is stored as soon as the row is picked, not when the flow
                // moves on.
                _userController.SaveFavoriteTheater(option.Id);
            }
            dispatchUpdateCurrentStepEvent();
        }

        /// <summary>
        /// From the country card to the theater card, which shows a loading row while the app
        /// syncs for a newly picked country; from the theater card to the login card, the first
        /// card that can be skipped.
        /// </summary>
        public void GoToNextStep()
        {
            // Blocks navigation until the current card allows it. A theater card that is still
            // loading has only an empty-id row, so it cannot continue.
            if (!CanContinue)
            {
                return;
            }
            if (IsFinalStep)
            {
                CanChangeStepContent = true;
                CanSkipStep = true;
                // Unlike the later swaps, the login card is announced as a new card through
                // GoToNextCardEvent.
                checkCardToNavigate(typeof(LoginStepVO), createLoginCardVO, setCurrentStep, LoginCardEnum.LOGIN);
            }
            else if (_canResetUrls)
            {
                // Cleared first so that a second GoToNextStep without a new country change builds
                // the theater list directly.
                _canResetUrls = false;
                createSelectTheaterStepVO(false);
                // Subscribed before ResetUrls, so a completion raised while ResetUrls runs is not
                // missed.
                _appController.AllSyncedEvent += theatersSyncedHandler;
                _appController.ResetUrls();
            }
            else
            {
                createSelectTheaterStepVO();
            }
        }

        /// <summary>
        /// Runs once per resync because it unsubscribes itself. It refills the current card in
        /// place, not a new card.
        /// </summary>
        void theatersSyncedHandler()
        {
            _appController.AllSyncedEvent -= theatersSyncedHandler;
            createSelectTheaterStepVO(true, true);
        }

        /// <summary>
        /// Finishes onboarding without logging in.
        /// </summary>
        public void SkipAllSteps()
        {
            _appController.UserCreationCompleted();
            _appController.UpdateAlerts();
        }

        public void GoToCreateAccountCard(bool isNext = false)
        {
            // The create-account card is announced as a next card through setCurrentStep, while
            // the other swaps below replace the slot and raise UpdateCurrentStepEvent.
            checkCardToNavigate(typeof(CreateAccountStepVO), createAccountCardVOHandler, setCurrentStep);
        }
        public void GoToLoginCard()
        {
            checkCardToNavigate(typeof(LoginStepVO), createLoginCardVO, updateCurrentStepEventDispatcher);
        }

        public void GoToForgotPasswordCard()
        {
            checkCardToNavigate(typeof(ForgotPasswordStepVO), createForgotPasswordHandler, updateCurrentStepEventDispatcher);
        }

        /// <summary>
        /// Returns at once, and LOGGING_IN only means the check has started. The later outcome
        /// arrives either as the password card or as a UserLoginFailedEvent.
        /// </summary>
        public LoginStateEnum CheckEmailForLogin(string email)
        {
            if (!AppController.Instance.InternetStatus)
            {
                return LoginStateEnum.NO_INTERNET;
            }
            if (!string.IsNullOrEmpty(email))
            {
                email = email.Replace(" ", "");
                if (PelmetoGeneral.IsValidEmail(email))
                {
                    tempEmail = email;
                    Task.Run(() =>
                    {
                        // Blocks the pool thread on the service call instead of the caller's
                        // thread.
                        string validationStatus = _mitemexServiceAccess.ValidateEmail(tempEmail).Result;

                        LoginStateEnum state = UserFactory.CreatedUserIsValid(validationStatus);

                        if (state == LoginStateEnum.EMAIL_EXISTS)
                        {
                            _appController.UIThreadDispatcher.Invoke(() =>
                            {
                                // Navigation touches the card lists and raises view events, so it
                                // is marshalled to the UI thread.
                                checkCardToNavigate(typeof(LoginStepVO), createPasswordStepVO, updateCurrentStepEventDispatcher, LoginCardEnum.LOGIN_PASSWORD);
                            });
                        }
                        else if (state == LoginStateEnum.CREATE_ACCOUNT_SUCCESS)
                        {
                            // A validator status of CREATE_ACCOUNT_SUCCESS is passed on as
                            // EMAIL_NOT_VERIFIED, so listeners see it as a failure state.
                            userLoggedInHandler(LoginStateEnum.EMAIL_NOT_VERIFIED);
                        }
                        else if (state == LoginStateEnum.EMAIL_DOESNT_EXISTS)
                        {
                            userLoggedInHandler(LoginStateEnum.EMAIL_DOESNT_EXISTS);
                        }
                        else
                        {
                            userLoggedInHandler(LoginStateEnum.UNKNOWN_ERROR);
                        }

                    });
                    return LoginStateEnum.LOGGING_IN;
                }
                return LoginStateEnum.WRONG_EMAIL_FORMAT;
            }
            return LoginStateEnum.EMPTY_EMAIL;
        }

        /// <summary>
        /// Uses tempEmail from an earlier CheckEmailForLogin. A missing email also yields
        /// EMPTY_PASSWORD. The real result arrives through userLoggedInHandler.
        /// </summary>
        public LoginStateEnum ManualLogin(string password)
        {
            if (!AppController.Instance.InternetStatus)
            {
                return LoginStateEnum.NO_INTERNET;
            }
            if (!string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(tempEmail))
            {
                _userController.Login(tempEmail, password, _userController.FavoriteMovieTheaterShortcut);
                return LoginStateEnum.LOGGING_IN;
            }
            return LoginStateEnum.EMPTY_PASSWORD;
        }

        public LoginStateEnum Login(string token, LoginThirdPartyEnum loginSource)
        {
            // CanChangeStepContent is false while a login is already running. A repeated call then
            // returns LOGGING_IN without sending the token again, even when offline.
            if (AppController.Instance.InternetStatus && CanChangeStepContent)
            {
                if (!string.IsNullOrEmpty(token))
                {
                    // Locks card changes until userLoggedInHandler reopens them.
                    CanChangeStepContent = false;

                    switch (loginSource)
                    {
                        case LoginThirdPartyEnum.FACEBOOK:
                            _userController.LoginUsingFacebook(token);
                            break;

                        // Any source other than FACEBOOK is sent as an Apple login.
                        default:
                            _userController.LoginUsingApple(token);
                            break;
                    }

                    
                    return LoginStateEnum.LOGGING_IN;
                }
                // Returned for an empty token from any source, including Apple.
                return LoginStateEnum.EMPTY_FACEBOOKID;
            }
            else if(!CanChangeStepContent)
            {
                return LoginStateEnum.LOGGING_IN;
            }
            return LoginStateEnum.NO_INTERNET;
        }

        /// <summary>
        /// Exchanges the identity-server authorization code for a token off the UI thread, then
        /// raises AccessTokenRetrieved on the UI thread; a refused exchange is reported through
        /// UserLoginFailedEvent as UNKNOWN_ERROR.
        /// </summary>
        public void HandleLoginRequest(string authorizationCode)
        {
            Task.Run(async () =>
            {
                MitemexServiceAccess.AccessToken json;
                try
                {
                    json = await _mitemexServiceAccess.RetrieveAccessTokenAsync(authorizationCode);
                }
                catch (Exception)
                {
                    // userLoggedInHandler marshals the failure event to the UI thread itself.
                    userLoggedInHandler(LoginStateEnum.UNKNOWN_ERROR);
                    return;
                }

                if (_identityServerRepository == null)
                {
                    _identityServerRepository = IdentityServerRepository.Instance;
                }

                // Started on the UI thread, so that its login result comes back on it as the
                // Facebook login's does.
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    _userController.LoginUsingIDServer(json.token);
                    // Raised with null event args right after the ID-server login has been
                    // started, not after it finishes.
                    AccessTokenRetrieved?.Invoke(this, null);
                });

            });
        }

        public event EventHandler AccessTokenRetrieved;

        public LoginStateEnum CreateAccount(string email)
        {
            if (AppController.Instance.InternetStatus)
            {
                if (!string.IsNullOrEmpty(email))
                {
                    email = email.Replace(" ", "");
                    if (PelmetoGeneral.IsValidEmail(email))
                    {
                        // Locks card changes until accountCreatedHandler reports the result and
                        // reopens them.
                        CanChangeStepContent = false;
                        _userController.CreateAccount(email);
                        return LoginStateEnum.LOGGING_IN;
                    }
                    return LoginStateEnum.WRONG_EMAIL_FORMAT;
                }
                return LoginStateEnum.EMPTY_EMAIL;
            }
            return LoginStateEnum.NO_INTERNET;
        }
        /// <summary>
        /// With an input email, the format is checked and its existence is verified off the UI
        /// thread, and the method returns CHECKING_PASSWORD. With no input it falls back to
        /// tempEmail, with comesFromEmailInput forced to false.
        /// </summary>
        public LoginStateEnum RecoverEmail(string inputEmail = "", bool comesFromEmailInput = false)
        {
            if (AppController.Instance.InternetStatus)
            {
                var email = tempEmail;
                if (inputEmail != null && !inputEmail.Equals(""))
                {
                    if (PelmetoGeneral.IsValidEmail(inputEmail))
                    {
                        email = inputEmail;
                        Task.Run(() =>
                        {
                            string validationStatus = _mitemexServiceAccess.ValidateEmail(email).Result;

                            if (UserFactory.EmailExists(validationStatus))
                            {
                                _appController.UIThreadDispatcher.Invoke(() =>
                                {
                                    // RecoveryEmail's immediate state, LOGGING_IN when started,
                                    // goes through userLoggedInHandler. Any state other than
                                    // LOGGED_IN reaches UserLoginFailedEvent listeners.
                                    userLoggedInHandler(RecoveryEmail(email, comesFromEmailInput));
                                });
                            }
                            else
                            {
                                userLoggedInHandler(LoginStateEnum.EMAIL_DOESNT_EXISTS);
                            }
                        });
                        return LoginStateEnum.CHECKING_PASSWORD;
                    }
                    return LoginStateEnum.WRONG_EMAIL_FORMAT;
                }
                else
                {
                    return RecoveryEmail(email, false);
                }
            }
            return LoginStateEnum.NO_INTERNET;
        }
        /// <summary>
        /// Spaces are stripped and the format is checked again before locking card changes. The
        /// outcome arrives later through passwordRecoveredHandler.
        /// </summary>
        private LoginStateEnum RecoveryEmail(string email = null, bool comesFromEmailInput = false)
        {
            if (!string.IsNullOrEmpty(email))
            {
                email = email.Replace(" ", "");
                if (PelmetoGeneral.IsValidEmail(email))
                {
                    CanChangeStepContent = false;
                    _userController.RecoverEmail(email, comesFromEmailInput);
                    return LoginStateEnum.LOGGING_IN;
                }
                return LoginStateEnum.WRONG_EMAIL_FORMAT;
            }
            return LoginStateEnum.EMPTY_EMAIL;


        }

        #region event dispatcher
        private void dispatchGoToNextStepEvent()
        {
            if (GoToNextCardEvent != null)
            {
                GoToNextCardEvent(CurrentStep);
            }
        }
        private void dispatchGoToPreviousStepEvent()
        {
            if (GoToPreviousCardEvent != null)
            {
                GoToPreviousCardEvent(CurrentStep);
            }
        }

        private void dispatchUpdateCurrentStepEvent()
        {
            if (UpdateCurrentStepEvent != null)
            {
                UpdateCurrentStepEvent(CurrentStep);
            }
        }
        #endregion
        /// <summary>
        /// Does nothing while CanChangeStepContent is false. Otherwise it builds the card once,
        /// appends it to StepList only when the slot is the next free index, and passes the cached
        /// card to the callback. With a stateEnum, the lookup also matches CardType.
        /// </summary>
        private void checkCardToNavigate(Type type, Func<BaseStepVO> createAction, Action<BaseStepVO> cardCompletedEvent, LoginCardEnum stateEnum = LoginCardEnum.UNKNOWN)
        {
            if (CanChangeStepContent)
            {
                if (!alreadyCreatedCard(type, stateEnum))
                {

                    BaseStepVO screenVO = createAction();
                    SwappeableSteps.Add(screenVO);
                    // For example, on startup StepList holds the country and theater cards, so
                    // Count 2 equals _replaceStep 2 and the new card fills slot 2. Later swaps
                    // find Count 3 and only replace the slot.
                    if (StepList.Count == _replaceStep)
                    {
                        StepList.Add(screenVO);
                    }
                }
                if (stateEnum == LoginCardEnum.UNKNOWN)
                {
                    cardCompletedEvent(SwappeableSteps.FirstOrDefault(x => x.GetType() == type));
                }
                else
                {
                    cardCompletedEvent(SwappeableSteps.FirstOrDefault(x =>
                    {
                        return x.GetType() == type &&
                                    (x as BaseLoginStepVO).CardType == stateEnum;
                    }));

                }

            }
        }

        /// <summary>
        /// AccountCreatedStepVO and the password LoginStepVO share their types with other cards, so
        /// they are matched by CardType as well. All other cards are matched by type alone.
        /// </summary>
        private bool alreadyCreatedCard(Type type, LoginCardEnum stateEnum = LoginCardEnum.UNKNOWN)
        {
            if (type != typeof(AccountCreatedStepVO) && stateEnum != LoginCardEnum.LOGIN_PASSWORD)
            {
                return SwappeableSteps.FirstOrDefault(x => x.GetType() == type) != null;
            }
            else
            {
                return SwappeableSteps.FirstOrDefault(x =>
                {
                    return x.GetType() == type &&
                                (x as BaseLoginStepVO).CardType == stateEnum;
                }) != null;
            }
        }
        /// <summary>
        /// Makes the card current and writes it into the swap slot, which is normally the last
        /// StepList index. With an empty StepList the slot becomes -1, and nothing is written or
        /// raised.
        /// </summary>
        private void updateCurrentStepEventDispatcher(BaseStepVO cardVO)
        {
            CurrentStep = cardVO;
            if (StepList.Any() && StepList.Count >= _replaceStep)
            {
                // For example, with three cards on startup the slot is 2. With one card in the
                // login-only flow it is 0.
                _replaceStep = StepList.Count - 1;
            }
            else if (_replaceStep < 0)
                _replaceStep = 0;


            if ((StepList.Count() - 1) < _replaceStep)
            {
                _replaceStep = (StepList.Count() - 1);
            }

            if (_replaceStep > -1 && _replaceStep <= (StepList.Count() - 1))
            {
                StepList[_replaceStep] = cardVO;
                dispatchUpdateCurrentStepEvent();
            }
        }

        /// <summary>
        /// Each factory numbers its card with _replaceStep, so Step matches the slot index the card
        /// will occupy.
        /// </summary>
        private BaseStepVO createLoginCardVO()
        {
            return new LoginStepVO(_replaceStep, LoginCardEnum.LOGIN)
            {
                EmailDefaultText = _appController.GetCopy("EMAIL"),
                ForgotPasswordButtonLabel = _appController.GetCopy("FORGOT_PASSWORD_TITLE"),
                LoginButtonLabel = _appController.GetCopy("LOGIN"),
                LoginWithFacebookButtonLabel = _appController.GetCopy("LOGIN_WITH_FACEBOOK"),
                PasswordDefaultText = _appController.GetCopy("PASSWORD"),
                RegisterButtonLabel = _appController.GetCopy("REGISTER_WITH_EMAIL"),
                Title = _appController.GetCopy("LOGIN"),
                CanContinue = true
            };
        }

        private BaseStepVO createPasswordStepVO()
        {
            return new LoginStepVO(_replaceStep, LoginCardEnum.LOGIN_PASSWORD)
            {
                EmailDefaultText = _appController.GetCopy("EMAIL"),
                ForgotPasswordButtonLabel = _appController.GetCopy("FORGOT_PASSWORD_TITLE"),
                LoginButtonLabel = _appController.GetCopy("LOGIN"),
                LoginWithFacebookButtonLabel = _appController.GetCopy("LOGIN_WITH_FACEBOOK"),
                PasswordDefaultText = _appController.GetCopy("PASSWORD"),
                RegisterButtonLabel = _appController.GetCopy("FORGOT_PASSWORD_TITLE"),
                Title = _appController.GetCopy("LOGIN_PASSWORD_TITLE"),
                CanContinue = true
            };
        }

        private BaseStepVO createAccountCardVOHandler()
        {
            return new CreateAccountStepVO(_replaceStep)
            {
                AlreadyAccountButtonLabel = _appController.GetCopy("ALREADY_HAVE_ACCOUNT"),
                CreateButtonLabel = _appController.GetCopy("CREATE_ACCOUNT_BTN"),
                EmailDefaultText = _appController.GetCopy("EMAIL"),
                Title = _appController.GetCopy("CREATE_ACCOUNT_TITLE"),
                SubTitle = _appController.GetCopy("CREATE_ACCOUNT_SUBTITLE"),
                Content = _appController.GetCopy("CREATE_ACCOUNT_CONTENT")
            };
        }

        private BaseStepVO createAccountCreatedCardVOHandler()
        {
            return new AccountCreatedStepVO(_replaceStep, LoginCardEnum.CREATE_ACCOUNT_SUCCESS)
            {
                Content = _appController.GetCopy("ACCOUNT_CREATED_CONTENT"),
                Title = _appController.GetCopy("ACCOUNT_CREATED_TITLE"),
                LoginButtonLabel = _appController.GetCopy("LOGIN")
            };
        }

        /// <summary>
        /// The two recovered-password factories differ only in their copy keys. Both produce a
        /// FORGOT_PASSWORD_SUCCES card.
        /// </summary>
        private BaseStepVO createPasswordReoverdCardVOHandler()
        {
            return new AccountCreatedStepVO(_replaceStep, LoginCardEnum.FORGOT_PASSWORD_SUCCES)
            {
                Content = _appController.GetCopy("PASSWORD_RECOVERY_CONTENT"),
                Title = _appController.GetCopy("PASSWORD_RECOVERY_TITLE"),
                LoginButtonLabel = _appController.GetCopy("LOGIN")
            };
        }

        private BaseStepVO createPasswordReoverdCardFromEmailVOHandler()
        {
            return new AccountCreatedStepVO(_replaceStep, LoginCardEnum.FORGOT_PASSWORD_SUCCES)
            {
                Content = _appController.GetCopy("PASSWORD_RECOVERY_CONTENT_FROM_EMAIL"),
                Title = _appController.GetCopy("PASSWORD_RECOVERY_TITLE_FROM_EMAIL"),
                LoginButtonLabel = _appController.GetCopy("LOGIN")
            };
        }

        private BaseStepVO createForgotPasswordHandler()
        {
            return new ForgotPasswordStepVO(_replaceStep)
            {
                EmailDefaultText = _appController.GetCopy("EMAIL"),
                SendEmailButtonLabel = _appController.GetCopy("SEND"),
                Title = _appController.GetCopy("FORGOT_PASSWORD_TITLE"),
                SubTitle = _appController.GetCopy("FORGOT_PASSWORD_SUBTITLE"),
                Content = _appController.GetCopy("FORGOT_PASSWORD_CONTENT"),
                RegisterButtonLabel = _appController.GetCopy("REGISTER_WITH_EMAIL"),
                AlreadyAccountButtonLabel = _appController.GetCopy("ALREADY_HAVE_ACCOUNT")
            };
        }
        #region default event handlers
        /// <summary>
        /// Makes the card current and announces it to the view as a forward move.
        /// </summary>
        private void setCurrentStep(BaseStepVO cardVO)
        {
            CurrentStep = cardVO;
            dispatchGoToNextStepEvent();
        }

        private void createSelectTheaterStepVO(bool loadTheaters = true, bool updateCurrentTheaterStep = false)
        {
            // Used after a resync. It refreshes the current card's question and theater rows in
            // place and raises UpdateCurrentStepEvent instead of adding a card.
            if (updateCurrentTheaterStep)
            {
                DefaultLoginStepVO theaterSelector = CurrentStep as DefaultLoginStepVO;
                theaterSelector.Option.Question = _appController.GetCopy("CHOOSE_THEATER_TITLE");
                theaterSelector.Option.Options = TicketsFactory.FormatTheaters(_theaterRepository.GetAllTheaters(false), _appController.GetCopy("CHOOSE_THEATER_TITLE"), "");
                dispatchUpdateCurrentStepEvent();
                return;
            }
            IList<DropdownOptionVO> options = null;
            if (loadTheaters)
            {
                options = TicketsFactory.FormatTheaters(_theaterRepository.GetAllTheaters(false), _appController.GetCopy("CHOOSE_THEATER_TITLE"), "");
            }
            else
            {
                // A single empty-id loading row keeps the card from continuing until
                // theatersSyncedHandler refills it.
                options = new List<DropdownOptionVO>();

                options.Add(new DropdownOptionVO()
                {
                    Id = "",
                    IsFavorite = false,
                    Title = _appController.GetCopy("MOVIETHEATERS_LOADING"),
                    Position = 0,
                    ImageUrl = ""
                });
            }

            // Numbered by StepList.Count, so after the Add its Step equals its index. On startup
            // this is 1.
            DefaultLoginStepVO screenVO = new DefaultLoginStepVO(StepList.Count)
            {
                Option = new TicketOptionVO(DropdownTypeEnum.THEATER, _appController.GetCopy(loadTheaters ? "CHOOSE_THEATER_TITLE" : "MOVIETHEATERS_LOADING"))
                {
                    Options = options
                }

            };
            StepList.Add(screenVO);

            setCurrentStep(screenVO);


        }

        #endregion
        /// <summary>
        /// Reopens card changes for every result. A successful login completes onboarding and locks
        /// them again, while any other state is raised on the UI thread as a login failure.
        /// </summary>
        void userLoggedInHandler(LoginStateEnum enumVal)
        {
            CanChangeStepContent = true;
            if (enumVal == LoginStateEnum.LOGGED_IN)
            {
                _appController.UserCreationCompleted();
                CanChangeStepContent = false;
            }
            else
            {
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    if (UserLoginFailedEvent != null)
                    {
                        UserLoginFailedEvent(enumVal);
                    }
                });
            }
        }

        /// <summary>
        /// On success, the account-created card is put into the login slot. Other states are raised
        /// on the UI thread through CreateAccountFailedEvent.
        /// </summary>
        void accountCreatedHandler(LoginStateEnum enumVal)
        {
            CanChangeStepContent = true;
            if (enumVal == LoginStateEnum.CREATE_ACCOUNT_SUCCESS)
                checkCardToNavigate(typeof(AccountCreatedStepVO), createAccountCreatedCardVOHandler, updateCurrentStepEventDispatcher, LoginCardEnum.CREATE_ACCOUNT_SUCCESS);
            else
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    if (CreateAccountFailedEvent != null)
                    {
                        CreateAccountFailedEvent(enumVal);
                    }
                });
        }

        private void recheckCanContinue()
        {
            // Only the swappable login-slot cards are asked to re-check. The country and theater
            // cards manage CanContinue in UpdateCurrentStep.
            if (!(CurrentStep is DefaultLoginStepVO))
            {
                if (ReCheckCanContinueEvent != null)
                {
                    ReCheckCanContinueEvent();
                }
            }
        }
        /// <summary>
        /// Both success states use the FORGOT_PASSWORD_SUCCES card type. Once one variant's card
        /// exists it is reused, and the other factory is not called again.
        /// </summary>
        void passwordRecoveredHandler(LoginStateEnum enumVal)
        {
            CanChangeStepContent = true;
            if (enumVal == LoginStateEnum.RECOVER_ACCOUNT_SUCCESS)
                checkCardToNavigate(typeof(AccountCreatedStepVO), createPasswordReoverdCardVOHandler, updateCurrentStepEventDispatcher, LoginCardEnum.FORGOT_PASSWORD_SUCCES);
            else if (enumVal == LoginStateEnum.RECOVER_ACCOUNT_SUCCESS_FROM_EMAIL)
                checkCardToNavigate(typeof(AccountCreatedStepVO), createPasswordReoverdCardFromEmailVOHandler, updateCurrentStepEventDispatcher, LoginCardEnum.FORGOT_PASSWORD_SUCCES);
            else
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    if (RecoverPasswordFailedEvent != null)
                    {
                        RecoverPasswordFailedEvent(enumVal);
                    }
                });
        }





    }

}
