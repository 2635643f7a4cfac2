/*
 * Shape for deserializing marker database entries with Newtonsoft.Json: an object under
 * "databases" whose named string fields each hold one entry.
 */
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.VO.Wikitude
{
    public class MarkerDatabaseVO
    {
        public MarkerDatabaseVO()
        {
        }

        public MarkerDatabases databases { get; set; }

        public class MarkerDatabases
        {
            /// <summary>
            /// JsonProperty binds the hyphenated JSON names, which can't be C# identifiers, to
            /// underscore properties; keys absent from the JSON leave their property null.
            /// </summary>
            [JsonProperty(PropertyName = "be-nl")]
            public string be_nl { get; set; }

            [JsonProperty(PropertyName = "be-fr")]
            public string be_fr { get; set; }

            [JsonProperty(PropertyName = "fr")]
            public string fr { get; set; }

            [JsonProperty(PropertyName = "ch")]
            public string ch { get; set; }

            [JsonProperty(PropertyName = "nl")]
            public string nl { get; set; }

            [JsonProperty(PropertyName = "lu-en")]
            public string lu_en { get; set; }

            [JsonProperty(PropertyName = "es")]
            public string es { get; set; }

            [JsonProperty(PropertyName = "lu-fr")]
            public string lu_fr { get; set; }
        }
    }
}
