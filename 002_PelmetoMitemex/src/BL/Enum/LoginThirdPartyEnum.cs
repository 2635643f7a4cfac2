/*
 * Lists the two third-party sign-in providers the login code can name.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum LoginThirdPartyEnum
    {
        FACEBOOK,
        APPLE
    }
}
