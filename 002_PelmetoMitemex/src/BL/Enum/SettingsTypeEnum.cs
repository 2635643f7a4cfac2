/*
 * Setting row kinds: TITLE is -1, BOOL to NOTKNOWN run 0 to 3, and RESET_IMAGES is 100.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum SettingsTypeEnum
    {
        TITLE = -1,
        BOOL,
        TEXT,
        LIST,
        NOTKNOWN,
        RESET_IMAGES = 100
    }
}
