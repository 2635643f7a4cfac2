/*
 * Movie language codes, used as they stand, numbered 1 to 6.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MovieLanguageEnum
    {
        NV = 1,
        OV,
        VF,
        DUB,
        VOS,
        VO
    };
}
