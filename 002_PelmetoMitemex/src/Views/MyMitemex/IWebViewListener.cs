/*
 * Declares the same three members as IMyWebViewClientListener: URL change, login with URL, logout.
 */
using Android.Webkit;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public interface IWebViewListener
    {
        void URLChanged(string url);
        void LoginFlowEvent(string url);
        void LogoutFlowEvent();
    }
}
