/*
 * Holds a signed-in user's profile and movie lists, built from a UserSO or from identity-server
 * claims, together with watched, favourite and top-five collections. Every constructor first calls
 * setBasicInfo, which sets the identity fields and gives every collection an empty instance. Later
 * steps can therefore add to those collections or keep them without checking for null. RawJson
 * stores the "|split|"-joined payload used to rebuild the object, and Clear empties most lists and
 * identity strings in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.BL.VO
{
    public class UserVO
    {
		public UserVO(String uid, String sid, String firstname, String lastname, String email, string favoritetheaterid)
        {
			setBasicInfo(uid, sid, firstname, lastname, email,favoritetheaterid);
        }

        /// <summary>
        /// Null collections keep the empty defaults from setBasicInfo. Watched entries are wrapped
        /// one by one into WatchedMovieVO. Actors and directors are reduced to their pid values, so
        /// the Actors and Directors collections themselves stay empty.
        /// </summary>
        public UserVO(UserSO soObject, ICollection<UserMovieWatchedSO> watchedCollection, ICollection<int> favoriteCollection, ICollection<int> top5Collection, string rawJson)
        {
			setBasicInfo(soObject.uid, soObject.sid, soObject.firstname , soObject.lastname , soObject.email ,soObject.theater);

            // SortMovieIds takes the UserSO's movies list when that list is present.
            var sortCollection = soObject.movies;
            this.SortMovieIds = sortCollection ?? this.SortMovieIds;
            
            this.FavoriteMovieIds = favoriteCollection ?? this.FavoriteMovieIds;

            this.Top5Ids = top5Collection ?? this.FavoriteMovieIds;

            if (watchedCollection != null)
            {
                foreach (var wat in watchedCollection)
                {
                    this.WatchedMovies.Add(new WatchedMovieVO(wat));
                }
            }
            if (soObject.actors != null)
            {
                RawActorIds = soObject.actors.Select(x => x.pid).ToList();
            }

            if (soObject.directors != null)
            {
                RawDirectorIds = soObject.directors.Select(x => x.pid).ToList();
            }


            if (soObject.genres != null)
            {
                foreach (var g in soObject.genres)
                {
                    this.Genres.Add(new GenreVO(g));
                }
            }

            this.RawJson = rawJson;
        }

        /// <summary>
        /// Identity-server variant: the subject Guid string serves as both Uid and Sid, and the
        /// name claim goes to FirstName. LastName is empty, so FullName ends with a trailing space.
        /// SortMovieIds, the raw id lists and Genres stay empty.
        /// </summary>
        public UserVO(UserInfoIS soObject, ICollection<UserMovieWatchedSOIDServer> watchedCollection, ICollection<int> favoriteCollection, ICollection<int> top5Collection, string rawJson)
        {
            setBasicInfo(soObject.Sub.ToString(), soObject.Sub.ToString(), soObject.Name, "", soObject.Email, soObject.Theatre);

            this.FavoriteMovieIds = favoriteCollection ?? this.FavoriteMovieIds;

            this.Top5Ids = top5Collection ?? this.FavoriteMovieIds;

            if (watchedCollection != null)
            {
                foreach (var wat in watchedCollection)
                {
                    this.WatchedMovies.Add(new WatchedMovieVO(wat));
                }
            }
            this.RawJson = rawJson;
        }

        public String Uid { get; private set; }

        public String Sid { get; private set; }

        public String FirstName { get; private set; }

        public String LastName { get; private set; }

        /// <summary>
        /// Joins the two names with a single space even when one part is empty; a null part
        /// concatenates as an empty string.
        /// </summary>
        public String FullName { get { return FirstName + " " + LastName; } }

        public String Email { get;private set; }

        public string FavoriteTheaterId { get; private set; }

        public ICollection<int> SortMovieIds { get; private set; }

        public ICollection<int> FavoriteMovieIds { get; set; }

        public ICollection<int> Top5Ids { get; set; }

        /// <summary>
        /// Recomputed on every read from WatchedMovies, so each read returns a new list, and
        /// changes to that list do not flow back.
        /// </summary>
        public ICollection<int> WatchedMovieIds { get { return this.WatchedMovies.Select(x => x.MovieId).ToList(); } }

        public ICollection<WatchedMovieVO> WatchedMovies { get; set; }

        public ICollection<BaseActorDirectorVO> Actors { get; set; }

        public ICollection<BaseActorDirectorVO> Directors { get; set; }

        public ICollection<GenreVO> Genres { get; private set; }

        public string RawJson { get; set; }

        public IList<int> RawActorIds { get; private set; }

        public IList<int> RawDirectorIds { get; private set; }

        /// <summary>
        /// Resets in place and leaves Top5Ids, RawActorIds, RawDirectorIds and FavoriteTheaterId
        /// untouched. A collection set to null through a public setter makes Clear throw.
        /// </summary>
        public void Clear()
        {
            this.Genres.Clear();

            this.Directors.Clear();

            this.Actors.Clear();

            this.WatchedMovies.Clear();

            this.FavoriteMovieIds.Clear();

            this.SortMovieIds.Clear();

            this.Email = String.Empty;

            this.FirstName = String.Empty;

            this.LastName = String.Empty;

            this.Sid = String.Empty;

            this.Uid = String.Empty;

            this.RawJson = String.Empty;
        }

        /// <summary>
        /// Assigns every collection a fresh empty instance, so it must run before any constructor
        /// code that fills or replaces them. Calling it later would discard the lists built so far.
        /// </summary>
        private void setBasicInfo(String uid, String sid, String firstname, String lastname, String email, string favoritetheaterid)
        {
			this.Uid = uid;

            this.Sid = sid;

            this.FirstName = firstname;

            this.LastName = lastname;

            this.Email = email;

            this.FavoriteTheaterId = favoritetheaterid;



            this.SortMovieIds = new List<int>();

            this.RawActorIds = new List<int>();

            this.RawDirectorIds = new List<int>();

            this.FavoriteMovieIds = new List<int>();

            this.Top5Ids = new List<int>();

            this.Actors = new List<BaseActorDirectorVO>();

            this.Directors = new List<BaseActorDirectorVO>();

            this.Genres = new List<GenreVO>();
            this.WatchedMovies = new LinkedList<WatchedMovieVO>();
        }
    }
}
