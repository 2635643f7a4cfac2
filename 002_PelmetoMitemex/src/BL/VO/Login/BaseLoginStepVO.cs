/*
 * Base for login steps: the constructor passes the step number on and sets a fixed background
 * image URL. UpdateTitleWrapper does nothing unless overridden, and each subclass must report its
 * card type.
 */
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public abstract class BaseLoginStepVO : BaseStepVO
    {
        public BaseLoginStepVO(int step) : base(step)
        {
            BackgroundImage = "http://media.example/cases/logo_blue_background.jpg";
        }

        public string Title { get; set; }

        public override void UpdateTitleWrapper()
        {
        }

        public abstract LoginCardEnum CardType { get; }
    }
}
