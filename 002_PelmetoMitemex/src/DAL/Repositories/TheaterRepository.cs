/*
 * Stores and reads theaters, turning TheaterVO objects into DBTheater rows and back. SaveTheaters
 * empties the theater table and reinserts a whole collection inside a transaction. The read
 * methods can compare theater ids with UserController's FavoriteMovieTheaterShortcut to set
 * IsFavorite.
 */
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    public class TheaterRepository : MitemexPelmetoDatabaseRepository
    {
        public void SaveTheaters(IEnumerable<TheaterVO> theaters)
        {
            // Null or empty input returns without clearing, so the existing rows survive.
            if (theaters != null && theaters.Any())
            {
                // The clear is issued before BeginTransaction, outside the transaction that wraps
                // the inserts.
                Database.ClearTableContents<DBTheater>();
                Database.BeginTransaction();

                foreach (TheaterVO theater in theaters)
                {
                    SaveTheater(theater);
                }

                Database.CommitTransaction();
            }
        }

        public void SaveTheater(TheaterVO theater)
        {
            Database.InsertDefaultObject(new DBTheater(theater));
        }

        public void SaveOrReplaceTheater(TheaterVO theater)
        {
            Database.InsertDefaultObject(new DBTheater(theater));
        }

        public IList<TheaterVO> GetAllTheaters(bool useFavoriteTheater = true)
        {
            // Every stored theater is loaded and mapped to a TheaterVO, and the favorite flag is
            // applied afterward on these objects.
            IList<TheaterVO> allTheaters = GetAllMatchingRecords<DBTheater, TheaterVO>(x=>new TheaterVO(x), new string[] { "*" });

            if(useFavoriteTheater)
            {
                // Only the first theater whose id equals the favorite shortcut is flagged, and
                // with no match nothing is marked.
                TheaterVO favorite = allTheaters.FirstOrDefault(x => x.TheaterId == UserController.Instance.FavoriteMovieTheaterShortcut);
                if(favorite != null)
                {
                    favorite.IsFavorite = true;
                }
            }

            return allTheaters;
        }

        public ICollection<TheaterVO> GetAllTheatersMatchingIds(IEnumerable<string> ids)
        {
            ICollection<TheaterVO> allTheaters = new List<TheaterVO>();

            // A null id collection yields an empty list rather than null.
            if (ids != null)
            {
                IEnumerable<DBTheater> allMovieDatabase = Database.GetAllMovieTheatersMatchingIds(ids);

                string favoriteTheater = UserController.Instance.FavoriteMovieTheaterShortcut;

                foreach(DBTheater dbTheater in allMovieDatabase)
                {
                    // Null entries from the query are skipped.
                    if (dbTheater != null)
                    {
                        if (dbTheater.Id == favoriteTheater)
                        {
                            allTheaters.Add(new TheaterVO(dbTheater) { IsFavorite = true });
                        }
                        else
                        {
                            allTheaters.Add(new TheaterVO(dbTheater));
                        }
                    }
                }
            }

            return allTheaters;
        }

        public TheaterVO GetTheaterMatchingId(string id, bool checkFavorite = true)
        {
			// Looks up a single record whose tId column equals id.
			TheaterVO value = GetMatchingRecord<DBTheater, TheaterVO>(
				x => new TheaterVO(x),
				new string[] { "*" },
				"tId",
				id
			);
            if (value != null)
            {
				if (checkFavorite && value.TheaterId == UserController.Instance.FavoriteMovieTheaterShortcut)
                {
					value.IsFavorite = true;
                }

                return value;
            }
            
			// When no record matches, callers get an empty TheaterVO instead of null, so they must
			// check its fields to detect a miss.
			return new TheaterVO();
        }
    }
}
