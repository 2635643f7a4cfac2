/*
 * Reads and writes the locally stored movie catalogue: base movie rows, full movie details, and
 * their link tables for genres, countries, people, ratings, performances, media, icons and
 * reviews, plus search history. Writes mostly delete a movie's existing links of a kind before
 * inserting the new ones, so those link tables mirror the value object they came from. Reads load
 * a main row through GetMatchingRecord or GetAllMatchingRecords, then attach linked rows and mark
 * items the user has favorited, using lists from UserController.Instance. collectAllBaseMovies
 * fetches the server's list, and a static copy of the last stored answer keeps an unchanged list
 * from being stored again.
 */
#pragma warning disable S6605
#pragma warning disable S3457
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.BL.VO.Media;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Equality;


namespace Pelmeto.Mitemex.DAL.Repositories
{
    /// <summary>
    /// Repository over the local database; Database, GetMatchingRecord and GetAllMatchingRecords
    /// come from MitemexPelmetoDatabaseRepository.
    /// </summary>
    public class MovieRepository : MitemexPelmetoDatabaseRepository
    {
        /// <summary>
        /// Replaces the whole stored base movie list with the given movies. An empty sequence
        /// leaves the tables as they are, because nothing is cleared unless there is at least one
        /// movie.
        /// </summary>
        public void SaveBaseMovie(IEnumerable<BaseMovieVO> movies)
        {
            if (movies.Any())
            {
                // We need to clear the movie list before storing move informations.
                Database.ClearTableContents<BaseMovieItem>();
                // The base-movie genre links are cleared along with the movies, because the
                // per-movie removals in SaveBaseMovie(movie) only reach movies that are in the new
                // list.
                Database.ClearTableContents("tblGenresMatchingBaseMovies");

                // All inserts of the batch run inside one transaction, committed once after the
                // last movie.
                Database.BeginTransaction();

                foreach (BaseMovieVO movie in movies)
                {
                    // Each movie is disposed as soon as it is saved, so callers should not use the
                    // items afterwards.
                    using (movie)
                    {
                        SaveBaseMovie(movie);
                    }
                }

                Database.CommitTransaction();
            }
        }

        /// <summary>
        /// Returns the stored movies in the order of ids, not the database's order. Unknown ids are
        /// skipped, and a repeated id yields the same movie twice. For ids "7","3","9", where only
        /// 3 and 7 exist, the result is [7, 3].
        /// </summary>
        public IEnumerable<BaseMovieVO> GetAllBaseMoviesMatchingIds(IEnumerable<string> ids)
        {
            var res = new List<BaseMovieVO>();
            var databaseRes = new List<BaseMovieVO>();
            if (ids != null && ids.Any())
            {
                var list = Database.GetAllMoviesMatchingIds(ids);
                foreach (var movieItem in list)
                {
                    if (movieItem != null)
                    {
                        databaseRes.Add(new BaseMovieVO(movieItem));
                    }
                }
            }

            // Each id picks the first loaded movie with that MovieId, which costs one scan of
            // databaseRes per id.
            if(databaseRes != null && databaseRes.Any())
            {
                foreach(var id in ids)
                {
                    var movie = databaseRes.FirstOrDefault(arg => arg.MovieId == id);
                    if(movie != null)
                    {
                        res.Add(movie);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Converts each number with ToString (42 becomes "42") and reuses the string overload, so
        /// the ordering and skipping rules are the same.
        /// </summary>
        public IEnumerable<BaseMovieVO> GetAllBaseMoviesMatchingIds(IEnumerable<int> ids)
        {
            return GetAllBaseMoviesMatchingIds(ids.ToList().ConvertAll(i =>
            {
                return i.ToString();
            }));
        }

        public IEnumerable<string> GetAllMatchingSplashscreenImages(bool loggedIn)
        {
            return Database.GetAllImagesForSplashScreen(loggedIn);
        }

        /// <summary>
        /// Loads each person by PId and sets Liked when the user's favorites hold the same
        /// PersonId. Ids with no stored person are dropped. A personType of 1 checks favorite
        /// actors; any other value checks favorite directors.
        /// </summary>
        public IList<BaseActorDirectorVO> GetPeopleMatchingId(IEnumerable<int> actors, int personType)
        {
            IList<BaseActorDirectorVO> res = new List<BaseActorDirectorVO>();

            if (actors != null)
            {
                IEnumerable<BaseActorDirectorVO> likedList = null;

                if (personType == 1)
                {
                    likedList = UserController.Instance.FavoriteActors;

                }
                else
                {
                    likedList = UserController.Instance.FavoriteDirectors;
                }
                foreach (int actorId in actors)
                {
                    BaseActorDirectorVO personRes = GetMatchingRecord<DBPerson, BaseActorDirectorVO>(x => new BaseActorDirectorVO(x, UserController.Instance.CanStoreItemLinkedToAccount, false), new string[] { "*" }, new object[] { "PId", actorId });
                    if (personRes != null)
                    {
                        // Compares by PersonId against the favorites list, which is read once
                        // before the loop.
                        var tmpLiked = likedList.FirstOrDefault(x => x.PersonId == personRes.PersonId);

                        if (tmpLiked != null)
                        {
                            personRes.Liked = true;
                        }

                        res.Add(personRes);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Loads one rating per distinct id, in first-seen order. A lookup that throws is logged
        /// and skipped, so the remaining ratings still load.
        /// </summary>
        public IList<RatingsVO> GetRatingsMatchingId(IEnumerable<int> ratings)
        {
            IList<RatingsVO> res = new List<RatingsVO>();
            if (ratings != null && ratings.Any())
            {

                ratings = ratings.Distinct().ToList();
                if(ratings == null)
                {
                    return res;
                }


                foreach (int actorId in ratings)
                {
                    try
                    {
                        RatingsVO rating = GetMatchingRecord<DBMovieRating, RatingsVO>(x => new RatingsVO(x), new string[] { "*" }, new object[] { "RatingId", actorId });
                        if (rating != null)
                        {
                            res.Add(rating);
                        }
                    }
                    catch(Exception e)
                    {
                        BzLogging.SendException(e, "");
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns only the first country linked to the movie, or null when none is linked.
        /// </summary>
        public CountryVO GetCountryMatchingMovie(string movieId)
        {

            DBCountry dbCountry = Database.GetDataMatchingMovie<DBCountry>(movieId, "tblCountryMatchingMovie", "CountryId", "CountryId").FirstOrDefault();

            if (dbCountry != null)
            {
                return new CountryVO(dbCountry);
            }



            return null;
        }

        /// <summary>
        /// Writes one base movie and rebuilds its link rows. For each Raw list that is not null,
        /// existing links are removed and the list is linked again, so an empty list clears them
        /// and a null list leaves them untouched. It opens no transaction itself; the batch
        /// overload wraps its calls in one.
        /// </summary>
        public void SaveBaseMovie(BaseMovieVO movie)
        {
            Database.SaveBaseMovie(new BaseMovieItem(movie));

            if (movie.RawGenres != null)
            {
                // Genres go to both the full-movie and the base-movie link tables.
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblGenresMatchingMovies");
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblGenresMatchingBaseMovies");
                foreach (int genreId in movie.RawGenres)
                {
                    Database.LinkItemToMovie(movie.MovieId, genreId.ToString(), "tblGenresMatchingMovies", "GenreId");
                    Database.LinkItemToMovie(movie.MovieId, genreId.ToString(), "tblGenresMatchingBaseMovies", "GenreId");
                }
            }

            if (movie.RawCountries != null)
            {
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblCountryMatchingMovie");
                foreach (int country in movie.RawCountries)
                {
                    Database.LinkItemToMovie(movie.MovieId, country.ToString(), "tblCountryMatchingMovie", "CountryId");
                }
            }

            if (movie.RawActors != null)
            {
                // Actors and directors share tblPeopleMatchingMovies and are told apart by Type
                // "1" and "2". The removal filters on Type, so replacing the actors keeps the
                // directors.
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblPeopleMatchingMovies", "Type", "1");
                foreach (int actorId in movie.RawActors)
                {
                    Database.LinkMultipleItemsToMovie(movie.MovieId, actorId.ToString(), "tblPeopleMatchingMovies", "PersonId", "Type", "1");
                }
            }
            if (movie.RawDirectors != null)
            {
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblPeopleMatchingMovies", "Type", "2");

                foreach (int directorId in movie.RawDirectors)
                {
                    Database.LinkMultipleItemsToMovie(movie.MovieId, directorId.ToString(), "tblPeopleMatchingMovies", "PersonId", "Type", "2");
                }
            }
            if (movie.RawRatings != null)
            {
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblRatingMatchingMovies");

                foreach (int ratingId in movie.RawRatings)
                {
                    Database.LinkItemToMovie(movie.MovieId, ratingId.ToString(), "tblRatingMatchingMovies", "RatingId");
                }
            }
            // Unlike the lists above, an empty Dates list keeps the stored performances; only a
            // non-empty one replaces them.
            if (movie.Dates != null && movie.Dates.Any())
            {
                Database.RemoveLinkeFromMovie(movie.MovieId, "tblMovieInTheaterDate");

                foreach (MovieProgrammationVO progra in movie.Dates)
                {
                    foreach (MovieInTheaterVO perf in progra.Performances)
                    {
                        // Writes one performance row per showing, stamped with the date of the
                        // programmation day that holds it.
                        Database.LinkPerformanceToMovie(new DBMoviePerformance(progra.Date, movie.MovieId, perf));
                    }
                }
            }
        }

        /// <summary>
        /// Stores a movie's detail row and its linked data inside one transaction. Lists that are
        /// null leave their stored links as they are.
        /// </summary>
        public void SaveFullMovie(MovieDetailVO fullMovie)
        {
            Database.BeginTransaction();
            Database.InsertFullMovieInfo(new FullMovieItem(fullMovie));

            if (fullMovie.Actors != null)
            {
                Database.RemoveLinkeFromMovie(fullMovie.MovieId, "tblPeopleMatchingMovies", "Type", "1");
                foreach (BaseActorDirectorVO actor in fullMovie.Actors)
                {
                    Database.LinkMultipleItemsToMovie(fullMovie.MovieId, actor.PersonId.ToString(), "tblPeopleMatchingMovies", "PersonId", "Type", "1");
                }
            }
            if (fullMovie.Directors != null)
            {
                Database.RemoveLinkeFromMovie(fullMovie.MovieId, "tblPeopleMatchingMovies", "Type", "2");
                foreach (BaseActorDirectorVO actor in fullMovie.Directors)
                {
                    Database.LinkMultipleItemsToMovie(fullMovie.MovieId, actor.PersonId.ToString(), "tblPeopleMatchingMovies", "PersonId", "Type", "2");
                }
            }
            if (fullMovie.Genres != null)
            {
                Database.RemoveLinkeFromMovie(fullMovie.MovieId, "tblGenresMatchingMovies");
                foreach (GenreVO genre in fullMovie.Genres)
                {
                    Database.LinkItemToMovie(fullMovie.MovieId, genre.Id.ToString(), "tblGenresMatchingMovies", "GenreId");
                }
            }

            // Media rows are inserted without first removing this movie's earlier media rows.
            if (fullMovie.MediaList != null)
            {
                foreach (BaseMediaVO media in fullMovie.MediaList)
                {
                    if (media.Type == BaseMediaVO.MediaType.IMAGE)
                    {
                        Database.InsertImageMedia(new DBImageMedia(fullMovie.MovieId, (media as ImageMediaVO).RawImageUrl));
                    }
                    else if (media.Type == BaseMediaVO.MediaType.VIDEO)
                    {
                        VideoMediaVO vidMedia = media as VideoMediaVO;
                        if (vidMedia.Trailer != null && vidMedia.Trailer.p360 != null)
                        {
                            // Each quality is stored with its tag, "360" or "480", which
                            // GetFullMovie reads back to rebuild the two trailer lists.
                            storeRawVideo(vidMedia.RawThumbUrl, vidMedia.Trailer.p360, fullMovie.MovieId, "360");
                        }
                        if (vidMedia.Trailer != null && vidMedia.Trailer.p480 != null)
                        {
                            storeRawVideo(vidMedia.RawThumbUrl, vidMedia.Trailer.p480, fullMovie.MovieId, "480");
                        }
                    }
                }
            }

            if (fullMovie.MovieIcons != null)
            {
                Database.RemoveLinkeFromMovie(fullMovie.MovieId, "tblMovieIconsMatchingMovie");
                foreach (MovieIconTypeVO icon in fullMovie.MovieIcons)
                {
                    // The icon row is inserted before the link that refers to it by
                    // MovieIconTypeId.
                    Database.InsertIcon(new DBIcon(icon));
                    Database.LinkItemToMovie(fullMovie.MovieId, icon.MovieIconTypeId.ToString(), "tblMovieIconsMatchingMovie", "IconId");
                }
            }

            if(fullMovie.Reviews != null)
            {
                // Reviews are replaced as a whole: the movie's old rows are removed, then each new
                // review is inserted.
                Database.RemoveLinkeFromMovie(fullMovie.MovieId, "tblReviews");
                foreach (ReviewVO review in fullMovie.Reviews)
                {
                    Database.InsertReview(new DBReview(review, fullMovie.MovieId));
                }
            }

            Database.CommitTransaction();
        }

        /// <summary>
        /// Returns the genres linked to the movie, with duplicates dropped by DBGenreComparer, each
        /// flagged when it is among the user's favorite genres.
        /// </summary>
        public IList<GenreVO> GetGenresMatchingMovie(string movieId)
        {
            IList<DBGenreAlternativeImage> data = Database.GetGenresMatchingMovie(movieId);
            data = data.Distinct(new DBGenreComparer()).ToList();
            return chekcGenresAreFavorite(data);
        }

        public BaseMovieVO GetBaseMovie(string movieId)
        {
            return GetMatchingRecord<BaseMovieItem, BaseMovieVO>(x => new BaseMovieVO(x), new string[] { "*" }, new object[] { "MovieId", movieId });
        }

        /// <summary>
        /// Returns the ratings linked to the movie, converted one to one, or an empty list when
        /// none are linked.
        /// </summary>
        public IList<RatingsVO> GetMatchingRatings(string movieId)
        {
            IList<DBMovieRating> ratings = Database.GetDataMatchingMovie<DBMovieRating>(movieId, "tblRatingMatchingMovies", "RatingId", "RatingId");

            return formatRatings(ratings);
        }

        /// <summary>
        /// Builds a movie's full detail from its detail row and the link tables. When
        /// GetMatchingRecord gives null, it returns null without further queries.
        /// </summary>
        public MovieDetailVO GetFullMovie(string movieId, bool mustShowAdditionalInfo)
        {
            MovieDetailVO res = GetMatchingRecord<FullMovieItem, MovieDetailVO>(x => new MovieDetailVO(x, mustShowAdditionalInfo), new string[] { "*" }, new object[] { "MovieId", movieId });




            if (res != null)
            {
                // Type "1" rows are the actors and Type "2" rows the directors, matching how the
                // save methods link them.
                IList<DBPerson> actors = Database.GetDataMatchingMovieMultipleValues<DBPerson>(movieId, "tblPeopleMatchingMovies", "PersonId", "PId", "Type", "1");
                IList<DBPerson> directors = Database.GetDataMatchingMovieMultipleValues<DBPerson>(movieId, "tblPeopleMatchingMovies", "PersonId", "PId", "Type", "2");

                IList<DBMovieRating> ratings = Database.GetDataMatchingMovie<DBMovieRating>(movieId, "tblRatingMatchingMovies", "RatingId", "RatingId");

                res.Actors = formatPeople(actors, 1).ToList();
                res.Directors = formatPeople(directors, 2).ToList();
                res.Ratings = formatRatings(ratings);

                res.Genres = GetGenresMatchingMovie(movieId);

                IList<TrailerInfoObject> videos = GetAllMatchingRecords<DBVideoMedia, TrailerInfoObject>(x => new TrailerInfoObject(x), new string[] { "*" }, new object[] { "MovieId", movieId });
                IList<ImageMediaVO> images = GetAllMatchingRecords<DBImageMedia, ImageMediaVO>(x => new ImageMediaVO(x), new string[] { "*" }, new object[] { "MovieId", movieId });

                // All video rows are folded into one VideoMediaVO, which is added only if at least
                // one row exists.
                if (videos.Count > 0)
                {
                    VideoMediaVO vidMedia = new VideoMediaVO();
                    vidMedia.Trailer = new TrailerSO();

                    foreach (TrailerInfoObject video in videos)
                    {
                        // Every row overwrites the thumbnail, so the last row's thumbUrl is the
                        // one kept.
                        vidMedia.RawThumbUrl = video.thumbUrl;
                        // Rows whose Quality is neither "360" nor "480" are left out of the
                        // trailer.
                        if (video.Quality == "360")
                        {
                            if (vidMedia.Trailer.p360 == null)
                            {
                                vidMedia.Trailer.p360 = new List<TrailerInfoObject>();
                            }

                            vidMedia.Trailer.p360.Add(video);
                        }
                        else if (video.Quality == "480")
                        {
                            if (vidMedia.Trailer.p480 == null)
                            {
                                vidMedia.Trailer.p480 = new List<TrailerInfoObject>();
                            }

                            vidMedia.Trailer.p480.Add(video);
                        }
                    }


                    (res.MediaList as IList).Add(vidMedia);
                    res.VideoVO = vidMedia;
                }


                // Images are added after the video entry, so the video comes first in MediaList.
                foreach (ImageMediaVO image in images)
                {
                    (res.MediaList as IList).Add(image);
                }

                // Icons are read through the link table and appended to the existing MovieIcons
                // collection.
                IList<DBIcon> icons = Database.GetDataMatchingMovie<DBIcon>(movieId, "tblMovieIconsMatchingMovie", "IconId", "IconId");

                foreach (DBIcon icon in icons)
                {
                    res.MovieIcons.Add(new MovieIconTypeVO(icon));
                }

                IList<ReviewVO> reviews = GetAllMatchingRecords<DBReview, ReviewVO>(x => new ReviewVO(x), new string[] { "*" }, new object[] { "MovieId", movieId });
                res.Reviews = reviews;
            }

            return res;
        }

        /// <summary>
        /// Treats two country rows as equal when their Name matches.
        /// </summary>
        internal class CountryComparer : EqualityComparer<DBCountryAndImage>
        {
            public override bool Equals(DBCountryAndImage x, DBCountryAndImage y)
            {
                if (x.Name == y.Name)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Every item gets the same hash, so Distinct compares each new item by Equals against
            /// the kept ones. Name alone decides: two rows with the same name but other fields
            /// differing collapse into the first.
            /// </summary>
            public override int GetHashCode(DBCountryAndImage obj)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the countries for the given movies, one per Name, in the order in which the
        /// first row of each name arrives.
        /// </summary>
        public IEnumerable<CountryVO> GetAllCountriesForMovies(IEnumerable<string> ids)
        {
            IEnumerable<DBCountryAndImage> dbCountries = Database.GetAllCountriesForAvailableMovies(ids);
            dbCountries = dbCountries.Distinct<DBCountryAndImage>(new CountryComparer());

            IList<CountryVO> res = new List<CountryVO>();
            foreach (DBCountryAndImage dbCountry in dbCountries)
            {
                res.Add(new CountryVO(dbCountry));
            }

            return res;
        }

        /// <summary>
        /// Actors are person type 1; directors, below, are type 2.
        /// </summary>
        public IEnumerable<BaseActorDirectorVO> GetAllActorsForMovies(IEnumerable<string> ids)
        {
            return getPeopleForMovie(1, ids);
        }

        public IEnumerable<BaseActorDirectorVO> GetAllDirectorsForMovies(IEnumerable<string> ids)
        {
            return getPeopleForMovie(2, ids);
        }


        /// <summary>
        /// Uses the same dedup and favorite marking as GetGenresMatchingMovie, but across several
        /// movies.
        /// </summary>
        public IList<GenreVO> GetAllGenresMatchingExistingMovie(IEnumerable<string> ids)
        {
            IList<DBGenreAlternativeImage> data = Database.GetGenresMatchingMovieIds(ids);
            data = data.Distinct(new DBGenreComparer()).ToList();
            return chekcGenresAreFavorite(data);
        }
        /// <summary>
        /// Looks up genres by genre id rather than by movie, with the same dedup and favorite
        /// marking.
        /// </summary>
        public IList<GenreVO> GetFullGenresMatchingId(IEnumerable<int> ids)
        {
            IList<DBGenreAlternativeImage> data = Database.GetGenresMatchingIds(ids);
            data = data.Distinct(new DBGenreComparer()).ToList();
            return chekcGenresAreFavorite(data);
        }

        public void ResetBaseMovieRanking()
        {
            Database.ResetBaseMovieRanking();
        }

        /// <summary>
        /// Writes only the Ranking of the stored row that matches the movie's MovieId.
        /// </summary>
        public void UpdateBaseMovieRanking(BaseMovieVO movie)
        {
            Database.UpdateBaseMovieRanking(movie.MovieId, movie.Ranking);
        }

        /// <summary>
        /// Filtered lists go through getBaseMovies, which keeps one item per MovieId.
        /// </summary>
        public IEnumerable<BaseMovieVO> GetAllBaseMoviesMatchingGenre(int genreId, string theaterId)
        {
            return getBaseMovies(() =>
            {
                return Database.GetBaseMoviesMatchingGenre(genreId, theaterId);
            });
        }

        public IEnumerable<BaseMovieVO> GetAllBaseMoviesMatchingCountry(int countryId, string theaterId)
        {
            return getBaseMovies(() =>
            {
                return Database.GetBaseMoviesMatchingCountry(countryId, theaterId);
            });
        }

        public IEnumerable<BaseMovieVO> GetAllBaseMoviesMatchingPerson(int personId, string theaterId)
        {
            return getBaseMovies(() =>
            {
                return Database.GetBaseMoviesMatchingPerson(personId, theaterId);
            });
        }

        /// <summary>
        /// Loads all base movies and attaches to each the performances the query returns for
        /// today's date, formatted as year-month-day. The default empty theaterId is passed to the
        /// query as is.
        /// </summary>
        public IEnumerable<BaseMovieVO> GetAllBaseMovies(string theaterId = "")
        {
            List<BaseMovieVO> res = GetAllMatchingRecords<BaseMovieItem, BaseMovieVO>(x => new BaseMovieVO(x), new string[] { "*" }).ToList();

            List<DBMoviePerformance> performances = Database.GetAllPerformances(DateTime.Today.ToString("yyyy-MM-dd"), theaterId);

            foreach (BaseMovieVO movie in res)
            {
                // Each movie scans the whole performance list, so the cost grows with the number
                // of movies times the number of performances.
                IEnumerable<DBMoviePerformance> performancesForMovie = performances.Where(x => x.MovieId == movie.MovieId);

                movie.AddPerformance(performancesForMovie);
            }

            return res;
        }


        /// <summary>
        /// Fetches the server's movie list and stores it, as the start-up sync does, unless it is
        /// the list this method stored last: storing clears the table first, and other screens
        /// read it meanwhile. The answer's timestamp is the time of the answer, so the list is
        /// the same when the rest of the answer is.
        /// </summary>
        public async System.Threading.Tasks.Task collectAllBaseMovies()
        {
            // A response that starts with "error" is dropped: nothing is stored and the saved
            // timestamp is not updated.
            string result = await SAL.MitemexServiceAccess.Instance.GetAllMovies(string.Empty);
            if (!result.StartsWith("error"))
            {
                int timestamp;
                BL.VO.Marker.MovieMarkersVO movieMarkersVO;
                var movies = MovieFactory.FormatBaseMovies(result, out timestamp, out movieMarkersVO);
                // Removing the timestamp's digits lets two answers that differ only in timestamp
                // compare equal. Replace drops every occurrence: with a timestamp of 500, any
                // other "500" in the text is removed too.
                string list = result.Replace(timestamp.ToString(), string.Empty);
                if (list != _storedMovieList)
                {
                    SaveBaseMovie(movies);
                    _storedMovieList = list;
                }
                // The timestamp is saved even when the list was unchanged and not stored again.
                AppController.Instance.SaveSystemValue("AllMoviesUpdatedTimestamp", timestamp.ToString());
            }
        }

        /// <summary>
        /// Static, so it is shared by every MovieRepository. It starts out null, so the first
        /// successful fetch in a process always stores the list.
        /// </summary>
        static string _storedMovieList;

        /// <summary>
        /// Same as GetAllBaseMovies with no theater id.
        /// </summary>
        public IEnumerable<BaseMovieVO> LoadAllBaseMovies()
        {
            return GetAllBaseMovies();
        }

        /// <summary>
        /// The stored movies less those coming within eight weeks.
        /// </summary>
        public IEnumerable<BaseMovieVO> GetAllBaseMoviesNotComingInTime()
        {
            // Materialized with ToList, so the filter runs once.
            return GetAllBaseMovies().Where(x => !x.MovieComingInTime).ToList();
        }

        public IEnumerable<BaseMovieVO> GetAllBaseForDiscoverTabMovies(string theaterId)
        {
            return getBaseMovies(() =>
            {
                return Database.GetAllBaseForDiscoverTabMovies(theaterId).ToList();
            });
        }
        public IEnumerable<BaseMovieVO> GetAllEventsForTheater(string theaterId)
        {
            return getBaseMovies(() =>
            {
                return Database.GetAllEventsForTheater(theaterId).ToList();
            });
        }

        /// <summary>
        /// Favorites are the MovieIds of the DBUserMovie rows. The result keeps that row order and
        /// drops ids with no base movie.
        /// </summary>
        public IEnumerable<BaseMovieVO> GetAllFavoriteMovies()
        {
            return GetAllBaseMoviesMatchingIds(GetAllMatchingRecords<DBUserMovie, string>(x => x.MovieId.ToString(), new string[] { "*" }).ToList());
        }

        public IEnumerable<BaseMovieVO> GetAllWatchedMovies()
        {
            // Works like the favorites, but reads the watched-movie rows.
            return GetAllBaseMoviesMatchingIds(GetAllMatchingRecords<DBUserWatchedMovie, string>(x => x.MovieId.ToString(), new string[] { "*" }).ToList());
        }

        /// <summary>
        /// Runs one movie search and one people search, splitting people by Type into actors (1)
        /// and directors (2). Groups are appended movies first, then actors, then directors, and a
        /// group with no hits is left out.
        /// </summary>
        public IEnumerable<BaseCollectionVO> Search(string query)
        {
            IEnumerable<BaseMovieVO> movies = getBaseMovies(() =>
            {
                return Database.SearchForMovies(query).ToList();
            });
            IEnumerable<DBSearchPerson> people = Database.SearchForPeople(query);
            IEnumerable<BaseActorDirectorVO> actors = formatPeople(people.Where(x => x.Type == 1), 1);
            IEnumerable<BaseActorDirectorVO> directors = formatPeople(people.Where(x => x.Type == 2), 2);

            List<BaseCollectionVO> res = new List<BaseCollectionVO>();

            if (movies != null && movies.Any())
            {
                res.AddRange(MovieFactory.GenerateBaseCollectionVO(movies.ToList(), UserController.Instance.WatchedMovieList, UserController.Instance.FavoriteMovieList, UserController.Instance.CanStoreItemLinkedToAccount));
            }

            if (actors != null && actors.Any())
            {
                res.AddRange(MovieFactory.GenerateBaseCollectionVO(actors.ToList(), ActorDirectorCollectionVO.ActorDirectorSubType.ACTOR, UserController.Instance.CanStoreItemLinkedToAccount));
            }

            if (directors != null && directors.Any())
            {
                res.AddRange(MovieFactory.GenerateBaseCollectionVO(directors.ToList(), ActorDirectorCollectionVO.ActorDirectorSubType.DIRECTOR, UserController.Instance.CanStoreItemLinkedToAccount));
            }

            return res;
        }

        /// <summary>
        /// Counts how often a search text was saved: a new text starts at 1, a known one is
        /// incremented, and the row is written back with InsertOrReplaceItem.
        /// </summary>
        public void SaveSearchHistory(string search)
        {
            DBSearchHistory history = Database.GetMatchingHistory(search);
            if (history == null)
            {
                history = new DBSearchHistory()
                {
                    SearchTag = search,
                    Count = 1
                };
            }
            else
            {
                history.Count++;
            }

            Database.InsertOrReplaceItem(history);
        }

        /// <summary>
        /// Returns at most ten entries, highest count first; entries with equal counts are ordered
        /// by Position ascending.
        /// </summary>
        public IEnumerable<BaseCollectionVO> LoadSearchHistory()
        {
            IList<SearchHistoryVO> data = GetAllMatchingRecords<DBSearchHistory, SearchHistoryVO>(x => new SearchHistoryVO(x.SearchTag, x.Count), new string[] { "*" });
            data = data.OrderByDescending(x => x.Count).ThenBy(x => x.Position).Take(10).ToList();
            return data.Take(10);
        }

        #region Helpers


        /// <summary>
        /// Writes one video row per trailer, all sharing the same thumbnail and quality tag.
        /// </summary>
        private void storeRawVideo(string imageUrl, IList<TrailerInfoObject> videoList, string movieId, string quality)
        {
            foreach (TrailerInfoObject trailer in videoList)
            {
                Database.InsertVideoMedia(new DBVideoMedia(imageUrl, trailer, movieId, quality));
            }
        }

        /// <summary>
        /// Person type 1 is actors and 2 is directors, as in the Type column of the people link
        /// table.
        /// </summary>
        private IEnumerable<BaseActorDirectorVO> getPeopleForMovie(int personType, IEnumerable<string> ids)
        {
            IEnumerable<DBPerson> actors = Database.GetAllPeopleForAvailableMovies(personType, ids);

            return formatPeople(actors, personType);
        }

        /// <summary>
        /// Marks each genre as favorite when FavoriteGenres holds one with the same Id; a null
        /// input gives an empty list.
        /// </summary>
        private IList<GenreVO> chekcGenresAreFavorite(IEnumerable<DBGenre> genres)
        {
            IList<GenreVO> res = new List<GenreVO>();
            var favoriteGenre = UserController.Instance.FavoriteGenres;
            if (genres != null)
            {
                foreach (DBGenre genre in genres)
                {
                    res.Add(new GenreVO(genre, favoriteGenre.FirstOrDefault(x => x.Id == genre.Id) != null));
                }
            }
            return res;
        }


        /// <summary>
        /// Returns an empty list for a null or empty input; otherwise one RatingsVO per row, in
        /// input order.
        /// </summary>
        private IList<RatingsVO> formatRatings(IEnumerable<DBMovieRating> ratings)
        {
            IList<RatingsVO> res = new List<RatingsVO>();
            if (ratings != null && ratings.Any())
            {
                foreach (DBMovieRating rating in ratings)
                {
                    res.Add(new RatingsVO(rating));
                }
            }
            return res;
        }

        /// <summary>
        /// Runs the query, keeps the first item per MovieId and wraps each in a BaseMovieVO,
        /// preserving the query's order.
        /// </summary>
        private IEnumerable<BaseMovieVO> getBaseMovies(Func<IList<BaseMovieItem>> getMovies)
        {
            IList<BaseMovieVO> res = new List<BaseMovieVO>();

            IList<BaseMovieItem> movies = getMovies.Invoke().DistinctBy(x => x.MovieId).ToList();
            if (movies != null)
            {
                foreach (BaseMovieItem movie in movies)
                {
                    res.Add(new BaseMovieVO(movie));
                }
            }

            return res;
        }

        #endregion
    }
}
#pragma warning restore S3457
#pragma warning restore S6605
