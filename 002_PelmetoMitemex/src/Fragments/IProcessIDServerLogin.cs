/*
 * Callback that handles a URL from an ID server login.
 */
namespace Pelmeto.Mitemex.Fragments
{
    public interface IProcessIDServerLogin
    {
        void ProcessIdServerLogin(string url);
    }
}
