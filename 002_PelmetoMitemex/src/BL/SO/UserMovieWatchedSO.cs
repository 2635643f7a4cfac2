/*
 * Two shapes of a watched-movie record: the first names the movie key mid, the second names it
 * movieId, and only the second reads rating through IntConverter.
 */
using Pelmeto.BL.Converters;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.SO
{
	public class UserMovieWatchedSO
	{
		public int wid { get; set; }
		public int mid { get; set; }
		public int rating { get; set; }

		public UserMovieWatchedSO()
		{
		}
	}

	public class UserMovieWatchedSOIDServer
	{

		public int wid { get; set; }
		public int movieId { get; set; }

		[JsonConverter(typeof(IntConverter))]
		public int rating { get; set; }

		public UserMovieWatchedSOIDServer()
		{
		}
	}
}
