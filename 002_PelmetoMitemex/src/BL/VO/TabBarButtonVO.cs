using System;
namespace Pelmeto.Mitemex.BL.VO
{
    /// <summary>
    /// BadgeNr defaults to 0, which hides the badge until it is set.
    /// </summary>
    public class TabBarButtonVO
    {
        public TabBarButtonVO(String title, int tabbarnr, String localthumb)
        {
            ThumbFontIcon = localthumb;
            TabBarNr = tabbarnr;
            Title = title;
        }

        public String ThumbFontIcon { get; private set; }

        public int TabBarNr { get; private set; }

        public String Title { get; private set; }

        /// <summary>
        /// Number to be shown on the button badge
        /// if > 0 , it will be visible
		/// if 0, we will hide it
        /// </summary>
        public int BadgeNr { get; set; }
    }
}
