/*
 * Describes one screen from a server record: its id, seat count, disabled-seat count, a size text,
 * and id lists of facilities and technologies. The resolved Technology and Facility terms are
 * assigned separately, and Icons merges both into image URLs.
 */
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Theater {
	public class TheaterScreenVO {
		public TheaterScreenVO() {
		}

		public TheaterScreenVO(TheatersScreenSO soObject) {
			ScreenId = soObject.screen;
			Seats = soObject.seats;
			HandicapedAmount = soObject.disabled;
			// Width 12 and length 20 give "12 x 20".
			ScreenDimension = soObject.size.width + " x " + soObject.size.length;
			RawFacilities = soObject.facility;
			RawTechnologies = soObject.technology;
		}

		public int ScreenId { get; set; }

		public int Seats { get; set; }

		public IEnumerable<BaseTermsVO> Technology { get; set; }
		public IList<int> RawTechnologies { get; set; }

		public IEnumerable<BaseTermsVO> Facility { get; set; }
		public IList<int> RawFacilities { get; private set; }

		public int HandicapedAmount { get; set; }

		public string ScreenDimension { get; set; }

		/// <summary>
		/// Technology entries come before Facility entries, a null set is skipped, and terms
		/// without an image are dropped; with nothing left the result is an empty list, not null.
		/// </summary>
		public List<string> Icons {
			get {
				var temp = new List<BaseTermsVO>();
				if(Technology != null) {
					temp.AddRange(Technology);
				}
				if(Facility != null) {
					temp.AddRange(Facility);
				}

				return temp.Where(x => !string.IsNullOrEmpty(x.ImageUrl)).Select(x => x.ImageUrl).ToList();
			}
		}
	}
}
