/*
 * Carries an id, name and image URL for a terms entry, filled directly or from a TermsSO through a
 * constructor or the write-only Terms property.
 */
using Pelmeto.Mitemex.BL.SO;

namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
    public class BaseTermsVO
    {
        public BaseTermsVO()
        {

        }
        public BaseTermsVO(int id, string name, string imageurl)
        {
            Id = id;
            Name = name;
            ImageUrl = imageurl;
        }
        /// <summary>
        /// Copies only teid and name; ImageUrl is not assigned here, unlike the Terms setter.
        /// </summary>
        public BaseTermsVO(TermsSO vo)
        {
            Id = vo.teid;
            Name = vo.name;
        }

        public TermsSO Terms
        {
            set
            {
                this.Id = value.teid;
                this.Name = value.name;
                this.ImageUrl = value.image;
            }
        }
        public int Id { get; set; }
        public virtual string ImageUrl { get; protected set; }
        public string Name { get; protected set; }
    }
}
