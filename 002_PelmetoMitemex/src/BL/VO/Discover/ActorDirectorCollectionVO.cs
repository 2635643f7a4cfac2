/*
 * Wraps an actor or director as a collection item. The base gets the person's unformatted name and
 * image, with the watched and favorite flags passed as false, and SubType records whether the
 * person appears as actor or director.
 */
using System;

using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Discover {
	public class ActorDirectorCollectionVO : BaseCollectionVO {
		public ActorDirectorCollectionVO (BaseActorDirectorVO person, int position, bool mustShowAdditionalInfo, ActorDirectorSubType subType) : base (position, person.UnformattedName, person.ImageUrl, mustShowAdditionalInfo, false, false) {
			Person = person;
			SubType = subType;
		}


		public BaseActorDirectorVO Person { get; private set; }

		public ActorDirectorSubType SubType { get; set; }

		public override CollectionType Type { get { return CollectionType.ACTORS_DIRECTORS; } }

		public enum ActorDirectorSubType {
			ACTOR,
			DIRECTOR
		}
	}
}
