/*
 * Analytics codes per country or group, with implicit values 0 to 7.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum UAnalyticsCodeEnum
    {
        BELGIUM,
        FRANCE,
        NETHERLANDS,
        SPAIN,
        SUISSE,
        INTERNATIONAL,
        CUMMULATED,
        NONE
    }
}
