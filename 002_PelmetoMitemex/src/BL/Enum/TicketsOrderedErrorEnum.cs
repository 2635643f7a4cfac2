/*
 * Ticket order errors; UNKNOWN is -1, CANCEL_PAYMENT is 0 and STOPPED is 1.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum TicketsOrderedErrorEnum
    {
        UNKNOWN = -1,
        CANCEL_PAYMENT,
        STOPPED
    }
}
