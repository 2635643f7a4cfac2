using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.More
{
    public class MoreOverviewCollectionVO : BaseCollectionVO
    {
        public MoreOverviewCollectionVO(int position, string title, string imageUrl, MoreListTypesEnum subType, int badgeNr=0)
            : base(position, title.ToUpper(), imageUrl, false, false, false)
        {
            SubType = subType;
            BadgeNr = badgeNr;
        }

        public MoreListTypesEnum SubType { get; set; }

        public override CollectionType Type
        {
            get { return BaseVO.BaseCollectionVO.CollectionType.MORE; }
        }

        /// <summary>
        /// Not set by the constructor, so it stays false until assigned.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Number to be shown on the button badge
        /// if > 0 , it will be visible
        /// if 0, we will hide it
        /// </summary>
        public int BadgeNr { get; set; }
    }
}
