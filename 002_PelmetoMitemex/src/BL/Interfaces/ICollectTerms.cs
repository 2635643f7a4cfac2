/*
 * Looks up facility terms and technology terms by lists of ids, returning the matching BaseTermsVO
 * entries.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ICollectTerms
    {
        IList<BaseTermsVO> GetAllFacilitiesMatchingIds(IList<int> ids);
        IList<BaseTermsVO> GetAllTechnologiesMatchingIds(IList<int> ids);
    }
}
