// Stand-in runtime, no Android counterpart: the page loading of android.webkit.WebView on a phone (HTTP only, one redirect hop at a time; nothing is rendered or run).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Android.Webkit;

namespace Android.StandIn
{
    /// <summary>
    /// Loads a URL for a web view off the main thread and posts the client's callbacks to the main queue: per hop
    /// ShouldOverrideUrlLoading (not for the app's own LoadUrl of the first URL, as on Android), OnPageStarted, and
    /// OnPageFinished once a body arrives. Cookies go through CookieManager. Only the given URL and its redirects are fetched.
    /// </summary>
    internal static class WebLoader
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { Timeout = TimeSpan.FromSeconds(30) };
        static int inFlight;

        /// <summary>How many loads are running.</summary>
        internal static int InFlight => Volatile.Read(ref inFlight);

        /// <summary>Starts a load. A form (fields) is POSTed as application/x-www-form-urlencoded.</summary>
        internal static void Load(WebView view, string url, IDictionary<string, string> headers, bool userInitiated, IDictionary<string, string> form)
        {
            if (view == null || url == null || url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) return;
            // A new load cancels the one in progress, as on a phone.
            view.StopLoading();
            int generation = Volatile.Read(ref view.LoadGeneration);
            Interlocked.Increment(ref inFlight);
            Task.Run(() => Run(view, generation, url, headers, userInitiated, form)).ContinueWith(t =>
            {
                Interlocked.Decrement(ref inFlight);
                if (t.Exception != null) StandInRuntime.Report(t.Exception.GetBaseException());
            });
        }

        static async Task Run(WebView view, int generation, string url, IDictionary<string, string> headers, bool userInitiated, IDictionary<string, string> form)
        {
            // Each callback runs on the main queue unless the load was cancelled meanwhile (then the load ends: null).
            Task<bool?> OnMainIfCurrent(Func<bool> f) => OnMain<bool?>(() => Volatile.Read(ref view.LoadGeneration) == generation ? f() : (bool?)null);
            string current = url;
            for (int hop = 0; hop < 20; hop++)
            {
                string hopUrl = current;
                // Android does not ask the client about a POST (a form sent), only about its redirects.
                if ((hop > 0 || userInitiated && form == null) && await OnMainIfCurrent(() => view.WebViewClient.ShouldOverrideUrlLoading(view, hopUrl)) != false) return;
                if (await OnMainIfCurrent(() => { view.PageStarted(hopUrl); return true; }) == null) return;
                if (!hopUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !hopUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    string local = LocalPage(hopUrl);
                    await OnMainIfCurrent(() => { view.PageFinished(hopUrl, local); return true; });
                    return;
                }
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, hopUrl);
                if (form != null) request.Content = new FormUrlEncodedContent(form);
                if (headers != null) foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                var cookie = CookieManager.Instance.GetCookie(hopUrl);
                if (cookie != null) request.Headers.TryAddWithoutValidation("Cookie", cookie);
                // As the phone's web view (Chromium) does, names under "localhost" (www.mitemex.localhost) reach this machine without DNS.
                if (request.RequestUri.Host.EndsWith(".localhost", StringComparison.OrdinalIgnoreCase))
                {
                    request.Headers.Host = request.RequestUri.Authority;
                    request.RequestUri = new UriBuilder(request.RequestUri) { Host = "127.0.0.1" }.Uri;
                }
                string body = null;
                try
                {
                    using (var response = await http.SendAsync(request).ConfigureAwait(false))
                    {
                        if (response.Headers.TryGetValues("Set-Cookie", out var setCookies))
                            foreach (var c in setCookies) CookieManager.Instance.SetCookie(hopUrl, c);
                        int code = (int)response.StatusCode;
                        if (code >= 300 && code < 400 && response.Headers.Location != null)
                        {
                            current = new Uri(new Uri(hopUrl), response.Headers.Location).ToString();
                            if (code != 307 && code != 308) form = null;
                            continue;
                        }
                        body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                {
                    StandInRuntime.Warn("web view could not load " + hopUrl + ": " + e.Message);
                }
                await OnMainIfCurrent(() => { view.PageFinished(hopUrl, body); return true; });
                return;
            }
            StandInRuntime.Warn("web view stopped after 20 redirects from " + url);
        }

        /// <summary>The body of a non-HTTP page: file:///android_asset/NAME from the assets, about:blank empty; others have none.</summary>
        static string LocalPage(string url)
        {
            const string assets = "file:///android_asset/";
            if (url.StartsWith(assets, StringComparison.Ordinal))
            {
                var path = Path.Combine(Android.Content.Res.AssetManager.Root, Uri.UnescapeDataString(url.Substring(assets.Length).Split('?', '#')[0]));
                if (File.Exists(path)) return File.ReadAllText(path);
                StandInRuntime.Warn("web view: no asset " + path);
                return null;
            }
            if (url == "about:blank") return "";
            StandInRuntime.Warn("web view: no page for " + url + " (only http, https and android_asset are loaded)");
            return null;
        }

        /// <summary>Runs a function on the main queue and hands back its result.</summary>
        static Task<T> OnMain<T>(Func<T> f)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Looper.MainLooper.Enqueue(() =>
            {
                try { done.SetResult(f()); }
                catch (Exception e) { done.SetException(e); }
            }, 0);
            return done.Task;
        }
    }
}
