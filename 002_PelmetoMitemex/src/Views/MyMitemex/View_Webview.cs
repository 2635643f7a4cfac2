/*
 * Web view that sets itself up during construction. It picks its web view client, turns on
 * JavaScript and DOM storage, and, when the app holds a user cookie, writes that cookie for both
 * schemes of the base cookie host. It acts as the client's listener and passes login, logout and
 * URL-change callbacks on to its own Listener, which may be null. The back and forward helpers
 * check the history first, so they do nothing at either end. Subclasses can override
 * AddAutoPlayClient to get the AutoPlay client instead of MyWebViewClient.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Webkit;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.MyWebview;
using Java.Interop;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public class View_Webview : Android.Webkit.WebView, IMyWebViewClientListener
    {
        public IWebViewListener Listener { get; set; }
        public IList<string> URLStack { get; set; }
        public bool HasPrevious => CanGoBack();
        public bool HasNext => CanGoForward();

        /// <summary>
        /// Read inside initialize, which runs from the constructors before a subclass constructor
        /// body, so an override must not depend on state that the subclass constructor sets.
        /// </summary>
        public virtual bool AddAutoPlayClient => false;

        private AppController _appController = AppController.Instance;

        #region Overriden properties and functions

        /// <summary>
        /// This constructor skips initialize, so no client, settings or cookies are set up when the
        /// runtime wraps an existing Java object.
        /// </summary>
        public View_Webview(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Webview(Context context) : base(context)
        {
            initialize();
        }

        public View_Webview(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_Webview(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_Webview(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs, defStyleAttr, privateBrowsing)
        {
            initialize();
        }

        public View_Webview(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        #endregion

        #region Support functions

        public void GoToNext()
        {
            if (HasNext)
            {
                GoForward();
            }
        }

        public void GoToPrevious()
        {
            if (HasPrevious)
            {
                GoBack();
            }
        }

        public void URLChanged(string url)
        {
            Listener?.URLChanged(url);
        }

        public void LoginFlowEvent(string url)
        {
            Listener?.LoginFlowEvent(url);
        }

        public void LogoutFlowEvent()
        {
            Listener?.LogoutFlowEvent();
        }
        #endregion

        #region Event handlers

        #endregion

        #region Class specific functions

        protected virtual void initialize()
        {
            // Either client gets this view as its listener, so its callbacks come back through the
            // three forwarding methods above.
            var client = AddAutoPlayClient ? (WebViewClient) new AutoPlayWebViewClient(this) : new MyWebViewClient(this);
            SetWebViewClient(client);
            Settings.JavaScriptEnabled = true;
            Settings.DomStorageEnabled = true;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                // Remote debugging of the page content is switched on only in the DEBUG project
                // configuration, and only from KitKat on.
                WebView.SetWebContentsDebuggingEnabled(AppController.Instance.ProjectConfiguration == BL.Enum.ProjectConfigurationEnum.DEBUG);
            }

            /* This enables AutoPlay on News, but also on Trailers, even though this is not removable in an easy way... */
            if (Build.VERSION.SdkInt > BuildVersionCodes.JellyBean)
            {
                // From versions newer than JellyBean, media may start without a user gesture.
                Settings.MediaPlaybackRequiresUserGesture = false;
            }
            // Without a user cookie no cookie settings change here, so any cookie already stored
            // stays as it was.
            if (!string.IsNullOrEmpty(AppController.Instance.UserCookie))
            {
                //Added additional cookie configurations for displaying membershipinformation of the user
                CookieManager.SetAcceptFileSchemeCookies(true);
                var cookieManager = CookieManager.Instance;
                if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                {
                    // Before Lollipop the sync manager must exist before
                    // CookieSyncManager.Instance.Sync is called below.
                    CookieSyncManager.CreateInstance(Context);
                }
                cookieManager.SetAcceptCookie(true);
                cookieManager.AcceptCookie();
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    // From Lollipop on, third-party cookies are allowed for this view only.
                    cookieManager.SetAcceptThirdPartyCookies(this, true);
                    cookieManager.AcceptThirdPartyCookies(this);
                }

                cookieManager.SetCookie("https://" + _appController.BaseCookieUrl, AppController.Instance.UserCookie);
                cookieManager.SetCookie("http://" + _appController.BaseCookieUrl, AppController.Instance.UserCookie);
                // Flush writes the cookies to storage from Lollipop on; older versions use the
                // sync manager created above.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    cookieManager.Flush();
                }
                else {
                    CookieSyncManager.Instance.Sync();
                }
            }
        }

        #endregion
    }
}
