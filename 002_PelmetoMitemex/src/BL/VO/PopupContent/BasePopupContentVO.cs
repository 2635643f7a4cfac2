/*
 * Data shared by every popup: its type, title, agree text, whether cancel and toggle are shown,
 * and whether a click closes it. Subclasses pass these through the constructor and set Icon,
 * Description and CancelText themselves. CanBeShownAgain always starts true, and ShowAtLaunch
 * starts false.
 */
namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public abstract class BasePopupContentVO {

		protected BasePopupContentVO(PopupContentType type, string title, 
                                     string agreeText, bool showsCancel,
                                     bool mustShowToggle = false,
                                     bool closesPopupOnClick = true) {
			Type = type;
			Title = title;
			AgreeText = agreeText;
			ShowsCancel = showsCancel;
			MustShowToggle = mustShowToggle;
			CanBeShownAgain = true;
			ClosesPopupOnClick = closesPopupOnClick;
		}

		public PopupContentType Type { get; private set; }

		/// <summary>
		/// Title and CancelText are virtual so a subclass can work them out on each read, as the
		/// OpenX popup does.
		/// </summary>
		public virtual string Title { get; protected set; }

		public string AgreeText { get; private set; }

		public bool ShowsCancel { get; private set; }

		public virtual string CancelText { get; set; }

		public string Icon { get; set; }

		public string Description { get; set; }

		public bool MustShowToggle { get; set; }

		public bool CanBeShownAgain { get; set; }

		public bool ShowAtLaunch { get; set; }

		public bool ClosesPopupOnClick { get; set; }
	}
}
