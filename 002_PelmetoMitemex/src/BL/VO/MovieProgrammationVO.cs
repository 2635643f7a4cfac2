/*
 * Groups one date's performances. The constructor starts Performances as an empty list, while
 * RawTheaterIds stays null until assigned.
 */
using System.Collections.Generic;
namespace Pelmeto.Mitemex.BL.VO
{
    public class MovieProgrammationVO
    {
		public MovieProgrammationVO()
		{
            Performances = new List<MovieInTheaterVO>();
		}

        public string Date { get; set; }

        public List<MovieInTheaterVO> Performances { get; set; }

		public List<string> RawTheaterIds { get; set; }
    }
}
