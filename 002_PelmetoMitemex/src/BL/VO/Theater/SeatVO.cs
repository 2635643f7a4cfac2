/*
 * Seat given by row and seat strings; FormattedValue joins them with a dash, so row "C" and seat
 * "12" give "C-12".
 */
namespace Pelmeto.Mitemex.BL.VO.Theater {

	public class SeatVO {
		public SeatVO(string rowNr, string seatNr) {
			RowNr = rowNr;
			SeatNr = seatNr;
		}

		public string RowNr { get; set; }

		public string SeatNr { get; set; }

		public string FormattedValue {
			get { return RowNr + "-" + SeatNr; }
		}
	}
}
