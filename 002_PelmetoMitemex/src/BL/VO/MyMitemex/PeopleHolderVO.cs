/*
 * Holds a titled, typed list of actors or directors for a preference section; a null list is
 * replaced by an empty one, so People is non-null right after construction.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public class PeopleHolderVO : BaseMyMitemexPreferenceHolderVO
    {
        public PeopleHolderVO(IList<BaseActorDirectorVO> people, string title,MyMitemexPreferenceTypeEnum type)
            : base(title,type)
        {
            People = people;
            if (people == null)
                People = new List<BaseActorDirectorVO>();
        }

        public IList<BaseActorDirectorVO> People { get; set; }
    }
}
