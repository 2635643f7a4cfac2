/*
 * One performance of a movie. The database constructor fills only the theater id, screen and hour.
 * variant, version, sub, format and prid stay null, and saleable and soldout stay false, until
 * they are assigned.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO
{
    public class MovieInTheaterVO
    {
		public MovieInTheaterVO()
		{
            
		}

        public MovieInTheaterVO(DBMoviePerformance performance)
        {
			tid = performance.TheaterId;
            screen = performance.Screen;
            time = performance.Hour;
        }

        public string tid { get; set; }

        public int screen { get; set; }

        public string time { get; set; }
        
        public string variant { get; set; }
        public List<int> version { get; set; }
        public List<int> sub { get; set; }
        public List<int> format { get; set; }
        public string prid { get; set; }
        public bool saleable { get; set; }
        public bool soldout { get; set;  }
    }
}
