/*
 * Links one movie id to related entries. Each UpsellRelatedSO carries the id, title, poster and
 * event fields, and both mid values are read through IntConverter.
 */
using System.Collections.Generic;
using Pelmeto.BL.Converters;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.SO
{
	public class UpsellSO
	{
		public UpsellSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int mid { get; set; }

        public ICollection<UpsellRelatedSO> related { get; set; }
	}

    public class UpsellRelatedSO
    {
        [JsonConverter(typeof(IntConverter))]
        public int mid { get; set; }

        public string title { get; set; }

        public bool @event { get; set; }

        public string event_title { get; set; }

        public string poster { get; set; }
    }

}
