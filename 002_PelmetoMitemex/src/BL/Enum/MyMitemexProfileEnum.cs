/*
 * Profile actions; the preferences and notifications entries sit at 100 and 101, while the others
 * run 0 to 5.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum MyMitemexProfileEnum
    {
        CHANGE_EMAIL,
        CHANGE_PASSWORD,
        CHANGE_PERSONAL,
        CHANGE_PREFERENCES = 100,
        CHANGE_NOTIFICATIONS = 101,
        GO_TO_USE_TERMS = 3,
        GO_TO_PRIVACY_POLICY,
        GO_TO_SALESTERMS
    }
}
