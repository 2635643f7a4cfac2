/*
 * Extends a URL list item with a profile enum value, so the item keeps its position, title and
 * link together with the profile option it stands for.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public class MyMitemexProfileItemVO : MyMitemexUrlVO
    {
        public MyMitemexProfileItemVO(int position, string title, MyMitemexProfileEnum enumVal, string url)
            : base(position, title, url)
        {
            EnumVal = enumVal;
        }

        /// <summary>
        /// The profile enum value of this item
        /// </summary>
        public MyMitemexProfileEnum EnumVal { get; private set; }
    }
}
