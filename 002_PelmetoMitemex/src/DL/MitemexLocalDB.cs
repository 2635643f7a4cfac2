/*
 * Wraps one shared SQLite connection as the app's local store for movies, theaters, people,
 * genres, countries, media, search history, tutorial pages and access tokens, on top of
 * BasePelmetoDatabase. Construction first brings the database file up to the current schema by
 * adding missing tables, columns and seed rows. It then points every app country at the configured
 * server URL. Every query and write takes a lock on Connection. Most methods catch exceptions,
 * report them through SendException and return an empty list, string.Empty or null instead of
 * throwing. Link tables keyed by MovieId tie movies to genres, countries, people and theater
 * dates, and the query methods join through them; begin and commit calls nest through a shared
 * counter so only the outermost pair reaches SQLite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using SQLite;

namespace Pelmeto.Mitemex.DL
{
	/// <summary>
	/// Preserve with AllMembers keeps all members of the class in linked Xamarin.Android builds.
	/// </summary>
	[Android.Runtime.Preserve(AllMembers = true)]
	public class MitemexLocalDB : Pelmeto.DL.BasePelmetoDatabase
	{
		Pelmeto.BL.Interfaces.ICustomFileHelper _fileHandler = new Mitemex.Utils.FileHelper();
		/// <summary>
		/// Guards TransactionAmount separately from Connection, so the count check and the begin or
		/// commit it leads to happen as one step for concurrent callers.
		/// </summary>
		private object _transactionLocker = new object();

		/// <summary>
		/// Runs the schema checks before BaseUrl is rewritten, so callers get a database whose
		/// tables and columns already match what the query methods below expect.
		/// </summary>
		public MitemexLocalDB(
			Pelmeto.BL.Interfaces.ICustomFileHelper fileHelper
		) : base(fileHelper)
		{
			// Must come before the UPDATE below: checkLuxembourg can insert a country row with its
			// own BaseUrl, and the UPDATE then overwrites that value along with every other row.
			checkIfNeedsUpdates();
			// Every country's site is found at the one server setting.
			lock (Connection)
			{
				Connection.Execute("UPDATE tblAppCountry SET BaseUrl = ?", Mitemex.Utils.Constants.GeneralConstants.ServerUrl);
			}
		}

		public override string BaseFolder
		{
			get { return "Mitemex"; }
		}

		public override string CurrentDBName
		{
			get { return "Mitemex_040"; }
		}

		public override string OriginalDBLocation
		{
			get { return "Mitemex.db"; }
		}

		public override string DBVersionNr
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Only the call that finds TransactionAmount at 0 opens a real SQLite transaction; inner
		/// calls just count. Trace: Begin, Begin, Commit, Commit moves the count 0→1→2→1→0, and
		/// only the last Commit reaches Connection.Commit. Each Begin must be paired with exactly
		/// one CommitTransaction, or the outer transaction is never committed. Exceptions are
		/// reported and not rethrown, so a caller cannot tell whether the transaction opened.
		/// </summary>
		public override void BeginTransaction()
		{
			try
			{
				lock (_transactionLocker)
				{
					if (TransactionAmount == 0)
					{
						TransactionAmount++;
						lock (Connection)
						{
							Connection.BeginTransaction();
						}
					}
					else
					{
						TransactionAmount++;
					}
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Decrements first, then commits only when the count reaches 0, so a commit from an inner
		/// scope leaves the outer transaction open.
		/// </summary>
		public override void CommitTransaction()
		{
			try
			{
				lock (_transactionLocker)
				{
					TransactionAmount--;
					if (TransactionAmount == 0)
					{
						lock (Connection)
						{
							Connection.Commit();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Removes every row but keeps the table; tableName is written straight into the SQL text,
		/// so it must be a plain table name. Unlike most methods here, failures go to ex.Log
		/// instead of SendException.
		/// </summary>
		public void ClearTableContents(string tableName)
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("DELETE FROM " + tableName);
				}
			}
			catch (Exception ex)
			{
				ex.Log();
			}
		}

		/// <summary>
		/// InsertOrReplace overwrites a row with the same primary key in the table mapped to obj's
		/// type, so repeating a call with one object keeps a single row.
		/// </summary>
		public void InsertDefaultObject(object obj)
		{
			try
			{
				lock (Connection)
				{
					Connection.InsertOrReplace(obj);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Deletes by primary key in the table mapped to T; a key with no row deletes nothing.
		/// </summary>
		public void DeleteDefaultObject<T>(object primaryKey) where T : class, new()
		{
			try
			{
				lock (Connection)
				{
					Connection.Delete<T>(primaryKey);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Reads the table that checkIfNeedsTable creates on startup; on failure the caller gets an
		/// empty list rather than null.
		/// </summary>
		public IEnumerable<DAL.DatabaseObjects.DBAppRedirections> GetAllNamespaceSystemItems()
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.DBAppRedirections>("SELECT * FROM tblAppRedirections");
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
			return new List<DAL.DatabaseObjects.DBAppRedirections>();
		}

		/// <summary>
		/// Matches on both Id and Type, so the same id saved under another type stays in favorites.
		/// </summary>
		public void DeleteFavoritePerson(DAL.DatabaseObjects.DBUserPeople person)
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("DELETE FROM tblUserPeople WHERE Id = ? AND Type = ?", person.Id, person.Type);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// When no row has the id, FirstOrDefault returns null and reading Language throws. The
		/// catch then reports it and returns string.Empty; the same path covers query errors. The
		/// nested tblLanguage class maps just the one selected column.
		/// </summary>
		public string GetMatchingLanguage(int languageNr)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<tblLanguage>("SELECT Language from tblLanguage WHERE Id = ?", languageNr).FirstOrDefault().Language;
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return string.Empty;
			}
		}

		/// <summary>
		/// Same shape as GetMatchingLanguage: an unknown countryId ends in the catch and yields
		/// string.Empty.
		/// </summary>
		public string GetMatchingCountry(int countryId)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<tblAppCountry>("SELECT Name from tblAppCountry WHERE CountryId = ?", countryId).FirstOrDefault().Name;
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return string.Empty;
			}
		}

		/// <summary>
		/// Selects names only, read through the nested tblAppCountry row type into a plain list.
		/// </summary>
		public List<string> GetAllAppCountries()
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<tblAppCountry>("SELECT Name from tblAppCountry").Select(x => x.Name).ToList();
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<string>();
			}
		}

		/// <summary>
		/// Plain Insert, unlike the InsertOrReplace writes below. If the mapped table has a primary
		/// key and that key is already stored, the insert fails, the error is reported, and the
		/// existing row stays as it was.
		/// </summary>
		public void SaveBaseMovie(DAL.DatabaseObjects.BaseMovieItem movie)
		{
			try
			{
				lock (Connection)
				{
					Connection.Insert(movie);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Replace semantics: saving the same movie again overwrites the stored full record.
		/// </summary>
		public void InsertFullMovieInfo(DAL.DatabaseObjects.FullMovieItem movie)
		{
			try
			{
				lock (Connection)
				{
					Connection.InsertOrReplace(movie);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Person, genre, icon and review writes all use InsertOrReplace, so the latest object for
		/// a primary key wins.
		/// </summary>
		public void InsertPerson(DAL.DatabaseObjects.DBPerson person)
		{
			try
			{
				lock (Connection)
				{
					Connection.InsertOrReplace(person);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		public void InsertGenre(DAL.DatabaseObjects.DBGenre genre)
		{
			try
			{
				lock (Connection)
				{
					Connection.InsertOrReplace(genre);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Checks for an existing row with the same MovieId and ImageUrl inside the same lock
		/// before inserting, so repeated syncs add each image once. image.Id is the value compared
		/// against MovieId. A second image for the same movie with a different URL is still
		/// inserted.
		/// </summary>
		public void InsertImageMedia(DAL.DatabaseObjects.DBImageMedia image)
		{
			try
			{
				lock (Connection)
				{
					var hasMedia = Connection.Query<DAL.DatabaseObjects.DBImageMedia>("SELECT * FROM tblImageMedia WHERE MovieId = ? AND ImageUrl = ?", image.Id, image.ImageUrl);
					if (hasMedia.Count == 0)
					{
						Connection.Insert(image);
					}
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Same guard as InsertImageMedia, keyed on MovieId and Filename, with video.Id compared
		/// against MovieId.
		/// </summary>
		public void InsertVideoMedia(DAL.DatabaseObjects.DBVideoMedia video)
		{
			try
			{
				lock (Connection)
				{
					var hasMedia = Connection.Query<DAL.DatabaseObjects.DBVideoMedia>("SELECT * FROM tblVideoMedia WHERE MovieId = ? AND Filename = ?", video.Id, video.FileName);
					if (hasMedia.Count == 0)
					{
						Connection.Insert(video);
					}
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		public void InsertIcon(DAL.DatabaseObjects.DBIcon icon)
		{
			try
			{
				lock (Connection)
				{
					Connection.InsertOrReplace(icon);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		public void InsertReview(DAL.DatabaseObjects.DBReview review)
		{
			try
			{
				lock (Connection)
				{
					Connection.InsertOrReplace(review);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Builds a two-column insert for a link table from the names passed in. For example,
		/// tableName "tblGenresMatchingBaseMovies" and key "GenreId" give INSERT OR IGNORE INTO
		/// tblGenresMatchingBaseMovies (MovieId, GenreId) VALUES (?, ?). OR IGNORE skips a pair
		/// that would break a uniqueness constraint on the table.
		/// </summary>
		public void LinkItemToMovie(string movieId, string value, string tableName, string key)
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("INSERT OR IGNORE INTO " + tableName + " (MovieId, " + key + ") VALUES (?, ?)", movieId, value);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Three-column form of LinkItemToMovie; movieId, value and secondValue bind in that order
		/// to MovieId, key and secondKey.
		/// </summary>
		public void LinkMultipleItemsToMovie(string movieId, string value, string tableName, string key, string secondKey, string secondValue)
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("INSERT OR IGNORE INTO " + tableName + " (MovieId, " + key + "," + secondKey + ") VALUES (?, ?, ?)", movieId, value, secondValue);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Removes every link of one movie in the named table. There is no try/catch here, so SQL
		/// errors reach the caller.
		/// </summary>
		public void RemoveLinkeFromMovie(string movieId, string tableName)
		{
			lock (Connection)
			{
				Connection.Execute("DELETE FROM " + tableName + " WHERE MovieId = ?", movieId);
			}
		}

		/// <summary>
		/// Narrows the delete to rows where secondKey equals secondValue, leaving the movie's other
		/// links in place; errors also reach the caller.
		/// </summary>
		public void RemoveLinkeFromMovie(string movieId, string tableName, string secondKey, object secondValue)
		{
			lock (Connection)
			{
				Connection.Execute("DELETE FROM " + tableName + " WHERE MovieId = ? AND " + secondKey + " = ?", movieId, secondValue);
			}
		}

		/// <summary>
		/// The "OR IGNORE" extra turns the insert into INSERT OR IGNORE, so a performance row that
		/// conflicts with an existing one is skipped instead of raising.
		/// </summary>
		public void LinkPerformanceToMovie(DAL.DatabaseObjects.DBMoviePerformance dbPerformance)
		{
			try
			{
				lock (Connection)
				{
					Connection.Insert(dbPerformance, "OR IGNORE");
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Sets Ranking to 0 on every movie. Calling it before UpdateBaseMovieRanking for each
		/// ranked movie leaves movies absent from the new ranking at 0.
		/// </summary>
		public void ResetBaseMovieRanking()
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("UPDATE tblBaseMovies SET Ranking = ?", 0);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		public void UpdateBaseMovieRanking(string movieId, int ranking)
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("UPDATE tblBaseMovies SET Ranking = ? WHERE MovieId = ?", ranking, movieId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// The WHERE test on tblGenresMatchingBaseMovies.GenreId drops rows where the LEFT JOIN
		/// found no genre, so only movies linked to the genre come back. The join to
		/// tblMovieInTheaterDate has no GROUP BY, so a movie with several date rows at theaterId
		/// appears once per row.
		/// </summary>
		public IList<DAL.DatabaseObjects.BaseMovieItem> GetBaseMoviesMatchingGenre(int genre, string theaterId)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.* FROM tblBaseMovies LEFT JOIN tblGenresMatchingBaseMovies ON tblGenresMatchingBaseMovies.MovieId = tblBaseMovies.MovieId JOIN tblMovieInTheaterDate ON tblMovieInTheaterDate.MovieId = tblBaseMovies.MovieId WHERE TheaterId = ? AND tblGenresMatchingBaseMovies.GenreId = ?", theaterId, genre);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}

		/// <summary>
		/// Same query pattern as GetBaseMoviesMatchingGenre, filtered through
		/// tblCountryMatchingMovie by CountryId.
		/// </summary>
		public IList<DAL.DatabaseObjects.BaseMovieItem> GetBaseMoviesMatchingCountry(int countryId, string theaterId)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.* FROM tblBaseMovies LEFT JOIN tblCountryMatchingMovie ON tblCountryMatchingMovie.MovieId = tblBaseMovies.MovieId JOIN tblMovieInTheaterDate ON tblMovieInTheaterDate.MovieId = tblBaseMovies.MovieId WHERE TheaterId = ? AND tblCountryMatchingMovie.CountryId = ?", theaterId, countryId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}

		/// <summary>
		/// With a null or empty theaterId the theater filter is dropped. The inner join to
		/// tblMovieInTheaterDate still keeps only movies that have at least one date row.
		/// </summary>
		public IList<DAL.DatabaseObjects.BaseMovieItem> GetBaseMoviesMatchingPerson(int personId, string theaterId)
		{
			try
			{
				lock (Connection)
				{
					if (!string.IsNullOrEmpty(theaterId))
					{
						return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.* FROM tblBaseMovies LEFT JOIN tblPeopleMatchingMovies ON tblPeopleMatchingMovies.MovieId = tblBaseMovies.MovieId JOIN tblMovieInTheaterDate ON tblMovieInTheaterDate.MovieId = tblBaseMovies.MovieId WHERE TheaterId = ? AND tblPeopleMatchingMovies.PersonId = ?", theaterId, personId);
					}
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.* FROM tblBaseMovies LEFT JOIN tblPeopleMatchingMovies ON tblPeopleMatchingMovies.MovieId = tblBaseMovies.MovieId JOIN tblMovieInTheaterDate ON tblMovieInTheaterDate.MovieId = tblBaseMovies.MovieId WHERE tblPeopleMatchingMovies.PersonId = ?", personId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}

		/// <summary>
		/// Joins T's mapped table to a link table and filters on the link table's MovieId. For T
		/// mapped to tblGenres with joinTableName "tblGenresMatchingBaseMovies" and both keys
		/// "GenreId", the query is SELECT * FROM tblGenres LEFT JOIN tblGenresMatchingBaseMovies ON
		/// tblGenresMatchingBaseMovies.GenreId = tblGenres.GenreId WHERE
		/// tblGenresMatchingBaseMovies.MovieId = ?. Columns from both tables are filled into T by
		/// name.
		/// </summary>
		public IList<T> GetDataMatchingMovie<T>(string movieId, string joinTableName, string joinKey, string joinTKey) where T : class, new()
		{
			try
			{
				lock (Connection)
				{
					// Table<T>().Table.TableName reads the name from T's SQLite mapping, so it
					// follows any Table attribute on T.
					var tableName = Connection.Table<T>().Table.TableName;
					return Connection.Query<T>("SELECT * FROM " + tableName + " LEFT JOIN " + joinTableName + " ON " + joinTableName + "." + joinKey + " = " + tableName + "." + joinTKey + " WHERE " + joinTableName + ".MovieId = ?", movieId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<T>();
			}
		}

		/// <summary>
		/// Adds a second equality filter on the link table; secondParameter is a column name
		/// written into the SQL, while secondValue is bound.
		/// </summary>
		public IList<T> GetDataMatchingMovieMultipleValues<T>(string movieId, string joinTableName, string joinKey, string joinTKey, string secondParameter, string secondValue) where T : class, new()
		{
			try
			{
				lock (Connection)
				{
					var tableName = Connection.Table<T>().Table.TableName;
					return Connection.Query<T>("SELECT * FROM " + tableName + " LEFT JOIN " + joinTableName + " ON " + joinTableName + "." + joinKey + " = " + tableName + "." + joinTKey + " WHERE " + joinTableName + ".MovieId = ? AND " + joinTableName + "." + secondParameter + $" = ?", movieId, secondValue);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<T>();
			}
		}

		/// <summary>
		/// A null or empty ids list adds no WHERE, so every genre–movie pair is returned. Otherwise
		/// each id adds one bound "tblBaseMovies.MovieId = ?", joined by OR; for ids ["a","b"] the
		/// tail is WHERE tblBaseMovies.MovieId = ? OR tblBaseMovies.MovieId = ? with args
		/// ["a","b"]. A genre appears once per matching movie, carrying that movie's ThumbImageUrl
		/// as AlternativeUrl.
		/// </summary>
		public IList<DAL.DatabaseObjects.DBGenreAlternativeImage> GetGenresMatchingMovieIds(IEnumerable<string> ids)
		{
			try
			{
				lock (Connection)
				{
					if (ids == null)
						ids = new List<string>();
					var queryString = "SELECT tblGenres.*, tblBaseMovies.ThumbImageUrl as AlternativeUrl FROM tblGenres JOIN tblGenresMatchingBaseMovies ON tblGenresMatchingBaseMovies.GenreId = tblGenres.GenreId JOIN tblBaseMovies ON tblBaseMovies.MovieId = tblGenresMatchingBaseMovies.MovieId";
					var args = new List<object>();
					if (ids.Any())
					{
						queryString += " WHERE ";
						var first = true;
						foreach (var id in ids)
						{
							if (!first)
								queryString += " OR ";

							queryString += "tblBaseMovies.MovieId = ?";
							args.Add(id);
							first = false;
						}
					}

					return Connection.Query<DAL.DatabaseObjects.DBGenreAlternativeImage>(queryString, args.ToArray());
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBGenreAlternativeImage>();
			}
		}

        /// <summary>
        /// Filters on tblGenres.GenreId instead, writing each int into the SQL text; ids [3,7] give
        /// WHERE tblGenres.GenreId = 3 OR tblGenres.GenreId = 7. An empty or null list returns all
        /// pairs.
        /// </summary>
        public IList<DAL.DatabaseObjects.DBGenreAlternativeImage> GetGenresMatchingIds(IEnumerable<int> ids)
        {
            try
            {
                lock (Connection)
                {
                    if (ids == null)
                        ids = new List<int>();
                    var queryString = "SELECT tblGenres.*, tblBaseMovies.ThumbImageUrl as AlternativeUrl FROM tblGenres JOIN tblGenresMatchingBaseMovies ON tblGenresMatchingBaseMovies.GenreId = tblGenres.GenreId JOIN tblBaseMovies ON tblBaseMovies.MovieId = tblGenresMatchingBaseMovies.MovieId";
                    if (ids.Any())
                    {
                        queryString += " WHERE ";
                        var first = true;
                        foreach (var id in ids)
                        {
                            if (!first)
                                queryString += " OR ";

                            queryString += $"tblGenres.GenreId = {id.ToString()}";
                            first = false;
                        }
                    }

                    return Connection.Query<DAL.DatabaseObjects.DBGenreAlternativeImage>(queryString);
                }
            }
            catch (Exception ex)
            {
                ex.SendException();
                return new List<DAL.DatabaseObjects.DBGenreAlternativeImage>();
            }
        }

        /// <summary>
        /// Single-movie form of GetGenresMatchingMovieIds with one bound MovieId.
        /// </summary>
        public IList<DAL.DatabaseObjects.DBGenreAlternativeImage> GetGenresMatchingMovie(string movieId)
        {
            try
            {
                lock (Connection)
                {
                    var queryString = "SELECT tblGenres.*, tblBaseMovies.ThumbImageUrl as AlternativeUrl FROM tblGenres JOIN tblGenresMatchingBaseMovies ON tblGenresMatchingBaseMovies.GenreId = tblGenres.GenreId JOIN tblBaseMovies ON tblBaseMovies.MovieId = tblGenresMatchingBaseMovies.MovieId";
                    queryString += " WHERE ";
                    queryString += "tblBaseMovies.MovieId = ?";

                    return Connection.Query<DAL.DatabaseObjects.DBGenreAlternativeImage>(queryString, movieId);
                }
            }
            catch (Exception ex)
            {
                ex.SendException();
                return new List<DAL.DatabaseObjects.DBGenreAlternativeImage>();
            }
        }

        /// <summary>
        /// The date filter is a SQL &gt;= comparison against dateToStartFrom as passed. The
        /// argument must therefore have the same form as the stored Date values for the ordering to
        /// hold. An empty theaterId means all theaters.
        /// </summary>
        public List<DAL.DatabaseObjects.DBMoviePerformance> GetAllPerformances(string dateToStartFrom, string theaterId = "")
		{
			try
			{
				lock (Connection)
				{
					if (string.IsNullOrEmpty(theaterId))
						return Connection.Query<DAL.DatabaseObjects.DBMoviePerformance>("SELECT Date, MovieId, TheaterId FROM tblMovieInTheaterDate WHERE tblMovieInTheaterDate.Date >= ?", dateToStartFrom);
					return Connection.Query<DAL.DatabaseObjects.DBMoviePerformance>("SELECT Date, MovieId, TheaterId FROM tblMovieInTheaterDate WHERE tblMovieInTheaterDate.Date >= ? AND tblMovieInTheaterDate.TheaterId = ?", dateToStartFrom, theaterId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBMoviePerformance>();
			}
		}

		/// <summary>
		/// GROUP BY MovieId folds the one-row-per-date join down to one row per movie. Coming = 0
		/// leaves out rows with Coming set.
		/// </summary>
		public IEnumerable<DAL.DatabaseObjects.BaseMovieItem> GetAllBaseForDiscoverTabMovies(string theaterId)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT * FROM tblBaseMovies JOIN tblMovieInTheaterDate ON tblMovieInTheaterDate.MovieId = tblBaseMovies.MovieId WHERE TheaterId = ? AND tblBaseMovies.Coming = 0 GROUP BY tblBaseMovies.MovieId;", theaterId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}
		/// <summary>
		/// Wraps the text in % for a substring match, and SQLite LIKE ignores case for ASCII
		/// letters. Only rows with Presale = 1 are searched, and an empty searchString matches
		/// every presale title.
		/// </summary>
		public IEnumerable<DAL.DatabaseObjects.BaseMovieItem> SearchForMovies(string searchString)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.* FROM tblBaseMovies WHERE Presale = 1 AND tblBaseMovies.Title LIKE ? GROUP BY tblBaseMovies.MovieId;", "%" + searchString + "%");
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}

		/// <summary>
		/// Returns null both when no tag matches and when the query fails.
		/// </summary>
		public DAL.DatabaseObjects.DBSearchHistory GetMatchingHistory(string searchString)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.DBSearchHistory>("SELECT * FROM tblSearchHistory WHERE searchtag = ? ;", searchString).FirstOrDefault();
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return null;
			}
		}

		/// <summary>
		/// Finds people by name among those linked to at least one presale movie. GROUP BY PId
		/// returns each person once, with Type taken from one of the link rows.
		/// </summary>
		public IEnumerable<DAL.DatabaseObjects.DBSearchPerson> SearchForPeople(string searchString)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.DBSearchPerson>("SELECT tblPeople.*, tblPeopleMatchingMovies.Type FROM tblPeople JOIN tblPeopleMatchingMovies ON tblPeople.PId = tblPeopleMatchingMovies.PersonId JOIN tblBaseMovies ON tblPeopleMatchingMovies.MovieId = tblBaseMovies.MovieId WHERE Presale = 1 AND tblPeople.Name LIKE ? GROUP BY tblPeople.PId;", "%" + searchString + "%");
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBSearchPerson>();
			}
		}

		/// <summary>
		/// Event counterpart of GetAllBaseForDiscoverTabMovies, keeping rows with IsEvent = 1.
		/// </summary>
		public IEnumerable<DAL.DatabaseObjects.BaseMovieItem> GetAllEventsForTheater(string theaterId)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT * FROM tblBaseMovies JOIN tblMovieInTheaterDate ON tblMovieInTheaterDate.MovieId = tblBaseMovies.MovieId WHERE TheaterId = ? AND tblBaseMovies.IsEvent = 1 GROUP BY tblBaseMovies.MovieId;", theaterId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}

		/// <summary>
		/// Builds "MovieId = ? OR MovieId = ? ..." with one bound argument per id; for two ids the
		/// query ends WHERE MovieId = ? OR MovieId = ?. With no ids the string stays empty, and an
		/// empty list comes back without querying. There is no catch, so a null ids or an SQL error
		/// reaches the caller. The query text is logged before it runs.
		/// </summary>
		public IList<DAL.DatabaseObjects.BaseMovieItem> GetAllMoviesMatchingIds(IEnumerable<string> ids)
		{
			lock (Connection)
			{
				var queryString = string.Empty;
				var args = new List<object>();
				var i = 0;
				foreach (var id in ids)
				{
					if (i != 0)
						queryString += "OR ";
					queryString += "MovieId = ? ";
					args.Add(id);
					i++;
				}
				BzLogging.Log("SELECT * FROM tblBaseMovies WHERE " + queryString);
				if (!string.IsNullOrEmpty(queryString))
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT * FROM tblBaseMovies WHERE " + queryString, args.ToArray());

				return new List<DAL.DatabaseObjects.BaseMovieItem>();
			}
		}

		/// <summary>
		/// Same OR-of-parameters pattern as GetAllMoviesMatchingIds, matched against
		/// tblTheater.tId.
		/// </summary>
		public IEnumerable<DAL.DatabaseObjects.DBTheater> GetAllMovieTheatersMatchingIds(IEnumerable<string> ids)
		{
			lock (Connection)
			{
				var queryString = string.Empty;
				var args = new List<object>();
				var i = 0;
				foreach (var id in ids)
				{
					if (i != 0)
						queryString += "OR ";
					queryString += "tId = ? ";
					args.Add(id);
					i++;
				}
				if (!string.IsNullOrEmpty(queryString))
					return Connection.Query<DAL.DatabaseObjects.DBTheater>("SELECT * FROM tblTheater WHERE " + queryString, args.ToArray());

				return new List<DAL.DatabaseObjects.DBTheater>();
			}
		}

		/// <summary>
		/// GROUP BY CountryId returns each country once, with the ThumbImageUrl of one of its
		/// matching movies. Empty ids drops the WHERE and covers all linked movies; a null ids
		/// throws inside the try and yields an empty list.
		/// </summary>
		public IList<DAL.DatabaseObjects.DBCountryAndImage> GetAllCountriesForAvailableMovies(IEnumerable<string> ids)
		{
			try
			{
				lock (Connection)
				{
					var queryString = "SELECT tblCountry.*,tblBaseMovies.ThumbImageUrl FROM tblCountry JOIN tblCountryMatchingMovie ON tblCountryMatchingMovie.CountryId = tblCountry.CountryId JOIN tblBaseMovies ON tblBaseMovies.MovieId = tblCountryMatchingMovie.MovieId";
					var args = new List<object>();
					if (ids.Any())
					{
						queryString += " WHERE ";
						var first = true;
						foreach (var id in ids)
						{
							if (!first)
								queryString += " OR ";

							queryString += "tblBaseMovies.MovieId = ?";
							args.Add(id);
							first = false;
						}
					}

					queryString += " GROUP BY tblCountry.CountryId";

					return Connection.Query<DAL.DatabaseObjects.DBCountryAndImage>(queryString, args.ToArray());
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBCountryAndImage>();
			}
		}

		/// <summary>
		/// There is no GROUP BY, so a person linked to several of the listed movies appears once
		/// per link.
		/// </summary>
		public IList<DAL.DatabaseObjects.DBPerson> GetAllPeopleForAvailableMovies(int personType, IEnumerable<string> ids)
		{
			try
			{
				lock (Connection)
				{
					var queryString = "SELECT tblPeople.* FROM tblPeople JOIN tblPeopleMatchingMovies ON tblPeopleMatchingMovies.PersonId = tblPeople.PId WHERE tblPeopleMatchingMovies.Type = ? ";
					var args = new List<object> { personType };
					if (ids.Any())
					{
						// personType is the first bound argument, and the id tests go inside
						// parentheses so the OR chain cannot bypass the Type filter. For
						// personType 1 and ids ["a","b"] the tail is Type = ? AND
						// (tblPeopleMatchingMovies.MovieId = ? OR tblPeopleMatchingMovies.MovieId
						// = ?) with args [1,"a","b"].
						queryString += " AND (";
						var first = true;
						foreach (var id in ids)
						{
							if (!first)
								queryString += " OR ";

							queryString += "tblPeopleMatchingMovies.MovieId = ?";
							args.Add(id);
							first = false;
						}

						queryString += ")";
					}

					return Connection.Query<DAL.DatabaseObjects.DBPerson>(queryString, args.ToArray());
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBPerson>();
			}
		}

		/// <summary>
		/// Writes each id into the SQL text: ids [4,9] give WHERE PId = 4 OR PId = 9. With no ids
		/// the statement ends in WHERE, SQLite rejects it, and the catch returns an empty list.
		/// </summary>
		public IList<DAL.DatabaseObjects.DBPerson> GetAllPeopleMatchingId(IEnumerable<int> ids)
		{
			try
			{
				lock (Connection)
				{
					var queryString = "SELECT tblPeople.* FROM tblPeople WHERE ";
					var i = 0;
					foreach (var id in ids)
					{
						if (i > 0)
							queryString += " OR";

						queryString += $" PId = {id.ToString()}";
						i++;
					}

					return Connection.Query<DAL.DatabaseObjects.DBPerson>(queryString);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBPerson>();
			}
		}

		/// <summary>
		/// GROUP BY PId returns each favorite person once, even if tblUserPeople holds the same id
		/// more than once for that type.
		/// </summary>
		public IList<DAL.DatabaseObjects.DBPerson> GetFavoritePeople(int personType)
		{
			try
			{
				lock (Connection)
				{
					var queryString = "SELECT tblPeople.* FROM tblPeople JOIN tblUserPeople ON tblUserPeople.Id = tblPeople.PId WHERE tblUserPeople.Type = ? GROUP BY tblPeople.PId";

					return Connection.Query<DAL.DatabaseObjects.DBPerson>(queryString, personType);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return new List<DAL.DatabaseObjects.DBPerson>();
			}
		}

		/// <summary>
		/// The UPDATE has no WHERE, so every row of tblUserInfo gets the theater id.
		/// </summary>
		public void UpdateFavoriteTheater(string theaterId)
		{
			try
			{
				lock (Connection)
				{
					Connection.Execute("UPDATE tblUserInfo SET TheaterId = ?", theaterId);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
			}
		}

		/// <summary>
		/// Returns at most 10 thumbnail URLs of released movies, newest ReleaseDate first. When
		/// logged in, only movies present in tblUserMovieSort are used, ordered first by MovieId.
		/// The lock is taken outside the try, so the fallback empty list is returned after the lock
		/// is released.
		/// </summary>
		public IEnumerable<string> GetAllImagesForSplashScreen(bool loggedIn)
		{
			lock (Connection)
			{
				try
				{
					if (loggedIn)
					{
						return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.* FROM tblBaseMovies INNER JOIN tblUserMovieSort ON tblUserMovieSort.MovieId = tblBaseMovies.MovieId WHERE tblBaseMovies.Released = 1 ORDER BY tblUserMovieSort.MovieId,tblBaseMovies.ReleaseDate DESC LIMIT 10;").Select(x => x.ThumbImageUrl);
					}
					return Connection.Query<DAL.DatabaseObjects.BaseMovieItem>("SELECT tblBaseMovies.ThumbImageUrl FROM tblBaseMovies WHERE tblBaseMovies.Released = 1 ORDER BY tblBaseMovies.ReleaseDate DESC LIMIT 10;").Select(x => x.ThumbImageUrl);
				}
				catch (Exception ex)
				{
					ex.SendException();
				}
			}
			return new List<string>();
		}

		/// <summary>
		/// Returns null, not an empty list, on failure, so callers must test for null.
		/// </summary>
		public List<DAL.DatabaseObjects.TutorialItem> GetMatchingTutorialItems(int tutorialType, int pageNr)
		{
			try
			{
				lock (Connection)
				{
					return Connection.Query<DAL.DatabaseObjects.TutorialItem>("SELECT * FROM tblTutorial WHERE tutEnum = ? AND page = ?", tutorialType, pageNr);
				}
			}
			catch (Exception ex)
			{
				ex.SendException();
				return null;
			}
		}

		/// <summary>
		/// Each id becomes "columnName=id" in the SQL text; ids [1,2] with columnName "Id" give
		/// SELECT * FROM &lt;T's table&gt; WHERE Id=1 OR Id=2. An empty list leaves the statement
		/// ending in WHERE, and with no catch the SQLite error reaches the caller.
		/// </summary>
		public List<T> GetAllTermsMatchingId<T>(IList<int> ids, string columnName) where T : class, new()
		{
			lock (Connection)
			{
				var tableName = Connection.Table<T>().Table.TableName;
				var queryString = "SELECT * FROM " + tableName + " WHERE";
				var first = true;
				foreach (var id in ids)
				{
					if (!first)
					{
						queryString += " OR";
					}
					first = false;
					queryString += " " + columnName + "=" + id.ToString();
				}
				return Connection.Query<T>(queryString);
			}
		}

		/// <summary>
		/// Deletes every row from the table mapped to AccessToken, with the name read from the
		/// mapping. There is no catch, so failures reach the caller.
		/// </summary>
		public void ClearAccessTokenDB()
		{
			var tableName = Connection.Table<SAL.MitemexServiceAccess.AccessToken>().Table.TableName;

			var queryString = "DELETE FROM " + tableName;
			Connection.Execute(queryString);
		}

		/// <summary>
		/// Order matters: the Luxembourg step adds the luFr and luEn columns to tblCopy, and
		/// checkNewMyMitemexCopy inserts into those columns, so it must stay after
		/// checkLuxembourg.
		/// </summary>
		void checkIfNeedsUpdates()
		{
			// Each check inspects the schema first and changes it only when something is missing.
			// Running the whole list on every start therefore leaves an up-to-date database
			// unchanged.
			checkIfNeedsUpdate("tblFullMovie", "IsEvent", "int");
			checkIfNeedsTable("tblAppRedirections", new string[][] {
				new string[] {"urlscheme", "text"},
				new string[] { "namespace", "text" }
			});
			checkIfNeedsTable("tblSearchHistory", new string[][] {
				new string[] {"searchtag", "text"},
				new string[] { "count", "int" }
			}
			, new string[] { "searchtag" });
			checkIfNeedsTable("tblAccessToken", new string[][] {
				new string[] {"Id", "guid"},
				new string[] { "token", "text" },
				new string[] { "expires_in", "text" },
				new string[] { "id_token", "text" },
				new string[] { "refresh_token", "text" }
			});
			checkLuxembourg();
			checkIfNeedsUpdate("tblTheater", "isInTheaterAlertEnabled", "int");
			checkIfNeedsUpdate("tblTheater", "inTheaterAlertIntro", "text");
			checkIfNeedsUpdate("tblTheater", "Latitude", "double");
			checkIfNeedsUpdate("tblTheater", "Longitude", "double");
			// A tblAccessToken that existed before checkIfNeedsTable ran may lack refresh_token,
			// and this adds it. On a table just created above the column is already present and
			// the check does nothing.
			checkIfNeedsUpdate("tblAccessToken", "refresh_token", "text");
			checkNewMyMitemexCopy();
		}

		void checkIfNeedsUpdate(string table, string columnName, string columnType)
		{
			lock (Connection)
			{
				var result = Connection.Query<TableInfo>("PRAGMA table_info(" + table + ")");
				if (result.FirstOrDefault(x => x.name == columnName) == null)
				{
					var command = Connection.CreateCommand("");
					command.CommandText = "ALTER TABLE " + table + " ADD COLUMN " + columnName + " " + columnType + ";";
					try
					{
						command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						ex.SendException();
					}
				}
			}
		}

		void checkIfNeedsTable(string table, string[][] columns, string[] primaryKeys = null)
		{
			lock (Connection)
			{
				if (columns.Any())
				{
					var result = Connection.Query<TableInfo>("PRAGMA table_info(" + table + ")");
					if (result == null || !result.Any())
					{
						var queryString = "CREATE TABLE " + table + " (";
						var i = 0;
						foreach (var column in columns)
						{
							if (i != 0)
							{
								queryString += ", ";
							}
							queryString += column[0] + " " + column[1];
							i++;
						}
						i = 0;
						// With no primaryKeys every column joins the key. tblAppRedirections
						// becomes CREATE TABLE tblAppRedirections (urlscheme text, namespace text,
						// PRIMARY KEY (urlscheme, namespace)); while tblSearchHistory ends in
						// PRIMARY KEY (searchtag)).
						queryString += ", PRIMARY KEY (";
						if (primaryKeys != null && primaryKeys.Any())
						{
							foreach (var primaryKey in primaryKeys)
							{
								if (i != 0)
									queryString += ",";
								queryString += primaryKey;
								i++;
							}
						}
						else
						{

							foreach (var column in columns)
							{
								if (i != 0)
								{
									queryString += ", ";
								}
								queryString += column[0];
								i++;
							}
						}
						queryString += ")";
						queryString += ");";

						executeQuery(queryString);

					}
				}
			}
		}

		/// <summary>
		/// Runs a statement and reports failures instead of throwing, so one failed schema step
		/// does not stop the steps after it.
		/// </summary>
		void executeQuery(string query)
		{
			lock (Connection)
			{
				try
				{
					Connection.Execute(query);
				}
				catch (Exception ex)
				{
					ex.SendException();
				}
			}
		}

		/// <summary>
		/// When no country row with id 6 exists, adds it with its name and a BaseUrl, plus a
		/// language row with the same id; the constructor later replaces that BaseUrl. The column
		/// additions run every time and do nothing once the columns exist.
		/// </summary>
		void checkLuxembourg()
		{
			lock (Connection)
			{
				if (!Connection.Query<DAL.DatabaseObjects.DBAppCountry>("SELECT CountryId FROM tblAppCountry WHERE CountryId = 6").Any())
				{
					Connection.Execute("INSERT INTO tblAppCountry(CountryId, Name, BaseUrl) VALUES(?,?,?)", "6", "Luxembourg", "https://cinema-lu.example/");
					Connection.Execute("INSERT INTO tblLanguage(Id, Language) VALUES(?,?);", "6", "English");
				}
			}
			// These run outside the lock block above, but each checkIfNeedsUpdate takes the lock
			// itself.
			checkIfNeedsUpdate("tblCopy", "luFr", "TEXT");
			checkIfNeedsUpdate("tblCopy", "luEn", "TEXT");
			checkIfNeedsUpdate("tblUrls", "luFr", "TEXT");
			checkIfNeedsUpdate("tblUrls", "luEn", "TEXT");
		}

		void checkNewMyMitemexCopy()
		{
			lock (Connection)
			{
				// Only the wallet key is checked, so the three rows are added together or not at
				// all. If the wallet row alone exists, the other two are never added.
				if (!Connection.Query<DAL.DatabaseObjects.CopyItem>("SELECT * FROM tblCopy WHERE copyKey = 'MY_KINE_WALLET'").Any())
				{
					Connection.Execute("insert into tblCopy(copyKey,nlNl,beNl,frFr,beFr,esEs,chDe,luFr,luEn) values(?,?,?,?,?,?,?,?,?);", "MY_KINE_WALLET", "Mijn portemonnee", "Mijn portemonnee", "Mon portefeuille", "Mon portefeuille", "Mi billetera", "Mein Geldbeutel", "Mon portefeuille", "My wallet");
					Connection.Execute("insert into tblCopy(copyKey,nlNl,beNl,frFr,beFr,esEs,chDe,luFr,luEn) values(?,?,?,?,?,?,?,?,?);", "MY_KINE_PROFILE", "Mijn profiel", "Mijn profiel", "Mon profile", "Mon profile", "Mi perfil", "Mein profil", "Mon profile", "My profile");
					Connection.Execute("insert into tblCopy(copyKey,nlNl,beNl,frFr,beFr,esEs,chDe,luFr,luEn) values(?,?,?,?,?,?,?,?,?);", "MY_KINE_MOVIES", "Mijn films", "Mijn films", "Mes films", "Mes films", "Mis peliculas", "Meine Filme", "Mes films", "My movies");
				}
			}
		}

		/// <summary>
		/// SQLiteConnectionWithLock with FullMutex opens SQLite in serialized mode. Create makes
		/// the file if it is absent, and ReadWrite allows writes. The final argument gives a text
		/// format for DateTime values.
		/// </summary>
		protected override SQLiteConnection CreateDatabase(string path)
		{
			return new SQLiteConnectionWithLock(new SQLiteConnectionString(path, SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true, null, null, null, null, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff"));
		}

		/// <summary>
		/// Row shapes for single-column reads: each query fills only the one mapped property.
		/// </summary>
		internal class tblLanguage
		{
			public string Language { get; set; }
		}

		internal class tblAppCountry
		{
			public string Name { get; set; }
		}
		internal class TableInfo
		{
			public string name { get; set; }
			public string type { get; set; }
			public int pk { get; set; }
		}
	}
}
