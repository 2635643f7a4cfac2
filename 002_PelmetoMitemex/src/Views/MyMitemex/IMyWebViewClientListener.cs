using Android.Webkit;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    /// <summary>
    /// Receives navigation events from the web login page. Implementers decide from the URL how the
    /// login flow proceeds.
    /// </summary>
    public interface IMyWebViewClientListener
    {
        /// <summary>
        /// Fired when an url is changed.
        /// </summary>
        /// <param name="url"></param>
        void URLChanged(string url);

        /// <summary>
        /// Fired when an login event is happened
        /// </summary>
        /// <param name="url"></param>
        void LoginFlowEvent(string url);

        /// <summary>
        /// Fired when an logout event is happened.
        /// </summary>
        void LogoutFlowEvent();
    }
}
