/*
 * List of title fragments with an optional background image. The constructors start empty, keep
 * the caller's list as it is, or copy into a new list that still shares the fragment objects.
 * HasImage is true for any non-empty image string.
 */
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class TicketTitleWrapperVO
    {
        public TicketTitleWrapperVO()
        {
            Title = new List<TicketTitleVO>();
        }

        public TicketTitleWrapperVO(string backgroundImageUrl, IList<TicketTitleVO> titles)
        {
            Title = titles;
            BackgroundImage = backgroundImageUrl;
        }

        public TicketTitleWrapperVO(TicketTitleWrapperVO duplicate)
        {
            Title = new List<TicketTitleVO>(duplicate.Title);
            BackgroundImage = duplicate.BackgroundImage;
        }


        public IList<TicketTitleVO> Title { get; set; }

        public bool HasImage
        {
            get
            {
                return !string.IsNullOrEmpty(BackgroundImage);
            }
        }

        public string BackgroundImage { get; set; }
    }
}
