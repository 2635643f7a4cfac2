// Stand-in for the cinema's servers (content API, user API, identity server, OpenX check):
// the user API (services/user/1.2/...): register, login, social logins, reset, me, notifications, problem reports.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using static Mitemex.StubServer.StubServerApp;
using static Mitemex.StubServer.Store;

namespace Mitemex.StubServer
{
    public static class UserApi
    {
        const string Base = "services/user/1.2/";
        const string SessionName = "SESSmitemex";

        public static void Map(WebApplication app, Store st)
        {
            // Creates an account without a password (the mail sent holds the link to choose one).
            // Answers { existing, verified }: existing and verified means the address was taken already.
            app.MapPost(Base + "auth/register", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                var email = p.Get("username");
                if (email == null || !email.Contains('@')) return Error("Invalid e-mail address.", 400);
                lock (st.Lock)
                {
                    if (!st.Users.TryGetValue(email, out var user))
                        user = st.NewUser(email, null, "", p.Get("preferred_theater"), false);
                    if (!user.Verified) st.MailPasswordLink(user, Root(ctx), "Welcome to Mitemex: choose your password");
                    return Json(new JsonObject { ["existing"] = true, ["verified"] = user.Verified });
                }
            });

            // username alone: does the account exist (and is it verified)? username + password: log in.
            app.MapPost(Base + "auth/login", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                var email = p.Get("username");
                if (email == null) return Error("Username is required.", 400);
                lock (st.Lock)
                {
                    st.Users.TryGetValue(email, out var user);
                    if (!p.TryGetValue("password", out var password) || string.IsNullOrEmpty(password))
                        return Json(new JsonObject { ["existing"] = user != null, ["verified"] = user?.Verified ?? false });
                    if (user == null || !user.Verified || user.Password != password) return Error("Wrong username or password.", 401);
                    if (string.IsNullOrEmpty(user.Theater) && p.Get("preferred_theater") is { } theater) user.Theater = theater;
                    return StartSession(st, user, Root(ctx));
                }
            });

            // auth/fblogin, auth/applelogin (and the bare auth/ the app uses for any other source): any non-empty
            // token of the stand-in login buttons is accepted; the same token is always the same account.
            app.MapPost(Base + "auth/{method?}", async (HttpContext ctx, string method) =>
            {
                if (!string.IsNullOrEmpty(method) && method != "fblogin" && method != "applelogin") return Error("Unknown method.", 404);
                var p = await Params(ctx.Request);
                var token = p.Get("access_token");
                if (token == null) return Error("Invalid access token.", 401);
                string provider = method == "applelogin" ? "apple" : "facebook";
                string email = $"{provider}-{Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(token)))[..12].ToLowerInvariant()}@users.mitemex.example";
                lock (st.Lock)
                {
                    if (!st.Users.TryGetValue(email, out var user))
                        user = st.NewUser(email, null, provider == "apple" ? "Apple user" : "Facebook user", p.Get("preferred_theater"), true);
                    return StartSession(st, user, Root(ctx));
                }
            });

            app.MapPost(Base + "auth/reset", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                lock (st.Lock)
                {
                    if (p.Get("username") is not { } email || !st.Users.TryGetValue(email, out var user))
                        return Json(new JsonObject { ["password_reset"] = false });
                    st.MailPasswordLink(user, Root(ctx), "Mitemex: reset your password");
                    return Json(new JsonObject { ["password_reset"] = true });
                }
            });

            // The logged-in user (by session cookie, X-CSRF-Token or identity server token).
            app.MapMethods(Base + "auth/me", new[] { "GET", "POST" }, (HttpContext ctx) =>
            {
                var user = SessionUser(st, ctx.Request);
                if (user == null) return Error("User is not logged in.", 406);
                lock (st.Lock) return Json(new JsonObject { ["timestamp"] = Now.ToString(), ["user"] = UserJson(st, user, Root(ctx)) });
            });

            app.MapGet(Base + "notifications", (HttpContext ctx) =>
            {
                var user = SessionUser(st, ctx.Request);
                if (user == null) return Error("User is not logged in.", 406);
                lock (st.Lock)
                {
                    var list = new JsonArray();
                    foreach (var n in user.Notes.OrderByDescending(n => n.Created))
                        list.Add(new JsonObject
                        {
                            ["notid"] = n.Id, ["type"] = n.Type, ["dtime_created"] = Stamp(n.Created), ["dtime_seen"] = Stamp(n.Seen),
                            ["dtime_read"] = Stamp(n.Read), ["desc"] = n.Desc, ["referrer_type"] = n.RefType, ["referrer_id"] = n.RefId,
                        });
                    return Json(new JsonObject { ["timestamp"] = Now.ToString(), ["unseen"] = user.Notes.Count(n => n.Seen == null && n.Read == null), ["notifications"] = list });
                }
            });

            app.MapPost(Base + "notifications/{what}/{id:int}", (HttpContext ctx, string what, int id) =>
            {
                if (what != "read" && what != "seen") return Error("Unknown method.", 404);
                var user = SessionUser(st, ctx.Request);
                if (user == null) return Error("User is not logged in.", 406);
                lock (st.Lock)
                {
                    var note = user.Notes.FirstOrDefault(n => n.Id == id);
                    if (note == null) return Error("Unknown notification.", 404);
                    if (what == "read") note.Read ??= DateTime.Now;
                    note.Seen ??= DateTime.Now;
                    return Text("[true]");
                }
            });

            // A problem report about a theater; kept in memory (GET lists them).
            app.MapPost(Base + "theater/alert", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                if (st.Theater(p.Get("theater_uuid")) == null) return Error("Unknown theater.", 400);
                if (p.Get("description") == null || p.Get("email")?.Contains('@') != true) return Error("E-mail and description are required.", 400);
                var user = SessionUser(st, ctx.Request);
                lock (st.Lock)
                {
                    var report = new JsonObject { ["id"] = st.NextId(), ["received"] = DateTime.Now.ToString("s"), ["user"] = user?.Email };
                    foreach (var key in new[] { "first_name", "name", "email", "theater_uuid", "location", "description", "phone" }) report[key] = p.Get(key);
                    st.Reports.Add(report);
                }
                return Text("[true]");
            });
            app.MapGet(Base + "theater/alert", () => { lock (st.Lock) return Json(st.Reports.DeepClone()); });
        }

        static IResult StartSession(Store st, User user, string root)
        {
            string sessid = NewToken(), csrf = NewToken();
            st.Sessions[sessid] = (user, csrf);
            return Json(new JsonObject { ["sessid"] = sessid, ["session_name"] = SessionName, ["token"] = csrf, ["user"] = UserJson(st, user, root) });
        }

        public static User SessionUser(Store st, HttpRequest req)
        {
            lock (st.Lock)
            {
                if (req.Cookies.TryGetValue(SessionName, out var sessid) && st.Sessions.TryGetValue(sessid, out var s)) return s.User;
                var csrf = req.Headers["X-CSRF-Token"].ToString();
                if (csrf.Length > 0 && st.Sessions.Values.FirstOrDefault(x => x.Csrf == csrf) is { User: not null } hit) return hit.User;
            }
            return TokenUser(st, req);
        }

        /// <summary>The user as the app's UserSO reads it.</summary>
        public static JsonObject UserJson(Store st, User u, string root)
        {
            var names = u.Name.Split(' ', 2);
            return new JsonObject
            {
                ["uid"] = u.Sub.ToString(), ["sid"] = u.Sub.ToString(), ["firstname"] = names[0], ["lastname"] = names.Length > 1 ? names[1] : "",
                ["theater"] = u.Theater, ["email"] = u.Email, ["movies"] = new JsonArray(u.Wishlist.Select(i => (JsonNode)i).ToArray()),
                ["actors"] = People(st, u.Actors, root), ["directors"] = People(st, u.Directors, root),
                ["genres"] = new JsonArray(u.Genres.Select(g => st.Term("genre", g)).Where(g => g != null).Select(g => (JsonNode)new JsonObject
                    { ["teid"] = Int(g["teid"]), ["name"] = Str(g["name"]), ["image"] = root + Str(g["image"]) }).ToArray()),
            };
        }

        public static JsonArray People(Store st, IEnumerable<int> ids, string root) =>
            new(ids.Select(st.Person).Where(p => p != null).Select(p => (JsonNode)new JsonObject
                { ["pid"] = Int(p["pid"]), ["name"] = Str(p["name"]), ["image"] = root + Str(p["image"]) }).ToArray());

        static string Stamp(DateTime? t) => t?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
