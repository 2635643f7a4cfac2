/*
 * Builds and shows the app's popups (no internet, sold out, error, login, watched, like, rate,
 * theater, upsell, rate-this-app) by filling content objects with copy looked up by key and
 * passing them, with a button callback, to the app-wide controller. Most user-action Display
 * methods follow one path: stop behind a no-internet popup, send a logged-out user to login with
 * the action deferred, then either show a confirmation popup or act at once when the user has
 * asked to hide it. Each confirmation callback closes the popup, stores the hide-in-future choice,
 * then toggles the item through the user controller. A deferred login action waits in one field
 * until InvokeMethodAfterLogin runs it, and rate-this-app progress is kept in persisted system
 * values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Utils;

namespace Pelmeto.Mitemex.BL.Controllers {
    /// <summary>
    /// Each instance reads the AppController and UserController singletons once, in its
    /// constructor, and keeps them in fields.
    /// </summary>
    public
    class PopupController {
        #region ATTRIBUTES ##################################################################################################

        AppController _appController;
        UserController _userController;

        // upsell ticket
        UpsellTicketPopupContentVO _upsellPopupContentVo;
        /// <summary>
        /// Set by ShowLoginPopup and consumed by InvokeMethodAfterLogin; a second ShowLoginPopup
        /// before login completes overwrites it, so only the latest deferred action can run.
        /// </summary>
        Action _methodToInvokeAfterSuccessLogin;

        /// <summary>
        /// Set true by DisplaySoldoutHourPopup and cleared only inside that popup's button
        /// callback; ShowingSoldout reports it.
        /// </summary>
        bool _soldoutShowing;

        #endregion

        #region PUBLIC METHODS ##############################################################################################

        public PopupController () {
            _appController = AppController.Instance;
            _userController = UserController.Instance;
        }

        public string GetCopy (string key) {
            return _appController.GetCopy (key);
        }

        public bool ShowingSoldout () {
            return _soldoutShowing;
        }

        /// <summary>
        /// Pass-through to the app controller; the callback receives the content object back when a
        /// button fires.
        /// </summary>
        public void DisplayPopup (PopupTypeEnum type, BasePopupContentVO popupContent, Action<BasePopupContentVO> callAction, bool isBig = true) {
           AppController.Instance.DisplayPopup (type, popupContent, callAction, isBig);

        }

        /// <summary>
        /// Returns true only when offline, after showing the popup, so callers gate their work on
        /// !DisplayNoInternetPopup(); when online it shows nothing and returns false. The big form
        /// is a single-button popup, the small one uses the no-button type while still carrying the
        /// OK label.
        /// </summary>
        public bool DisplayNoInternetPopup (bool isBig = true) {
            if (!AppController.Instance.InternetStatus) {
                var type = PopupTypeEnum.SINGLE_BUTTON;
                if (!isBig) {
                    type = PopupTypeEnum.NO_BUTTON;
                }
                MessagePopupContentVO contentVO = new MessagePopupContentVO (GetCopy ("NoInternetLabel"), GetCopy ("OK_BTN"), isBig, "o", GetCopy ("NO_INTERNET_CONTENT"));
                // The button only closes the popup; the action that was refused is not retried.
                AppController.Instance.DisplayPopup (type, contentVO, delegate(BasePopupContentVO b) {
                    ClosePopup ();
                }, isBig);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flag is raised before the popup is shown so ShowingSoldout is already true while it
        /// is on screen.
        /// </summary>
        public void DisplaySoldoutHourPopup (bool isBig = true) {
            _soldoutShowing = true;
            var type = PopupTypeEnum.SINGLE_BUTTON;
            if (!isBig) {
                type = PopupTypeEnum.NO_BUTTON;
            }
            MessagePopupContentVO contentVO = new MessagePopupContentVO (GetCopy ("SOLDOUT_AT_HOUR"), GetCopy ("OK_BTN"), isBig, "r", "");
            AppController.Instance.DisplayPopup (type, contentVO, delegate(BasePopupContentVO b) {
                _soldoutShowing = false;
                ClosePopup ();
            }, isBig);
        }

        /// <summary>
        /// showSettings chooses both the button label and its action: open the settings screen, or
        /// just close. showEverywhere is copied into ShowAtLaunch on the content.
        /// </summary>
        public void DisplayErrorPopup (string title, string content, bool showSettings, bool showEverywhere = false) {
            MessagePopupContentVO popup = null;
            if (showSettings) {
                popup = new MessagePopupContentVO (PopupContentType.Message, title, GetCopy ("APPLIATION_SETTINGS_TITLE").ToUpper (), true, "r", content);
            } else {
                popup = new MessagePopupContentVO (PopupContentType.Message, title, GetCopy ("CONTINUE_BTN"), true, "r", content);
            }
            popup.ShowAtLaunch = showEverywhere;
            // The callback reads the captured showSettings, not the content, to pick settings or
            // close.
            DisplayPopup (PopupTypeEnum.SINGLE_BUTTON, popup, delegate(BasePopupContentVO contentVO) {
                if (showSettings) {
                    SettingPopup ();
                } else {
                    ClosePopup ();
                }
            }, true);
        }

        public void ClosePopup () {
            _appController.ClosePopup ();
        }

        public void SettingPopup () {
            _appController.SettingPopup ();
        }

        #region Watched
        /// <summary>
        /// Takes object because it accepts several view objects. Order of checks: offline, then
        /// logged in, then the WATCHED_MOVIE hide preference. For a type other than
        /// BaseCollectionVO or MovieDetailVO, title and image stay empty; the cast to
        /// IAddedToWatchList requires the object to implement it.
        /// </summary>
        public
        void DisplayPopupWatchedMovie (object movie) {
            if (!DisplayNoInternetPopup (true)) {
                if (_userController.IsLoggedIn) {
                    if (mustShowPopup (HidePopupTypeEnum.WATCHED_MOVIE)) {
                        // gather title & image
                        string title = string.Empty;
                        string image = string.Empty;
                        // Any BaseCollectionVO supplies its ImageUrl, while a MovieDetailVO
                        // supplies its BackgroundImage as the picture.
                        if (movie is BaseCollectionVO) {
                            title = (movie as BaseCollectionVO).Title;
                            image = (movie as BaseCollectionVO).ImageUrl;
                        } else if (movie is MovieDetailVO) {
                            title = (movie as MovieDetailVO).Title;
                            image = (movie as MovieDetailVO).BackgroundImage;
                        }
                        // check if I should display the watched popup
                        LikeMoviePopupContentVO popup = new LikeMoviePopupContentVO (GetCopy ("POPUP_WATCHED_TITLE").ToUpper (), GetCopy ("OK_BTN").ToUpper (), "a", (movie as IAddedToWatchList).AddedToWatchedList ? GetCopy ("REMOVED_FROM_WATCHED") : GetCopy ("ADD_TO_WATCHED"), GetCopy ("CANCEL_BTN"), image, title);
                        // Exactly one typed property is set; the confirm callback later reads the
                        // movie back through the content's Movie property.
                        if (movie is MovieCollectionVO) {
                            popup.MovieCollectionVO = movie as MovieCollectionVO;
                        } else if (movie is MovieDetailVO) {
                            popup.MovieDetailVO = movie as MovieDetailVO;
                        } else if (movie is EventCollectionVO) {
                            popup.EventCollectionVO = movie as EventCollectionVO;
                        }
                        if (popup != null) {
                            DisplayPopup (PopupTypeEnum.MOVIE_INTERACTION, popup, updateMovieWatched, true);
                        }
                    } else {
                        // do right now
                        if (movie is MovieCollectionVO) {
                            // Reached when the user has hidden this popup: the toggle happens
                            // immediately with no confirmation.
                            updateMovieWatched (movie as MovieCollectionVO);
                        } else if (movie is MovieDetailVO) {
                            // ToggleWatchedMovie takes a MovieCollectionVO, so a detail object is
                            // wrapped in one first.
                            updateMovieWatched (new MovieCollectionVO (movie as MovieDetailVO));
                        } else if (movie is EventCollectionVO) {
                            var evnt = movie as EventCollectionVO;
                            // An event becomes a MovieCollectionVO with EventId as its id, 0 and
                            // false in the two fixed slots, and its watched and favorite flags
                            // carried over.
                            updateMovieWatched (new MovieCollectionVO (evnt.EventId, 0, evnt.Title, evnt.ImageUrl, false, evnt.AddedToWatchedList, evnt.IsFavorite));
                        }
                    }
                } else {
                    // ask for login
                    if (movie is MovieCollectionVO) {
                        // The closure captures movie and runs only when InvokeMethodAfterLogin is
                        // called after a successful login.
                        ShowLoginPopup (() => {
                            updateMovieWatched (movie as MovieCollectionVO);
                        });
                    } else if (movie is MovieDetailVO) {
                        ShowLoginPopup (() => {
                            updateMovieWatched (new MovieCollectionVO (movie as MovieDetailVO));
                        });
                    } else if (movie is EventCollectionVO) {
                        var evnt = movie as EventCollectionVO;
                        ShowLoginPopup (() => {
                            updateMovieWatched (new MovieCollectionVO (evnt.EventId, 0, evnt.Title, evnt.ImageUrl, false, evnt.AddedToWatchedList, evnt.IsFavorite));
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Confirm callback: close first, then save the checkbox state, then toggle using the movie
        /// stored on the content.
        /// </summary>
        void updateMovieWatched (BasePopupContentVO popup) {
            ClosePopup ();
            checkHideInFuture (popup, HidePopupTypeEnum.WATCHED_MOVIE);
            MovieCollectionVO movie = (popup as LikeMoviePopupContentVO).Movie;
            updateMovieWatched (movie);
        }

        void updateMovieWatched (MovieCollectionVO movie) {
            _userController.ToggleWatchedMovie (movie);
        }
        #endregion
        #region favorite
        /// <summary>
        /// Same structure as the watched flow, but uses the LIKE_MOVIE preference and toggles by id
        /// string (MovieId, or EventId for events) instead of passing an object.
        /// </summary>
        public void DisplayPopupFavoriteMovie (object movie) {
            if (!DisplayNoInternetPopup (true)) {
                if (_userController.IsLoggedIn) {
                    if (mustShowPopup (HidePopupTypeEnum.LIKE_MOVIE)) {
                        // gather title & image
                        string title = string.Empty;
                        string image = string.Empty;
                        if (movie is BaseCollectionVO) {
                            title = (movie as BaseCollectionVO).Title;
                            image = (movie as BaseCollectionVO).ImageUrl;
                        } else if (movie is MovieDetailVO) {
                            title = (movie as MovieDetailVO).Title;
                            image = (movie as MovieDetailVO).BackgroundImage;
                        }

                        // The action label depends on the current IsFavorite value; the object
                        // must implement IContainsIsFavovite.
                        LikeMoviePopupContentVO popup = new LikeMoviePopupContentVO (GetCopy ("POPUP_I_LIKE").ToUpper (), GetCopy ("OK_BTN").ToUpper (), "b", (movie as IContainsIsFavovite).IsFavorite ? GetCopy ("REMOVE_FROM_FAVORITES") : GetCopy ("ADD_TO_FAVORITES"), GetCopy ("CANCEL_BTN").ToUpper (), image, title);
                        if (movie is MovieCollectionVO) {
                            popup.MovieCollectionVO = movie as MovieCollectionVO;
                        } else if (movie is MovieDetailVO) {
                            popup.MovieDetailVO = movie as MovieDetailVO;
                        } else if (movie is EventCollectionVO) {
                            popup.EventCollectionVO = movie as EventCollectionVO;
                        }
                        if (popup != null) {
                            // Calls the app controller directly, which is what DisplayPopup does
                            // as well.
                            _appController.DisplayPopup (PopupTypeEnum.MOVIE_INTERACTION, popup, updateFavoriteMovie, true);
                        }
                    } else {
                        // do right now
                        if (movie is MovieCollectionVO) {
                            updateFavoriteMovie ((movie as MovieCollectionVO).MovieId);
                        } else if (movie is MovieDetailVO) {
                            updateFavoriteMovie ((movie as MovieDetailVO).MovieId);
                        } else if (movie is EventCollectionVO) {
                            updateFavoriteMovie ((movie as EventCollectionVO).EventId);
                        }
                    }
                } else {
                    // ask for login
                    if (movie is MovieCollectionVO) {
                        ShowLoginPopup (() => {
                            updateFavoriteMovie ((movie as MovieCollectionVO).MovieId);
                        });
                    } else if (movie is MovieDetailVO) {
                        ShowLoginPopup (() => {
                            updateFavoriteMovie ((movie as MovieDetailVO).MovieId);
                        });
                    } else if (movie is EventCollectionVO) {
                        ShowLoginPopup (() => {
                            updateFavoriteMovie ((movie as EventCollectionVO).EventId);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Confirm callback: the id comes from the content's MovieId after the popup is closed and
        /// the checkbox stored.
        /// </summary>
        void updateFavoriteMovie (BasePopupContentVO popup) {
            ClosePopup ();
            checkHideInFuture (popup, HidePopupTypeEnum.LIKE_MOVIE);
            LikeMoviePopupContentVO obj = popup as LikeMoviePopupContentVO;
            updateFavoriteMovie (obj.MovieId);
        }

        void updateFavoriteMovie (string movieId) {
            _userController.ToggleFavoriteMovie (movieId);
        }

        /// <summary>
        /// type is not interpreted here; it is stored on the content as PersonType and passed
        /// unchanged to ToggleFavoritePerson.
        /// </summary>
        public void DisplayPopupLikeActorDirector (BaseActorDirectorVO person, int type) {
            if (!DisplayNoInternetPopup (true)) {
                if (_userController.IsLoggedIn) {
                    if (mustShowPopup (HidePopupTypeEnum.LIKE_PERSON)) {
                        // The label offers removal when person.Liked is already true, adding
                        // otherwise.
                        LikeActorDirectorPopupContentVO popup = new LikeActorDirectorPopupContentVO (GetCopy ("POPUP_I_LIKE").ToUpper (), GetCopy ("OK_BTN").ToUpper (), person, type, "b", person.Liked ? GetCopy ("REMOVE_PERSON_FROM_FOLLOWLIST") : GetCopy ("ADD_PERSON_TO_FOLLOWLIST"), GetCopy ("CANCEL_BTN"));
                        DisplayPopup (PopupTypeEnum.MOVIE_INTERACTION, popup, updateFavoriteActorDirector, true);
                    } else {
                        updateFavoriteActorDirector (person, type);
                    }
                } else {
                    // ask for login
                    ShowLoginPopup (() => {
                        updateFavoriteActorDirector (person, type);
                    });
                }
            }
        }

        /// <summary>
        /// Person and PersonType are read back from the content built in
        /// DisplayPopupLikeActorDirector.
        /// </summary>
        void updateFavoriteActorDirector (BasePopupContentVO popup) {
            ClosePopup ();
            checkHideInFuture (popup, HidePopupTypeEnum.LIKE_PERSON);
            updateFavoriteActorDirector ((popup as LikeActorDirectorPopupContentVO).Person, (popup as LikeActorDirectorPopupContentVO).PersonType);
        }

        void updateFavoriteActorDirector (BaseActorDirectorVO person, int personType) {
            _userController.ToggleFavoritePerson (person, personType);
        }

        /// <summary>
        /// Same flow as the person version, with the LIKE_GENRE preference, which shares its stored
        /// key with movies and people.
        /// </summary>
        public void DisplayPopupLikeGenre (GenreVO genre) {
            if (!DisplayNoInternetPopup (true)) {
                if (_userController.IsLoggedIn) {
                    if (mustShowPopup (HidePopupTypeEnum.LIKE_GENRE)) {
                        // A liked genre gets the dislike label, an unliked one the like label.
                        LikeGenrePopupContentVO popup = new LikeGenrePopupContentVO (GetCopy ("GENRES_TITLE").ToUpper (), GetCopy ("OK_BTN").ToUpper (), genre, "b", genre.Liked ? GetCopy ("POPUP_I_DISLIKE") : GetCopy ("POPUP_I_LIKE"), GetCopy ("CANCEL_BTN"));
                        DisplayPopup (PopupTypeEnum.MOVIE_INTERACTION, popup, updateFavoriteGenre, true);
                    } else {
                        updateFavoriteGenre (genre);
                    }
                } else {
                    // ask for login
                    ShowLoginPopup (() => {
                        updateFavoriteGenre (genre);
                    });
                }
            }
        }

        void updateFavoriteGenre (BasePopupContentVO popup) {
            ClosePopup ();
            checkHideInFuture (popup, HidePopupTypeEnum.LIKE_GENRE);
            updateFavoriteGenre ((popup as LikeGenrePopupContentVO).Genre);
        }

        void updateFavoriteGenre (GenreVO genre) {
            _userController.ToggleFavoriteGenre (genre);
        }

        /// <summary>
        /// Only the offline check applies here: no login check and no hide preference, so while
        /// online the rating popup is always shown.
        /// </summary>
        public void DisplayPopupRateMovie (MovieCollectionVO movie) {
            if (!DisplayNoInternetPopup (true)) {
                RatingPopupContentVO ratingPopup = new RatingPopupContentVO (GetCopy ("RATE_MOVIE_TITLE"), GetCopy ("OK_BTN").ToUpper (), true, movie as MovieCollectionVO, GetCopy ("MOVIE_OPINION_CONTENT"));
                _appController.DisplayPopup (PopupTypeEnum.VOTE, ratingPopup, updateMovieRating, true);
            }
        }

        /// <summary>
        /// Sends the content's movie id and the star count the user picked.
        /// </summary>
        void updateMovieRating (BasePopupContentVO popup) {
            ClosePopup ();
            _userController.StoreWatchedMovieRatingOnline ((popup as RatingPopupContentVO).Content.MovieId, (popup as RatingPopupContentVO).RatedStars);
        }
        #endregion
		#region login
		/// <summary>
		/// The content is kept in _upsellPopupContentVo until SelectAlternativeTicket clears it;
		/// the popup is shown in its small form and the caller's callback handles the buttons.
		/// </summary>
		public void DisplayUpsellTicketPopup(IList<UpsellTicketCollectionVO> tickets, Action<BasePopupContentVO> callAction)
		{
			if (DisplayNoInternetPopup(true) == false)
			{
				_upsellPopupContentVo = new UpsellTicketPopupContentVO(tickets, GetCopy("UPSELL_POPUP_TITLE").ToUpper(), GetCopy("CONTINUE_ORDER_BTN") );
				DisplayPopup(PopupTypeEnum.UPSELL_TICKET, _upsellPopupContentVo, callAction, false);
			}
		}

        /// <summary>
        /// Does nothing when offline or when the country is Switzerland; in those cases the action
        /// is not stored and never runs. The popup callback is null because completion comes
        /// through InvokeMethodAfterLogin instead.
        /// </summary>
        public void ShowLoginPopup (Action methodToInvokeAfterSuccessLogin) {
            if (!DisplayNoInternetPopup () && AppController.Instance.Country != CountryEnum.SWITZERLAND) {
                _methodToInvokeAfterSuccessLogin = methodToInvokeAfterSuccessLogin;
                LoginPopupContentVO popup = new LoginPopupContentVO (GetCopy ("LOGIN"), "", "n", "", GetCopy ("CANCEL_BTN")) {
                    Controller = new LoginController (false)
                };
                DisplayPopup (PopupTypeEnum.LOGIN, popup, null, true);
            }
        }


        #endregion
        /// <summary>
        /// No login check here; the LIKE_THEATER preference decides between confirmation and an
        /// immediate toggle.
        /// </summary>
        public void DisplayChangeTheater (TheaterVO theater) {
            if (!DisplayNoInternetPopup ()) {
                if (mustShowPopup (HidePopupTypeEnum.LIKE_THEATER)) {
                    TheaterPopupContentVO popup = new TheaterPopupContentVO (theater, GetCopy ("POPUP_I_LIKE").ToUpper (), GetCopy ("OK_BTN").ToUpper (), "b", GetCopy ("CHANGE_FAVORITE_THEATER_CONTENT"), GetCopy ("CANCEL_BTN"));
                    _appController.DisplayPopup (PopupTypeEnum.MOVIE_INTERACTION, popup, updateFavoriteTheater, true);
                } else {
                    updateFavoriteTheater (theater.TheaterId);
                }
            }
        }

        /// <summary>
        /// The theater id is read back from the content after the checkbox is stored.
        /// </summary>
        void updateFavoriteTheater (BasePopupContentVO popup) {
            ClosePopup ();
            checkHideInFuture (popup, HidePopupTypeEnum.LIKE_THEATER);
            updateFavoriteTheater ((popup as TheaterPopupContentVO).TheaterId);
        }

        /// <summary>
        /// Alerts are refreshed after every theater toggle, whichever path reached it.
        /// </summary>
        void updateFavoriteTheater (string theaterId) {
            _userController.ToggleFavoriteTheater (theaterId);
            _appController.UpdateAlerts ();
        }

        #region NEW UPSELL POPUP

		/// <summary>
		/// Closes the popup and drops the stored upsell content.
		/// </summary>
		public void SelectAlternativeTicket(UpsellTicketCollectionVO alternative)
		{
            ClosePopup();
            _upsellPopupContentVo = null;
		}

        #region OTHER THEATER TICKET POPUP
		/// <summary>
		/// Builds the content but does not display it: the caller receives it with the
		/// OTHER_THEATER_TICKET type and shows it. The user's current favorite theater must be set,
		/// because its Title fills the keep button.
		/// </summary>
		public void DisplayNotFavoriteTheaterTicketPopup(string theaterId, string title, Action<PopupTypeEnum, OtherTheaterTicketPopupContentVO> callAction)
        {
            string text = GetCopy ("TICKET_NOTDEFAULTTHEATER_TITLE");
            // [THEATER] in the keep label becomes the current favorite's title, and in the change
            // label the title passed in.
            string keep = GetCopy ("TICKET_NOTDEFAULTTHEATER_KEEP_BTN").Replace ("[THEATER]", _userController.FavoriteMovieTheater.Title);
            string change = GetCopy ("TICKET_NOTDEFAULTTHEATER_CHANGE_BTN").Replace ("[THEATER]", title);
            string cont = GetCopy ("CONTINUE_ORDER_BTN");
			OtherTheaterTicketPopupContentVO popup = new OtherTheaterTicketPopupContentVO(title, text, keep, change, cont, theaterId);
			popup.Icon = "f";
			callAction.Invoke(PopupTypeEnum.OTHER_THEATER_TICKET, popup);
        }

        /// <summary>
        /// A null or empty id falls back to the favorite theater shortcut; otherwise the given id
        /// becomes the temporary favorite.
        /// </summary>
        public void UpdateFavoriteTheaterFromNotPersonalComplex (string theaterId) {
            if (string.IsNullOrEmpty (theaterId)) {
                _userController.TemporarilyFavoriteTheater = _userController.FavoriteMovieTheaterShortcut;
            } else {
                _userController.TemporarilyFavoriteTheater = theaterId;
            }
        }
        #endregion OTHER THEATER TICKET POPUP
        #endregion NEW UPSELL POPUP

        // Called when buying tickets and the user logs in
        public void DisplayTicketOrderedSuccessLoginPopup (Action<BasePopupContentVO> responseAction) {
            // Two buttons, confirm labelled with the login copy and an uppercased cancel;
            // responseAction receives the content and decides what to do.
            MessagePopupContentVO contentVO = new MessagePopupContentVO(GetCopy("TICKETS_PURCHASED_LOGIN_TITLE"), GetCopy("LOGIN"), true, "v", GetCopy("TICKETS_PURCHASED_LOGIN_CONTENT"));
            contentVO.CancelText = GetCopy("CANCEL_BTN").ToUpper();
            _appController.DisplayPopup (PopupTypeEnum.DOUBLE_BUTTON, contentVO, responseAction, true);
        }

        /// <summary>
        /// The helper's limits are reset on every call: 7 days apart, 5 requests, 10 triggers.
        /// Stored date, last attempt and trigger count are read only when a state value exists; on
        /// first run state "0" is saved and the defaults (MinValue, 0, 0) are used. Only state "0"
        /// is evaluated, so any other stored state stops prompts here.
        /// </summary>
        public void CheckRateThisApp (Action<MessagePopupContentVO> sendEvent) {
            RateThisAppHelper.DaysInBetween = 7;
            RateThisAppHelper.MaxRequestsAmount = 5;
            RateThisAppHelper.TriggersToLaunchRateThisApp = 10;
            DateTime date = DateTime.MinValue;
            int lastAttempt = 0;
            int triggers = 0;
            string state = _appController.GetSystemValue ("RateThisAppState");
            if (!string.IsNullOrEmpty (state)) {
                string stringDate = _appController.GetSystemValue ("RateThisAppDate");
                // A malformed stored date is swallowed and leaves date at MinValue; the integer
                // conversions below are not inside this try.
                try {
                    if (!string.IsNullOrEmpty (stringDate)) {
                        // Parses the same pattern written when a prompt is shown, using the
                        // invariant culture.
                        date = DateTime.ParseExact (stringDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                } catch {
                }
                string stringLastAttempt = _appController.GetSystemValue ("RateThisAppLastAttempt");
                if (!string.IsNullOrEmpty (stringLastAttempt)) {
                    lastAttempt = Convert.ToInt32 (stringLastAttempt);
                }
                string stringTriggers = _appController.GetSystemValue ("RateThisAppTriggers");
                if (!string.IsNullOrEmpty (stringTriggers)) {
                    triggers = Convert.ToInt32 (stringTriggers);
                }
            } else {
				state = "0";
                _appController.SaveSystemValue ("RateThisAppState", $"{state}");
            }
            if (state == "0") {
                // The out parameters reuse lastAttempt and triggers, so the helper's updated
                // counters replace the values read above.
                var result = RateThisAppHelper.CanRateThisApp (date, lastAttempt, triggers, out lastAttempt, out triggers);
                if (result) {
                    MessagePopupContentVO messageContentVO = new MessagePopupContentVO (PopupContentType.Rating, GetCopy ("RATE_APP_TITLE").ToUpper (), GetCopy ("RATE_OK_BUTTON").ToUpper (), true, "b", GetCopy ("RATE_APP_CONTENT"), true);
                    messageContentVO.CancelText = GetCopy ("RATE_LATER_BUTTON");
                    sendEvent (messageContentVO);
                    // The date is saved only when a prompt was sent, so the day gap is measured
                    // from the last prompt.
                    _appController.SaveSystemValue ("RateThisAppDate", DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
                }
                // Counters are saved on every evaluation, whether or not the popup was shown.
                _appController.SaveSystemValue ("RateThisAppLastAttempt", lastAttempt.ToString ());
                _appController.SaveSystemValue ("RateThisAppTriggers", triggers.ToString ());
            }
        }

        // helper to hide pop ups in the future (just checkbox, keep mustShowPopup and prefs, DO NOT REMOVE!)
        bool mustShowPopup (HidePopupTypeEnum enumVal) {
            // Only the stored value "1" hides a popup; missing, empty or "0" shows it. LIKE_MOVIE,
            // LIKE_PERSON and LIKE_GENRE share HideLikedPopup, so hiding one hides all three;
            // other enum values are always shown.
            string value;
            switch (enumVal) {
            case HidePopupTypeEnum.LIKE_MOVIE:
            case HidePopupTypeEnum.LIKE_PERSON:
            case HidePopupTypeEnum.LIKE_GENRE:
                value = _appController.GetSystemValue ("HideLikedPopup");
                if (!string.IsNullOrEmpty (value) && value == "1") {
                    return false;
                }
                break;
            case HidePopupTypeEnum.WATCHED_MOVIE:
                value = _appController.GetSystemValue ("HideWatchedPopup");
                if (!string.IsNullOrEmpty (value) && value == "1") {
                    return false;
                }
                break;
            case HidePopupTypeEnum.LIKE_THEATER:
                value = _appController.GetSystemValue ("HideLikedTheaterPopup");
                if (!string.IsNullOrEmpty (value) && value == "1") {
                    return false;
                }
                break;
            default:
                break;
            }
            return true;
        }

        /// <summary>
        /// Writes nothing unless the content has MustShowToggle set; otherwise stores "0" when
        /// CanBeShownAgain is true and "1" when it is false, under the same shared keys
        /// mustShowPopup reads.
        /// </summary>
        void checkHideInFuture (BasePopupContentVO popup, HidePopupTypeEnum enumVal) {
            if (popup.MustShowToggle) {
                switch (enumVal) {
                case HidePopupTypeEnum.LIKE_MOVIE:
                case HidePopupTypeEnum.LIKE_PERSON:
                case HidePopupTypeEnum.LIKE_GENRE:
                    _appController.SaveSystemValue ("HideLikedPopup", popup.CanBeShownAgain ? "0" : "1");
                    break;
                case HidePopupTypeEnum.WATCHED_MOVIE:
                    _appController.SaveSystemValue ("HideWatchedPopup", popup.CanBeShownAgain ? "0" : "1");
                    break;
                case HidePopupTypeEnum.LIKE_THEATER:
                    _appController.SaveSystemValue ("HideLikedTheaterPopup", popup.CanBeShownAgain ? "0" : "1");
                    break;
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// Runs the action stored by ShowLoginPopup, then clears the field so that action runs at
        /// most once.
        /// </summary>
        public void InvokeMethodAfterLogin () {
            if (_methodToInvokeAfterSuccessLogin != null) {
                _methodToInvokeAfterSuccessLogin.Invoke ();
            }
            _methodToInvokeAfterSuccessLogin = null;
		}

		#endregion
	}
}
