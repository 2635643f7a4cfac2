/*
 * Deserialization targets for movie JSON. BaseMovieSO carries the list-level fields, FullMovieSO
 * adds detail content such as stills, trailers and reviews, and the trailer, people and review
 * types fill its nested lists. Lowercase property names match the JSON keys directly, and the int
 * fields marked with IntConverter are read through that converter.
 */
using Pelmeto.BL.Converters;
using Pelmeto.Mitemex.BL.VO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.SO
{
	public class BaseMovieSO
	{
		public BaseMovieSO()
		{
		}

		public string mid { get; set; }

		public string poster { get; set; }

		public string title { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int length { get; set; }

		/// <summary>
		/// These lists arrive as integer arrays and stay as ids; nothing here resolves them to
		/// objects.
		/// </summary>
		public List<int> icons { get; set; }

		public List<int> genre { get; set; }

		public List<int> country { get; set; }

		public List<int> rating { get; set; }

		public List<int> actors { get; set; }

		public List<int> directors { get; set; }
		
		public string release_date { get; set; }

		/// <summary>
		/// Declared as object so Newtonsoft keeps whatever token type the JSON holds for score and
		/// imdb.
		/// </summary>
		public object score { get; set; }

		public object imdb { get; set; }

		public bool presale { get; set; }

		public bool coming { get; set; }

		public bool active { get; set; }

        /// <summary>
        /// The @ escapes the C# keyword so the property binds to the JSON key event.
        /// </summary>
        public bool @event { get; set; }

        public string event_title { get; set; }

        [JsonConverter(typeof(IntConverter))]
		public int modified { get; set; }

		/// <summary>
		/// Kept as a raw JSON container, either array or object, for later parsing.
		/// </summary>
		public JContainer dates { get; set; }

		public object variants { get; set; }
	}

	public class FullMovieSO : BaseMovieSO
	{
		public FullMovieSO()
		{
		}

		public List<string> stills { get; set; }

		public List<TrailerSO> trailers { get; set; }

		public string desc { get; set; }

		public List<ReviewsSO> user_reviews { get; set; }

		public List<ReviewsSO> critics_reviews { get; set; }
	}
    
	public class TrailerSO
	{
		public TrailerSO()
		{
		}

		public string image { get; set; }

		public List<TrailerInfoObject> p360 { get; set; }

		public List<TrailerInfoObject> p480 { get; set; }
	}
    
	public class PeopleSO
	{
		public PeopleSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int pid { get; set; }

		public string name { get; set; }

		public string image { get; set; }
	}
    
	public class ReviewsSO
	{
		public ReviewsSO()
		{
		}

		[JsonConverter(typeof(IntConverter))]
		public int urid { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int score { get; set; }

		public string review { get; set; }

		public string name { get; set; }

		public string title { get; set; }
	}
}
