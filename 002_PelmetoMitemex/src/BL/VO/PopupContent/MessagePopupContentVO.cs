/*
 * Message popups whose description can be split at its first question mark into Description and
 * SubDescription.
 */
using System;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class MessagePopupContentVO : BasePopupContentVO {
		public MessagePopupContentVO(string title, string agreeText,
		                             bool showsCancel, string icon,
		                             string description, bool splitDescription = false, bool closesPopupOnClick = true) 
            : base(PopupContentType.Message, title, agreeText, showsCancel, false, closesPopupOnClick) {
			Icon = icon;
			// "Go? Now" gives "Go" and " Now": the mark is dropped and nothing is trimmed. Text
			// without '?' stays whole.
			if(splitDescription) {
				string[] temp = description.Split(new char[] { '?' }, 2);
				if(temp.Length > 1) {
					Description = temp[0];
					SubDescription = temp[1];
				} else {
					Description = description;
				}
			} else {
				Description = description;
			}
		}

		/// <summary>
		/// This overload takes the type from the caller and always closes on click. Its split keeps
		/// the mark and trims both parts, so "Go? Now" gives "Go?" and "Now".
		/// </summary>
		public MessagePopupContentVO(PopupContentType type, string title, string agreeText, bool showsCancel, string icon, string description, bool splitDescription = false) 
            : base(type, title, agreeText, showsCancel, false, true) {
			Icon = icon;
			if(splitDescription) {
				string[] temp = description.Split(new char[] { '?' }, 2);
				if(temp.Length > 1) {
					Description = temp[0] + '?';
					Description = Description.Trim();
					SubDescription = temp[1].Trim();
				} else {
					Description = description;
				}
			} else {
				Description = description;
			}
		}

		public string SubDescription { get; set; }
	}
}
