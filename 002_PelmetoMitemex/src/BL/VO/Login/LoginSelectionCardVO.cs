/*
 * Login step for choosing a login method, with labels for two method buttons and the
 * existing-account link; CardType is always SELECT_LOGINMETHOD.
 */
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public class LoginSelectionCardVO : BaseLoginStepVO
    {
        public LoginSelectionCardVO(int step) : base(step)
        {
        }

        public string FacebookButtonLabel { get; set; }

        public string EmailButtonLabel { get; set; }

        public string AlreadyAccountLabel { get; set; }

        public override LoginCardEnum CardType
        {
            get
            {
                return LoginCardEnum.SELECT_LOGINMETHOD;
            }
        }
    }
}
