using System.Collections.Generic;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	/// <summary>
	/// Popup listing alternative tickets, with the chosen one kept in SelectedAlternativeTicket; it
	/// has empty agree text and no cancel button or toggle, but stores a cancel label.
	/// </summary>
	public class UpsellTicketPopupContentVO : BasePopupContentVO {
		public UpsellTicketPopupContentVO(IList<UpsellTicketCollectionVO> tickets, string title, string cancelText)
		    : base(PopupContentType.UpsellTicketPopup, title, string.Empty, false, false ,true) {
			AlternativeTickets = tickets;
			CancelText = cancelText;
		}


		public IList<UpsellTicketCollectionVO> AlternativeTickets { get; private set; }

		public bool HasMultipleAlternatives {
			get {
				// True only for two or more tickets; the list must not be null.
				return AlternativeTickets.Count > 1 ? true : false;
			}
		}

		public UpsellTicketCollectionVO SelectedAlternativeTicket { get; set; }
	}
}
