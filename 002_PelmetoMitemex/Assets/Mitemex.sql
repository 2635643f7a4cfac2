-- Mitemex.sql: the seed database the app copies to its data folder on first run
-- (MitemexLocalDB: OriginalDBLocation "Mitemex.db" -> Mitemex/Mitemex_040.pelmeto).
-- Build: rm -f Mitemex.db && python3 -c "import sqlite3; c=sqlite3.connect('Mitemex.db'); c.executescript(open('Mitemex.sql').read()); c.commit()"
--
-- Tables follow the sqlite-net mapped classes (DAL/DatabaseObjects, SAL AccessToken):
-- string -> varchar, int/bool/enum -> integer, double -> float, Guid -> varchar(36).
-- The link tables (tbl*Matching*) and tblLanguage have no class; they follow the SQL in
-- DL/MitemexLocalDB.cs and DAL/Repositories/MovieRepository.cs.
-- All data is made up. Theaters, movies, people, terms, urls and user data come from the
-- server at sync time, so those tables start empty.

------------------------------------------------------------------------------------------
-- System, copy, urls, app configuration
------------------------------------------------------------------------------------------

-- SystemItem (no primary key; GeneralRepository upserts by systemKey).
-- "key"/"value": columns of the framework's Pelmeto.DAL.Tables.DBSystemTable (MilaFen.cs),
-- which maps the same table under other names; the app itself does not use them.
CREATE TABLE tblSystem (
    systemKey   varchar,
    systemValue varchar,
    "key"       varchar,
    "value"     varchar
);

-- CopyItem : BaseSystemItem (one text per language/country column)
CREATE TABLE tblCopy (
    copyKey varchar PRIMARY KEY NOT NULL,
    beNl    varchar,
    beFr    varchar,
    esEs    varchar,
    frFr    varchar,
    chDe    varchar,
    nlNl    varchar,
    luFr    varchar,
    luEn    varchar,
    copyValue varchar   -- framework's Pelmeto.DAL.Tables.DBCopyTable (MilaFen.cs); unused by the app
);

-- DBUrl : BaseSystemItem
CREATE TABLE tblUrls (
    "key" varchar PRIMARY KEY NOT NULL,
    beNl  varchar,
    beFr  varchar,
    esEs  varchar,
    frFr  varchar,
    chDe  varchar,
    nlNl  varchar,
    luFr  varchar,
    luEn  varchar
);

-- DBAppRedirections (key as MitemexLocalDB.checkIfNeedsTable would make it)
CREATE TABLE tblAppRedirections (
    urlscheme varchar,
    namespace varchar,
    PRIMARY KEY (urlscheme, namespace)
);

-- DBAppCountry: the countries the app supports; CountryId = CountryEnum value
CREATE TABLE tblAppCountry (
    CountryId integer PRIMARY KEY NOT NULL,
    Name      varchar,
    BaseUrl   varchar
);

-- No class: read by MitemexLocalDB.GetMatchingLanguage; Id = LanguageEnum value
CREATE TABLE tblLanguage (
    Id       integer PRIMARY KEY NOT NULL,
    Language varchar
);

-- DBSetting
CREATE TABLE tblSettingsToChange (
    settingId   integer PRIMARY KEY NOT NULL,
    copyTag     varchar,
    settingType integer,
    Parent      integer,
    settingsKey varchar
);

-- TutorialItem (no primary key)
CREATE TABLE tblTutorial (
    tutEnum             integer,
    page                integer,
    titleIcon           varchar,
    title               varchar,
    description         varchar,
    iconSize            integer,
    indicationDirection integer
);

-- DBFaq (no primary key)
CREATE TABLE tblFaq (
    Title varchar,
    Url   varchar
);

-- DBSearchHistory
CREATE TABLE tblSearchHistory (
    searchtag varchar PRIMARY KEY NOT NULL,
    count     integer
);

-- MitemexServiceAccess.AccessToken
CREATE TABLE tblAccessToken (
    Id            varchar(36) PRIMARY KEY NOT NULL,
    token         varchar,
    refresh_token varchar,
    expires_in    integer,
    id_token      varchar
);

------------------------------------------------------------------------------------------
-- Terms (filled by GeneralRepository.SaveTerms)
------------------------------------------------------------------------------------------

-- DBCountry
CREATE TABLE tblCountry (
    CountryId integer PRIMARY KEY NOT NULL,
    Name      varchar,
    BaseUrl   varchar
);

-- DBGenre
CREATE TABLE tblGenres (
    GenreId   integer PRIMARY KEY NOT NULL,
    GenreName varchar,
    ImageUrl  varchar
);

-- DBMovieLanguage
CREATE TABLE tblMovieLanguage (
    LanguageId          integer PRIMARY KEY NOT NULL,
    LanguageDescription varchar
);

-- DBMovieFormat
CREATE TABLE tblMovieFormat (
    FormatId          integer PRIMARY KEY NOT NULL,
    FormatDescription varchar
);

-- DBMovieRating
CREATE TABLE tblMovieRating (
    RatingId          integer PRIMARY KEY NOT NULL,
    RatingDescription varchar,
    RatingImage       varchar
);

-- DBMovieTechnology
CREATE TABLE tblMovieTechnology (
    TechnologyId          integer PRIMARY KEY NOT NULL,
    TechnologyDescription varchar,
    ImageUrl              varchar
);

-- DBMovieFacility
CREATE TABLE tblMovieFacility (
    FacilityId          integer PRIMARY KEY NOT NULL,
    FacilityDescription varchar,
    ImageUrl            varchar
);

-- DBMovieVersion
CREATE TABLE tblMovieVersion (
    VersionId          integer PRIMARY KEY NOT NULL,
    VersionDescription varchar
);

------------------------------------------------------------------------------------------
-- Theaters, people, movies (filled at sync)
------------------------------------------------------------------------------------------

-- DBTheater
CREATE TABLE tblTheater (
    tId                     varchar PRIMARY KEY NOT NULL,
    Name                    varchar,
    Image                   varchar,
    Address                 varchar,
    City                    varchar,
    Latitude                float,
    Longitude               float,
    Description             varchar,
    PostalCode              varchar,
    JsonData                varchar,
    timestamp               varchar,
    isInTheaterAlertEnabled integer,
    inTheaterAlertIntro     varchar
);

-- DBPerson, and DBSearchPerson (same table, adds Type)
CREATE TABLE tblPeople (
    PId   integer PRIMARY KEY NOT NULL,
    Name  varchar,
    Image varchar,
    Type  integer
);

-- BaseMovieItem
CREATE TABLE tblBaseMovies (
    MovieId       varchar PRIMARY KEY NOT NULL,
    Title         varchar,
    ThumbImageUrl varchar,
    Duration      integer,
    ReleaseDate   varchar,
    VisitorScore  varchar,
    ImdbScore     varchar,
    Presale       integer,
    Coming        integer,
    Released      integer,
    IsEvent       integer,
    EventTitle    varchar,
    Ranking       integer,
    Variants      varchar
);

-- FullMovieItem
CREATE TABLE tblFullMovie (
    MovieId       varchar PRIMARY KEY NOT NULL,
    Title         varchar,
    ThumbImageUrl varchar,
    Duration      integer,
    ReleaseDate   varchar,
    VisitorScore  varchar,
    ImdbScore     varchar,
    Description   varchar,
    Updated       integer,
    IsEvent       integer
);

-- DBMoviePerformance (five [PrimaryKey] columns -> one composite key)
CREATE TABLE tblMovieInTheaterDate (
    MovieId   varchar NOT NULL,
    TheaterId varchar NOT NULL,
    Date      varchar NOT NULL,
    Hour      varchar NOT NULL,
    Screen    integer NOT NULL,
    PRIMARY KEY (MovieId, TheaterId, Date, Hour, Screen)
);

-- DBImageMedia (keyed by movie id only, as mapped)
CREATE TABLE tblImageMedia (
    MovieId  varchar PRIMARY KEY NOT NULL,
    ImageUrl varchar
);

-- DBVideoMedia (keyed by movie id only, as mapped)
CREATE TABLE tblVideoMedia (
    MovieId  varchar PRIMARY KEY NOT NULL,
    Quality  varchar,
    Filename varchar,
    Uri      varchar,
    Mime     varchar,
    ThumbUrl varchar
);

-- DBIcon
CREATE TABLE tblMovieIcons (
    IconId      integer PRIMARY KEY NOT NULL,
    Description varchar,
    ThumbUrl    varchar
);

-- DBReview (keyed by movie id only, as mapped)
CREATE TABLE tblReviews (
    MovieId  integer PRIMARY KEY NOT NULL,
    Author   varchar,
    Review   varchar,
    ImageUrl varchar,
    Score    varchar,
    IsCritic integer,
    Title    varchar
);

-- Link tables (no class): MovieRepository.SaveBaseMovie/SaveFullMovie write them with
-- "INSERT OR IGNORE INTO <table> (MovieId, <key>[, Type])"; the key makes a repeat a no-op.
CREATE TABLE tblGenresMatchingMovies (
    MovieId varchar NOT NULL,
    GenreId integer NOT NULL,
    PRIMARY KEY (MovieId, GenreId)
);

CREATE TABLE tblGenresMatchingBaseMovies (
    MovieId varchar NOT NULL,
    GenreId integer NOT NULL,
    PRIMARY KEY (MovieId, GenreId)
);

CREATE TABLE tblCountryMatchingMovie (
    MovieId   varchar NOT NULL,
    CountryId integer NOT NULL,
    PRIMARY KEY (MovieId, CountryId)
);

-- Type 1 = actor, 2 = director
CREATE TABLE tblPeopleMatchingMovies (
    MovieId  varchar NOT NULL,
    PersonId integer NOT NULL,
    Type     integer NOT NULL,
    PRIMARY KEY (MovieId, PersonId, Type)
);

CREATE TABLE tblRatingMatchingMovies (
    MovieId  varchar NOT NULL,
    RatingId integer NOT NULL,
    PRIMARY KEY (MovieId, RatingId)
);

CREATE TABLE tblMovieIconsMatchingMovie (
    MovieId varchar NOT NULL,
    IconId  integer NOT NULL,
    PRIMARY KEY (MovieId, IconId)
);

------------------------------------------------------------------------------------------
-- The signed-in user (filled after login)
------------------------------------------------------------------------------------------

-- DBUserInfo
CREATE TABLE tblUserInfo (
    Uid       varchar PRIMARY KEY NOT NULL,
    Sid       varchar,
    FirstName varchar,
    LastName  varchar,
    TheaterId varchar,
    Email     varchar,
    RawJson   varchar
);

-- DBUserGenre
CREATE TABLE tblUserGenre (
    Id   integer PRIMARY KEY NOT NULL,
    Name varchar
);

-- DBUserMovie
CREATE TABLE tblUserMovie (
    MovieId integer PRIMARY KEY NOT NULL
);

-- DBUserWatchedMovie : DBUserMovie
CREATE TABLE tblUserWatchedMovie (
    MovieId integer PRIMARY KEY NOT NULL
);

-- DBUserMovieSort : DBUserMovie
CREATE TABLE tblUserMovieSort (
    MovieId integer PRIMARY KEY NOT NULL
);

-- DBUserPeople (Id and Type are both [PrimaryKey] -> one composite key)
CREATE TABLE tblUserPeople (
    Id    integer NOT NULL,
    Name  varchar,
    Image varchar,
    Type  integer NOT NULL,
    PRIMARY KEY (Id, Type)
);

-- DBNotification
CREATE TABLE tblNotifications (
    NotificationId integer PRIMARY KEY NOT NULL,
    Type           varchar,
    Created        varchar,
    Seen           varchar,
    Read           varchar,
    Description    varchar,
    ReferrerType   integer,
    ReferrerId     integer
);

-- DBUserCard : DBBaseTicketCard
CREATE TABLE tblUserCards (
    CardId         integer PRIMARY KEY NOT NULL,
    PurchasedDate  varchar,
    ExpiredDate    varchar,
    BarcodeNumber  varchar,
    Title          varchar,
    Type           varchar,
    CardsRemaining integer
);

-- DBUserTicket : DBBaseTicketCard
CREATE TABLE tblUserTicket (
    CardId         integer PRIMARY KEY NOT NULL,
    PurchasedDate  varchar,
    ExpiredDate    varchar,
    BarcodeNumber  varchar,
    Title          varchar,
    TheaterId      varchar,
    TheaterName    varchar,
    MovieName      varchar,
    DirectorName   varchar,
    MovieImage     varchar,
    MovieVersion   varchar,
    MovieSubtitles varchar,
    MovieFormat    varchar,
    MovieDate      varchar,
    HallNumber     integer,
    Amount         integer,
    Seats          varchar
);

------------------------------------------------------------------------------------------
-- Start-up rows
------------------------------------------------------------------------------------------

-- CountryEnum: BELGIUM 1, NETHERLANDS 2, FRANCE 3, SPAIN 4, SWITZERLAND 5, LUXEMBOURG 6.
-- All point at the stand-in server. AppController.BaseUrl adds "nl/"/"fr/" for Belgium and
-- "en/"/"fr/" for Luxembourg itself. Row order = CountryId = the settings list index.
INSERT INTO tblAppCountry (CountryId, Name, BaseUrl) VALUES (1, 'België', 'http://localhost:5080/');
INSERT INTO tblAppCountry (CountryId, Name, BaseUrl) VALUES (2, 'Nederland', 'http://localhost:5080/');
INSERT INTO tblAppCountry (CountryId, Name, BaseUrl) VALUES (3, 'France', 'http://localhost:5080/');
INSERT INTO tblAppCountry (CountryId, Name, BaseUrl) VALUES (4, 'España', 'http://localhost:5080/');
INSERT INTO tblAppCountry (CountryId, Name, BaseUrl) VALUES (5, 'Schweiz', 'http://localhost:5080/');
INSERT INTO tblAppCountry (CountryId, Name, BaseUrl) VALUES (6, 'Luxembourg', 'http://localhost:5080/');

-- LanguageEnum: DUTCH 1, FRENCH 2, SPANISH 3, GERMAN 4, ITALIAN 5, ENGLISH 6.
INSERT INTO tblLanguage (Id, Language) VALUES (1, 'Nederlands');
INSERT INTO tblLanguage (Id, Language) VALUES (2, 'Français');
INSERT INTO tblLanguage (Id, Language) VALUES (3, 'Español');
INSERT INTO tblLanguage (Id, Language) VALUES (4, 'Deutsch');
INSERT INTO tblLanguage (Id, Language) VALUES (5, 'Italiano');
INSERT INTO tblLanguage (Id, Language) VALUES (6, 'English');

-- AppController.Country / .Language parse these as enum numbers: Belgium, Dutch.
INSERT INTO tblSystem (systemKey, systemValue) VALUES ('AppCountry', '1');
INSERT INTO tblSystem (systemKey, systemValue) VALUES ('AppLanguage', '1');

-- DBSetting rows read by GeneralRepository.GetAllAdjustableSettings: groups have Parent 0 (3 is the
-- notifications group, left out of the settings screen); settingType = SettingsTypeEnum (BOOL 0,
-- TEXT 1, LIST 2); settingsKey = the tblSystem key the row shows and writes.
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (1, 'SETTINGS_GROUP_APP', -1, 0, NULL);
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (2, 'SETTINGS_GROUP_POPUPS', -1, 0, NULL);
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (3, 'NOTIFICATION_SETTINGS_TITLE', -1, 0, NULL);
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (4, 'SETTINGS_COUNTRY', 2, 1, 'AppCountry');
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (5, 'SETTINGS_LANGUAGE', 2, 1, 'AppLanguage');
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (6, 'SETTINGS_APP_VERSION', 1, 1, 'AppVersion');
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (7, 'SETTINGS_HIDE_LIKED_POPUP', 0, 2, 'HideLikedPopup');
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (8, 'SETTINGS_HIDE_WATCHED_POPUP', 0, 2, 'HideWatchedPopup');
INSERT INTO tblSettingsToChange (settingId, copyTag, settingType, Parent, settingsKey) VALUES (9, 'SETTINGS_HIDE_LIKED_THEATER_POPUP', 0, 2, 'HideLikedTheaterPopup');

-- Tutorials (TutorialRepository.GetTutorial, page 0 as AppController.ShowTutorial asks): one item for each
-- page that calls ShowTutorial; tutEnum = TutorialPageEnum (MOVIE_OVERVIEW 0, MY_MITEMEX 4, MY_TICKETS 6);
-- title and description are copy keys; titleIcon is a glyph of the app's icon font; iconSize 1-3 (52/35/20 sp);
-- indicationDirection = EDirection (Left 0, Right 1), -1 for no arrow.
INSERT INTO tblTutorial (tutEnum, page, titleIcon, title, description, iconSize, indicationDirection) VALUES (0, 0, 'd', 'TUTORIAL_MOVIE_OVERVIEW_TITLE', 'TUTORIAL_MOVIE_OVERVIEW_CONTENT', 2, 1);
INSERT INTO tblTutorial (tutEnum, page, titleIcon, title, description, iconSize, indicationDirection) VALUES (4, 0, 'F', 'TUTORIAL_MY_MITEMEX_TITLE', 'TUTORIAL_MY_MITEMEX_CONTENT', 2, -1);
INSERT INTO tblTutorial (tutEnum, page, titleIcon, title, description, iconSize, indicationDirection) VALUES (6, 0, 'x', 'TUTORIAL_MY_TICKETS_TITLE', 'TUTORIAL_MY_TICKETS_CONTENT', 2, -1);
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TUTORIAL_MOVIE_OVERVIEW_TITLE', 'Films en events', 'Films en events', 'Films et événements', 'Films et événements', 'Films et événements', 'Films and events', 'Films and events', 'Films and events');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TUTORIAL_MOVIE_OVERVIEW_CONTENT', 'Veeg opzij voor voorverkoop, nu in je bioscoop, binnenkort en meer.', 'Veeg opzij voor voorverkoop, nu in je bioscoop, binnenkort en meer.', 'Balayez pour les préventes, à l''affiche, bientôt et plus.', 'Balayez pour les préventes, à l''affiche, bientôt et plus.', 'Balayez pour les préventes, à l''affiche, bientôt et plus.', 'Swipe for presales, now showing, coming soon and more.', 'Swipe for presales, now showing, coming soon and more.', 'Swipe for presales, now showing, coming soon and more.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TUTORIAL_MY_MITEMEX_TITLE', 'Jouw Mitemex', 'Jouw Mitemex', 'Votre Mitemex', 'Votre Mitemex', 'Votre Mitemex', 'Your Mitemex', 'Your Mitemex', 'Your Mitemex');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TUTORIAL_MY_MITEMEX_CONTENT', 'Meld je aan en bewaar je favoriete films, bioscopen en tickets.', 'Meld je aan en bewaar je favoriete films, bioscopen en tickets.', 'Connectez-vous et gardez vos films, cinémas et tickets préférés.', 'Connectez-vous et gardez vos films, cinémas et tickets préférés.', 'Connectez-vous et gardez vos films, cinémas et tickets préférés.', 'Log in and keep your favourite films, theaters and tickets.', 'Log in and keep your favourite films, theaters and tickets.', 'Log in and keep your favourite films, theaters and tickets.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TUTORIAL_MY_TICKETS_TITLE', 'Je tickets', 'Je tickets', 'Vos tickets', 'Vos tickets', 'Vos tickets', 'Your tickets', 'Your tickets', 'Your tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TUTORIAL_MY_TICKETS_CONTENT', 'Hier vind je de tickets en kaarten die je kocht.', 'Hier vind je de tickets en kaarten die je kocht.', 'Retrouvez ici les tickets et cartes achetés.', 'Retrouvez ici les tickets et cartes achetés.', 'Retrouvez ici les tickets et cartes achetés.', 'Find the tickets and cards you bought here.', 'Find the tickets and cards you bought here.', 'Find the tickets and cards you bought here.');

------------------------------------------------------------------------------------------
-- Copy (keys from Utils/Constants/CopyConstants.cs and the keys the code builds).
-- BaseSystemItem.Value picks: Dutch -> beNl (Belgium) / nlNl; French -> beFr (Belgium),
-- luFr (Luxembourg), frFr; English -> luEn; Spanish -> esEs; German -> chDe.
-- Placeholder wording: esEs and chDe carry the English text.
-- MY_KINE_PROFILE / MY_KINE_MOVIES / MY_KINE_WALLET are left out: MitemexLocalDB
-- (checkNewMyMitemexCopy) inserts them itself on first open.
------------------------------------------------------------------------------------------
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FinalUpdateLabel', 'Laatste update: ', 'Laatste update: ', 'Dernière mise à jour : ', 'Dernière mise à jour : ', 'Dernière mise à jour : ', 'Last update: ', 'Last update: ', 'Last update: ');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NoInternetLabel', 'Geen internet.', 'Geen internet.', 'Pas d''internet.', 'Pas d''internet.', 'Pas d''internet.', 'No internet.', 'No internet.', 'No internet.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('OK_BTN', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NO_INTERNET_CONTENT', 'Geen verbinding. Probeer later opnieuw.', 'Geen verbinding. Probeer later opnieuw.', 'Pas de connexion. Réessayez plus tard.', 'Pas de connexion. Réessayez plus tard.', 'Pas de connexion. Réessayez plus tard.', 'No connection. Please try again later.', 'No connection. Please try again later.', 'No connection. Please try again later.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CONTINUE_BTN', 'Verder', 'Verder', 'Continuer', 'Continuer', 'Continuer', 'Continue', 'Continue', 'Continue');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CANCEL_BTN', 'Annuleren', 'Annuleren', 'Annuler', 'Annuler', 'Annuler', 'Cancel', 'Cancel', 'Cancel');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('WISHLIST_TITLE', 'Wil ik zien', 'Wil ik zien', 'À voir', 'À voir', 'À voir', 'Watchlist', 'Watchlist', 'Watchlist');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_1', 'Films', 'Films', 'Films', 'Films', 'Films', 'Films', 'Films', 'Films');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_2', 'Events', 'Events', 'Événements', 'Événements', 'Événements', 'Events', 'Events', 'Events');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_3', 'Tickets', 'Tickets', 'Billets', 'Billets', 'Billets', 'Tickets', 'Tickets', 'Tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_4', 'Bioscopen', 'Bioscopen', 'Cinémas', 'Cinémas', 'Cinémas', 'Theaters', 'Theaters', 'Theaters');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_5', 'Mijn Mitemex', 'Mijn Mitemex', 'Mon Mitemex', 'Mon Mitemex', 'Mon Mitemex', 'My Mitemex', 'My Mitemex', 'My Mitemex');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_6', 'Scan', 'Scan', 'Scanner', 'Scanner', 'Scanner', 'Scan', 'Scan', 'Scan');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_7', 'Films', 'Films', 'Films', 'Films', 'Films', 'Films', 'Films', 'Films');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TABBAR_MORE', 'Meer', 'Meer', 'Plus', 'Plus', 'Plus', 'More', 'More', 'More');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_MOVIETHEATERS', 'Mijn bioscopen', 'Mijn bioscopen', 'Mes cinémas', 'Mes cinémas', 'Mes cinémas', 'My theaters', 'My theaters', 'My theaters');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORCED_UPDATE_TITLE', 'Update nodig', 'Update nodig', 'Mise à jour requise', 'Mise à jour requise', 'Mise à jour requise', 'Update needed', 'Update needed', 'Update needed');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORCED_UPDATE_BUTTON', 'Updaten', 'Updaten', 'Mettre à jour', 'Mettre à jour', 'Mettre à jour', 'Update', 'Update', 'Update');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORCED_UPDATE_CONTENT', 'Er is een nieuwe versie van de app.', 'Er is een nieuwe versie van de app.', 'Une nouvelle version de l''app est disponible.', 'Une nouvelle version de l''app est disponible.', 'Une nouvelle version de l''app est disponible.', 'A new version of the app is available.', 'A new version of the app is available.', 'A new version of the app is available.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('GenresSubfilter', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PopulairSubfilter', 'Populair', 'Populair', 'Populaire', 'Populaire', 'Populaire', 'Popular', 'Popular', 'Popular');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('EventsSubfilter', 'Events', 'Events', 'Événements', 'Événements', 'Événements', 'Events', 'Events', 'Events');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CountrySubfilter', 'Landen', 'Landen', 'Pays', 'Pays', 'Pays', 'Countries', 'Countries', 'Countries');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ActorsSubfilter', 'Acteurs', 'Acteurs', 'Acteurs', 'Acteurs', 'Acteurs', 'Actors', 'Actors', 'Actors');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('DirectorsSubfilter', 'Regisseurs', 'Regisseurs', 'Réalisateurs', 'Réalisateurs', 'Réalisateurs', 'Directors', 'Directors', 'Directors');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MORE_MY_MITEMEX', 'Mijn Mitemex', 'Mijn Mitemex', 'Mon Mitemex', 'Mon Mitemex', 'Mon Mitemex', 'My Mitemex', 'My Mitemex', 'My Mitemex');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MORE_PROBLEM_REPORT', 'Probleem melden', 'Probleem melden', 'Signaler un problème', 'Signaler un problème', 'Signaler un problème', 'Report a problem', 'Report a problem', 'Report a problem');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MORE_PROBLEM_REPORT_CHECKING_LOCATION', 'Locatie controleren...', 'Locatie controleren...', 'Vérification de la position...', 'Vérification de la position...', 'Vérification de la position...', 'Checking location...', 'Checking location...', 'Checking location...');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_TERMS', 'Voorwaarden', 'Voorwaarden', 'Conditions', 'Conditions', 'Conditions', 'Terms', 'Terms', 'Terms');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_TERMS_CONTENT', 'Lees hier de voorwaarden.', 'Lees hier de voorwaarden.', 'Lisez ici les conditions.', 'Lisez ici les conditions.', 'Lisez ici les conditions.', 'Read the terms here.', 'Read the terms here.', 'Read the terms here.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_MY_PROFILE', 'Mijn profiel', 'Mijn profiel', 'Mon profil', 'Mon profil', 'Mon profil', 'My profile', 'My profile', 'My profile');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_NOTIFICATIONS', 'Meldingen', 'Meldingen', 'Notifications', 'Notifications', 'Notifications', 'Notifications', 'Notifications', 'Notifications');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_PREFERENCES', 'Voorkeuren', 'Voorkeuren', 'Préférences', 'Préférences', 'Préférences', 'Preferences', 'Preferences', 'Preferences');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_MY_CARDS', 'Mijn kaarten', 'Mijn kaarten', 'Mes cartes', 'Mes cartes', 'Mes cartes', 'My cards', 'My cards', 'My cards');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_MY_TICKETS', 'Mijn tickets', 'Mijn tickets', 'Mes billets', 'Mes billets', 'Mes billets', 'My tickets', 'My tickets', 'My tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_MY_COUPONS', 'Mijn bonnen', 'Mijn bonnen', 'Mes bons', 'Mes bons', 'Mes bons', 'My coupons', 'My coupons', 'My coupons');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_MY_FAQ', 'Vragen', 'Vragen', 'Questions', 'Questions', 'Questions', 'FAQ', 'FAQ', 'FAQ');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FIRSTRUN_SELECT_COUNTRY', 'Kies je land', 'Kies je land', 'Choisissez votre pays', 'Choisissez votre pays', 'Choisissez votre pays', 'Choose your country', 'Choose your country', 'Choose your country');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ALREADY_HAVE_ACCOUNT', 'Heb je al een account?', 'Heb je al een account?', 'Vous avez déjà un compte ?', 'Vous avez déjà un compte ?', 'Vous avez déjà un compte ?', 'Already have an account?', 'Already have an account?', 'Already have an account?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CREATE_ACCOUNT_BTN', 'Account maken', 'Account maken', 'Créer un compte', 'Créer un compte', 'Créer un compte', 'Create account', 'Create account', 'Create account');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('EMAIL', 'E-mail', 'E-mail', 'E-mail', 'E-mail', 'E-mail', 'Email', 'Email', 'Email');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CREATE_ACCOUNT_TITLE', 'Nieuw account', 'Nieuw account', 'Nouveau compte', 'Nouveau compte', 'Nouveau compte', 'New account', 'New account', 'New account');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CREATE_ACCOUNT_SUBTITLE', 'Maak een account', 'Maak een account', 'Créez un compte', 'Créez un compte', 'Créez un compte', 'Create an account', 'Create an account', 'Create an account');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CREATE_ACCOUNT_CONTENT', 'Bewaar je films en tickets.', 'Bewaar je films en tickets.', 'Gardez vos films et billets.', 'Gardez vos films et billets.', 'Gardez vos films et billets.', 'Keep your films and tickets.', 'Keep your films and tickets.', 'Keep your films and tickets.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORGOT_PASSWORD_TITLE', 'Wachtwoord vergeten?', 'Wachtwoord vergeten?', 'Mot de passe oublié ?', 'Mot de passe oublié ?', 'Mot de passe oublié ?', 'Forgot password?', 'Forgot password?', 'Forgot password?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORGOT_PASSWORD_TITLE_FROM_EMAIL', 'Wachtwoord vergeten', 'Wachtwoord vergeten', 'Mot de passe oublié', 'Mot de passe oublié', 'Mot de passe oublié', 'Forgot password', 'Forgot password', 'Forgot password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('LOGIN', 'Aanmelden', 'Aanmelden', 'Se connecter', 'Se connecter', 'Se connecter', 'Log in', 'Log in', 'Log in');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('LOGIN_PASSWORD_TITLE', 'Wachtwoord', 'Wachtwoord', 'Mot de passe', 'Mot de passe', 'Mot de passe', 'Password', 'Password', 'Password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('LOGIN_WITH_FACEBOOK', 'Aanmelden met Facebook', 'Aanmelden met Facebook', 'Se connecter avec Facebook', 'Se connecter avec Facebook', 'Se connecter avec Facebook', 'Log in with Facebook', 'Log in with Facebook', 'Log in with Facebook');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PASSWORD', 'Wachtwoord', 'Wachtwoord', 'Mot de passe', 'Mot de passe', 'Mot de passe', 'Password', 'Password', 'Password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('REGISTER_WITH_EMAIL', 'Registreren met e-mail', 'Registreren met e-mail', 'S''inscrire par e-mail', 'S''inscrire par e-mail', 'S''inscrire par e-mail', 'Register with email', 'Register with email', 'Register with email');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ACCOUNT_CREATED_CONTENT', 'Je account is klaar.', 'Je account is klaar.', 'Votre compte est prêt.', 'Votre compte est prêt.', 'Votre compte est prêt.', 'Your account is ready.', 'Your account is ready.', 'Your account is ready.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ACCOUNT_CREATED_TITLE', 'Account gemaakt', 'Account gemaakt', 'Compte créé', 'Compte créé', 'Compte créé', 'Account created', 'Account created', 'Account created');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PASSWORD_RECOVERY_CONTENT', 'Check je mailbox.', 'Check je mailbox.', 'Consultez votre boîte mail.', 'Consultez votre boîte mail.', 'Consultez votre boîte mail.', 'Check your mailbox.', 'Check your mailbox.', 'Check your mailbox.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PASSWORD_RECOVERY_TITLE', 'Wachtwoord herstellen', 'Wachtwoord herstellen', 'Récupérer le mot de passe', 'Récupérer le mot de passe', 'Récupérer le mot de passe', 'Recover password', 'Recover password', 'Recover password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PASSWORD_RECOVERY_TITLE_FROM_EMAIL', 'Mail verstuurd', 'Mail verstuurd', 'E-mail envoyé', 'E-mail envoyé', 'E-mail envoyé', 'Email sent', 'Email sent', 'Email sent');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PASSWORD_RECOVERY_CONTENT_FROM_EMAIL', 'We stuurden je een mail.', 'We stuurden je een mail.', 'Nous vous avons envoyé un e-mail.', 'Nous vous avons envoyé un e-mail.', 'Nous vous avons envoyé un e-mail.', 'We sent you an email.', 'We sent you an email.', 'We sent you an email.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SEND', 'Versturen', 'Versturen', 'Envoyer', 'Envoyer', 'Envoyer', 'Send', 'Send', 'Send');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORGOT_PASSWORD_SUBTITLE', 'Geef je e-mailadres', 'Geef je e-mailadres', 'Entrez votre e-mail', 'Entrez votre e-mail', 'Entrez votre e-mail', 'Enter your email', 'Enter your email', 'Enter your email');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('FORGOT_PASSWORD_CONTENT', 'Je krijgt een mail om te herstellen.', 'Je krijgt een mail om te herstellen.', 'Vous recevrez un e-mail pour le réinitialiser.', 'Vous recevrez un e-mail pour le réinitialiser.', 'Vous recevrez un e-mail pour le réinitialiser.', 'You will get an email to reset it.', 'You will get an email to reset it.', 'You will get an email to reset it.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CHOOSE_THEATER_TITLE', 'Kies een bioscoop', 'Kies een bioscoop', 'Choisissez un cinéma', 'Choisissez un cinéma', 'Choisissez un cinéma', 'Choose a theater', 'Choose a theater', 'Choose a theater');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MOVIES_OVERVIEW_SECTION1', 'Nu in', 'Nu in', 'Maintenant à', 'Maintenant à', 'Maintenant à', 'Now at', 'Now at', 'Now at');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MOVIES_OVERVIEW_SECTION2', 'Binnenkort', 'Binnenkort', 'Bientôt', 'Bientôt', 'Bientôt', 'Coming soon', 'Coming soon', 'Coming soon');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MOVIES_OVERVIEW_SECTION3', 'Top 10', 'Top 10', 'Top 10', 'Top 10', 'Top 10', 'Top 10', 'Top 10', 'Top 10');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NO_MOVIES_LABEL', 'Geen films', 'Geen films', 'Aucun film', 'Aucun film', 'Aucun film', 'No films', 'No films', 'No films');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NO_EVENTS_LABEL', 'Geen events', 'Geen events', 'Aucun événement', 'Aucun événement', 'Aucun événement', 'No events', 'No events', 'No events');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MOVIE_SUBTITLE', 'Ondertiteld', 'Ondertiteld', 'Sous-titré', 'Sous-titré', 'Sous-titré', 'Subtitled', 'Subtitled', 'Subtitled');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_RELEASE', 'Release:', 'Release:', 'Sortie :', 'Sortie :', 'Sortie :', 'Release:', 'Release:', 'Release:');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PURCHASE_TICKET_TITLE', 'Tickets kopen', 'Tickets kopen', 'Acheter des billets', 'Acheter des billets', 'Acheter des billets', 'Buy tickets', 'Buy tickets', 'Buy tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ADD_CARD_TITLE', 'Kaart toevoegen', 'Kaart toevoegen', 'Ajouter une carte', 'Ajouter une carte', 'Ajouter une carte', 'Add card', 'Add card', 'Add card');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKETS_TITLE', 'Tickets', 'Tickets', 'Billets', 'Billets', 'Billets', 'Tickets', 'Tickets', 'Tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_CHOOSE_THEATER_COMPLEX', 'Kies een bioscoop', 'Kies een bioscoop', 'Choisissez un cinéma', 'Choisissez un cinéma', 'Choisissez un cinéma', 'Choose a theater', 'Choose a theater', 'Choose a theater');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_CHOOSE_MOVIE', 'Kies een film', 'Kies een film', 'Choisissez un film', 'Choisissez un film', 'Choisissez un film', 'Choose a film', 'Choose a film', 'Choose a film');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_CHOOSE_DATE', 'Kies een datum', 'Kies een datum', 'Choisissez une date', 'Choisissez une date', 'Choisissez une date', 'Choose a date', 'Choose a date', 'Choose a date');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('BUY_TICKETS_BTN', 'Koop tickets', 'Koop tickets', 'Acheter', 'Acheter', 'Acheter', 'Buy tickets', 'Buy tickets', 'Buy tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TODAY', 'Vandaag', 'Vandaag', 'Aujourd''hui', 'Aujourd''hui', 'Aujourd''hui', 'Today', 'Today', 'Today');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TOMORROW', 'Morgen', 'Morgen', 'Demain', 'Demain', 'Demain', 'Tomorrow', 'Tomorrow', 'Tomorrow');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CONTINUE_ORDER_BTN', 'Verder bestellen', 'Verder bestellen', 'Continuer la commande', 'Continuer la commande', 'Continuer la commande', 'Continue order', 'Continue order', 'Continue order');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKETS_PURCHASED_LOGIN_TITLE', 'Meld je aan', 'Meld je aan', 'Connectez-vous', 'Connectez-vous', 'Connectez-vous', 'Please log in', 'Please log in', 'Please log in');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKETS_PURCHASED_LOGIN_CONTENT', 'Meld je aan om je tickets te zien.', 'Meld je aan om je tickets te zien.', 'Connectez-vous pour voir vos billets.', 'Connectez-vous pour voir vos billets.', 'Connectez-vous pour voir vos billets.', 'Log in to see your tickets.', 'Log in to see your tickets.', 'Log in to see your tickets.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SOLDOUT_AT_HOUR', 'Uitverkocht', 'Uitverkocht', 'Complet', 'Complet', 'Complet', 'Sold out', 'Sold out', 'Sold out');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('APPLIATION_SETTINGS_TITLE', 'Instellingen', 'Instellingen', 'Paramètres', 'Paramètres', 'Paramètres', 'Settings', 'Settings', 'Settings');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NOTIFICATION_SETTINGS_TITLE', 'Meldingen', 'Meldingen', 'Notifications', 'Notifications', 'Notifications', 'Notifications', 'Notifications', 'Notifications');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_GROUP_APP', 'Applicatie', 'Applicatie', 'Application', 'Application', 'Application', 'App', 'App', 'App');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_GROUP_POPUPS', 'Pop-ups', 'Pop-ups', 'Pop-ups', 'Pop-ups', 'Pop-ups', 'Pop-ups', 'Pop-ups', 'Pop-ups');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_COUNTRY', 'Land', 'Land', 'Pays', 'Pays', 'Pays', 'Country', 'Country', 'Country');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_LANGUAGE', 'Taal', 'Taal', 'Langue', 'Langue', 'Langue', 'Language', 'Language', 'Language');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_APP_VERSION', 'Versie', 'Versie', 'Version', 'Version', 'Version', 'Version', 'Version', 'Version');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_HIDE_LIKED_POPUP', 'Verberg de pop-up bij vind ik leuk', 'Verberg de pop-up bij vind ik leuk', 'Masquer la pop-up « J''aime »', 'Masquer la pop-up « J''aime »', 'Masquer la pop-up « J''aime »', 'Hide the "like" pop-up', 'Hide the "like" pop-up', 'Hide the "like" pop-up');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_HIDE_WATCHED_POPUP', 'Verberg de pop-up bij gezien', 'Verberg de pop-up bij gezien', 'Masquer la pop-up « Vu »', 'Masquer la pop-up « Vu »', 'Masquer la pop-up « Vu »', 'Hide the "watched" pop-up', 'Hide the "watched" pop-up', 'Hide the "watched" pop-up');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SETTINGS_HIDE_LIKED_THEATER_POPUP', 'Verberg de pop-up bij favoriete bioscoop', 'Verberg de pop-up bij favoriete bioscoop', 'Masquer la pop-up « Cinéma favori »', 'Masquer la pop-up « Cinéma favori »', 'Masquer la pop-up « Cinéma favori »', 'Hide the "favourite theater" pop-up', 'Hide the "favourite theater" pop-up', 'Hide the "favourite theater" pop-up');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TO_WATCH_MOVIES_TITLE', 'Wil ik zien', 'Wil ik zien', 'À voir', 'À voir', 'À voir', 'To watch', 'To watch', 'To watch');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('WATCHED_MOVIES_TITLE', 'Gezien', 'Gezien', 'Vus', 'Vus', 'Vus', 'Watched', 'Watched', 'Watched');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('GENRES_TITLE', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres', 'Genres');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('DIRECTORS', 'Regisseurs', 'Regisseurs', 'Réalisateurs', 'Réalisateurs', 'Réalisateurs', 'Directors', 'Directors', 'Directors');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ACTORS', 'Acteurs', 'Acteurs', 'Acteurs', 'Acteurs', 'Acteurs', 'Actors', 'Actors', 'Actors');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('POPUP_WATCHED_TITLE', 'Gezien?', 'Gezien?', 'Déjà vu ?', 'Déjà vu ?', 'Déjà vu ?', 'Watched?', 'Watched?', 'Watched?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('POPUP_I_LIKE', 'Leuk', 'Leuk', 'J''aime', 'J''aime', 'J''aime', 'I like it', 'I like it', 'I like it');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('POPUP_I_DISLIKE', 'Niet leuk', 'Niet leuk', 'Je n''aime pas', 'Je n''aime pas', 'Je n''aime pas', 'I don''t like it', 'I don''t like it', 'I don''t like it');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ADD_TO_WATCHED', 'Toegevoegd aan gezien', 'Toegevoegd aan gezien', 'Ajouté aux vus', 'Ajouté aux vus', 'Ajouté aux vus', 'Added to watched', 'Added to watched', 'Added to watched');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('REMOVED_FROM_WATCHED', 'Verwijderd uit gezien', 'Verwijderd uit gezien', 'Retiré des vus', 'Retiré des vus', 'Retiré des vus', 'Removed from watched', 'Removed from watched', 'Removed from watched');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ADD_TO_FAVORITES', 'Toegevoegd aan favorieten', 'Toegevoegd aan favorieten', 'Ajouté aux favoris', 'Ajouté aux favoris', 'Ajouté aux favoris', 'Added to favourites', 'Added to favourites', 'Added to favourites');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('REMOVE_FROM_FAVORITES', 'Verwijderd uit favorieten', 'Verwijderd uit favorieten', 'Retiré des favoris', 'Retiré des favoris', 'Retiré des favoris', 'Removed from favourites', 'Removed from favourites', 'Removed from favourites');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ADD_TO_WATCHLIST', 'Toegevoegd aan lijst', 'Toegevoegd aan lijst', 'Ajouté à la liste', 'Ajouté à la liste', 'Ajouté à la liste', 'Added to watchlist', 'Added to watchlist', 'Added to watchlist');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('REMOVE_FROM_WATCHLIST', 'Verwijderd uit lijst', 'Verwijderd uit lijst', 'Retiré de la liste', 'Retiré de la liste', 'Retiré de la liste', 'Removed from watchlist', 'Removed from watchlist', 'Removed from watchlist');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MOVIE_OPINION_CONTENT', 'Wat vond je ervan?', 'Wat vond je ervan?', 'Qu''en avez-vous pensé ?', 'Qu''en avez-vous pensé ?', 'Qu''en avez-vous pensé ?', 'What did you think?', 'What did you think?', 'What did you think?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('CHANGE_FAVORITE_THEATER_CONTENT', 'Dit wordt je favoriete bioscoop.', 'Dit wordt je favoriete bioscoop.', 'Ce sera votre cinéma favori.', 'Ce sera votre cinéma favori.', 'Ce sera votre cinéma favori.', 'This becomes your favourite theater.', 'This becomes your favourite theater.', 'This becomes your favourite theater.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_NOTDEFAULTTHEATER_TITLE', 'Andere bioscoop', 'Andere bioscoop', 'Autre cinéma', 'Autre cinéma', 'Autre cinéma', 'Other theater', 'Other theater', 'Other theater');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_NOTDEFAULTTHEATER_KEEP_BTN', 'Blijf bij [THEATER]', 'Blijf bij [THEATER]', 'Rester à [THEATER]', 'Rester à [THEATER]', 'Rester à [THEATER]', 'Keep [THEATER]', 'Keep [THEATER]', 'Keep [THEATER]');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_NOTDEFAULTTHEATER_CHANGE_BTN', 'Kies [THEATER]', 'Kies [THEATER]', 'Choisir [THEATER]', 'Choisir [THEATER]', 'Choisir [THEATER]', 'Choose [THEATER]', 'Choose [THEATER]', 'Choose [THEATER]');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('OPEN_X_TITLE', 'In de kijker', 'In de kijker', 'À l''affiche', 'À l''affiche', 'À l''affiche', 'Featured', 'Featured', 'Featured');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ADD_PERSON_TO_FOLLOWLIST', 'Je volgt deze persoon', 'Je volgt deze persoon', 'Vous suivez cette personne', 'Vous suivez cette personne', 'Vous suivez cette personne', 'You follow this person', 'You follow this person', 'You follow this person');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('REMOVE_PERSON_FROM_FOLLOWLIST', 'Je volgt deze persoon niet meer', 'Je volgt deze persoon niet meer', 'Vous ne suivez plus cette personne', 'Vous ne suivez plus cette personne', 'Vous ne suivez plus cette personne', 'You no longer follow this person', 'You no longer follow this person', 'You no longer follow this person');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('RATE_MOVIE_TITLE', 'Geef een score', 'Geef een score', 'Donnez une note', 'Donnez une note', 'Donnez une note', 'Rate this film', 'Rate this film', 'Rate this film');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ERROR_TITLE', 'Fout', 'Fout', 'Erreur', 'Erreur', 'Erreur', 'Error', 'Error', 'Error');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('ERROR_CONTENT', 'Er ging iets mis.', 'Er ging iets mis.', 'Une erreur est survenue.', 'Une erreur est survenue.', 'Une erreur est survenue.', 'Something went wrong.', 'Something went wrong.', 'Something went wrong.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('RATE_APP_TITLE', 'Beoordeel de app', 'Beoordeel de app', 'Notez l''app', 'Notez l''app', 'Notez l''app', 'Rate the app', 'Rate the app', 'Rate the app');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('RATE_APP_CONTENT', 'Vind je de app leuk?', 'Vind je de app leuk?', 'Vous aimez l''app ?', 'Vous aimez l''app ?', 'Vous aimez l''app ?', 'Do you like the app?', 'Do you like the app?', 'Do you like the app?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('RATE_OK_BUTTON', 'Ja', 'Ja', 'Oui', 'Oui', 'Oui', 'Yes', 'Yes', 'Yes');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('RATE_LATER_BUTTON', 'Later', 'Later', 'Plus tard', 'Plus tard', 'Plus tard', 'Later', 'Later', 'Later');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_SEEN', 'Gezien', 'Gezien', 'Vu', 'Vu', 'Vu', 'Seen', 'Seen', 'Seen');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_ORDERTICKET', 'Tickets', 'Tickets', 'Billets', 'Billets', 'Billets', 'Tickets', 'Tickets', 'Tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_ISFAVORITE', 'Favoriet', 'Favoriet', 'Favori', 'Favori', 'Favori', 'Favourite', 'Favourite', 'Favourite');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MESSAGE_NOVIDEO', 'Geen video', 'Geen video', 'Pas de vidéo', 'Pas de vidéo', 'Pas de vidéo', 'No video', 'No video', 'No video');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_SHORTCONTENT_TITLE', 'Verhaal', 'Verhaal', 'Synopsis', 'Synopsis', 'Synopsis', 'Story', 'Story', 'Story');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_DIRECTORS_TITLE', 'Regie', 'Regie', 'Réalisation', 'Réalisation', 'Réalisation', 'Directed by', 'Directed by', 'Directed by');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_ACTORS_TITLE', 'Met', 'Met', 'Avec', 'Avec', 'Avec', 'Starring', 'Starring', 'Starring');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_REVIEWS_TITLE', 'Recensies', 'Recensies', 'Critiques', 'Critiques', 'Critiques', 'Reviews', 'Reviews', 'Reviews');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_WEBVIEW_NEXT', 'Volgende', 'Volgende', 'Suivant', 'Suivant', 'Suivant', 'Next', 'Next', 'Next');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_WEBVIEW_PREVIOUS', 'Vorige', 'Vorige', 'Précédent', 'Précédent', 'Précédent', 'Previous', 'Previous', 'Previous');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_WEBVIEW_LOAD_ERROR', 'Pagina niet geladen', 'Pagina niet geladen', 'Page non chargée', 'Page non chargée', 'Page non chargée', 'Page not loaded', 'Page not loaded', 'Page not loaded');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_NOCARDS', 'Geen kaarten', 'Geen kaarten', 'Aucune carte', 'Aucune carte', 'Aucune carte', 'No cards', 'No cards', 'No cards');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_MYCARDS_PRINT', 'Afdrukken', 'Afdrukken', 'Imprimer', 'Imprimer', 'Imprimer', 'Print', 'Print', 'Print');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_SPLASH_NAME', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_LOGOUT', 'Afmelden', 'Afmelden', 'Se déconnecter', 'Se déconnecter', 'Se déconnecter', 'Log out', 'Log out', 'Log out');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_LOGIN', 'Aanmelden', 'Aanmelden', 'Se connecter', 'Se connecter', 'Se connecter', 'Log in', 'Log in', 'Log in');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_TICKETCOUNT', 'Tickets:', 'Tickets:', 'Billets :', 'Billets :', 'Billets :', 'Tickets:', 'Tickets:', 'Tickets:');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_HOUR', 'Uur', 'Uur', 'Heure', 'Heure', 'Heure', 'Time', 'Time', 'Time');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_ROOM', 'Zaal', 'Zaal', 'Salle', 'Salle', 'Salle', 'Hall', 'Hall', 'Hall');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_NAME', 'Naam', 'Naam', 'Nom', 'Nom', 'Nom', 'Name', 'Name', 'Name');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_SEATS', 'Plaatsen', 'Plaatsen', 'Places', 'Places', 'Places', 'Seats', 'Seats', 'Seats');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_BOUGHTDATE', 'Gekocht op', 'Gekocht op', 'Acheté le', 'Acheté le', 'Acheté le', 'Bought on', 'Bought on', 'Bought on');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_EXPIRESON', 'Geldig tot', 'Geldig tot', 'Valable jusqu''au', 'Valable jusqu''au', 'Valable jusqu''au', 'Valid until', 'Valid until', 'Valid until');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_CARD_REMAINING_PLACES', 'Nog over:', 'Nog over:', 'Restant :', 'Restant :', 'Restant :', 'Remaining:', 'Remaining:', 'Remaining:');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_LOGOUT_DIALOG_LOGOUT', 'Afmelden', 'Afmelden', 'Se déconnecter', 'Se déconnecter', 'Se déconnecter', 'Log out', 'Log out', 'Log out');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_LOGOUT_DIALOG_CANCEL', 'Annuleren', 'Annuleren', 'Annuler', 'Annuler', 'Annuler', 'Cancel', 'Cancel', 'Cancel');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_LOGOUT_DIALOG_MESSAGE', 'Wil je je afmelden?', 'Wil je je afmelden?', 'Voulez-vous vous déconnecter ?', 'Voulez-vous vous déconnecter ?', 'Voulez-vous vous déconnecter ?', 'Do you want to log out?', 'Do you want to log out?', 'Do you want to log out?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_LOGOUT_DIALOG_TITLE', 'Afmelden', 'Afmelden', 'Déconnexion', 'Déconnexion', 'Déconnexion', 'Log out', 'Log out', 'Log out');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_NO_TRACKING_PERMISSION_TITLE', 'Geen toestemming', 'Geen toestemming', 'Pas d''autorisation', 'Pas d''autorisation', 'Pas d''autorisation', 'No permission', 'No permission', 'No permission');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_NO_TRACKING_PERMISSION_MESSAGE', 'Geef toestemming in de instellingen.', 'Geef toestemming in de instellingen.', 'Autorisez dans les paramètres.', 'Autorisez dans les paramètres.', 'Autorisez dans les paramètres.', 'Allow it in the settings.', 'Allow it in the settings.', 'Allow it in the settings.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MITEMEX_NAME', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex', 'Mitemex');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MITEMEX_REGISTER', 'Registreren', 'Registreren', 'S''inscrire', 'S''inscrire', 'S''inscrire', 'Register', 'Register', 'Register');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MITEMEX_WITH_R', 'Mitemex®', 'Mitemex®', 'Mitemex®', 'Mitemex®', 'Mitemex®', 'Mitemex®', 'Mitemex®', 'Mitemex®');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_IMAGE_NOTLOADED', 'Afbeelding niet geladen', 'Afbeelding niet geladen', 'Image non chargée', 'Image non chargée', 'Image non chargée', 'Image not loaded', 'Image not loaded', 'Image not loaded');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TITLE_BIOSCOOP', 'Bioscoop', 'Bioscoop', 'Cinéma', 'Cinéma', 'Cinéma', 'Theater', 'Theater', 'Theater');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TITLE_TICKETS', 'Tickets', 'Tickets', 'Billets', 'Billets', 'Billets', 'Tickets', 'Tickets', 'Tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TITLE_MYMITEMEX', 'Mijn Mitemex', 'Mijn Mitemex', 'Mon Mitemex', 'Mon Mitemex', 'Mon Mitemex', 'My Mitemex', 'My Mitemex', 'My Mitemex');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TITLE_MORE', 'Meer', 'Meer', 'Plus', 'Plus', 'Plus', 'More', 'More', 'More');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TITLE_PROBLEM_REPORT', 'Probleem melden', 'Probleem melden', 'Signaler un problème', 'Signaler un problème', 'Signaler un problème', 'Report a problem', 'Report a problem', 'Report a problem');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_VIDEO_LOADFAIL', 'Video niet geladen', 'Video niet geladen', 'Vidéo non chargée', 'Vidéo non chargée', 'Vidéo non chargée', 'Video not loaded', 'Video not loaded', 'Video not loaded');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_NOTIFICATIONS_NOTIFICATIONS_ERASE', 'Wissen', 'Wissen', 'Effacer', 'Effacer', 'Effacer', 'Erase', 'Erase', 'Erase');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_NOTIFICATIONS_NOTIFICATIONS_CHANGE_SETTINGS', 'Instellingen wijzigen', 'Instellingen wijzigen', 'Modifier les paramètres', 'Modifier les paramètres', 'Modifier les paramètres', 'Change settings', 'Change settings', 'Change settings');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_THEATERDETAIL_ROOMINFORMATION', 'Zalen', 'Zalen', 'Salles', 'Salles', 'Salles', 'Halls', 'Halls', 'Halls');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_THEATERDETAIL_PROGRAMMATION', 'Programma', 'Programma', 'Programme', 'Programme', 'Programme', 'Programme', 'Programme', 'Programme');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_THEATERDETAIL_PRICES', 'Prijzen', 'Prijzen', 'Prix', 'Prix', 'Prix', 'Prices', 'Prices', 'Prices');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_THEATERDETAIL_REACHABILITY', 'Bereikbaarheid', 'Bereikbaarheid', 'Accès', 'Accès', 'Accès', 'Getting there', 'Getting there', 'Getting there');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_CHOOSE_YOUR_FAVORITE', 'Kies je favoriet', 'Kies je favoriet', 'Choisissez votre favori', 'Choisissez votre favori', 'Choisissez votre favori', 'Choose your favourite', 'Choose your favourite', 'Choose your favourite');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_BUY_TICKETS', 'Koop tickets', 'Koop tickets', 'Acheter des billets', 'Acheter des billets', 'Acheter des billets', 'Buy tickets', 'Buy tickets', 'Buy tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TICKETNAVIGATION_PREVIOUS', 'Vorige', 'Vorige', 'Précédent', 'Précédent', 'Précédent', 'Previous', 'Previous', 'Previous');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TICKETNAVIGATION_NEXT', 'Volgende', 'Volgende', 'Suivant', 'Suivant', 'Suivant', 'Next', 'Next', 'Next');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TICKETNAVIGATION_SKIP', 'Overslaan', 'Overslaan', 'Passer', 'Passer', 'Passer', 'Skip', 'Skip', 'Skip');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_LOGIN_OTHER_METHOD', 'Andere manier', 'Andere manier', 'Autre méthode', 'Autre méthode', 'Autre méthode', 'Other method', 'Other method', 'Other method');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MESSAGE_NOTICKETS', 'Geen tickets', 'Geen tickets', 'Aucun billet', 'Aucun billet', 'Aucun billet', 'No tickets', 'No tickets', 'No tickets');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MESSAGE_ANDROIDVERSION_TOLOW', 'Je Android-versie is te oud.', 'Je Android-versie is te oud.', 'Votre version d''Android est trop ancienne.', 'Votre version d''Android est trop ancienne.', 'Votre version d''Android est trop ancienne.', 'Your Android version is too old.', 'Your Android version is too old.', 'Your Android version is too old.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ENTER', 'Ga', 'Ga', 'Entrer', 'Entrer', 'Entrer', 'Enter', 'Enter', 'Enter');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MYMITEMEX_NOTIFICATIONS_NO_AVIABLE', 'Geen meldingen', 'Geen meldingen', 'Aucune notification', 'Aucune notification', 'Aucune notification', 'No notifications', 'No notifications', 'No notifications');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MOVIEDETAIL_MORE_INFORMATION', 'Meer info', 'Meer info', 'Plus d''infos', 'Plus d''infos', 'Plus d''infos', 'More info', 'More info', 'More info');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MESSAGE_TICKETS_FETCH', 'Tickets ophalen...', 'Tickets ophalen...', 'Chargement des billets...', 'Chargement des billets...', 'Chargement des billets...', 'Fetching tickets...', 'Fetching tickets...', 'Fetching tickets...');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_MESSAGE_TICKETS_NOAVIABLE', 'Geen tickets beschikbaar', 'Geen tickets beschikbaar', 'Aucun billet disponible', 'Aucun billet disponible', 'Aucun billet disponible', 'No tickets available', 'No tickets available', 'No tickets available');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_WRONG_EMAIL_FORMAT', 'Ongeldig e-mailadres', 'Ongeldig e-mailadres', 'E-mail invalide', 'E-mail invalide', 'E-mail invalide', 'Invalid email', 'Invalid email', 'Invalid email');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_EMPTY_EMAIL', 'Vul je e-mail in', 'Vul je e-mail in', 'Entrez votre e-mail', 'Entrez votre e-mail', 'Entrez votre e-mail', 'Enter your email', 'Enter your email', 'Enter your email');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_NO_INTERNET', 'Geen internet', 'Geen internet', 'Pas d''internet', 'Pas d''internet', 'Pas d''internet', 'No internet', 'No internet', 'No internet');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_EMPTY_PASSWORD', 'Vul je wachtwoord in', 'Vul je wachtwoord in', 'Entrez votre mot de passe', 'Entrez votre mot de passe', 'Entrez votre mot de passe', 'Enter your password', 'Enter your password', 'Enter your password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_UNKNOWN_ERROR', 'Onbekende fout', 'Onbekende fout', 'Erreur inconnue', 'Erreur inconnue', 'Erreur inconnue', 'Unknown error', 'Unknown error', 'Unknown error');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_WRONG_PASSWORD', 'Fout wachtwoord', 'Fout wachtwoord', 'Mauvais mot de passe', 'Mauvais mot de passe', 'Mauvais mot de passe', 'Wrong password', 'Wrong password', 'Wrong password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_UNKNOWN_USER', 'Onbekende gebruiker', 'Onbekende gebruiker', 'Utilisateur inconnu', 'Utilisateur inconnu', 'Utilisateur inconnu', 'Unknown user', 'Unknown user', 'Unknown user');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_EMAIL_NOTVERIFIED', 'E-mail niet bevestigd', 'E-mail niet bevestigd', 'E-mail non vérifié', 'E-mail non vérifié', 'E-mail non vérifié', 'Email not verified', 'Email not verified', 'Email not verified');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_EMPTY_FACEBOOK_ID', 'Geen Facebook-account', 'Geen Facebook-account', 'Pas de compte Facebook', 'Pas de compte Facebook', 'Pas de compte Facebook', 'No Facebook account', 'No Facebook account', 'No Facebook account');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_CREATE_ACCOUNT_SUCCESS', 'Account gemaakt', 'Account gemaakt', 'Compte créé', 'Compte créé', 'Compte créé', 'Account created', 'Account created', 'Account created');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_DUPLICATE_EMAIL', 'E-mail al in gebruik', 'E-mail al in gebruik', 'E-mail déjà utilisé', 'E-mail déjà utilisé', 'E-mail déjà utilisé', 'Email already in use', 'Email already in use', 'Email already in use');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ERROR_LOGINSTATE_RECOVER_ACCOUNT_SUCCESS', 'Mail verstuurd', 'Mail verstuurd', 'E-mail envoyé', 'E-mail envoyé', 'E-mail envoyé', 'Email sent', 'Email sent', 'Email sent');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TITLE_MYFAVORITES', 'Mijn favorieten', 'Mijn favorieten', 'Mes favoris', 'Mes favoris', 'Mes favoris', 'My favourites', 'My favourites', 'My favourites');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NOTPERSONALCOMPLEX_POPUP_OR', 'of', 'of', 'ou', 'ou', 'ou', 'or', 'or', 'or');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('UPSELL_POPUP_TITLE', 'Maak het af', 'Maak het af', 'Complétez', 'Complétez', 'Complétez', 'Complete it', 'Complete it', 'Complete it');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ORDER_TICKETS_FURTHER', 'Verder', 'Verder', 'Continuer', 'Continuer', 'Continuer', 'Continue', 'Continue', 'Continue');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_ORDER_TICKETS_ORDER', 'Bestellen', 'Bestellen', 'Commander', 'Commander', 'Commander', 'Order', 'Order', 'Order');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_CONFIRM', 'Bevestigen', 'Bevestigen', 'Confirmer', 'Confirmer', 'Confirmer', 'Confirm', 'Confirm', 'Confirm');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TICKETFLOW_STOPPED', 'Bestelling gestopt', 'Bestelling gestopt', 'Commande arrêtée', 'Commande arrêtée', 'Commande arrêtée', 'Order stopped', 'Order stopped', 'Order stopped');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TICKETFLOW_CANCEL', 'Bestelling annuleren?', 'Bestelling annuleren?', 'Annuler la commande ?', 'Annuler la commande ?', 'Annuler la commande ?', 'Cancel the order?', 'Cancel the order?', 'Cancel the order?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_TICKETFLOW_UNKNOWN', 'Onbekende status', 'Onbekende status', 'Statut inconnu', 'Statut inconnu', 'Statut inconnu', 'Unknown status', 'Unknown status', 'Unknown status');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_CLOSEAPP_CONFIRMATION', 'Nog eens terug om te sluiten', 'Nog eens terug om te sluiten', 'Encore retour pour quitter', 'Encore retour pour quitter', 'Encore retour pour quitter', 'Press back again to close', 'Press back again to close', 'Press back again to close');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPTY_POPUP_NEVERSHOW_AGAIN', 'Niet meer tonen', 'Niet meer tonen', 'Ne plus afficher', 'Ne plus afficher', 'Ne plus afficher', 'Don''t show again', 'Don''t show again', 'Don''t show again');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('TICKET_NO_BARCODE_YET', 'Nog geen barcode', 'Nog geen barcode', 'Pas encore de code-barres', 'Pas encore de code-barres', 'Pas encore de code-barres', 'No barcode yet', 'No barcode yet', 'No barcode yet');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_MITEMEX_PLEASE_LOG_IN_TITLE', 'Meld je aan', 'Meld je aan', 'Connectez-vous', 'Connectez-vous', 'Connectez-vous', 'Please log in', 'Please log in', 'Please log in');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_MITEMEX_PLEASE_LOG_IN_SUBTITLE', 'Meld je aan voor je profiel.', 'Meld je aan voor je profiel.', 'Connectez-vous pour votre profil.', 'Connectez-vous pour votre profil.', 'Connectez-vous pour votre profil.', 'Log in to see your profile.', 'Log in to see your profile.', 'Log in to see your profile.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MOVIETHEATERS_LOADING', 'Bioscopen laden...', 'Bioscopen laden...', 'Chargement des cinémas...', 'Chargement des cinémas...', 'Chargement des cinémas...', 'Loading theaters...', 'Loading theaters...', 'Loading theaters...');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NO_PROGRAM_AVAILABLE_TITLE', 'Geen programma', 'Geen programma', 'Pas de programme', 'Pas de programme', 'Pas de programme', 'No programme', 'No programme', 'No programme');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('NO_PROGRAM_AVAILABLE_CONTENT', 'Geen voorstellingen op {0}.', 'Geen voorstellingen op {0}.', 'Aucune séance le {0}.', 'Aucune séance le {0}.', 'Aucune séance le {0}.', 'No shows on {0}.', 'No shows on {0}.', 'No shows on {0}.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_SCAN_TAB_TITLE', 'Scan een affiche', 'Scan een affiche', 'Scannez une affiche', 'Scannez une affiche', 'Scannez une affiche', 'Scan a poster', 'Scan a poster', 'Scan a poster');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PICKER_DONE_BUTTON', 'Klaar', 'Klaar', 'OK', 'OK', 'OK', 'Done', 'Done', 'Done');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PICKER_DONE_BUTTON_LANGUAGE_INDEPENDENT', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PICKER_AND_OR_LABEL', 'en/of', 'en/of', 'et/ou', 'et/ou', 'et/ou', 'and/or', 'and/or', 'and/or');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_PERMISSION_MESSAGE', 'De app vraagt toestemming.', 'De app vraagt toestemming.', 'L''app demande une autorisation.', 'L''app demande une autorisation.', 'L''app demande une autorisation.', 'The app asks for permission.', 'The app asks for permission.', 'The app asks for permission.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_PERMISSION_LOCATION', 'Locatie nodig', 'Locatie nodig', 'Position requise', 'Position requise', 'Position requise', 'Location needed', 'Location needed', 'Location needed');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_PERMISSION_OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK', 'OK');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_PERMISSION_CANCEL', 'Annuleren', 'Annuleren', 'Annuler', 'Annuler', 'Annuler', 'Cancel', 'Cancel', 'Cancel');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_PERMISSION_NOLOCATIONENABLED', 'Locatie staat uit', 'Locatie staat uit', 'Position désactivée', 'Position désactivée', 'Position désactivée', 'Location is off', 'Location is off', 'Location is off');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('HALL_NUMBER_LIST_HEADER', 'Zaal', 'Zaal', 'Salle', 'Salle', 'Salle', 'Hall', 'Hall', 'Hall');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('HALL_CAPACITY_LIST_HEADER', 'Plaatsen', 'Plaatsen', 'Places', 'Places', 'Places', 'Seats', 'Seats', 'Seats');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('HALL_HANDICAPED_CAPACITY_LIST_HEADER', 'Rolstoel', 'Rolstoel', 'Fauteuil roulant', 'Fauteuil roulant', 'Fauteuil roulant', 'Wheelchair', 'Wheelchair', 'Wheelchair');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('HALL_SCREEN_SIZE_LIST_HEADER', 'Scherm', 'Scherm', 'Écran', 'Écran', 'Écran', 'Screen', 'Screen', 'Screen');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('HALL_ICONS_LIST_HEADER', 'Extra', 'Extra', 'Extra', 'Extra', 'Extra', 'Extras', 'Extras', 'Extras');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_THEATERDETAIL_PERSONS', 'personen', 'personen', 'personnes', 'personnes', 'personnes', 'people', 'people', 'people');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROGRAMMATION_NO_DATA', 'Geen programma', 'Geen programma', 'Pas de programme', 'Pas de programme', 'Pas de programme', 'No programme', 'No programme', 'No programme');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROGRAMMATION_LOADING', 'Programma laden...', 'Programma laden...', 'Chargement du programme...', 'Chargement du programme...', 'Chargement du programme...', 'Loading programme...', 'Loading programme...', 'Loading programme...');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SEARCH_CANCEL', 'Annuleren', 'Annuleren', 'Annuler', 'Annuler', 'Annuler', 'Cancel', 'Cancel', 'Cancel');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SEARCH_EMPTY_TITLE', 'Niets gevonden voor [search]', 'Niets gevonden voor [search]', 'Rien trouvé pour [search]', 'Rien trouvé pour [search]', 'Rien trouvé pour [search]', 'Nothing found for [search]', 'Nothing found for [search]', 'Nothing found for [search]');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SEARCH_EMPTY_CONTENT', 'Probeer een ander woord.', 'Probeer een ander woord.', 'Essayez un autre mot.', 'Essayez un autre mot.', 'Essayez un autre mot.', 'Try another word.', 'Try another word.', 'Try another word.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('SEARCH_NO_HISTORY', 'Nog geen zoekopdrachten', 'Nog geen zoekopdrachten', 'Pas encore de recherches', 'Pas encore de recherches', 'Pas encore de recherches', 'No searches yet', 'No searches yet', 'No searches yet');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_STARTING_CAMERA', 'Camera starten...', 'Camera starten...', 'Démarrage de la caméra...', 'Démarrage de la caméra...', 'Démarrage de la caméra...', 'Starting camera...', 'Starting camera...', 'Starting camera...');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_CAMERA_PERMISSION_REQUIRED_TITLE', 'Camera nodig', 'Camera nodig', 'Caméra requise', 'Caméra requise', 'Caméra requise', 'Camera needed', 'Camera needed', 'Camera needed');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_CAMERA_PERMISSION_REQUIRED_CONTENT', 'Geef toegang tot de camera.', 'Geef toegang tot de camera.', 'Autorisez l''accès à la caméra.', 'Autorisez l''accès à la caméra.', 'Autorisez l''accès à la caméra.', 'Allow camera access.', 'Allow camera access.', 'Allow camera access.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_CAMERA_PERMISSION_REQUIRED_MAIN', 'Camera toestaan', 'Camera toestaan', 'Autoriser la caméra', 'Autoriser la caméra', 'Autoriser la caméra', 'Allow camera', 'Allow camera', 'Allow camera');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_LOADING_POSTERS', 'Affiches laden...', 'Affiches laden...', 'Chargement des affiches...', 'Chargement des affiches...', 'Chargement des affiches...', 'Loading posters...', 'Loading posters...', 'Loading posters...');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_LOADING_POSTERS_ERROR', 'Affiches niet geladen', 'Affiches niet geladen', 'Affiches non chargées', 'Affiches non chargées', 'Affiches non chargées', 'Posters not loaded', 'Posters not loaded', 'Posters not loaded');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('VUFORIA_SCANNED_MOVIE_ERROR_TITLE', 'Film niet gevonden', 'Film niet gevonden', 'Film introuvable', 'Film introuvable', 'Film introuvable', 'Film not found', 'Film not found', 'Film not found');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_VUFORIA_FIRST_USE_TITLE', 'Scan een affiche', 'Scan een affiche', 'Scannez une affiche', 'Scannez une affiche', 'Scannez une affiche', 'Scan a poster', 'Scan a poster', 'Scan a poster');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('COPY_VUFORIA_FIRST_USE_TEXT', 'Richt je camera op een affiche.', 'Richt je camera op een affiche.', 'Visez une affiche avec la caméra.', 'Visez une affiche avec la caméra.', 'Visez une affiche avec la caméra.', 'Point your camera at a poster.', 'Point your camera at a poster.', 'Point your camera at a poster.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_NOT_IN_CINEMA_TITLE', 'Niet in de bioscoop', 'Niet in de bioscoop', 'Pas au cinéma', 'Pas au cinéma', 'Pas au cinéma', 'Not at the theater', 'Not at the theater', 'Not at the theater');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_NOT_IN_CINEMA_DESCRIPTION', 'Melden kan alleen in de bioscoop.', 'Melden kan alleen in de bioscoop.', 'Signalement possible au cinéma seulement.', 'Signalement possible au cinéma seulement.', 'Signalement possible au cinéma seulement.', 'You can only report at the theater.', 'You can only report at the theater.', 'You can only report at the theater.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_NOT_ENABLE_IN_CINEMA_TITLE', 'Niet beschikbaar', 'Niet beschikbaar', 'Indisponible', 'Indisponible', 'Indisponible', 'Not available', 'Not available', 'Not available');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_NOT_ENABLE_IN_CINEMA_DESCRIPTION', 'Deze bioscoop heeft dit niet.', 'Deze bioscoop heeft dit niet.', 'Ce cinéma ne le propose pas.', 'Ce cinéma ne le propose pas.', 'Ce cinéma ne le propose pas.', 'This theater does not offer it.', 'This theater does not offer it.', 'This theater does not offer it.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_FIRST_NAME', 'Voornaam', 'Voornaam', 'Prénom', 'Prénom', 'Prénom', 'First name', 'First name', 'First name');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_SURNAME', 'Achternaam', 'Achternaam', 'Nom', 'Nom', 'Nom', 'Surname', 'Surname', 'Surname');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PHONE_NUMBER', 'Telefoon', 'Telefoon', 'Téléphone', 'Téléphone', 'Téléphone', 'Phone', 'Phone', 'Phone');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PLACE', 'Plaats', 'Plaats', 'Place', 'Place', 'Place', 'Seat', 'Seat', 'Seat');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PROBLEM', 'Probleem', 'Probleem', 'Problème', 'Problème', 'Problème', 'Problem', 'Problem', 'Problem');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PROBLEM_SUCCESS_TITLE', 'Verstuurd', 'Verstuurd', 'Envoyé', 'Envoyé', 'Envoyé', 'Sent', 'Sent', 'Sent');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PROBLEM_FAILED_TITLE', 'Niet verstuurd', 'Niet verstuurd', 'Non envoyé', 'Non envoyé', 'Non envoyé', 'Not sent', 'Not sent', 'Not sent');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PROBLEM_SUCCESS_DESCRIPTION', 'Bedankt voor je melding.', 'Bedankt voor je melding.', 'Merci pour votre signalement.', 'Merci pour votre signalement.', 'Merci pour votre signalement.', 'Thanks for your report.', 'Thanks for your report.', 'Thanks for your report.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PROBLEM_FAILED_DESCRIPTION', 'Probeer later opnieuw.', 'Probeer later opnieuw.', 'Réessayez plus tard.', 'Réessayez plus tard.', 'Réessayez plus tard.', 'Please try again later.', 'Please try again later.', 'Please try again later.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PROBLEM_REPORT_PROBLEM_INVALID_PHONE', 'Ongeldig nummer', 'Ongeldig nummer', 'Numéro invalide', 'Numéro invalide', 'Numéro invalide', 'Invalid number', 'Invalid number', 'Invalid number');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PHONE_PERMISSION_REQUIRED_TITLE', 'Telefoon nodig', 'Telefoon nodig', 'Téléphone requis', 'Téléphone requis', 'Téléphone requis', 'Phone needed', 'Phone needed', 'Phone needed');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PHONE_PERMISSION_REQUIRED_CONTENT', 'Geef toegang tot de telefoon.', 'Geef toegang tot de telefoon.', 'Autorisez l''accès au téléphone.', 'Autorisez l''accès au téléphone.', 'Autorisez l''accès au téléphone.', 'Allow phone access.', 'Allow phone access.', 'Allow phone access.');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PHONE_PERMISSION_REQUIRED_BUTTON_AGREE', 'Toestaan', 'Toestaan', 'Autoriser', 'Autoriser', 'Autoriser', 'Allow', 'Allow', 'Allow');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('PHONE_PERMISSION_REQUIRED_BUTTON_CANCEL', 'Annuleren', 'Annuleren', 'Annuler', 'Annuler', 'Annuler', 'Cancel', 'Cancel', 'Cancel');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('OPEN_CONTACTS_TITLE', 'Contacten', 'Contacten', 'Contacts', 'Contacts', 'Contacts', 'Contacts', 'Contacts', 'Contacts');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('OPEN_CONTACTS_CONTENT', 'Contacten openen?', 'Contacten openen?', 'Ouvrir les contacts ?', 'Ouvrir les contacts ?', 'Ouvrir les contacts ?', 'Open contacts?', 'Open contacts?', 'Open contacts?');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('OPEN_CONTACTS_BUTTON_AGREE', 'Openen', 'Openen', 'Ouvrir', 'Ouvrir', 'Ouvrir', 'Open', 'Open', 'Open');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('OPEN_CONTACTS_BUTTON_CANCEL', 'Annuleren', 'Annuleren', 'Annuler', 'Annuler', 'Annuler', 'Cancel', 'Cancel', 'Cancel');

-- keys built in code: "MY_KINE_" + MyMitemexListTypesEnum (PROFILE, MOVIES, WALLET come from MitemexLocalDB.checkNewMyMitemexCopy)
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_FAQ', 'Vragen', 'Vragen', 'Questions', 'Questions', 'Questions', 'FAQ', 'FAQ', 'FAQ');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('MY_KINE_SETTINGS', 'Instellingen', 'Instellingen', 'Paramètres', 'Paramètres', 'Paramètres', 'Settings', 'Settings', 'Settings');

-- keys built in code: "KINE_" + MyMitemexProfileEnum (CHANGE_PREFERENCES is never shown)
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_CHANGE_EMAIL', 'E-mail wijzigen', 'E-mail wijzigen', 'Modifier l''e-mail', 'Modifier l''e-mail', 'Modifier l''e-mail', 'Change email', 'Change email', 'Change email');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_CHANGE_PASSWORD', 'Wachtwoord wijzigen', 'Wachtwoord wijzigen', 'Modifier le mot de passe', 'Modifier le mot de passe', 'Modifier le mot de passe', 'Change password', 'Change password', 'Change password');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_CHANGE_PERSONAL', 'Gegevens wijzigen', 'Gegevens wijzigen', 'Modifier mes données', 'Modifier mes données', 'Modifier mes données', 'Change details', 'Change details', 'Change details');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_CHANGE_NOTIFICATIONS', 'Meldingen', 'Meldingen', 'Notifications', 'Notifications', 'Notifications', 'Notifications', 'Notifications', 'Notifications');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_GO_TO_USE_TERMS', 'Gebruiksvoorwaarden', 'Gebruiksvoorwaarden', 'Conditions d''utilisation', 'Conditions d''utilisation', 'Conditions d''utilisation', 'Terms of use', 'Terms of use', 'Terms of use');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_GO_TO_PRIVACY_POLICY', 'Privacy', 'Privacy', 'Confidentialité', 'Confidentialité', 'Confidentialité', 'Privacy', 'Privacy', 'Privacy');
INSERT INTO tblCopy (copyKey, beNl, nlNl, beFr, frFr, luFr, luEn, esEs, chDe) VALUES ('KINE_GO_TO_SALESTERMS', 'Verkoopsvoorwaarden', 'Verkoopsvoorwaarden', 'Conditions de vente', 'Conditions de vente', 'Conditions de vente', 'Terms of sale', 'Terms of sale', 'Terms of sale');
