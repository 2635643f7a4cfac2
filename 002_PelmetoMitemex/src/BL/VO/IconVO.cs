/*
 * Plain mutable holder for an icon's id, name and image URL.
 */
namespace Pelmeto.Mitemex.BL.VO
{
    public class IconVO
    {
        public IconVO()
        {
            
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string ImageUrl { get; set; }
    }
}
