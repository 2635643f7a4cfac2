/*
 * Wraps a country as a collection item titled with the country name in upper case, passing false
 * for watched and favorite, and reports the COUNTRY type.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Discover {
	public class CountryCollectionVO : BaseCollectionVO {
		public CountryCollectionVO (int position, CountryVO country, bool mustShowAdditionalInfo) : base (position, country.Name.ToUpper(), country.ImageUrl, mustShowAdditionalInfo, false, false) {
			Country = country;
		}

		public CountryVO Country { get; private set; }

		public override CollectionType Type {get { return CollectionType.COUNTRY; }}
	}
}
