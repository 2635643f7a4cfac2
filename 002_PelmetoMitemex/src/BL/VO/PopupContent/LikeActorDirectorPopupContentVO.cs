/*
 * Like popup about an actor or director. The image and detail title come from the person's image
 * and unformatted name, and the person itself is kept along with a numeric person type.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class LikeActorDirectorPopupContentVO : LikePopupContentVO {

		public LikeActorDirectorPopupContentVO(string title, string agreeText,
                                               BaseActorDirectorVO person,int personType,
		                                       string icon, string description, string cancelText) : 
			base(title, agreeText, person.ImageUrl, person.UnformattedName, icon, description, cancelText)
		{
			Person = person;
			PersonType = personType;
		}

		public BaseActorDirectorVO Person { get; set; }

		public int PersonType { get; set; }
	}
}
