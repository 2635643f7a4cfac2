// Stand-in for the cinema's servers (content API, user API, identity server, OpenX check):
// the identity server (login and register pages, authorization codes, tokens, userinfo, account pages),
// the per-user lists under api/Movie/, the mails it "sends" and the ticket purchase page.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.WebUtilities;
using static Mitemex.StubServer.StubServerApp;
using static Mitemex.StubServer.Store;

namespace Mitemex.StubServer
{
    public static class IdentityApi
    {
        const string WebCookie = "mitemex.idsrv";

        public static void Map(WebApplication app, Store st)
        {
            // ---- login, register, codes and tokens ----

            // Logged in already (the login cookie): straight back to redirect_uri with a code; else the login page.
            app.MapGet("connect/authorize", (HttpContext ctx) =>
            {
                var q = ctx.Request.Query;
                if (string.IsNullOrEmpty(q["client_id"]) || string.IsNullOrEmpty(q["redirect_uri"]))
                    return Html("Sign-in error", "<p>client_id and redirect_uri are required.</p>", 400);
                // Per RFC 6749, once client_id and redirect_uri are accepted, other errors such as
                // an unsupported response_type are sent back to redirect_uri as
                // error=unsupported_response_type. This stub shows a 400 page instead.
                if (q["response_type"] != "code") return Html("Sign-in error", "<p>Only response_type=code is supported.</p>", 400);
                var user = WebUser(st, ctx.Request);
                // Only prompt=login is read here. OpenID Connect requires prompt=none without a
                // session to come back to redirect_uri with error=login_required. In this stub,
                // that case gets the login page.
                if (user != null && q["prompt"] != "login") return Results.Redirect(CodeRedirect(st, user, q["client_id"], q["redirect_uri"], q["state"]));
                return LoginPage(ctx.Request.Path + ctx.Request.QueryString);
            });

            // The login form posts here (a GET with username and password is taken as the same submit).
            async Task<IResult> Login(HttpContext ctx)
            {
                var p = await Params(ctx.Request);
                string returnUrl = p.Get("returnUrl") ?? "", email = p.Get("username");
                if (email == null && HttpMethods.IsGet(ctx.Request.Method)) return LoginPage(returnUrl);
                p.TryGetValue("password", out var password);
                User user;
                lock (st.Lock)
                    user = st.Users.TryGetValue(email ?? "", out var u) && u.Verified && u.Password != null && u.Password == password ? u : null;
                if (user == null) return LoginPage(returnUrl, "Invalid e-mail address or password.", email);
                var sid = NewToken();
                lock (st.Lock) st.WebSessions[sid] = user;
                ctx.Response.Cookies.Append(WebCookie, sid, new CookieOptions { HttpOnly = true, Path = "/" });
                if (returnUrl.Contains("connect/authorize"))
                {
                    var q = QueryHelpers.ParseQuery(returnUrl.Contains('?') ? returnUrl[returnUrl.IndexOf('?')..] : "");
                    if (string.IsNullOrEmpty(q.GetValueOrDefault("client_id")) || string.IsNullOrEmpty(q.GetValueOrDefault("redirect_uri")))
                        return Html("Sign-in error", "<p>client_id and redirect_uri are required.</p>", 400);
                    return Results.Redirect(CodeRedirect(st, user, q["client_id"], q["redirect_uri"], q.GetValueOrDefault("state")));
                }
                if (returnUrl.StartsWith("/") && !returnUrl.StartsWith("//")) return Results.Redirect(returnUrl);
                return Html("Logged in", $"<p>Welcome, {H(user.Name)}.</p><p><a href=\"/account/profile\">Your profile</a></p>");
            }
            app.MapGet("account/login", (Delegate)((HttpContext ctx) => Login(ctx)));
            app.MapPost("account/login", (Delegate)((HttpContext ctx) => Login(ctx)));

            app.MapGet("account/register", (HttpContext ctx) => RegisterPage(st, ctx.Request.Query["returnUrl"]));
            app.MapPost("account/register", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                string email = p.Get("email"), name = p.Get("name"), returnUrl = p.Get("returnUrl") ?? "", theater = p.Get("theater");
                p.TryGetValue("password", out var password);
                if (email == null || !email.Contains('@') || string.IsNullOrEmpty(password) || name == null)
                    return RegisterPage(st, returnUrl, "E-mail address, password and name are required.", email, name);
                lock (st.Lock)
                {
                    if (st.Users.TryGetValue(email, out var user) && user.Verified)
                        return RegisterPage(st, returnUrl, "An account with this e-mail address exists already.", email, name);
                    user ??= st.NewUser(email, null, name, null, true);
                    user.Password = password;
                    user.Name = name;
                    user.Verified = true;
                    if (st.Theater(theater) != null) user.Theater = theater;
                    else if (string.IsNullOrEmpty(user.Theater)) user.Theater = Str(st.Arr("theaters")[0]?["tid"]);
                    // The new account is signed in (the login cookie), so a sign-in request as returnUrl answers with a code.
                    var sid = NewToken();
                    st.WebSessions[sid] = user;
                    ctx.Response.Cookies.Append(WebCookie, sid, new CookieOptions { HttpOnly = true, Path = "/" });
                }
                return Results.Redirect(returnUrl.Contains("connect/authorize") ? returnUrl : "/account/login" + (returnUrl.Length > 0 ? "?returnUrl=" + U(returnUrl) : ""));
            });

            app.MapPost("connect/token", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                User user;
                string client = p.Get("client_id");
                lock (st.Lock)
                {
                    switch (p.Get("grant_type"))
                    {
                        case "authorization_code":
                            // Codes are single-use: taken out whether or not the rest of the request is right.
                            if (p.Get("code") is not { } code || !st.Codes.Remove(code, out var c) || c.Expires < DateTime.UtcNow ||
                                (p.Get("redirect_uri") is { } r && r != c.RedirectUri) || (client != null && client != c.ClientId))
                                return Json(new JsonObject { ["error"] = "invalid_grant" }, 400);
                            user = c.User;
                            client = c.ClientId;
                            break;
                        case "refresh_token":
                            // This stub does not check client_id against the client the refresh
                            // token was issued to, as RFC 6749 requires. Rotation still applies:
                            // the used token is removed, so each refresh token works once.
                            if (p.Get("refresh_token") is not { } refresh || !st.RefreshTokens.Remove(refresh, out user))
                                return Json(new JsonObject { ["error"] = "invalid_grant" }, 400);
                            break;
                        default:
                            return Json(new JsonObject { ["error"] = "unsupported_grant_type" }, 400);
                    }
                    int lifetime = st.Data["token_lifetime_seconds"] is { } l ? Int(l) : 3600;
                    string access = NewToken(), newRefresh = NewToken();
                    st.AccessTokens[access] = (user, DateTime.UtcNow.AddSeconds(lifetime));
                    st.RefreshTokens[newRefresh] = user;
                    return Json(new JsonObject
                    {
                        ["id_token"] = IdToken(ctx, user, client, lifetime), ["access_token"] = access, ["expires_in"] = lifetime,
                        ["refresh_token"] = newRefresh, ["token_type"] = "Bearer", ["scope"] = "openid profile mitemex-required KineUserProfileAPI offline_access",
                    });
                }
            });

            app.MapMethods("connect/userinfo", new[] { "GET", "POST" }, (HttpContext ctx) =>
            {
                var user = TokenUser(st, ctx.Request);
                if (user == null) return Json(new JsonObject { ["error"] = "invalid_token" }, 401);
                lock (st.Lock)
                    return Json(new JsonObject
                    {
                        ["sub"] = user.Sub.ToString(), ["mitemex-country"] = st.Country(user), ["language"] = user.Language, ["email"] = user.Email,
                        ["email_verified"] = user.Verified, ["name"] = user.Name, ["preferred-complex"] = user.Theater,
                    });
            });

            // ---- account pages (login cookie, or a token) ----

            IResult Account(HttpContext ctx, string title, Func<User, string> body)
            {
                var user = WebUser(st, ctx.Request) ?? TokenUser(st, ctx.Request);
                if (user == null) return Results.Redirect("/account/login?returnUrl=" + U(ctx.Request.Path + ctx.Request.QueryString));
                lock (st.Lock) return Html(title, body(user) + "<p><a href=\"/account/profile\">Profile</a> | <a href=\"/account/movies\">My movies</a> | <a href=\"/account/wallet\">Wallet</a> | <a href=\"/account/logout\">Log out</a></p>");
            }
            app.MapGet("account/profile", (HttpContext ctx) => Account(ctx, "My profile", u =>
                $"<dl><dt>Name</dt><dd id=\"name\">{H(u.Name)}</dd><dt>E-mail</dt><dd id=\"email\">{H(u.Email)}</dd>" +
                $"<dt>Favourite theater</dt><dd id=\"theater\">{H(Str(st.Theater(u.Theater)?["name"]) ?? "-")}</dd><dt>Country</dt><dd>{H(st.Country(u))}</dd></dl>"));
            app.MapGet("account/movies", (HttpContext ctx) => Account(ctx, "My movies", u =>
                "<h2>Wishlist</h2><ul>" + string.Concat(u.Wishlist.Select(id => $"<li>{H(Str(st.Movie(id.ToString())?["title"]))}</li>")) + "</ul>" +
                "<h2>Watched</h2><ul>" + string.Concat(u.Watched.Select(w => $"<li>{H(Str(st.Movie(w.MovieId.ToString())?["title"]))} ({w.Rating}/5)</li>")) + "</ul>"));
            app.MapGet("account/wallet", (HttpContext ctx) => Account(ctx, "My wallet", u =>
                "<h2>Cards</h2><ul>" + string.Concat(Resolve(u.Cards).AsArray().Select(c => $"<li>{H(Str(c["cname"]))}: {Int(c["cremaining"])} left, until {H(Str(c["expires"]))}</li>")) + "</ul>" +
                "<h2>Tickets</h2><ul>" + string.Concat(Resolve(u.Tickets).AsArray().Select(t => $"<li>{H(Str(t["film_name"]))}, {H(Str(t["theater"]))}, {H(Str(t["date"]))} {H(Str(t["time"]))} ({Int(t["amount"])}x)</li>")) + "</ul>"));
            app.MapGet("account/logout", (HttpContext ctx) =>
            {
                if (ctx.Request.Cookies.TryGetValue(WebCookie, out var sid)) lock (st.Lock) st.WebSessions.Remove(sid);
                // OpenID Connect RP-Initiated Logout has the provider check
                // post_logout_redirect_uri against the client's registered URIs and pass state
                // back. This stub redirects to whatever value is given and drops state.
                ctx.Response.Cookies.Delete(WebCookie, new CookieOptions { Path = "/" });
                var back = ctx.Request.Query["post_logout_redirect_uri"].ToString();
                return back.Length > 0 ? Results.Redirect(back) : Html("Logged out", "<p>You are logged out.</p>");
            });

            // ---- the mails the servers "send" (register, reset) and the page their link opens ----

            app.MapGet("mail", (HttpContext ctx) =>
            {
                string to = ctx.Request.Query["to"];
                lock (st.Lock)
                    return Json(new JsonArray(st.Mails.Where(m => string.IsNullOrEmpty(to) || string.Equals(Str(m["to"]), to, StringComparison.OrdinalIgnoreCase)).Select(m => m.DeepClone()).ToArray()));
            });
            app.MapGet("account/setpassword", (HttpContext ctx) => SetPasswordPage(ctx.Request.Query["key"]));
            app.MapPost("account/setpassword", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                p.TryGetValue("password", out var password);
                if (string.IsNullOrEmpty(password)) return SetPasswordPage(p.Get("key"), "Choose a password.");
                lock (st.Lock)
                {
                    if (p.Get("key") is not { } key || !st.PasswordKeys.Remove(key, out var user)) return Html("Link expired", "<p>This link is not valid (any more).</p>", 400);
                    user.Password = password;
                    user.Verified = true;
                }
                return Html("Password saved", "<p>You can log in now.</p><p><a href=\"/account/login\">Log in</a></p>");
            });

            // ---- api/Movie: the user's lists, by identity server token or by user API session (a Facebook sign-in) ----

            IResult WithUser(HttpContext ctx, Func<User, IResult> action) => WithUserOf(ctx, (u, _) => action(u));
            IResult WithUserOf(HttpContext ctx, Func<User, bool, IResult> action)
            {
                var user = TokenUser(st, ctx.Request);
                bool bySession = user == null;
                user ??= UserApi.SessionUser(st, ctx.Request);
                if (user == null) return Json(new JsonObject { ["error"] = "invalid_token" }, 401);
                lock (st.Lock) return action(user, bySession);
            }
            const string Api = "api/Movie/";
            // A session's lists come as the user API sends them: { timestamp, movies }.
            app.MapGet(Api + "watched", (HttpContext ctx) => WithUserOf(ctx, (u, bySession) => Json(bySession
                ? new JsonObject { ["timestamp"] = Now.ToString(), ["movies"] = new JsonArray(u.Watched.Select(w => (JsonNode)new JsonObject { ["wid"] = w.Wid, ["mid"] = w.MovieId, ["rating"] = w.Rating }).ToArray()) }
                : WatchedJson(u.Watched))));
            app.MapGet(Api + "top5", (HttpContext ctx) => WithUser(ctx, u => Json(WatchedJson(u.Watched.OrderByDescending(w => w.Rating).Take(5)))));
            app.MapGet(Api + "wishlist", (HttpContext ctx) => WithUserOf(ctx, (u, bySession) => Json(bySession
                ? new JsonObject { ["timestamp"] = Now.ToString(), ["movies"] = new JsonArray(u.Wishlist.Select(m => (JsonNode)m).ToArray()) }
                : new JsonArray(u.Wishlist.Select((m, i) => (JsonNode)new JsonObject { ["wid"] = i + 1, ["movieId"] = m, ["rating"] = 0 }).ToArray()))));
            app.MapGet(Api + "cards", (HttpContext ctx) => WithUser(ctx, u => Json(new JsonObject { ["timestamp"] = Now, ["cards"] = Resolve(u.Cards) })));
            app.MapGet(Api + "tickets", (HttpContext ctx) => WithUser(ctx, u => Json(new JsonObject { ["timestamp"] = Now, ["tickets"] = Resolve(u.Tickets) })));
            app.MapPost(Api + "wishlist/{movieId:int}", (HttpContext ctx, int movieId) => WithUser(ctx, u =>
            {
                if (st.Movie(movieId.ToString()) == null) return Error("Unknown movie.", 404);
                if (!u.Wishlist.Contains(movieId)) u.Wishlist.Add(movieId);
                return Text("true");
            }));
            app.MapDelete(Api + "wishlist/{movieId:int}", (HttpContext ctx, int movieId) => WithUser(ctx, u =>
                u.Wishlist.Remove(movieId) ? Text("true") : Error("Not on the wishlist.", 404)));
            app.MapPost(Api + "watched/add", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                return WithUser(ctx, u =>
                {
                    if (!int.TryParse(p.Get("movieId"), out var mid) || st.Movie(mid.ToString()) == null) return Error("Unknown movie.", 404);
                    int.TryParse(p.Get("rating"), out var rating);
                    var w = u.Watched.FirstOrDefault(x => x.MovieId == mid);
                    if (w == null) u.Watched.Add(w = new Watched { Wid = st.NextId(), MovieId = mid });
                    w.Rating = Math.Clamp(rating, 0, 5);
                    w.Complex = p.Get("complexCode") ?? w.Complex;
                    return Text("true");
                });
            });
            app.MapDelete(Api + "watched/{movieId:int}", (HttpContext ctx, int movieId) => WithUser(ctx, u =>
                u.Watched.RemoveAll(w => w.MovieId == movieId) > 0 ? Text("true") : Error("Not on the watched list.", 404)));

            // Liked actors, directors and genres, and the favourite theater: each answers with all preferences.
            foreach (var kind in new[] { "actors", "directors", "genres" })
            {
                app.MapPost(Api + kind + "/{id:int}", (HttpContext ctx, int id) => WithUser(ctx, u =>
                {
                    if (kind == "genres" ? st.Term("genre", id) == null : st.Person(id) == null) return Error("Unknown id.", 404);
                    var list = List(u, kind);
                    if (!list.Contains(id)) list.Add(id);
                    return Json(Preferences(st, u, Root(ctx)));
                }));
                app.MapDelete(Api + kind + "/{id:int}", (HttpContext ctx, int id) => WithUser(ctx, u =>
                {
                    List(u, kind).Remove(id);
                    return Json(Preferences(st, u, Root(ctx)));
                }));
            }
            app.MapPost(Api + "theaters/{id}", (HttpContext ctx, string id) => WithUser(ctx, u =>
            {
                if (st.Theater(id) == null) return Error("Unknown theater.", 404);
                u.Theater = id;
                return Json(Preferences(st, u, Root(ctx)));
            }));

            // ---- the ticket purchase page the app opens (BaseUrl + program/buy/1/{prid}/0/0) ----

            async Task<IResult> Buy(HttpContext ctx, string prid)
            {
                var show = st.Shows().FirstOrDefault(s => s.Prid == prid);
                if (show == null) return Html("Not found", "<p>Unknown performance.</p>", 404);
                var movie = st.Movie(show.Mid);
                var theater = st.Theater(show.Tid);
                string what = $"<p id=\"performance\">{H(Str(movie?["title"]))}, {H(Str(theater?["name"]))}, screen {show.Screen}, {show.Date} {show.Time}</p>";
                if (!show.Saleable) return Html("Tickets", what + $"<p>{(show.Soldout ? "Sold out." : "This performance can no longer be booked.")}</p>");
                if (HttpMethods.IsGet(ctx.Request.Method))
                    return Html("Tickets", what + $"<form method=\"post\" action=\"{H(ctx.Request.Path)}\"><label>Tickets <input type=\"number\" name=\"amount\" value=\"2\" min=\"1\" max=\"10\"></label><button type=\"submit\" name=\"action\" value=\"pay\">Pay</button><button type=\"submit\" name=\"action\" value=\"cancel\">Cancel</button></form>");
                var p = await Params(ctx.Request);
                // As the real payment does, a cancelled order ends on ".../paymentcancel" and a paid one on ".../confirmation".
                if (p.Get("action") == "cancel") return Results.Redirect(ctx.Request.Path + "/paymentcancel");
                var user = WebUser(st, ctx.Request) ?? TokenUser(st, ctx.Request) ?? UserApi.SessionUser(st, ctx.Request);
                int amount = Math.Clamp(int.TryParse(p.Get("amount"), out var a) ? a : 1, 1, 10);
                if (user != null) lock (st.Lock)
                {
                    int taken = st.Users.Values.SelectMany(x => x.Tickets).Count(t => Str(t["prid"]) == prid);
                    int id = st.NextId();
                    user.Tickets.Add(new JsonObject
                    {
                        ["ticid"] = id, ["tid"] = show.Tid, ["prid"] = prid, ["purchased"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        ["theater"] = Str(theater?["name"]), ["film_name"] = Str(movie?["title"]), ["poster"] = Str(movie?["poster"]),
                        ["director"] = Str(st.Person(Ints(movie?["directors"]).FirstOrDefault())?["name"]),
                        ["version"] = TermNames(st, "version", show.Version), ["format"] = TermNames(st, "format", show.Format),
                        ["date"] = show.Date, ["time"] = show.Time, ["hall_number"] = show.Screen, ["amount"] = amount,
                        ["barcode"] = $"MTX{id:D10}", ["bartype"] = "QR",
                        ["seats"] = new JsonArray(Enumerable.Range(1, amount).Select(i => (JsonNode)new JsonObject
                            { ["row"] = ((char)('A' + (taken * 3 + i) / 12 % 26)).ToString(), ["seat"] = ((taken * 3 + i) % 12 + 1).ToString() }).ToArray()),
                    });
                }
                return Results.Redirect(ctx.Request.Path + "/confirmation");
            }
            app.MapGet("program/buy/{a}/{prid}/{b}/{c}", (HttpContext ctx, string prid) => Buy(ctx, prid));
            app.MapPost("program/buy/{a}/{prid}/{b}/{c}", (HttpContext ctx, string prid) => Buy(ctx, prid));
            app.MapGet("program/buy/{a}/{prid}/{b}/{c}/confirmation", () => Html("Thank you", "<p id=\"bought\">Your order is paid. Signed-in buyers find their tickets in their wallet.</p>"));
            app.MapGet("program/buy/{a}/{prid}/{b}/{c}/paymentcancel", () => Html("Tickets", "<p id=\"cancelled\">Your order is cancelled.</p>"));
        }

        /// <summary>The user of the identity server's login cookie, or null.</summary>
        public static User WebUser(Store st, HttpRequest req)
        {
            lock (st.Lock)
                return req.Cookies.TryGetValue(WebCookie, out var sid) && st.WebSessions.TryGetValue(sid, out var user) ? user : null;
        }

        static string CodeRedirect(Store st, User user, string client, string redirectUri, string state)
        {
            var code = NewToken();
            lock (st.Lock) st.Codes[code] = (user, redirectUri, client, DateTime.UtcNow.AddMinutes(5));
            return redirectUri + (redirectUri.Contains('?') ? "&" : "?") + "code=" + U(code) + (string.IsNullOrEmpty(state) ? "" : "&state=" + U(state));
        }

        /// <summary>A JWT-shaped id token (not signed: the stand-in has no keys).</summary>
        static string IdToken(HttpContext ctx, User u, string client, int lifetime)
        {
            static string B64(string s) => WebEncoders.Base64UrlEncode(Encoding.UTF8.GetBytes(s));
            var payload = new JsonObject
            {
                ["iss"] = Root(ctx).TrimEnd('/'), ["sub"] = u.Sub.ToString(), ["aud"] = client, ["email"] = u.Email, ["name"] = u.Name,
                ["iat"] = Now, ["exp"] = Now + lifetime,
            };
            return B64("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + B64(payload.ToJsonString()) + ".stub";
        }

        static JsonArray WatchedJson(IEnumerable<Watched> list) =>
            new(list.Select(w => (JsonNode)new JsonObject { ["wid"] = w.Wid, ["movieId"] = w.MovieId, ["rating"] = w.Rating, ["complexCode"] = w.Complex }).ToArray());

        static List<int> List(User u, string kind) => kind == "actors" ? u.Actors : kind == "directors" ? u.Directors : u.Genres;

        static JsonObject Preferences(Store st, User u, string root)
        {
            var me = UserApi.UserJson(st, u, root);
            return new JsonObject { ["timestamp"] = Now.ToString(), ["actors"] = me["actors"]!.DeepClone(), ["directors"] = me["directors"]!.DeepClone(), ["genres"] = me["genres"]!.DeepClone(), ["theater"] = u.Theater };
        }

        static string TermNames(Store st, string group, JsonNode ids) => string.Join(" / ", Ints(ids).Select(i => Str(st.Term(group, i)?["name"])).Where(n => n != null));

        // A page with an error names it in its title too (what a browser tab, and the host's screen, shows).
        static IResult LoginPage(string returnUrl, string error = null, string username = null) => Html((error == null ? "" : error + " | ") + "Log in to Mitemex",
            (error == null ? "" : $"<p id=\"error\">{H(error)}</p>") +
            "<form method=\"post\" action=\"/account/login\">" +
            $"<label>E-mail <input type=\"email\" name=\"username\" value=\"{H(username)}\"></label> " +
            "<label>Password <input type=\"password\" name=\"password\"></label>" +
            $"<input type=\"hidden\" name=\"returnUrl\" value=\"{H(returnUrl)}\"> <button type=\"submit\">Log in</button></form>" +
            $"<p><a id=\"register\" href=\"/account/register?returnUrl={U(returnUrl)}\">Create an account</a></p>");

        static IResult RegisterPage(Store st, string returnUrl, string error = null, string email = null, string name = null) => Html((error == null ? "" : error + " | ") + "Create a Mitemex account",
            (error == null ? "" : $"<p id=\"error\">{H(error)}</p>") +
            "<form method=\"post\" action=\"/account/register\">" +
            $"<label>E-mail <input type=\"email\" name=\"email\" value=\"{H(email)}\"></label> " +
            "<label>Password <input type=\"password\" name=\"password\"></label> " +
            $"<label>Name <input type=\"text\" name=\"name\" value=\"{H(name)}\"></label> " +
            "<label>Favourite theater <select name=\"theater\">" +
            string.Concat(st.Arr("theaters").Select(t => $"<option value=\"{H(Str(t["tid"]))}\">{H(Str(t["name"]))}</option>")) + "</select></label>" +
            $"<input type=\"hidden\" name=\"returnUrl\" value=\"{H(returnUrl)}\"> <button type=\"submit\">Create account</button></form>");

        static IResult SetPasswordPage(string key, string error = null) => Html("Choose your password",
            (error == null ? "" : $"<p id=\"error\">{H(error)}</p>") +
            $"<form method=\"post\" action=\"/account/setpassword\"><input type=\"hidden\" name=\"key\" value=\"{H(key)}\">" +
            "<label>Password <input type=\"password\" name=\"password\"></label> <button type=\"submit\">Save</button></form>");
    }
}
