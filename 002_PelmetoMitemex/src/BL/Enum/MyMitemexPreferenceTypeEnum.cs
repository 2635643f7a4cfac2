/*
 * Preference lists: to watch, watched, genres, actors and directors, numbered from 0.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MyMitemexPreferenceTypeEnum
    {
        TO_WATCH,
        WATCHED,
        GENRES,
        ACTORS,
        DIRECTORS
    }
}
