/*
 * What a notification points to; UNKNOWN is -1 and NONE is 0.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum NotificationReferTypeEnum
    {
        UNKNOWN = -1,
        NONE,
        MOVIE,
        TOP_5
    }
}
