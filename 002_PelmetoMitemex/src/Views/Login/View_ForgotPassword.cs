/*
 * Forgot-password card built on the single-input layout. UpdateView copies the
 * ForgotPasswordStepVO texts into the views and hides content and subtitle when they are empty.
 * Further sends the typed email to LoginController.RecoverEmail and shows the returned state on
 * the field. The card also shows the go-to-register link, which opens the create-account card, and
 * it listens for RecoverPasswordFailedEvent from Initialize until the view is detached.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text.Style;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Login;
using Android.Support.V4.App;
using Android.Views;
using Android.Support.V7.App;
using Android.Widget;
using Android.Text;

namespace Pelmeto.Mitemex.Views.Login
{
    public class View_ForgotPassword : View_SingleInput, IFurtherListener
    {
        /// <summary>
        /// Null whenever DataObject is not a ForgotPasswordStepVO, and in that case UpdateView
        /// leaves every view untouched.
        /// </summary>
        public ForgotPasswordStepVO ForgotPasswordCard => DataObject as ForgotPasswordStepVO;

        public View_ForgotPassword(FragmentActivity activity, LoginController loginController, AppCompatActivity myActivity) : base(activity, loginController, myActivity) { }

        public override void Further()
        {
            LoginStateEnum loginState = LoginController.RecoverEmail(EmailField.Value, false);
            checkLoginState(loginState, EmailField);
        }

        protected override void Initialize()
        {
            // base.Initialize inflates and binds the layout, so the failure handler is attached
            // only after EmailField exists.
            base.Initialize();

            LoginController.RecoverPasswordFailedEvent += recoverPasswordFailed;
        }

        public override void UpdateView()
        {
            if (ForgotPasswordCard != null)
            {
                Title.Text = ForgotPasswordCard.Title;

                if (!string.IsNullOrEmpty(ForgotPasswordCard.Content))
                {
                    Content.Text = ForgotPasswordCard.Content;
                    Content.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    Content.Visibility = Android.Views.ViewStates.Gone;
                }

                if (!string.IsNullOrEmpty(ForgotPasswordCard.SubTitle))
                {
                    Message.Text = ForgotPasswordCard.SubTitle;
                    Message.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    Message.Visibility = Android.Views.ViewStates.Gone;
                }

                EmailField.SetData(this.ForgotPasswordCard.EmailDefaultText);

                SpannableString content = new SpannableString(ForgotPasswordCard.AlreadyAccountButtonLabel);
                // Span 0 to Length underlines the full label; InclusiveExclusive lets text
                // inserted at the start take the underline but not text appended at the end.
                content.SetSpan(new UnderlineSpan(), 0, content.Length(), SpanTypes.InclusiveExclusive);
                AlreadyHasAccountButton.TextFormatted = content;

                SpannableString content2 = new SpannableString(ForgotPasswordCard.RegisterButtonLabel);
                content2.SetSpan(new UnderlineSpan(), 0, content2.Length(), SpanTypes.InclusiveExclusive);
                GoToRegisterButton.TextFormatted = content2;
            }
        }

        protected override void SetBottomButtons()
        {
            base.SetBottomButtons();
            GoToRegisterButton.Click += goToRegisterClickedHandler;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            ((AppCompatActivity)Context).Window.SetSoftInputMode(SoftInput.AdjustPan);
            // The base binding hides this link, and this card shows it again after
            // base.OnFinishInflate returns.
            GoToRegisterButton.Visibility = Android.Views.ViewStates.Visible;
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            LoginController.RecoverPasswordFailedEvent -= recoverPasswordFailed;
        }

        void goToRegisterClickedHandler(object sender, EventArgs e)
        {
            LoginController.GoToCreateAccountCard(false);
        }

        void recoverPasswordFailed(LoginStateEnum enumVal)
        {
            EmailField.Loader.Visibility = ViewStates.Invisible;
            EmailField.FurtherIcon.Visibility = ViewStates.Visible;
            EmailField.ShowError("FAILED TO RECOVER PASSWORD");
        }
    }
}
