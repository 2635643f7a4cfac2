/*
 * Create-account login step holding the email placeholder, two button labels, subtitle and
 * content. Its card type is always CREATE_ACCOUNT, whatever the other fields hold.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public class CreateAccountStepVO : BaseLoginStepVO
    {
        public CreateAccountStepVO(int step) : base(step)
        {
        }

        public string EmailDefaultText { get; set; }

        public string CreateButtonLabel { get; set; }

        public string AlreadyAccountButtonLabel { get; set; }

        public string SubTitle { get; set; }

        public string Content { get; set; }


        public override LoginCardEnum CardType
        {
            get
            {
                return LoginCardEnum.CREATE_ACCOUNT;
            }
        }
    }
}
