/*
 * JSON shape of a purchased card; cid and cremaining go through IntConverter, while the dates stay
 * as the strings the server sends.
 */
using Pelmeto.BL.Converters;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.SO
{
	public class MyCardSO
	{
		public MyCardSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int cid { get; set; }

		public string type { get; set; }

		public string purchased { get; set; }

		public string expires { get; set; }

		public string cnumber { get; set; }

		public string cname { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int cremaining { get; set; }
	}
}
