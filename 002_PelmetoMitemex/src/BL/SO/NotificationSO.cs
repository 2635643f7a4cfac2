/*
 * JSON shape of one notification. The three dtime fields stay strings, and notid and referrer_id
 * are read through IntConverter.
 */
using Pelmeto.BL.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.SO
{
	public class NotificationSO
	{
		public NotificationSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int notid { get; set; }

		public string type { get; set; }

		public string dtime_created { get; set; }

		public string dtime_seen { get; set; }

		public string dtime_read { get; set; }

		public string desc { get; set; }

		public string referrer_type { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int referrer_id { get; set; }
	}
}
