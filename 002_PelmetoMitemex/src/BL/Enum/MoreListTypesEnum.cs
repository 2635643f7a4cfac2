/*
 * Entries of the More list, numbered 1 to 5.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MoreListTypesEnum
    {
        MY_MITEMEX = 1,
        PROBLEM_REPORT,
        SETTINGS,
        FAQ,
        TERMS
    }
}
