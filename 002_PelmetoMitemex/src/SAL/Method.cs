/*
 * Enumerates three HTTP request verbs: GET, POST and PUT.
 */
namespace Pelmeto.Mitemex.SAL
{
    public enum Method
    {
        GET,
        POST,
        PUT
    }
}
