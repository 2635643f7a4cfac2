/*
 * Represents a list item that links to a URL, built either from explicit values or from a FAQ row,
 * with no image and reported as a BASE collection item.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public class MyMitemexUrlVO : BaseCollectionVO
    {
        public MyMitemexUrlVO(int position, string title, string url) :
            base(position, title, "", false, false, false)
        {
            Url = url;
        }

        public MyMitemexUrlVO(int position, DBFaq faq) :
            base(position, faq.Title, "", false, false, false)
        {
            Url = faq.Url;
        } 
        public string Url { get; private set; }
        public override CollectionType Type
        {
            get
            {
                return CollectionType.BASE;
            }
        }
    }
    
}
