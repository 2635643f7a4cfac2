/*
 * JSON shapes for an alert and for a markers payload; MovieMarkersSO's timestamp is read through
 * IntConverter.
 */
using Pelmeto.BL.Converters;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.SO
{
	public class AlertSO
	{
		public AlertSO()
		{
		}

		public string Content { get; set; }

		public string Tid { get; set; }

        /// <summary>
        /// Aid and Emergency are plain long values, read with Newtonsoft's default number handling.
        /// </summary>
        public long Aid { get; set; }

        public long Emergency { get; set; }

        public string Title { get; set; }

	}


	public class MovieMarkersSO
	{
		public MovieMarkersSO()
		{

		}

		[JsonConverter(typeof(IntConverter))]
		public int timestamp { get; set; }

		public string database { get; set; }
	}
}
