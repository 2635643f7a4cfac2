/*
 * Parses account-related service JSON into login states, session credentials, UserVO objects,
 * notifications and genre lists. Each public method deserializes into one of the small support
 * classes declared below and maps its fields. On any exception it reports through SendException
 * and returns a fallback: UNKNOWN_ERROR, false, empty strings, null or an empty list. The
 * four-argument user parsers join their inputs with "|split|" into the UserVO's raw string, and
 * the one-argument overloads split such a string back, so a stored RawJson can rebuild the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Extensions;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.Factory
{
    public static class UserFactory
    {
		/// <summary>
		/// Maps the two flags: not existing gives EMAIL_DOESNT_EXISTS, existing but unverified
		/// gives CREATE_ACCOUNT_SUCCESS, and existing and verified gives EMAIL_EXISTS. These three
		/// cover every combination, so UNKNOWN_ERROR is reached only when parsing throws or the
		/// body is JSON null, which leaves o null and makes the first check throw. Missing fields
		/// default to false, so an empty object {} yields EMAIL_DOESNT_EXISTS.
		/// </summary>
		public static LoginStateEnum CreatedUserIsValid(string json)
        {
            try
            {
                var o = JsonConvert.DeserializeObject<UserCreatedObject>(json);

                if (!o.existing)
                {
                    return LoginStateEnum.EMAIL_DOESNT_EXISTS;
                }

                if (o.existing && !o.verified)
                {
                    return LoginStateEnum.CREATE_ACCOUNT_SUCCESS;
                }

                if (o.existing && o.verified)
                {
                    return LoginStateEnum.EMAIL_EXISTS;
                }
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return LoginStateEnum.UNKNOWN_ERROR;
        }

        /// <summary>
        /// Returns only the existing flag and ignores verified; a missing field, a null body or a
        /// parsing failure all give false.
        /// </summary>
        public static bool EmailExists(string json)
        {
            try
            {
                var o = JsonConvert.DeserializeObject<UserCreatedObject>(json);
                return o.existing;
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return false;
        }

        /// <summary>
        /// Both out values start empty and are set only when session_name and sessid are both
        /// non-empty. The cookie is name=id, so "SESS" and "42" give "SESS=42", and xcsrf takes
        /// token even when that is null.
        /// </summary>
        public static void FormatUserInformation(string json, out string cookie, out string xcsrf)
        {
            cookie = string.Empty;
            xcsrf = string.Empty;
            try
            {
                var user = JsonConvert.DeserializeObject<UserLoginObject>(json);

                if (!String.IsNullOrEmpty(user.session_name) && !String.IsNullOrEmpty(user.sessid))
                {
                    xcsrf = user.token;
                    cookie = user.session_name + "=" + user.sessid;
                }
            }
            catch (Exception e)
            {
                e.SendException();
            }
        }

        /// <summary>
        /// Parses the user, watched and favourite payloads and pairs them with an empty top-five
        /// list; the user's sort list, actors, directors and genres come from the UserSO itself.
        /// The raw string ends with the serialized top-five object, which gives four "|split|"
        /// parts.
        /// </summary>
        public static UserVO FormatUserDetailedInformation(string json, string watchedJson, string favoriteJson, string top5)
        {
            try
            {
                var user = JsonConvert.DeserializeObject<UserDetailObject>(json);
                var watched = JsonConvert.DeserializeObject<UserWatchedMovieList>(watchedJson);
                var favs = JsonConvert.DeserializeObject<UserMovieObject>(favoriteJson);
                UserMovieObject topfive = new UserMovieObject()
                {
                    movies = new List<int>()
                };
                // A payload without a user field leaves user null and falls through to null. A
                // null watched or favourite payload makes the property read throw, which is caught
                // and also returns null.
                if (user.user != null)
                    return new UserVO(user.user, watched.movies, favs.movies, topfive.movies, $"{json}|split|{watchedJson}|split|{favoriteJson}|split|{topfive.ToString()}");
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return null;
        }

        /// <summary>
        /// Identity-server variant: the user claims map onto UserInfoIS. The watched and favourite
        /// lists keep their empty defaults when their own parsing throws, so only a bad user
        /// payload aborts.
        /// </summary>
        public static UserVO FormatUserDetailedInformationIDServer(string json, string watchedJson, string favoriteJson, string top5)
        {
            try
            {
                var user = JsonConvert.DeserializeObject<UserInfoIS>(json);

                IList<UserMovieWatchedSOIDServer> watched = new List<UserMovieWatchedSOIDServer>();
                IList<int> favs = new List<int>();

                try
                {
                    watched = JsonConvert.DeserializeObject<List<UserMovieWatchedSOIDServer>>(watchedJson);
                }
                catch (Exception)
                { }
                try
                {
                    // Favourites arrive in the same entry shape as watched movies; only each
                    // movieId is kept.
                    favs = JsonConvert.DeserializeObject<List<UserMovieWatchedSOIDServer>>(favoriteJson).Select(x => x.movieId).ToList();
                }
                catch (Exception)
                { }

                UserMovieObject topfive = new UserMovieObject()
                {
                    movies = new List<int>()
                };

                var d = user.ToUserVO();
                if (user != null)
				{
					return new UserVO(user, watched, favs, topfive.movies, $"{json}|split|{watchedJson}|split|{favoriteJson}|split|{topfive.ToString()}");
				}
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return null;
        }

        /// <summary>
        /// Rebuilds a UserVO from a "|split|"-joined string. Four parts are user, watched,
        /// favourites and top five, and three parts get an empty top-five string. Any other count
        /// returns null, for example when one of the JSON parts itself contains the separator.
        /// </summary>
        public static UserVO FormatUserDetailedInformationIDServer(string json)
        {
            try
            {
                string[] jsons = json.Split(new string[] { "|split|" }, StringSplitOptions.None);
                if (jsons.Length == 4)
                {
                    return FormatUserDetailedInformationIDServer(jsons[0], jsons[1], jsons[2], jsons[3]);
                }
                //no top 5 step in processing...
                if (jsons.Length == 3)
                {
                    return FormatUserDetailedInformationIDServer(jsons[0], jsons[1], jsons[2], "");
                }
            }
            catch (Exception e)
            {
                e.SendException();
            }
            return null;
        }

        /// <summary>
        /// Uses the same splitting rules as the overload above, but passes the parts to the
        /// UserDetailObject-based parser. A null input throws in Split and returns null after
        /// reporting.
        /// </summary>
        public static UserVO FormatUserDetailedInformation(string json)
        {
            try
            {
                string[] jsons = json.Split(new string[] { "|split|" }, StringSplitOptions.None);
                if (jsons.Length == 4)
                {
                    return FormatUserDetailedInformation(jsons[0], jsons[1], jsons[2], jsons[3]);
                }
                //no top 5 step in processing...
                if (jsons.Length == 3)
                {
                    return FormatUserDetailedInformation(jsons[0], jsons[1], jsons[2], "");
                }
            }
            catch (Exception e)
            {
                e.SendException();
            }
            return null;
        }

        /// <summary>
        /// unseen is copied only when the payload and its list are present. Each NotificationVO
        /// receives its zero-based position, so three entries get 0, 1 and 2.
        /// </summary>
        public static IEnumerable<NotificationVO> FormatUserNotifications(string json, out int unseen)
        {
            List<NotificationVO> result = new List<NotificationVO>();
            unseen = 0;
            try
            {
                var notifications = JsonConvert.DeserializeObject<UserNotificationsObject>(json);

                if (notifications != null && notifications.notifications != null)
                {
                    unseen = notifications.unseen;
                    int i = 0;
                    foreach (var sowrap in notifications.notifications)
                    {
                        result.Add(new NotificationVO(sowrap,i));
                        i++;
                    }
                }
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return result;

        }

        /// <summary>
        /// Returns password_reset; a missing field, a null body or a parsing failure all give
        /// false.
        /// </summary>
        public static bool RecoverEmailResult(string json)
        {
            try
            {
                var resetAccount = JsonConvert.DeserializeObject<ResetAccountObject>(json);

                return resetAccount.password_reset;
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return false;
        }

        /// <summary>
        /// A null payload throws on the genres read and returns an empty list after reporting. A
        /// null genres list reaches formatTerms, which also returns an empty list.
        /// </summary>
        public static IEnumerable<GenreVO> FormatGenresFromUser(string json)
        {
            try
            {
                GenresReceivedObject genresObj = JsonConvert.DeserializeObject<GenresReceivedObject>(json);
                return formatTerms<GenreVO>(genresObj.genres);
            }
            catch (Exception e)
            {
                e.SendException();
            }

            return new List<GenreVO>();
        }

        /// <summary>
        /// Creates one T per term through its parameterless constructor and assigns only Terms. A
        /// null or empty input returns an empty list, never null.
        /// </summary>
        static IList<T> formatTerms<T>(IList<TermsSO> termsList) where T : BaseTermsVO, new()
        {
            IList<T> result = new List<T>();

            if (termsList != null && termsList.Count > 0)
            {
                foreach (var term in termsList)
                {
                    result.Add(new T()
                    {
                        Terms = term
                    });
                }
            }
            return result;
        }
    }


    #region support objects

    /// <summary>
    /// Property names in these support classes mirror the payload keys, such as session_name and
    /// password_reset, so Json.NET binds them by name.
    /// </summary>
    class UserCreatedObject
    {
		public bool existing { get; set; }
        public bool verified { get; set; }
    }

    class UserLoginObject
    {
        public string sessid { get; set; }
        public string session_name { get; set; }
        public string token { get; set; }
    }

    class UserDetailObject
    {
        public string timestamp { get; set; }
        public UserSO user { get; set; }
    }

    class UserMovieObject
    {
        public string timestamp { get; set; }
        public List<int> movies { get; set; }

        /// <summary>
        /// Serializes the whole object, timestamp included; this text becomes the fourth raw-string
        /// part written by the user parsers.
        /// </summary>
        public override String ToString()
        {
            String strMovies = JsonConvert.SerializeObject(this);

            return strMovies;
        }
    }

    class UserWatchedMovieList
    {
        public string timestamp { get; set; }
        public List<UserMovieWatchedSO> movies { get; set; }
    }

    class ResetAccountObject
    {
        public bool password_reset { get; set; }
    }

    class UserNotificationsObject
    {
        public string timestamp { get; set; }
        public int unseen { get; set; }
        public List<NotificationSO> notifications { get; set; }
    }

    class GenresReceivedObject
    {
        public string timestamp { get; set; }
        public List<TermsSO> genres { get; set; }
    }
    #endregion support objects
}
