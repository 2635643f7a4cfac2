/*
 * Popup kinds tied to liking a genre, movie, person or theater, or marking a movie watched.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum HidePopupTypeEnum
    {
        LIKE_GENRE,
        LIKE_MOVIE,
        LIKE_PERSON,
        WATCHED_MOVIE,
        LIKE_THEATER
    }
}
