/*
 * A WebView that shows ad HTML or a remote page, reports back when the first page has loaded, and
 * turns later link taps into app navigation. Each constructor that receives a Context installs a
 * CustomWebviewClient whose ClickedAction is the private action method. LoadHTML and LoadSelligent
 * subscribe pageFinishedHandler before loading, and that handler unsubscribes itself and calls
 * OpenXLoadedCallback. After that, the client intercepts navigations and hands them to action,
 * which stores a linked movie or event on AppController or opens the ticket web view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Webkit;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.Activities.Activities_Tickets;
using Java.Lang;
using Pelmeto.Mitemex.Utils;

namespace Pelmeto.Mitemex.Manager
{
    public class OpenXWebviewManager : WebView, IOpenXWebview
    {
        /// <summary>
        /// Set by setWebViewSettings, which the JNI handle constructor does not call; LoadHTML and
        /// LoadSelligent subscribe to its PageFinishedEvent.
        /// </summary>
        CustomWebviewClient client;
        int waitingLoops;

        public OpenXWebviewManager(Context context) : base(context)
        {
            setWebViewSettings();
        }

        public OpenXWebviewManager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            setWebViewSettings();
        }

        public OpenXWebviewManager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public OpenXWebviewManager(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            setWebViewSettings();
        }

        public OpenXWebviewManager(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs, defStyleAttr, privateBrowsing)
        {
            setWebViewSettings();
        }

        public OpenXWebviewManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            setWebViewSettings();
        }

        public Task<string> ReadHTMLContentAsync()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Must be set before loading, because pageFinishedHandler invokes it without a null check.
        /// </summary>
        public Action<IOpenXWebview> OpenXLoadedCallback { get; set; }
        /// <summary>
        /// Invoked with null by action for every intercepted link, so it must be set before the
        /// user can tap one.
        /// </summary>
        public Action<BasePopupContentVO> ResponseAction { get; set; }
        /// <summary>
        /// Read fresh from the app's OpenX.html asset on every access; nothing is cached.
        /// </summary>
        public string OpenXLocalHtml
        {
            get
            {
                using (var streamReader = new StreamReader(Android.App.Application.Context.Assets.Open("OpenX.html")))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
        public string RawHtml { get; set; }

        public void LoadHTML(string html, string baseUrl)
        {
            // Subscribing before the load starts makes sure the first OnPageFinished for this
            // content reaches pageFinishedHandler.
            client.PageFinishedEvent += pageFinishedHandler;
            // The base URL lets relative links and resources in the HTML resolve against it; the
            // history URL is left unset.
            LoadDataWithBaseURL(baseUrl, html, "text/html", "UTF-8", null);
        }

        public string ReadHTMLContent()
        {
            return RawHtml;
        }

        public void WebViewClickedHandler()
        {

        }

        public void LoadSelligent(string url)
        {
            client.PageFinishedEvent += pageFinishedHandler;
            LoadUrl(url);
        }

        void setWebViewSettings()
        {
            client = new CustomWebviewClient
            {
                ClickedAction = action
            };

            SetWebViewClient(client);
            Settings.JavaScriptEnabled = true;
            SetWebChromeClient(new WebChromeClient());
            Settings.DomStorageEnabled = true;
            Settings.AllowFileAccess = true;
            Settings.AllowContentAccess = true;

            // The two file-URL settings were added in API 16, so on older versions these calls are
            // skipped.
            if ((int)Build.VERSION.SdkInt >= 16)
            {
                Settings.AllowFileAccessFromFileURLs = false;
                Settings.AllowUniversalAccessFromFileURLs = false;
            }

            // The cache is not used, so each load fetches its content from the network.
            Settings.CacheMode = CacheModes.NoCache;
        }

        void pageFinishedHandler(CustomWebviewClient sender, string url)
        {

            // Unsubscribing first makes the callback fire once per load call, so later page loads
            // and redirects do not report again.
            sender.PageFinishedEvent -= pageFinishedHandler;

            OpenXLoadedCallback(this);
        }

        public event Action<string> OpenExternalUrl;

        internal class CustomWebviewClient : WebViewClient
        {
            /// <summary>
            /// Stays false until the first page finishes, so redirects during the initial load
            /// proceed in the WebView instead of being treated as taps.
            /// </summary>
            private bool _startDetectingClickedLinks;

            public Context Activity { get; set; }

            public Action<string> ClickedAction;

            public delegate void PageFinishedDelegate(CustomWebviewClient sender, string url);

            public event PageFinishedDelegate PageFinishedEvent;

            public override void OnScaleChanged(WebView view, float oldScale, float newScale)
            {
                base.OnScaleChanged(view, oldScale, newScale);

                BzLogging.Log(oldScale, "oldScale");
                BzLogging.Log(newScale, "newScale");
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // From this point on, every navigation in this view is treated as a user click.
                _startDetectingClickedLinks = true;
                PageFinishedEvent?.Invoke(this, url);

                base.OnPageFinished(view, url);
            }

            /// <summary>
            /// Returning true cancels the WebView's own navigation, and the URL goes to
            /// ClickedAction instead.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                if (!_startDetectingClickedLinks)
                    return false;

                view.StopLoading();
                ClickedAction?.Invoke(url);
                return true;
            }
        }

        internal class JavaScriptResult : Java.Lang.Object, IValueCallback
        {
            Action<string> _htmlOutAction;
            public JavaScriptResult(Action<string> htmlOutAction) : base()
            {
                _htmlOutAction = htmlOutAction;
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {

            }

            [Android.Webkit.JavascriptInterface]
            [Java.Interop.Export("ProcessHTML")]
            public void ProcessHTML(string result)
            {
                _htmlOutAction(result);
            }
        }

        async void htmlOutCallBack(string html)
        {

            RawHtml = html;

            if (html.Contains("<div id=\"selligent-pelmeto-app\">") || !html.Contains("class=\"is-loaded\""))
            {
                if (waitingLoops < 5)
                {
                    AppController.Instance.UIThreadDispatcher.Invoke(() =>
                    {
                        LoadUrl("javascript:window.HTMLOUT.ProcessHTML('<html><head>'+document.getElementsByTagName('head')[0].innerHTML+'<style>div{backgroundColor:\"#f00\"}</style></head><body>'+document.getElementsByTagName('body')[0].innerHTML+'</body></html>');");
                    });
                    await Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(1000);
                    });
                    waitingLoops++;
                    return;
                }
            }

            BzLogging.Log("Go on, image loaded!!!");

            OpenXLoadedCallback(this);
        }

        void action(string url)
        {
            BzLogging.Log(url);

			// Links that carry a movie or event id parameter open in-app content; every other link
			// is opened as a web page.
			if (url.ContainsMovieIdParameter() || url.ContainsEventIdParameter())
			{
				AppController.Instance.OpenXUrl = url;
				MovieRepository movieRepository = new MovieRepository();
				// The URL is checked again here, so a link with both parameters resolves as a
				// movie; the event id is used only when no movie id is present.
				if (StringHelper.ContainsMovieIdParameter(AppController.Instance.OpenXUrl))
				{
					var movie = movieRepository.GetBaseMovie(AppController.Instance.OpenXUrl.GetMovieIdParameter());
                    var item = MovieFactory.GenerateBaseCollectionVO(new List<BaseMovieVO>() { movie }, UserController.Instance.WatchedMovieList, UserController.Instance.FavoriteMovieList, UserController.Instance.CanStoreItemLinkedToAccount).FirstOrDefault();

                    // A film whose detail was never stored opens from its base record, so the link
                    // does not fall back on an earlier ad's film or on nothing.
                    var fullmovie = movieRepository.GetFullMovie(AppController.Instance.OpenXUrl.GetMovieIdParameter(), UserController.Instance.CanStoreItemLinkedToAccount)
                        ?? (movie != null ? new MovieDetailVO(movie, UserController.Instance.CanStoreItemLinkedToAccount) : null);

                    if (fullmovie != null)
                    {
                        AppController.Instance.OpenXMovie = fullmovie;
                        // The country is looked up separately and overwrites whatever the detail
                        // record carried.
                        AppController.Instance.OpenXMovie.Country = movieRepository.GetCountryMatchingMovie(AppController.Instance.OpenXMovie.MovieId);
                        // int.Parse requires MovieId to be a decimal integer string; any other
                        // value throws FormatException.
                        AppController.Instance.OpenXMovie.IsFavorite = UserController.Instance.FavoriteMovieList.Contains(int.Parse(AppController.Instance.OpenXMovie.MovieId));
                        AppController.Instance.OpenXMovie.AddedToWatchedList = UserController.Instance.WatchedMovieList.Contains(int.Parse(AppController.Instance.OpenXMovie.MovieId));
                    }
				}
				else
				{
					// Events are looked up through the same GetBaseMovie call as films, keyed by
					// the event id.
					AppController.Instance.OpenXEvent = movieRepository.GetBaseMovie(AppController.Instance.OpenXUrl.GetEventIdParameter());
				}

				// Null closes the popup; the chosen movie or event is left on AppController rather
				// than passed here.
				ResponseAction(null);

				return;
			}

            ResponseAction(null); // To dismiss the OpenX popup

            // Registered before the activity starts. When invoked with an
            // Activity_Tickets_WebView, it hands over the URL and clears UrlProcesser and
            // Controller; any other activity type is ignored.
            NavigationBridge.FinishedNavigating = (object activity) =>
            {
                if (activity.GetType() == typeof(Activity_Tickets_WebView))
                {

                    Activity_Tickets_WebView webview = (Activity_Tickets_WebView)activity;
                    webview.URL = url;
                    webview.UrlProcesser = null;
                    webview.Controller = null;
                }
            };

            Intent openURL_Activity_Tickets_WebView = new Intent(Context, typeof(Activity_Tickets_WebView));
            // NewTask is needed because the view's Context may not be an Activity, and starting an
            // activity from a non-Activity context requires this flag.
            openURL_Activity_Tickets_WebView.AddFlags(ActivityFlags.NewTask);
            Context.StartActivity(openURL_Activity_Tickets_WebView);
        }
    }
}
