/*
 * Three title sizes for ticket views: big, medium and small.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum TicketTitleTypeEnum
    {
        BIG,
        MEDIUM,
        SMALL
    }
}
