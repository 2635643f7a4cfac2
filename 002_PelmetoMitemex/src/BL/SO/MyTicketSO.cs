/*
 * JSON shape of a purchased ticket with its seats. The integer fields ticid, hall_number and
 * amount are read through IntConverter, while dates and times stay strings.
 */
using System.Collections.Generic;
using Pelmeto.BL.Converters;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.SO
{
	public class MyTicketSO
	{
		public MyTicketSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int ticid { get; set; }

		public string tid { get; set; }

		public string purchased { get; set; }

		public string theater { get; set; }

		public string film_name { get; set; }

		public string poster { get; set; }

		public string director { get; set; }

		public string version { get; set; }

		public string format { get; set; }

		public string date { get; set; }

		public string time { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int hall_number { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int amount { get; set; }

		public string barcode { get; set; }

		public string bartype { get; set; }

		/// <summary>
		/// Each entry holds one row and seat pair, both kept as strings exactly as received.
		/// </summary>
		public List<MyTicketSeatSO> seats { get; set; }


	}

	public class MyTicketSeatSO
	{
		public MyTicketSeatSO()
		{
		}

		public string row { get; set; }

		public string seat { get; set; }
	}
}
