/*
 * Callback that marks a collection item, such as a message, as seen.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ICheckAsSeen
    {
        void CheckMessageIsSeen(BaseCollectionVO item);
    }
}
