/*
 * Kinds of popup that ShowOverlay can be asked to show; values are implicit from 0 to 10, so
 * inserting a member renumbers every member after it.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum PopupTypeEnum
    {
        NO_BUTTON,
        SINGLE_BUTTON,
        MOVIE_INTERACTION,
        VOTE,
        LOGIN,
        BANNER,
        UPSELL_TICKET,
        OTHER_THEATER_TICKET,
        VOTE_APP,
        OPENX,
        DOUBLE_BUTTON
    }
}
