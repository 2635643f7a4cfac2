/*
 * Pairs a title with a preference type; the concrete holder adds a list of collection items that
 * starts empty, so callers can add to it without a null check.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public abstract class BaseMyMitemexPreferenceHolderVO
    {
        public BaseMyMitemexPreferenceHolderVO(string title,MyMitemexPreferenceTypeEnum type)
        {
            Title = title;
            Type = type;
        }

        public string Title { get; set; }
        /// <summary>
        /// Fixed at construction; only Title can change afterwards.
        /// </summary>
        public MyMitemexPreferenceTypeEnum Type { get; private set; } 
    }

    public class MyMitemexPreferenceHolderVO : BaseMyMitemexPreferenceHolderVO
    {
        public MyMitemexPreferenceHolderVO(string title,MyMitemexPreferenceTypeEnum type) : base(title,type)
        {
            Movies = new List<BaseCollectionVO>();
        }

        public IList<BaseCollectionVO> Movies { get; set; }
    }
}
