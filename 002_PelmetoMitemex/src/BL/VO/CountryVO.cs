/*
 * Country value object with constructors for three database row types. All of them copy Id, Name
 * and BaseUrl, and only the DBCountryAndImage constructor also sets ImageUrl, taken from the
 * thumbnail URL. BaseUrl can be set only inside the class.
 */
using System;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO
{
    public sealed class CountryVO : BaseTermsVO
    {
        public CountryVO()
        {
        }

        public CountryVO(DBCountryAndImage country)
        {
            Id = country.Id;
            Name = country.Name;
            ImageUrl = country.ThumbImageUrl;
            BaseUrl = country.BaseUrl;
        }

        public CountryVO(DBCountry country)
        {
            Id = country.Id;
            Name = country.Name;
            BaseUrl = country.BaseUrl;
        }

        public CountryVO(DBAppCountry country)
        {
            Id = country.Id;
            Name = country.Name;
            BaseUrl = country.BaseUrl;
        }

        public String BaseUrl { get; private set; }
    }
}
