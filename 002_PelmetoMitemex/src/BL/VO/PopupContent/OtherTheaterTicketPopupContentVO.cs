using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	/// <summary>
	/// Popup of type AlternativeTheaterTicketPopup carrying a description, three button labels
	/// (change ticket, change favorite theater, continue) and a theater id. Agree text is empty,
	/// cancel and toggle are off, and a click closes it.
	/// </summary>
	public class OtherTheaterTicketPopupContentVO : BasePopupContentVO {
		public OtherTheaterTicketPopupContentVO(string title, string description, string changeTicketButtonLabel,
		                                        string changeTheaterButtonLabel, string continueButtonLabel, string theaterId)
		: base(PopupContentType.AlternativeTheaterTicketPopup, title, "", false, false, true) {
			Description = description;
			ChangeTicketButtonLabel = changeTicketButtonLabel;
			ChangeFavoriteTheaterButtonLabel = changeTheaterButtonLabel;
			ContinueButtonLabel = continueButtonLabel;
			TheaterId = theaterId;
		}

		public string ChangeTicketButtonLabel { get; private set; }
        public string ChangeFavoriteTheaterButtonLabel { get; private set; }

		public string ContinueButtonLabel { get; private set; }

		public string TheaterId { get; private set; }
	}
}
