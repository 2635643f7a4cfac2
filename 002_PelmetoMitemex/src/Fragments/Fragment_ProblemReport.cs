/*
 * Shows a problem report form and sends it through a ProblemReportController. The name, email and
 * theater fields are filled from the controller and locked. Place, problem and phone are typed by
 * the user, and each text change in them enables the send button only while all three are
 * non-empty. Pressing send hides the keyboard, checks the phone number, reads the three texts and
 * starts the send on a background task. The result goes into a flag, which the popup-close handler
 * reads to either finish the activity or enable the button again.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.Delegates;
using Pelmeto.Mitemex.Fragments.Base;

using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.Fragments
{
    public class Fragment_ProblemReport: BaseFragment, Android.Views.View.IOnClickListener {
        
        View_Input_Register _editTextProblemReportFirstName;
        View_Input_Register _editTextProblemReportSurname;
        View_Input_Register _editTextProblemReportEmail;
        View_Input_Register _editTextProblemReportTheater;
        View_Input_Register _editTextProblemReportPlace;
        View_Input_Register _editTextProblemReportProblem;
        View_Input_Register _editTextProblemReportPhoneNumber;
        TextView _textViewSend;

        protected override int LayoutResource => Resource.Layout.__Fragment__ProblemReport;

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_MORE";
            }
        }
        public TextView Titlebar { get; set; }
        public ProblemReportController Controller { get; set; }

        /// <summary>
        /// Written by the background send task and read when the popup closes; false until a send
        /// succeeds.
        /// </summary>
        bool successfulMessageSend = false;

        public Fragment_ProblemReport() {
        }
        public Fragment_ProblemReport(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) {
        }
        /// <summary>
        /// Sets the controller that supplies the prefilled values and sends the report;
        /// OnCreateView reads it, so it must be set before the view is created.
        /// </summary>
        public Fragment_ProblemReport(ProblemReportController controller, bool fullscreen = false) {
            this.Controller = controller;
            this.Fullscreen = fullscreen;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {

            var baseView = base.OnCreateView(inflater, container, savedInstanceState);
            
            _editTextProblemReportFirstName     = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_FirstName);
            _editTextProblemReportSurname       = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_Surname);
            _editTextProblemReportEmail         = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_Email);
            _editTextProblemReportTheater       = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_Theater);
            _editTextProblemReportPlace         = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_Place);
            _editTextProblemReportProblem       = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_Problem);
            _editTextProblemReportPhoneNumber   = baseView?.FindViewById<View_Input_Register>(Resource.Id.Report_Problem_EditText_PhoneNumber);
            _textViewSend                       = baseView?.FindViewById<TextView>(Resource.Id.Report_Problem_TextView_Send );

            // Every field gets the problem-report look before any text or hint is set.
            this._editTextProblemReportFirstName.SetProblemSkin();
            this._editTextProblemReportSurname.SetProblemSkin();
            this._editTextProblemReportEmail.SetProblemSkin();
            this._editTextProblemReportTheater.SetProblemSkin();
            this._editTextProblemReportPlace.SetProblemSkin();
            this._editTextProblemReportProblem.SetProblemSkin();
            this._editTextProblemReportPhoneNumber.SetProblemSkin();

            // Hint and button texts come from the app's copy table by key.
            this._editTextProblemReportPhoneNumber.InputTypes = InputTypes.ClassPhone;
            this._textViewSend.Text = AppController.Instance.GetCopy("SEND");
            this._editTextProblemReportPlace.SetHintText(AppController.Instance.GetCopy("PROBLEM_REPORT_PLACE"));
            this._editTextProblemReportProblem.SetHintText(AppController.Instance.GetCopy("PROBLEM_REPORT_PROBLEM"));
            this._editTextProblemReportPhoneNumber.SetHintText(AppController.Instance.GetCopy("PROBLEM_REPORT_PHONE_NUMBER"));

            this._editTextProblemReportPlace.InputTypes = InputTypes.TextFlagCapWords;
            this._editTextProblemReportProblem.InputTypes = InputTypes.TextFlagCapSentences;

            // Only the three editable fields drive the send button; the locked fields do not
            // change after being filled.
            this._editTextProblemReportPlace.OnTextChangedEvent += this.InputChanged;
            this._editTextProblemReportProblem.OnTextChangedEvent += this.InputChanged;
            this._editTextProblemReportPhoneNumber.OnTextChangedEvent += this.InputChanged;

            // Gives the free-text problem field room for several lines, with a minimum height of
            // 240 dp.
            this._editTextProblemReportProblem.SetMinHeightInDip(240);
            this._editTextProblemReportProblem.SetSingleLine(false);

            this._editTextProblemReportFirstName.FilledIntext = Controller.FirstName;
            this._editTextProblemReportSurname.FilledIntext = Controller.LastName;
            this._editTextProblemReportEmail.FilledIntext = Controller.Email;
            this._editTextProblemReportTheater.FilledIntext = Controller.ClosestTheater.FullTitle;

            // Locked so the user sees the account and theater values but cannot edit them.
            this._editTextProblemReportFirstName.Enabled = false;
            this._editTextProblemReportSurname.Enabled = false;
            this._editTextProblemReportEmail.Enabled = false;
            this._editTextProblemReportTheater.Enabled = false;

            this._textViewSend.SetOnClickListener(this);

            return baseView;
        }

        // View on click event listener
        public void OnClick(View v) {

            // Reacts only to the send button; the reference check ignores clicks from any other
            // view.
            if (v == this._textViewSend) {
                //closes the keyboard
                InputMethodManager inputManager = (InputMethodManager)this.Context.GetSystemService(Android.Content.Context.InputMethodService);
                // The keyboard is hidden only when some view has focus, because hiding it needs
                // that view's window token.
                var focus = this.Activity.CurrentFocus;
                if(focus != null)
                {
                    inputManager.HideSoftInputFromWindow(focus.WindowToken, HideSoftInputFlags.None);
                }
                this._editTextProblemReportProblem.ClearFocus();
                this._editTextProblemReportPlace.ClearFocus();
                this._editTextProblemReportPhoneNumber.ClearFocus();

                // An invalid phone number stops the send here, and the button keeps its current
                // state.
                if (!this.Controller.IsValidPhoneNumber(this._editTextProblemReportPhoneNumber.FilledIntext)) {
                    return;
                }

                // The texts are read on the UI thread before the task starts, so the background
                // work receives plain strings.
                var place = this._editTextProblemReportPlace.FilledIntext;
                var problem = this._editTextProblemReportProblem.FilledIntext;
                var phone = this._editTextProblemReportPhoneNumber.FilledIntext;

                // Disabled until the popup closes, so a second send cannot start in the meantime.
                _textViewSend.Enabled = false;

                // Removing before adding keeps exactly one subscription, however often send is
                // pressed.
                AppController.Instance.ClosePopupEvent -= Instance_ClosePopupEvent;
                AppController.Instance.ClosePopupEvent += Instance_ClosePopupEvent;


                // The send runs off the UI thread. Afterwards only the flag is written, and the UI
                // reacts later through ClosePopupEvent.
                Task.Run(async () => {
                    var success = await this.Controller.SendFeedback(place, problem, phone);
                    
                    this.successfulMessageSend = success;
                });
            }
        }

        void Instance_ClosePopupEvent(object sender, System.EventArgs e)
        {
            // Unsubscribes first so the handler runs once per send.
            AppController.Instance.ClosePopupEvent -= Instance_ClosePopupEvent;
             
            if(successfulMessageSend)
            {
                Activity?.Finish();
            }
            else
            {
                _textViewSend.Enabled = true;
            }
        }

        /// <summary>
        /// Enables send only when place, problem and phone all hold text; for example, clearing the
        /// phone field disables it again.
        /// </summary>
        void InputChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            if (_editTextProblemReportPlace.FilledIntext.Length == 0 || _editTextProblemReportProblem.FilledIntext.Length == 0 || _editTextProblemReportPhoneNumber.FilledIntext.Length == 0)
            {
                _textViewSend.Enabled = false;
            }
            else
            {
                _textViewSend.Enabled = true;
            }
        }
    }
}
