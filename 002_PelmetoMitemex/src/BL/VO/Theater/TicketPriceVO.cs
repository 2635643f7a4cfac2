/*
 * RawData holds two strings, a price text and a description, and PriceIsLeft says which comes
 * first (true means the price). FormattedPrice and Description read opposite slots, so RawData
 * needs at least two entries.
 */
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.VO.Theater {
	public class TicketPriceVO {
		public TicketPriceVO() {
		}

		public double Price { get; set; }

		public bool PriceIsLeft { get; set; }

		public List<string> RawData { get; set; }

		public string FormattedPrice {
			get
			{
				if(PriceIsLeft) {
					return RawData[0];
				}
				return RawData[1];
			}
		}

		public string Description {
			get
			{
				if(PriceIsLeft)
				{
					return RawData[1];
				}
				return RawData[0];
			}
		}
	}
}
