/*
 * One ranked entry of a top-ten list; here mid is an int read through IntConverter, whereas
 * BaseMovieSO keeps it as a string.
 */
using Pelmeto.BL.Converters;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.SO
{
	public class Top10SO
	{
		public Top10SO()
		{
		}
        
		[JsonConverter(typeof(IntConverter))]
		public int ranking { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int mid { get; set; }

		public string title { get; set; }
	}
}
