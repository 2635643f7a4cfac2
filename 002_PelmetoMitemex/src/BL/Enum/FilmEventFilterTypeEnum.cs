/*
 * Filter kinds for film and event lists; the first eleven run 0 to 10, LINK_THROUGH is 100, and
 * the search pair is 200 and 201.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum FilmEventFilterTypeEnum
    {
        NOW_IN_MY_THEATHER,
        MY_WISHLIST,
        PRE_SALE,
        TO_BE_EXPECTED,
        TOP_5,
        GENRES,
        POPULAIR,
        EVENTS,
        COUNTRY,
        ACTORS,
        DIRECTORS,
        LINK_THROUGH = 100,
        SEARCH = 200,
        SEARCH_HISTORY = 201
    }
}
