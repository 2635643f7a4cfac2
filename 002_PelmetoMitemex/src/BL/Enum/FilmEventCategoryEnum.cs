/*
 * Two categories for film and event content: movies and discover.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum FilmEventCategoryEnum
    {
        MOVIES,
        DISCOVER
    }
}
