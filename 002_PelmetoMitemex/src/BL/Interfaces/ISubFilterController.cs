/*
 * Extends IMovieCollectionController with a read-only SubFilterList and a callback for a changed
 * selected BaseSubFilterVO.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ISubFilterController : IMovieCollectionController
    {
        IList<BaseSubFilterVO> SubFilterList { get; }
        void ChangedSelectedFilter(BaseSubFilterVO filter);
    }
}
