/*
 * Cards of the login flow; UNKNOWN is -1, so SELECT_COUNTRY is 0, the default, and the rest follow
 * up to 9.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum LoginCardEnum
    {
        UNKNOWN = -1,
        SELECT_COUNTRY,
        SELECT_LANGUAGE,
        SELECT_LOGINMETHOD,
        CREATE_ACCOUNT,
        CREATE_ACCOUNT_SUCCESS,
        LOGIN,
        FORGOT_PASSWORD,
        SELECT_THEATER,
        FORGOT_PASSWORD_SUCCES,
        LOGIN_PASSWORD
    };
}
