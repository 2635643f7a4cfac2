/*
 * Sub-filter entry for one genre: the base class receives the position and the genre name, and
 * Genre keeps the genre id.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO
{
    public class GenresSubFilterVO : BaseSubFilterVO
    {
        public GenresSubFilterVO(GenreVO genreVo, int filterPosition)
            : base(filterPosition, genreVo.Name)
        {
            Genre = genreVo.Id;
        }

        public int Genre { get; private set; }
    }
}
