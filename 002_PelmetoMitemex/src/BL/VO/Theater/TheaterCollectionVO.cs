using Pelmeto.Mitemex.BL.VO.BaseVO;
using System.Linq;

namespace Pelmeto.Mitemex.BL.VO.Theater
{
    public class TheaterCollectionVO : BaseCollectionVO
    {
        public TheaterCollectionVO(TheaterVO theater, int position) : base(position, theater.Title, theater.BackgroundImage, true, false, false)
        {
            Theater = theater;
            IsFavorite = theater.IsFavorite;
        }

        #region Properties

        /// <summary>
        /// base data
        /// </summary>
        public TheaterVO Theater { get; private set; }


        /// <summary>
        /// Returns the first word of the full title formatted
        /// </summary>
        public string TopTitle
        {
            get
            {
                // A null title throws here.
                var splittedText = splittedString(Theater.UnformattedTitle);
                // For example "Mitemex Antwerpen" gives "MITEMEX". A one-word title falls back
                // to "MITEMEX" instead.
                if (splittedText.Length > 1)
                    return splittedText[0].ToUpper().Trim();
                
                return "Mitemex".ToUpper();
            }
        }

        /// <summary>
        /// Returns the last words of the title formatted
        /// </summary>
        public string BottomTitle
        {
            get
            {
                var splittedText = splittedString(Theater.UnformattedTitle);
                // For example "Mitemex Antwerpen" gives "ANTWERPEN". A one-word title gives that
                // word.
                if (splittedText.Length > 1)
                    return string.Join(" ", splittedText.Skip(1)).ToUpper().Trim();
                return splittedText[0].ToUpper().Trim();
            }
        }
        #endregion

        #region BaseCollectionVO

        /// <summary>
        /// THEATER, WE MUST KNOW WHICH TYPE IT IS
        /// </summary>
        public override CollectionType Type
        {
            get { return CollectionType.THEATER; }
        }
        #endregion

        private string[] splittedString(string str)
        {
            // Splits on single spaces, so double spaces make empty words.
            return str.Split(' ');
        }
    }
}
