/*
 * Gives each zone member a fixed explicit number; the values do not follow declaration order.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum OpenXZoneEnum
    {
        BE_NL = 327,
        BE_FR = 328,
        FR = 329,
        ES = 331,
        CH = 332,
        NL = 330,
        LU_FR = 406,
        LU_EN = 407
    }
}
