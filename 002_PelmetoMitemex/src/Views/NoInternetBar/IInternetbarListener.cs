/*
 * Callback contract reporting internet availability as a single boolean flag.
 */
namespace Pelmeto.Mitemex.Views.NoInternetBar
{
    public interface IInternetbarListener
    {
        void HasInternet(bool hasInternet);
    }
}
