/*
 * Login form step with email and password placeholders and four button labels. The card type
 * defaults to LOGIN but can be passed in, so the same form can back another card; CardType returns
 * the stored value.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public class LoginStepVO : BaseLoginStepVO
    {
        public LoginStepVO(int step, LoginCardEnum tmpEnum = LoginCardEnum.LOGIN) 
            : base(step)
        {
            cardType = tmpEnum;
        }

        public string EmailDefaultText { get; set; }

        public string PasswordDefaultText { get; set; }

        public string LoginButtonLabel { get; set; }

        public string LoginWithFacebookButtonLabel { get; set; }

        public string RegisterButtonLabel { get; set; }

        public string ForgotPasswordButtonLabel { get; set; }

        private LoginCardEnum cardType;

        public override LoginCardEnum CardType
        {
            get
            {
                return cardType;
            }
        }
    }
}
