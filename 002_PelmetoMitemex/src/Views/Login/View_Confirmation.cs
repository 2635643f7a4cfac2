/*
 * Shows the account-created confirmation card. The constructor inflates the layout and binds the
 * title, content and go-to-login views. SetData stores an AccountCreatedStepVO and copies its
 * texts into those views, and the underlined login link hands control back to
 * LoginController.GoToLoginCard. SetData must run before UpdateView, because UpdateView reads the
 * stored card without a null check.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text.Style;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Login;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.Login
{
    public class View_Confirmation : LinearLayout_Base
    {
        public TextView Title { get; set; }
        public TextView Content { get; set; }

        public AccountCreatedStepVO AccountCreatedCard { get; set; }
        public TextView ToLoginButton { get; set; }
        public LoginController Controller { get; set; }

        public View_Confirmation(Context context, LoginController controller) : base(context)
        {
            Controller = controller;
            initialize();
        }

        public void SetData(AccountCreatedStepVO card)
        {
            AccountCreatedCard = card;
            UpdateView();
        }

        public override void UpdateView()
        {
            Title.Text = AccountCreatedCard.Title;
            Content.Text = AccountCreatedCard.Content;

            var msg = new Android.Text.SpannableString(AccountCreatedCard.LoginButtonLabel);
            // The span runs from 0 to the label's length, so an eight-character label gets 0 to 8
            // and every character is underlined.
            msg.SetSpan(new UnderlineSpan(), 0, msg.Length(), Android.Text.SpanTypes.InclusiveExclusive);
            ToLoginButton.TextFormatted = msg;
		}

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Title = FindViewById<TextView>(Resource.Id.title_login);
            Content = FindViewById<TextView>(Resource.Id.content_login);
            ToLoginButton = FindViewById<TextView_Base>(Resource.Id.textview_goToLogin_login);
            ToLoginButton.Click += toLoginButtonClickedHandler;
        }

        void initialize()
        {
            Inflate(Context, Resource.Layout.layout_confirmationAccountCreated, this);
            // Inflating children into this view does not call its own OnFinishInflate, so it is
            // called here to bind the child views and the click handler.
            OnFinishInflate();
        }

        void toLoginButtonClickedHandler(object sender, EventArgs e)
        {
            Controller.GoToLoginCard();
        }
    }
}
