/*
 * Progress and result states for login, account creation, account recovery and email checks, from
 * LOGGING_IN and LOGGED_IN through input errors and connection errors; implicit values run 0 to
 * 17.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum LoginStateEnum
    {
        LOGGING_IN,
        LOGGED_IN,
        EMPTY_EMAIL,
        WRONG_EMAIL_FORMAT,
        EMPTY_PASSWORD,
        WRONG_PASSWORD,
        UNKNOWN_USER,
        UNKNOWN_ERROR,
        NO_INTERNET,
        EMPTY_FACEBOOKID,
        CREATE_ACCOUNT_SUCCESS,
        CREATE_ACCOUNT_DUPLICATE_EMAIL,
        RECOVER_ACCOUNT_SUCCESS,
        RECOVER_ACCOUNT_SUCCESS_FROM_EMAIL,
        EMAIL_EXISTS,
        EMAIL_DOESNT_EXISTS,
        EMAIL_NOT_VERIFIED,
        CHECKING_PASSWORD
    };
}
