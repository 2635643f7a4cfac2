/*
 * Tells whether a user settings update also updates filters; the default behaviour is 0.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum UserSettingsUpdateSubFilterEnum
    {
        DEFAULT_BEHAVIOUR,
        DO_NOT_UPDATE_FILTERS
    };
}
