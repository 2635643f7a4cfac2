/*
 * Supplies the FAQ page title and address, letting a URL passed to the constructor replace the
 * default FAQ link.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using static System.BzLogging;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Controllers {
	public sealed class FaqDetailController : BaseDetailController {
		string _overrideString = string.Empty;

		public FaqDetailController(string url)
		{
			_overrideString = url;
		}

		public FaqDetailController() { }

		public override IEnumerable<BaseMediaVO> MediaList { get { return null; } }

		public override string TopTitle { 
			get { return _appController.GetCopy ("MY_KINE_MY_FAQ").ToUpper (); } 
		}

		public string FaqUrl {
			get {
				// A null or empty override, which the parameterless constructor leaves in place,
				// falls back to the base URL plus the repository's "faq" path, with UTM tags added
				// by the app controller.
				if (!string.IsNullOrEmpty (_overrideString)) {
					return _overrideString;
				}
				return _appController.AddUtmTags (_appController.BaseUrl + _generalRepository.GetUrl ("faq"));
			}
		}

		public override void LoadDetailledInfo (
			object baseObject = null)
		{
		}

	}
}
