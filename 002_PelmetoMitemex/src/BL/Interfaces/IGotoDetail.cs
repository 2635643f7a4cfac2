/*
 * Callback that opens the detail view of a collection item.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IGotoDetail
    {
        void GoToDetail(BaseCollectionVO item);
    }
}
