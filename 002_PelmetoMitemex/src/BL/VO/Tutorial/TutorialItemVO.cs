/*
 * One tutorial item; a stored row gives icon size and icon string, while position, title and
 * description are not set by either constructor.
 */
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.Tutorial {
	public class TutorialItemVO {
		public TutorialItemVO(TutorialItem tableItem) {
			IconSize = tableItem.iconSize;
			IconString = tableItem.titleIcon;
		}

		public TutorialItemVO() {
		}

		public int Position { get; set; }

		public int IconSize { get; set; }

		public string IconString { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }
	}
}
