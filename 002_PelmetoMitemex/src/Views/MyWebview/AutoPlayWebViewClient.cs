/*
 * Web view client that runs script to start the first video element on the page after each page
 * load, then passes the event on to the base client.
 */
using Android.OS;
using Android.Webkit;
using Pelmeto.Mitemex.Views.MyMitemex;

namespace Pelmeto.Mitemex.Views.MyWebview
{
    public class AutoPlayWebViewClient : MyWebViewClient
    {
        public AutoPlayWebViewClient(IMyWebViewClientListener listener) : base(listener)
        {
        }

        public override void OnPageFinished(WebView view, string url)
        {
            view.LoadUrl("javascript:(function() { document.getElementsByTagName('video')[0].play(); })()");
            base.OnPageFinished(view, url);
        }
    }
}
