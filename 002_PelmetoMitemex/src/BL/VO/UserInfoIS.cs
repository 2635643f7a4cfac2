/*
 * Identity-server user-info claims mapped onto properties by Json.NET attributes. The JSON keys
 * differ from the property names: "preferred-complex" fills Theatre, and "sub" must parse as a
 * Guid.
 */
using System;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.VO
{
    public class UserInfoIS
    {
        [JsonProperty("sub")]
        public Guid Sub { get; set; }

        [JsonProperty("mitemex-country")]
        public string MitemexCountry { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public bool EmailVerified { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("preferred-complex")] 
        public string Theatre { get; set; }
    }
}
