/*
 * Describes one entry of the My Mitemex overview list: a positioned, uppercased title with an
 * image, a sub-type, a badge number and a lock flag, reported to consumers as a MY_MITEMEX
 * collection item.
 */
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public class MyMitemexOverviewCollectionVO : BaseCollectionVO
    {
        /// <summary>
        /// A null title throws here because it is uppercased before the base call.
        /// </summary>
        public MyMitemexOverviewCollectionVO(int position, string title, string imageUrl, MyMitemexListTypesEnum subType, int badgeNr = 0, bool isLocked=false)
            : base(position, title.ToUpper(), imageUrl, false, false, false)
        {
            SubType = subType;
            BadgeNr = badgeNr;
            IsLocked = isLocked;
        }

        public MyMitemexListTypesEnum SubType { get; set; }

        public bool IsLocked { get; set; }

        public int BadgeNr { get; set; }

        /// <summary>
        /// Marks this item as a My Mitemex entry for code that switches on CollectionType.
        /// </summary>
        public override CollectionType Type
        {
            get
            {
                return CollectionType.MY_MITEMEX;
            }
        }
    }
}
