/*
 * Sections of the MyMitemex list: profile, movies and wallet, numbered 1 to 3.
 */
using System;

namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MyMitemexListTypesEnum
    {
        PROFILE = 1,
        MOVIES,
        WALLET
    }
}
