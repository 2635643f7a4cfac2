/*
 * Stores the signed-in user's profile and its linked lists (favorite, sorted and watched movies,
 * favorite people and genres, notifications, cards and tickets) in local SQLite tables, and reads
 * them back as value objects. The bulk store methods compare the incoming ids with the stored ids,
 * both sorted, and rewrite a table only when they differ. They return true only when they rewrite
 * the table. StoreAllUserInfo runs a whole profile save between BeginTransaction and
 * CommitTransaction. ClearAllUserInfo empties the profile, notification, card, ticket, movie and
 * people tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    public class UserRepository : MitemexPelmetoDatabaseRepository
    {
        #region UserInfo

        public string GetAllUserInfo()
        {
            var list = Database.Connection.Query<DBUserInfo>("SELECT * FROM tblUserInfo");
            // Only the first stored row counts; an empty table gives an empty string rather than
            // null.
            return list.Count > 0 ? list[0].RawJson : string.Empty;
        }

        public DBUserInfo GetCurrentUser()
        {
            var list = Database.Connection.Query<DBUserInfo>("SELECT * FROM tblUserInfo");
            // Returns null when no user row is stored, so callers must check before use.
            if (list.Count > 0) return list[0];
            return null;
        }

        /// <summary>
        /// Returns true if at least one linked list was rewritten, and false for a null user or
        /// when every list already matched storage. The profile row itself is replaced for any
        /// non-null user, whatever the return value.
        /// </summary>
        public bool StoreAllUserInfo(UserVO user)
        {
            var retVal = false;

            if (user != null)
            {
                Database.ClearTableContents<DBUserInfo>();
                //store all user info
                Database.BeginTransaction();
                Database.InsertDefaultObject(new DBUserInfo(user));
                //store all the user's movies
                if (StoreAllUserLinkedMovies(user.FavoriteMovieIds, x => new DBUserMovie(x), y => y.Select(x => x.MovieId)))
                    retVal = true;
                if (StoreAllUserLinkedMovies(user.SortMovieIds, x => new DBUserMovieSort(x), y => y.Select(x => x.MovieId)))
                    retVal = true;
                if (StoreAllUserLinkedMovies(user.WatchedMovieIds, x => new DBUserWatchedMovie(x), y => y.Select(x => x.MovieId)))
                    retVal = true;

                //store all the user's favorite people
                if (StoreAllFavoritePeople(user.Actors, user.Directors)) retVal = true;
                if (StoreAllFavoriteGenres(user.Genres)) retVal = true;
                Database.CommitTransaction();
            }

            return retVal;
        }

        public void ClearAllUserInfo()
        {
            Database.ClearTableContents<DBUserInfo>();
            Database.ClearTableContents<DBNotification>();
            Database.ClearTableContents<DBUserCard>();
            Database.ClearTableContents<DBUserTicket>();
            Database.ClearTableContents<DBUserMovie>();
            Database.ClearTableContents<DBUserMovieSort>();
            Database.ClearTableContents<DBUserWatchedMovie>();
            Database.ClearTableContents<DBUserPeople>();
        }

        #endregion

        #region Movies

        public void StoreFavoriteMovieId(int id)
        {
            StoreUserLinkedMovieId(new DBUserMovie(id));
        }

        public void RemoveFavoriteMovieId(int id)
        {
            // A row object is built only to produce the MovieId value that the delete call uses as
            // its key.
            Database.DeleteDefaultObject<DBUserMovie>(new DBUserMovie(id).MovieId);
        }

        public void StoreWatchedMovieId(int id)
        {
            StoreUserLinkedMovieId(new DBUserWatchedMovie(id));
        }

        public void RemoveWatchedMovieId(int id)
        {
            Database.DeleteDefaultObject<DBUserWatchedMovie>(new DBUserWatchedMovie(id).MovieId);
        }

        #endregion

        #region Popular People

        /// <summary>
        /// Returns true only when both lists are non-empty and the stored people differ; rows with
        /// type 1 are actors and type 2 are directors. Example: stored actors {3,7} and incoming
        /// {7,3}, with matching directors, give equal sorted sequences, so it returns false and
        /// writes nothing. If either list is empty it returns false and stored people stay
        /// untouched.
        /// </summary>
        public bool StoreAllFavoritePeople(IEnumerable<BaseActorDirectorVO> actors, IEnumerable<BaseActorDirectorVO> directors)
        {
            if (actors.Any() && directors.Any())
            {
                var people = Database.GetAllRecordsFromDatabase<DBUserPeople>(new[] { "*" });
                if (people != null)
                {
                    var actorIds = people.Where(x => x.Type == 1).Select(x => x.Id).OrderBy(x => x);
                    var directorIds = people.Where(x => x.Type == 2).Select(x => x.Id).OrderBy(x => x);
                    if (actorIds != null && actorIds.SequenceEqual(actors.Select(x => x.Id).OrderBy(x => x)) &&
                        directorIds.SequenceEqual(directors.Select(x => x.Id).OrderBy(x => x)))
                        return false;
                }
                // Any difference rewrites the whole table instead of applying only the changed
                // entries.
                Database.ClearTableContents<DBUserPeople>();
                foreach (var item in actors) StoreFavoritePerson(item, 1);
                foreach (var item in directors) StoreFavoritePerson(item, 2);
                return true;
            }
            return false;
        }

        public void StoreFavoritePerson(BaseActorDirectorVO person, int type)
        {
            Database.InsertDefaultObject(new DBUserPeople(person, type));
        }

        public void RemoveFavoritePerson(BaseActorDirectorVO person, int type)
        {
            Database.DeleteFavoritePerson(new DBUserPeople(person, type));
        }

        #endregion

        #region Genres

        /// <summary>
        /// Counts are compared before the sorted ids. Example: stored {2,5} and incoming {5,2}
        /// return false; incoming {2,5,9} differs in count, so the table is rewritten and true is
        /// returned. An empty list returns false and leaves stored genres in place.
        /// </summary>
        public bool StoreAllFavoriteGenres(IEnumerable<GenreVO> genres)
        {
            if (genres.Any())
            {
                var dbGenreIds = Database.GetAllRecordsFromDatabase<DBUserGenre>(new[] { "*" }).Select(x => x.Id);
                if (dbGenreIds != null && dbGenreIds.Count() == genres.Count())
                {
                    dbGenreIds = dbGenreIds.OrderBy(x => x);
                    var genreIds = genres.Select(x => x.Id).OrderBy(x => x);
                    if (dbGenreIds.SequenceEqual(genreIds)) return false;
                }

                Database.ClearTableContents<DBUserGenre>();
                foreach (var genre in genres) StoreFavoriteGenre(genre);
                return true;
            }
            return false;
        }

        public void StoreFavoriteGenre(GenreVO genre)
        {
            Database.InsertDefaultObject(new DBUserGenre(genre));
        }

        public void RemoveFavoriteGenre(GenreVO genre)
        {
            Database.DeleteDefaultObject<DBUserGenre>(new DBUserGenre(genre).Id);
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Loads all rows of T and returns false when the count and the sorted ids match the
        /// incoming ids; otherwise it clears the table and inserts one row per id. Example: stored
        /// {4,1} and incoming {1,4} return false.
        /// </summary>
        public bool StoreAllUserLinkedMovies<T>(IEnumerable<int> movieIds, Func<int, T> createMethod, Func<IEnumerable<T>, IEnumerable<int>> getAllIds) where T : class, new()
        {
            var movies = Database.GetAllRecordsFromDatabase<T>(new[] { "*" });
            if (movies != null && movieIds != null && movies.Count() == movieIds.Count())
            {
                // Sorting both sides makes the comparison ignore order, so a list that is only
                // reordered counts as unchanged.
                movieIds = movieIds.OrderBy(x => x);
                var dbMovieIds = getAllIds(movies).OrderBy(x => x);
                if (movieIds.SequenceEqual(dbMovieIds)) return false;
            }

            Database.ClearTableContents<T>();
            foreach (var id in movieIds)
            {
                StoreUserLinkedMovieId(createMethod(id));
            }

            return true;
        }

        public void StoreUserLinkedMovieId<T>(T dbObject) where T : class, new()
        {
            Database.InsertDefaultObject(dbObject);
        }

        /// <summary>
        /// Constraining T to DBUserMovie makes MovieId readable for every linked-movie table; a
        /// null query result becomes an empty list.
        /// </summary>
        public IList<int> GetUserLinkedMovieIds<T>() where T : DBUserMovie, new()
        {
            return Database.GetAllRecordsFromDatabase<T>(new[] { "*" })?.Select(x => x.MovieId).ToList() ?? new List<int>();
        }

        #endregion

        public void UpdateFavoriteTheater(string theaterId)
        {
            Database.UpdateFavoriteTheater(theaterId);
        }

        #region Notifications

        /// <summary>
        /// A null or empty list leaves the stored notifications unchanged; otherwise the table is
        /// replaced and the inserts run in one transaction.
        /// </summary>
        public void StoreAllNotifications(IEnumerable<NotificationVO> notifications)
        {
            if (notifications != null && notifications.Any())
            {
                Database.ClearTableContents<DBNotification>();
                Database.BeginTransaction();
                foreach (var notification in notifications)
                    StoreNotification(notification);
                Database.CommitTransaction();
            }
        }

        public void StoreNotification(NotificationVO notification)
        {
            Database.InsertDefaultObject(new DBNotification(notification));
        }

        public IEnumerable<NotificationVO> GetAllUserNotifications()
        {
            // Only notifications whose status is not READ are returned.
            return this.GetAllMatchingRecords<DBNotification, NotificationVO>(x => new NotificationVO(x), new[] { "*" }).Where(x => x.Status != MessageNotificationStatusEnum.READ);
        }

        #endregion

        #region Cards and Tickets

        /// <summary>
        /// Cards are replaced only when the list has items; each item is cast with as to
        /// MyMitemexCardVO before it becomes a row.
        /// </summary>
        public void SaveAllUserCards(IEnumerable<BaseMyTicketCardVO> cards)
        {
            if (cards.Any())
            {
                Database.ClearTableContents<DBUserCard>();
                Database.BeginTransaction();
                foreach (var item in cards)
                    Database.InsertDefaultObject(new DBUserCard(item as MyMitemexCardVO));
                Database.CommitTransaction();
            }
        }

        public IEnumerable<BaseMyTicketCardVO> GetUserCards()
        {
            return this.GetAllMatchingRecords<DBUserCard, MyMitemexCardVO>(x => new MyMitemexCardVO(x), new[] { "*" });
        }

        /// <summary>
        /// Same replace pattern as for cards, casting each item to MyMitemexTicketVO for
        /// tblUserTicket rows.
        /// </summary>
        public void SaveAllUserTickets(IEnumerable<BaseMyTicketCardVO> cards)
        {
            if (cards.Any())
            {
                Database.ClearTableContents<DBUserTicket>();
                Database.BeginTransaction();
                foreach (var item in cards)
                    Database.InsertDefaultObject(new DBUserTicket(item as MyMitemexTicketVO));
                Database.CommitTransaction();
            }
        }

        public IEnumerable<BaseMyTicketCardVO> GetUserTickets()
        {
            return this.GetAllMatchingRecords<DBUserTicket, MyMitemexTicketVO>(x => new MyMitemexTicketVO(x), new[] { "*" });
        }
        #endregion

        /// <summary>
        /// Looks stored people up by id and wraps each one, passing the liked flag through; null or
        /// empty ids give an empty list without a query.
        /// </summary>
        public ICollection<BaseActorDirectorVO> GetAllUserPeople(IList<int> ids, bool liked = true)
        {
            var retVal = new List<BaseActorDirectorVO>();
            if (ids != null && ids.Any())
            {
                var dbRes = Database.GetAllPeopleMatchingId(ids);
                foreach (var item in dbRes)
                    retVal.Add(new BaseActorDirectorVO(item, true, liked));
            }
            return retVal;
        }
    }
}
