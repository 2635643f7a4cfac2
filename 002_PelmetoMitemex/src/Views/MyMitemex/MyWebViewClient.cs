/*
 * Steers navigation inside an in-app web view. It watches page starts and finishes for a logged-in
 * page, a consent-refusal page and the identity server's logout page; it tells the listener where
 * the code does so and closes the hosting activity. Links with non-web schemes, and web links to
 * pdf or pkpass files, are handed to other apps through ACTION_VIEW intents. _lastUrl remembers
 * the last non-web URL seen in OnPageStarted, so the same URL twice in a row does not launch a
 * second intent. The listener also gets each visited-history update.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.Utils;
using Android.App;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public class MyWebViewClient : WebViewClient
    {
        /// <summary>
        /// Called without a null check in the login, logout and history callbacks, so it has to be
        /// set before pages load.
        /// </summary>
        public IMyWebViewClientListener Listener { get; set; }
        public event EventHandler<string> LoginFlowEvent;
        private string _lastUrl;

        /// <summary>
        /// The listener constructor replaces this with the controller's dictionary; the JNI
        /// constructor keeps the empty one.
        /// </summary>
        readonly IDictionary<string, string> _redirections = new Dictionary<string, string>();

        public MyWebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MyWebViewClient(IMyWebViewClientListener listener)
        {
            Listener = listener;
            _redirections = AppController.Instance.GetAllPossibleNamespaces();
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // The listener gets the full URL first; the return then skips the base call and the
            // scheme handling below.
            if (url.Contains("cinema.example/loggedin"))
            {
                Listener.LoginFlowEvent(url);
                ((Activity)view?.Context)?.Finish();
                return;
            }

            // Exception added because the method is calleed before the WebViewActivity has loaded.
            // Using a try catch to prevent a crash. The logic does not crash effectively.
            if (view?.Context is Activity &&  url.Contains("denied-consent"))
            {
                // Runs only when the view's context is an Activity and the URL contains
                // "denied-consent"; a failure to finish is logged, and control falls through to
                // the normal scheme handling.
                try
                {
                    ((Activity)view?.Context)?.Finish();
                    return;
                }
                catch (Exception exception)
                {
                    BzLogging.Log("Can't close webview because of denied consent: " + exception.Message, BzLogLevel.DEBUG.ToString());
                }
            }

            // Web URLs go to the default handling without further checks.
            if (url.StartsWith("http:", StringComparison.Ordinal) ||
                url.StartsWith("https:", StringComparison.Ordinal))
            {
                base.OnPageStarted(view, url, favicon);
            }
            else
            {
                // Example: a first "tel:1" opens an external app; a second "tel:1" right after it
                // goes to the base method instead. A different URL in between resets this, because
                // _lastUrl is updated after either branch.
                if (_lastUrl != url)
                {
                    try
                    {
                        var navigationIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                        view.Context.StartActivity(navigationIntent);
                    }
                    catch (Exception exception)
                    {
                        // If no app can take the intent or starting it fails, the error is logged
                        // and reported, and the page load is not stopped.
                        BzLogging.Log(exception);
                        BzLogging.SendException(exception, "");
                    }
                }
                else
                {
                    base.OnPageStarted(view, _lastUrl, favicon);
                }
                _lastUrl = url;
            }
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // Exact match with the identity server's logout page, so any other host or a trailing
            // slash or query does not trigger the logout flow.
            if (url.Equals(IdentityServer.LogoutUrl))
            {
                // The listener is told before the activity closes; the base method still runs
                // afterwards.
                Listener.LogoutFlowEvent();
                ((Activity)view?.Context)?.Finish();
            }
            base.OnPageFinished(view, url);
        }

        public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
            Listener.URLChanged(url);

            base.DoUpdateVisitedHistory(view, url, isReload);
        }

        public override void OnReceivedHttpAuthRequest(WebView view, HttpAuthHandler handler, string host, string realm)
        {
            // Only the DEBUG project configuration answers HTTP authentication challenges itself,
            // with fixed credentials; other configurations use the default WebView handling.
            if (AppController.Instance.ProjectConfiguration == BL.Enum.ProjectConfigurationEnum.DEBUG)
            {
                handler.Proceed("HTTP_AUTH_USERNAME", "HTTP_AUTH_PASSWORD");
            }
            else
            {
                base.OnReceivedHttpAuthRequest(view, handler, host, realm);
            }
        }

        /// <summary>
        /// Web links other than pdf or pkpass files load in this same view. Every other URL is sent
        /// to an external app, and returning true tells the WebView not to load it.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (url.StartsWith("http:", StringComparison.Ordinal) ||
                url.StartsWith("https:", StringComparison.Ordinal))
            {
                if ((!url.Contains(".pdf")) && (!url.Contains("pkpass")))
                {
                    view.LoadUrl(url);
                    return false;
                }
            }

            var navigationIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            try
            {
                view.Context.StartActivity(navigationIntent);
            }
            catch (ActivityNotFoundException)
            {
                // Shown when no installed app can handle the intent; the method still returns
                // true.
                Toast.MakeText(view.Context, "No app found to pay", ToastLength.Long).Show();
            }
            return true;
        }
    }
}
