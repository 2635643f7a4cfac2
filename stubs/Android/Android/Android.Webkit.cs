// Stand-in for Mono.Android's android.webkit (Android.Webkit): only the members the app calls. No HTML rendering, no JavaScript.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public enum CacheModes { Default = -1, NoCache = 2 }

    public abstract class WebSettings : Java.Lang.Object
    {
        public enum PluginState { On = 0, Off = 2 }
        public virtual bool JavaScriptEnabled { get; set; }
        public virtual bool DomStorageEnabled { get; set; }
        public virtual bool AllowFileAccess { get; set; } = true;
        public virtual bool AllowContentAccess { get; set; } = true;
        public virtual bool AllowFileAccessFromFileURLs { get; set; }
        public virtual bool AllowUniversalAccessFromFileURLs { get; set; }
        public virtual bool MediaPlaybackRequiresUserGesture { get; set; } = true;
        public virtual CacheModes CacheMode { get; set; } = CacheModes.Default;
        public virtual void SetPluginState(PluginState state) { pluginState = state; }
        PluginState pluginState = PluginState.Off;
    }

    sealed class StandInWebSettings : WebSettings { }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
        public virtual void OnScaleChanged(WebView view, float oldScale, float newScale) { }
        public virtual void OnReceivedHttpAuthRequest(WebView view, HttpAuthHandler handler, string host, string realm) { handler?.Cancel(); }
    }

    /// <summary>The answer to an HTTP authentication request: it keeps what the client chose.</summary>
    public class HttpAuthHandler : Java.Lang.Object
    {
        public bool Proceeded { get; private set; }
        public bool Canceled { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public virtual void Cancel() { Canceled = true; }
        public virtual void Proceed(string username, string password) { Proceeded = true; UserName = username; Password = password; }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }

    /// <summary>A web view: it keeps its URL, history, settings and clients (the page load itself is run by the host's web support).</summary>
    public class WebView : AbsoluteLayout
    {
        /// <summary>Loads a URL for a web view (the host's HTTP support sets it); without it, a load only runs the client's page callbacks.</summary>
        public static Action<WebView, string, IDictionary<string, string>> Loader { get; set; }

        readonly List<string> history = new List<string>();
        int historyIndex = -1;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        [Obsolete] public WebView(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs, defStyleAttr) { PrivateBrowsing = privateBrowsing; }
        public bool PrivateBrowsing { get; }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new StandInWebSettings();
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public WebChromeClient WebChromeClient { get; private set; }
        public virtual void SetWebViewClient(WebViewClient client) { WebViewClient = client ?? new WebViewClient(); }
        public virtual void SetWebChromeClient(WebChromeClient client) { WebChromeClient = client; }
        public string Url { get; private set; }
        public string OriginalUrl { get; private set; }
        public int Progress { get; private set; }
        public int ContentHeight { get; set; }
        /// <summary>The body of the page last loaded (set by the host's loader).</summary>
        public string Content { get; set; }
        public static bool WebContentsDebuggingEnabled { get; private set; }
        public static void SetWebContentsDebuggingEnabled(bool enabled) { WebContentsDebuggingEnabled = enabled; }

        public virtual void LoadUrl(string url) => LoadUrl(url, null);
        public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            if (url == null) return;
            if (Loader != null) { Loader(this, url, additionalHttpHeaders); return; }
            PageLoaded(url, null);
        }
        /// <summary>
        /// mimeType, encoding and historyUrl are ignored, so history records baseUrl or
        /// about:blank, where Android uses historyUrl as the history entry.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Content = data; PageLoaded(baseUrl ?? "about:blank", data); }

        /// <summary>Records a finished load of a URL: page started, then history and page finished.</summary>
        public void PageLoaded(string url, string content)
        {
            PageStarted(url);
            PageFinished(url, content);
        }
        /// <summary>A page (or a redirect hop) starts loading: Url is set and the client's OnPageStarted runs.</summary>
        public void PageStarted(string url)
        {
            Url = url; OriginalUrl = OriginalUrl ?? url; Progress = 0;
            WebViewClient.OnPageStarted(this, url, null);
        }
        /// <summary>A page has arrived: its body is kept, history updated, the client's OnPageFinished runs.</summary>
        public void PageFinished(string url, string content)
        {
            var client = WebViewClient;
            Url = url;
            if (content != null) Content = content;
            if (historyStep) historyStep = false;
            else
            {
                if (historyIndex < history.Count - 1) history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                if (historyIndex < 0 || history[historyIndex] != url) { history.Add(url); historyIndex = history.Count - 1; }
            }
            // isReload is always false here, even when the same URL is loaded again, whereas
            // Android passes true for a reload.
            client.DoUpdateVisitedHistory(this, url, false);
            Progress = 100;
            // Progress is reported once, at 100, without the intermediate steps Android gives.
            WebChromeClient?.OnProgressChanged(this, 100);
            client.OnPageFinished(this, url);
        }
        /// <summary>Stand-in: counts the loads started; a load whose number is no longer the latest was cancelled (by StopLoading or a newer load).</summary>
        internal int LoadGeneration;
        public void StopLoading() { System.Threading.Interlocked.Increment(ref LoadGeneration); }
        /// <summary>The loaded page's &lt;title&gt;.</summary>
        public string Title
        {
            get
            {
                var m = System.Text.RegularExpressions.Regex.Match(Content ?? "", "<title[^>]*>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                return m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim()) : null;
            }
        }
        public bool CanGoBack() => historyIndex > 0;
        public bool CanGoForward() => historyIndex < history.Count - 1;
        public void GoBack() { if (CanGoBack()) GoTo(historyIndex - 1); }
        public void GoForward() { if (CanGoForward()) GoTo(historyIndex + 1); }
        // Back and forward load the page of that history entry again, leaving the history as it is.
        bool historyStep;
        void GoTo(int index)
        {
            historyIndex = index;
            historyStep = true;
            if (Loader != null) Loader(this, history[index], null); else PageLoaded(history[index], null);
        }
    }

    /// <summary>The cookie store shared by web views (and the host's HTTP support), kept in the app-data folder (app_webview/Cookies) as on a phone.</summary>
    public class CookieManager : Java.Lang.Object
    {
        static readonly CookieManager instance = new CookieManager();
        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        CookieManager()
        {
            if (!System.IO.File.Exists(StoreFile)) return;
            foreach (var line in System.IO.File.ReadAllLines(StoreFile))
            {
                var f = line.Split('\t');
                if (f.Length != 3) continue;
                if (!cookies.TryGetValue(f[0], out var jar)) cookies[f[0]] = jar = new Dictionary<string, string>();
                jar[f[1]] = f[2];
            }
        }
        static string StoreFile => System.IO.Path.Combine(Context.AppDataFolder, "app_webview", "Cookies");
        void Save()
        {
            var lines = new List<string>();
            foreach (var host in cookies) foreach (var c in host.Value) lines.Add(host.Key + "\t" + c.Key + "\t" + c.Value);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(StoreFile));
            System.IO.File.WriteAllLines(StoreFile, lines);
        }
        public static CookieManager Instance => instance;
        public static bool AllowFileSchemeCookies { get; private set; }
        public static void SetAcceptFileSchemeCookies(bool accept) { AllowFileSchemeCookies = accept; }
        public bool AcceptCookie() => accept;
        bool accept = true;
        public void SetAcceptCookie(bool accept) { this.accept = accept; }
        readonly HashSet<WebView> thirdParty = new HashSet<WebView>();
        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) { if (accept) thirdParty.Add(webview); else thirdParty.Remove(webview); }
        public bool AcceptThirdPartyCookies(WebView webview) => thirdParty.Contains(webview);
        static string HostOf(string url) { try { return new System.Uri(url).Host; } catch (UriFormatException) { return url ?? ""; } }
        /// <summary>
        /// Cookies are kept per exact host of the URL, and Domain, Path and the other attributes
        /// are dropped. A cookie set for one subdomain is therefore not returned for another
        /// subdomain or for its parent domain, unlike Android's domain and path matching.
        /// </summary>
        public virtual void SetCookie(string url, string value)
        {
            if (!accept || string.IsNullOrEmpty(value)) return;
            var parts = value.Split(';');
            int eq = parts[0].IndexOf('=');
            if (eq <= 0) return;
            string name = parts[0].Substring(0, eq).Trim(), val = parts[0].Substring(eq + 1).Trim();
            bool expired = false;
            foreach (var p in parts)
            {
                var a = p.Trim();
                // Expiry is checked only when a cookie is set, and the stored value keeps no
                // expiry time. A cookie is therefore never dropped later, which Android does once
                // its time has passed.
                if (a.StartsWith("Max-Age=", StringComparison.OrdinalIgnoreCase) && int.TryParse(a.Substring(8), out var age) && age <= 0) expired = true;
                if (a.StartsWith("Expires=", StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(a.Substring(8), out var exp) && exp.ToUniversalTime() < DateTime.UtcNow) expired = true;
            }
            lock (cookies)
            {
                var host = HostOf(url);
                if (!cookies.TryGetValue(host, out var jar)) cookies[host] = jar = new Dictionary<string, string>();
                if (expired) jar.Remove(name); else jar[name] = val;
                Save();
            }
        }
        public virtual string GetCookie(string url)
        {
            lock (cookies)
            {
                if (!cookies.TryGetValue(HostOf(url), out var jar) || jar.Count == 0) return null;
                var list = new List<string>();
                foreach (var kv in jar) list.Add(kv.Key + "=" + kv.Value);
                return string.Join("; ", list);
            }
        }
        /// <summary>
        /// Empty here because SetCookie already rewrites the store file on each change, where
        /// Android writes its cookies to storage on flush.
        /// </summary>
        public void Flush() { }
    }

    public sealed class CookieSyncManager : Java.Lang.Object
    {
        static CookieSyncManager instance;
        CookieSyncManager() { }
        public static CookieSyncManager Instance => instance ?? throw new Java.Lang.IllegalStateException("CookieSyncManager::createInstance() needs to be called before CookieSyncManager::getInstance()");
        public static CookieSyncManager CreateInstance(Context context) => instance ?? (instance = new CookieSyncManager());
        public void Sync() { }
    }
}
