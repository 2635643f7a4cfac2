/*
 * Seven tutorial pages, with implicit values 0 to 6.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum TutorialPageEnum
    {
        MOVIE_OVERVIEW,
        DISCOVER,
        TICKETS,
        MOVIE_THEATERS,
        MY_MITEMEX,
        MY_CARDS,
        MY_TICKETS
    }
}
