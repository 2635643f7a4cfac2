/*
 * Deserialization targets for theater JSON. BaseTheaterSO holds list-level data with an alert
 * block, and FullTheaterSO adds a description, tariffs and per-screen details. The remaining types
 * fill those nested parts or describe terms and a ticket matrix. Fields marked with IntConverter
 * go through that converter; the others use Newtonsoft's defaults.
 */
using System.Collections.Generic;
using Pelmeto.BL.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.SO
{
	public class BaseTheaterSO
	{
		public BaseTheaterSO()
		{
		}

		public string tid { get; set; }

		public string name { get; set; }

		public string img { get; set; }

		public List<int> technology { get; set; }

		public List<int> facility { get; set; }

		public string address { get; set; }

		public string postal { get; set; }

		public string city { get; set; }

		public double lat { get; set; }

		public double lon { get; set; }

		public InTheaterAlertInfoSO alerts { get; set; }
		
	}

	public class InTheaterAlertInfoSO
	{
		public string alert_intro { get; set; }

		public bool alert_active { get; set; }

		public InTheaterAlertInfoSO()
		{
			
		}
	}

	public class TermsSO
	{

		public TermsSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int teid { get; set; }

		public string name { get; set; }

		public string image { get; set; }
	}

	public class FullTheaterSO : BaseTheaterSO
	{
		public FullTheaterSO()
		{
		}

		public string desc { get; set; }

		public string open { get; set; }

		public List<TarifListSO> tariffs { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int total_seats { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int total_screens { get; set; }

		public List<TheatersScreenSO> screens { get; set; }
		
	}

	public class TarifListSO
	{
		public TarifListSO()
		{
		}

		public string subject { get; set; }

		/// <summary>
		/// Each inner list is one row of strings, so the table keeps whatever column count the JSON
		/// gives.
		/// </summary>
		public List<List<string>> tarifs { get; set; }
	}

	public class TheatersScreenSO
	{
		public TheatersScreenSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int screen { get; set; }
		
		/// <summary>
		/// Unlike screen and disabled, seats has no IntConverter and uses Newtonsoft's default int
		/// reading.
		/// </summary>
		public int seats { get; set; }

		public List<int> technology { get; set; }

		public List<int> facility { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int disabled { get; set; }

		public TheaterScreenSizeSO size { get; set; }
	}

	public class TheaterScreenSizeSO
	{
		public TheaterScreenSizeSO()
		{
		}

		/// <summary>
		/// Screen dimensions stay strings, with no unit or number parsing here.
		/// </summary>
		public string length { get; set; }

		public string width { get; set; }
	}

	public class BaseTicketMatrixSO
	{
		public BaseTicketMatrixSO()
		{
		}

		public string mid { get; set; }

		/// <summary>
		/// Kept as a raw JSON container, the same type BaseMovieSO uses for its dates.
		/// </summary>
		public JContainer dates { get; set; }
	}
}
