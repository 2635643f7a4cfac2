/*
 * Supplies the settings for a terms screen built on the shared link-controller base: no logged-in
 * banner and an empty email, titles read from copy keys with the top title upper-cased, and three
 * link entries for use terms, privacy policy and sales terms.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Controllers
{
	public class TermsDetailController : BaseMymitemexLinkController
	{

        public TermsDetailController() : base()
        {
        }

        public override bool ShowLoggedInBanner => false;

        public override string TopTitle => _appController.GetCopy("MY_KINE_TERMS").ToUpper();
        public override string Title => _appController.GetCopy("MY_KINE_TERMS_CONTENT");

        public override string LoggedInEmail => string.Empty;

        public override IEnumerable<MyMitemexProfileEnum> EnumList => new List<MyMitemexProfileEnum>() { MyMitemexProfileEnum.GO_TO_USE_TERMS, MyMitemexProfileEnum.GO_TO_PRIVACY_POLICY, MyMitemexProfileEnum.GO_TO_SALESTERMS };
    }
}
