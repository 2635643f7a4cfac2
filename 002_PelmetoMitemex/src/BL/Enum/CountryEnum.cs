/*
 * Countries numbered from 1, so the default value 0 names no member.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum CountryEnum
    {
        BELGIUM = 1,
        NETHERLANDS = 2,
        FRANCE = 3,
        SPAIN = 4,
        SWITZERLAND = 5,
        LUXEMBOURG = 6
    };
}
