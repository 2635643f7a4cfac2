using System;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Search history vo.
    /// </summary>
    public class SearchHistoryVO : BaseCollectionVO
    {
		/// <summary>
		/// A suggestion has no position, image or flags; only the title and Count carry data.
		/// </summary>
		public SearchHistoryVO(string title, int count) : base(0, title, "", false, false, false)
		{
			Count = count;
		}

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count { get; set; }

        public override BaseCollectionVO.CollectionType Type
        {
            get
            {
                return CollectionType.SEARCH_SUGGESTION;
            }
        }
    }
}
