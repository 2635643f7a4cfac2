/*
 * Languages numbered 1 to 6; the default value 0 names no member.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum LanguageEnum
    {
        DUTCH = 1,
        FRENCH = 2,
        SPANISH = 3,
        GERMAN = 4,
        ITALIAN = 5,
        ENGLISH = 6

    };
}
