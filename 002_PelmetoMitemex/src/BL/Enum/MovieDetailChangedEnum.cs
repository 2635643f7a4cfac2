/*
 * Parts of a movie detail that can change; NONE is -1, ALL is 0, and the specific parts run 1 to
 * 11.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MovieDetailChangedEnum
    {
        NONE = -1,
        ALL,
        SCORE,
        BASIC_DATA,
        GENRE,
        IMAGES,
        SUMMARY,
        ACTORS,
        DIRECTORS,
        REVIEWS,
        TICKETS,
        LIKED,
        WATCHED
    }
}
