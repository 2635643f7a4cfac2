/*
 * One dropdown choice with title, position, id, image and favourite flag. The copy constructor
 * duplicates all five values, so a copy can be edited without changing the source object.
 */
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class DropdownOptionVO : IContainsIsFavovite
    {
        public DropdownOptionVO()
        {
        }

        public DropdownOptionVO(DropdownOptionVO optionVO)
        {
            IsFavorite = optionVO.IsFavorite;
            Title = optionVO.Title;
            Position = optionVO.Position;
            Id = optionVO.Id;
            ImageUrl = optionVO.ImageUrl;
        }

        public bool IsFavorite { get; set; }

        public string Title { get; set; }

        public int Position { get; set; }

        public string Id { get; set; }

        public string ImageUrl { get; set; }
    }
}
