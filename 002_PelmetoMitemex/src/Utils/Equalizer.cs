using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.Utils
{
    public static class Equalizer
    {
        /// <summary>
        /// True when both lists show the same cards in the same order: same kind, title, image
        /// and watched and favourite marks.
        /// </summary>
        public static bool Matches(IEnumerable<BaseCollectionVO> shown, IEnumerable<BaseCollectionVO> other)
        {
            return shown.Count() == other.Count() && shown.Zip(other, (x, y) =>
                x.Type == y.Type && x.Title == y.Title && x.ImageUrl == y.ImageUrl
                && x.AddedToWatchedList == y.AddedToWatchedList && x.IsFavorite == y.IsFavorite).All(same => same);
        }
    }
}
