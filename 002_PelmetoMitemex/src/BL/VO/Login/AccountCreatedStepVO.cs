/*
 * Login step with a content text and a login button label. The card type defaults to
 * CREATE_ACCOUNT_SUCCESS, a caller may pass another, and CardType returns whatever was stored.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public class AccountCreatedStepVO : BaseLoginStepVO
    {
        public AccountCreatedStepVO(int step, LoginCardEnum cardType = LoginCardEnum.CREATE_ACCOUNT_SUCCESS) 
            : base(step)
        {
            _cardType = cardType;
        }

        public string Content { get; set; }

        public string LoginButtonLabel { get; set; }

        private LoginCardEnum _cardType;

        public override LoginCardEnum CardType
        {
            get
            {
                return _cardType;
            }
        }
    }
}
