/*
 * Forgot-password login step carrying the email placeholder, subtitle, content and labels for
 * sending the email, registering or going to an existing account; CardType is always
 * FORGOT_PASSWORD.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public class ForgotPasswordStepVO : BaseLoginStepVO
    {
        public ForgotPasswordStepVO(int step) : base(step)
        {
        }

        public string EmailDefaultText { get; set; }

        public string SendEmailButtonLabel { get; set; }

        public string SubTitle { get; set; }

        public string Content { get; set; }

        public string RegisterButtonLabel { get; set; }

        public string AlreadyAccountButtonLabel { get; set; }

        public override LoginCardEnum CardType
        {
            get
            {
                return LoginCardEnum.FORGOT_PASSWORD;
            }
        }
    }
}
