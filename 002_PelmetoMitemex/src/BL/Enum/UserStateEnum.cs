/*
 * Access levels of a user: not logged in, limited or full.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum UserStateEnum
    {
        NOT_LOGGED_IN,
        LIMITED_ACCESS,
        FULL_ACCESS
    }
}
