/*
 * One tutorial page identified by page type and number, with its items in a list that starts
 * empty; IndiciationDirection stays 0 until set.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Tutorial {
	public class TutorialVO {
		public TutorialVO(TutorialPageEnum enumVal, int pageNr) {
			Type = enumVal;
			PageNr = pageNr;
			Items = new List<TutorialItemVO>();
		}

		public int IndiciationDirection { get; set; }

		public int PageNr { get; private set; }

		public TutorialPageEnum Type { get; private set; }

		public IList<TutorialItemVO> Items { get; private set; }
	}
}
