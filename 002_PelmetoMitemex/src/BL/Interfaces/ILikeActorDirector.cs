/*
 * Callback for a tap that likes an actor or director.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ILikeActorDirector
    {
        void TapLikeActorDirector(BaseActorDirectorVO person);
    }
}
