// Stand-in for the cinema's servers (content API, user API, identity server, OpenX check):
// builds the web app, its routes and the helpers the routes share.
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Mitemex.StubServer
{
    public static class StubServerApp
    {
        static readonly HashSet<string> Languages = new() { "nl", "fr", "en", "es", "de", "it" };
        static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// Builds the server bound to <paramref name="url"/>; the data file defaults to data.json beside the assembly.
        /// <paramref name="forcedUpdate"/>, when given, is the app version the settings send as forced_update.
        /// </summary>
        public static WebApplication Build(string url, string dataFile = null, string forcedUpdate = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var store = new Store(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            if (forcedUpdate != null) store.Data["settings"]!["settings"]!["forced_update"] = forcedUpdate;

            // The content, settings and user APIs (and the site pages) may come under a language prefix: nl/services/...
            app.Use(async (ctx, next) =>
            {
                var parts = (ctx.Request.Path.Value ?? "").Split('/', 3);
                if (parts.Length == 3 && Languages.Contains(parts[1].ToLowerInvariant()) &&
                    (parts[2].StartsWith("services/") || parts[2].StartsWith("page/") || parts[2].StartsWith("program/")))
                {
                    ctx.Items["lang"] = parts[1].ToLowerInvariant();
                    ctx.Request.Path = "/" + parts[2];
                }
                await next();
            });
            app.UseRouting();

            ContentApi.Map(app, store);
            UserApi.Map(app, store);
            IdentityApi.Map(app, store);
            return app;
        }

        // ---- helpers shared by the route files ----

        public static IResult Json(JsonNode node, int status = 200) =>
            Results.Text(node.ToJsonString(JsonOut), "application/json; charset=utf-8", Encoding.UTF8, status);

        /// <summary>Errors the way the cinema API words them: a JSON array with one message, e.g. ["Wrong username or password."].</summary>
        public static IResult Error(string message, int status) => Json(new JsonArray(message), status);

        public static IResult Text(string text, int status = 200) => Results.Text(text, "application/json; charset=utf-8", Encoding.UTF8, status);

        public static IResult Html(string title, string body, int status = 200) =>
            Results.Text($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{H(title)}</title></head><body><h1>{H(title)}</h1>{body}</body></html>",
                "text/html; charset=utf-8", Encoding.UTF8, status);

        public static string H(string s) => WebUtility.HtmlEncode(s ?? "");
        public static string U(string s) => Uri.EscapeDataString(s ?? "");

        public static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>This server's root URL as the caller reached it, ending in "/".</summary>
        public static string Root(HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}{ctx.Request.PathBase}/";

        /// <summary>An image path of the data file ("img/...") as an absolute URL on this server.</summary>
        public static string Abs(HttpContext ctx, string path) =>
            string.IsNullOrEmpty(path) || path.StartsWith("http") ? path : Root(ctx) + path.TrimStart('/');

        /// <summary>
        /// The request's parameters: the query string plus the body, whatever way the app's base service sent it
        /// (a JSON object whose values are not escaped, or a form that may or may not be URL-encoded).
        /// </summary>
        public static async Task<Dictionary<string, string>> Params(HttpRequest req)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var q in req.Query) d[q.Key] = q.Value.ToString();
            if (HttpMethods.IsGet(req.Method) || HttpMethods.IsHead(req.Method)) return d;
            string body;
            using (var reader = new StreamReader(req.Body, Encoding.UTF8)) body = (await reader.ReadToEndAsync()).Trim();
            if (body.StartsWith("{"))
            {
                try
                {
                    foreach (var kv in JsonNode.Parse(body)!.AsObject()) d[kv.Key] = Store.Str(kv.Value);
                }
                catch (JsonException)
                {
                    // formatPostJsonVariables writes "key":"value" pairs without escaping the values.
                    foreach (Match m in Regex.Matches(body, "\"([^\"]+)\"\\s*:\\s*\"(.*?)\"(?=\\s*,\\s*\"[^\"]+\"\\s*:|\\s*}$)", RegexOptions.Singleline))
                        d[m.Groups[1].Value] = m.Groups[2].Value;
                }
            }
            else
            {
                foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int i = pair.IndexOf('=');
                    d[Dec(i < 0 ? pair : pair[..i])] = i < 0 ? "" : Dec(pair[(i + 1)..]);
                }
            }
            return d;
        }

        static string Dec(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        public static string Get(this Dictionary<string, string> p, string key) =>
            p.TryGetValue(key, out var v) && !string.IsNullOrWhiteSpace(v) ? v.Trim() : null;

        /// <summary>The token of an Authorization header, sent as "TOKEN" or "Bearer TOKEN" (the app's base service adds "Bearer").</summary>
        public static string BearerToken(HttpRequest req)
        {
            string auth = req.Headers.Authorization.ToString().Trim();
            while (auth.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase)) auth = auth[6..].Trim();
            return auth.Length > 0 ? auth : req.Query["access_token"].ToString() is { Length: > 0 } q ? q : null;
        }

        /// <summary>The user whose identity server access token is in the request, or null (unknown or expired).</summary>
        public static User TokenUser(Store st, HttpRequest req)
        {
            var token = BearerToken(req);
            lock (st.Lock)
                return token != null && st.AccessTokens.TryGetValue(token, out var t) && t.Expires > DateTime.UtcNow ? t.User : null;
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string url = Environment.GetEnvironmentVariable("MITEMEX_SERVER_URL"), forcedUpdate = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--urls" && i + 1 < args.Length) url = args[i + 1];
                else if (args[i].StartsWith("--urls=")) url = args[i][7..];
                else if (args[i] == "--forced_update" && i + 1 < args.Length) forcedUpdate = args[i + 1];
            }
            if (string.IsNullOrWhiteSpace(url)) url = "http://localhost:5080";
            Console.WriteLine($"Mitemex stub server listening on {url}");
            StubServerApp.Build(url, null, forcedUpdate).Run();
        }
    }
}
