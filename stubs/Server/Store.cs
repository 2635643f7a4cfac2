// Stand-in for the cinema's servers (content API, user API, identity server, OpenX check):
// the data file and everything the server keeps in memory (users, tokens, lists, reports).
using System.Globalization;
using System.Text.Json.Nodes;

namespace Mitemex.StubServer
{
    public sealed class User
    {
        public Guid Sub = Guid.NewGuid();
        public string Email = "", Password, Name = "", Theater = "", Language = "nl";
        public bool Verified;
        public List<int> Wishlist = new(), Actors = new(), Directors = new(), Genres = new();
        public List<Watched> Watched = new();
        public JsonArray Cards = new(), Tickets = new();
        public List<Note> Notes = new();
    }

    public sealed class Watched { public int Wid, MovieId, Rating; public string Complex; }

    public sealed class Note
    {
        public int Id, RefId;
        public string Type, Desc, RefType;
        public DateTime Created;
        public DateTime? Seen, Read;
    }

    /// <summary>One performance, expanded from a "shows" row of the data file for a day relative to today.</summary>
    public sealed record Show(string Tid, string Mid, int Screen, DateTime At, string Variant, JsonNode Version, JsonNode Sub, JsonNode Format, bool Soldout)
    {
        public string Date => At.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        public string Time => At.ToString("HH:mm", CultureInfo.InvariantCulture);
        public string Prid => $"{Tid}-{Mid}-{At:yyyyMMdd-HHmm}";
        public bool Saleable => !Soldout && At > DateTime.Now;
    }

    public sealed class Store
    {
        public readonly JsonObject Data;
        public readonly object Lock = new();
        public readonly int Started = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public readonly Dictionary<string, User> Users = new(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, (User User, DateTime Expires)> AccessTokens = new();
        public readonly Dictionary<string, User> RefreshTokens = new();
        public readonly Dictionary<string, (User User, string RedirectUri, string ClientId, DateTime Expires)> Codes = new();
        public readonly Dictionary<string, (User User, string Csrf)> Sessions = new();   // user API sessions (cookie)
        public readonly Dictionary<string, User> WebSessions = new();                     // identity server login cookie
        public readonly Dictionary<string, User> PasswordKeys = new();                    // links sent by mail
        public readonly JsonArray Mails = new(), Reports = new();
        int _nextId = 1000;

        public Store(string dataFile)
        {
            Data = JsonNode.Parse(File.ReadAllText(dataFile))!.AsObject();
            foreach (var u in Arr("users"))
            {
                var user = NewUser(Str(u["email"]), Str(u["password"]), Str(u["name"]), Str(u["theater"]), true);
                user.Language = Str(u["language"]) ?? "nl";
                if (u["sub"] != null) user.Sub = Guid.Parse(Str(u["sub"]));
                user.Wishlist.AddRange(Ints(u["wishlist"]));
                user.Actors.AddRange(Ints(u["actors"]));
                user.Directors.AddRange(Ints(u["directors"]));
                user.Genres.AddRange(Ints(u["genres"]));
                foreach (var w in u["watched"]?.AsArray() ?? new JsonArray())
                    user.Watched.Add(new Watched { Wid = NextId(), MovieId = Int(w["movieId"]), Rating = Int(w["rating"]), Complex = Str(w["complexCode"]) });
                foreach (var c in u["cards"]?.AsArray() ?? new JsonArray()) user.Cards.Add(c.DeepClone());
                foreach (var t in u["tickets"]?.AsArray() ?? new JsonArray()) user.Tickets.Add(t.DeepClone());
            }
        }

        public int NextId() => Interlocked.Increment(ref _nextId);
        public JsonArray Arr(string name) => Data[name]?.AsArray() ?? new JsonArray();
        public JsonNode Movie(string mid) => Arr("movies").FirstOrDefault(m => Str(m["mid"]) == mid);
        public JsonNode Theater(string tid) => Arr("theaters").FirstOrDefault(t => Str(t["tid"]) == tid);
        public JsonNode Person(int pid) => Arr("persons").FirstOrDefault(p => Int(p["pid"]) == pid);
        public JsonNode Term(string group, int id) => Data["terms"]?[group]?.AsArray().FirstOrDefault(t => Int(t["teid"]) == id);

        /// <summary>A theater given by id or by name (the app sends ids; the parameter is called a name).</summary>
        public string TheaterId(string idOrName) =>
            Str(Arr("theaters").FirstOrDefault(t => Str(t["tid"]) == idOrName || string.Equals(Str(t["name"]), idOrName, StringComparison.OrdinalIgnoreCase))?["tid"]) ?? idOrName;

        /// <summary>Every performance of the data file, dated from today on (the "days" of a row are offsets from today).</summary>
        public IEnumerable<Show> Shows()
        {
            foreach (var s in Arr("shows"))
            {
                var days = s["days"]!.AsArray();
                var soldout = new HashSet<string>((s["soldout"]?.AsArray() ?? new JsonArray()).Select(Str));
                for (int d = Int(days[0]); d <= Int(days[1]); d++)
                    foreach (var time in s["times"]!.AsArray().Select(Str))
                        yield return new Show(Str(s["tid"]), Str(s["mid"]), Int(s["screen"]), DateTime.Today.AddDays(d).Add(TimeSpan.Parse(time, CultureInfo.InvariantCulture)),
                            Str(s["variant"]), s["version"] ?? new JsonArray(), s["sub"] ?? new JsonArray(), s["format"] ?? new JsonArray(), soldout.Contains($"{d} {time}"));
            }
        }

        public User NewUser(string email, string password, string name, string theater, bool verified)
        {
            var user = new User { Email = email.Trim().ToLowerInvariant(), Password = password, Name = name ?? "", Theater = theater ?? "", Verified = verified };
            foreach (var n in Arr("notifications"))
                user.Notes.Add(new Note
                {
                    Id = NextId(), Type = Str(n["type"]), Desc = Str(n["desc"]), RefType = Str(n["referrer_type"]), RefId = Int(n["referrer_id"]),
                    Created = DateTime.Now.AddHours(-Int(n["hours_ago"])), Read = n["read"]?.GetValue<bool>() == true ? DateTime.Now.AddHours(-1) : null, Seen = n["read"]?.GetValue<bool>() == true ? DateTime.Now.AddHours(-1) : null,
                });
            Users[user.Email] = user;
            return user;
        }

        public string Country(User u) => Str(Theater(u.Theater)?["country"]) ?? "BE";

        /// <summary>Sends a (stored) mail with a link to set the password, as the real servers mail one after register/reset.</summary>
        public void MailPasswordLink(User u, string baseUrl, string subject)
        {
            var key = NewToken();
            PasswordKeys[key] = u;
            Mails.Add(new JsonObject { ["to"] = u.Email, ["subject"] = subject, ["link"] = $"{baseUrl}account/setpassword?key={key}", ["sent"] = DateTime.Now.ToString("s") });
        }

        public static string NewToken() => Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant() + Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant()[..16];

        public static string Str(JsonNode n) =>
            n is null ? null : n is JsonValue v && v.TryGetValue<string>(out var s) ? s : n.ToJsonString();

        public static int Int(JsonNode n) =>
            n is null ? 0 : n is JsonValue v && v.TryGetValue<int>(out var i) ? i : int.TryParse(Str(n), out i) ? i : 0;

        public static IEnumerable<int> Ints(JsonNode n) => n?.AsArray().Select(Int) ?? Enumerable.Empty<int>();

        /// <summary>
        /// Copies a node, turning "@date+N" into the date N days from today (yyyy-MM-dd) and "@datetime+N" into
        /// that moment (yyyy-MM-dd HH:mm:ss), so the data file's dates stay relative to the day it is served.
        /// </summary>
        public static JsonNode Resolve(JsonNode n)
        {
            switch (n)
            {
                case JsonObject o: var ro = new JsonObject(); foreach (var kv in o) ro[kv.Key] = Resolve(kv.Value); return ro;
                case JsonArray a: return new JsonArray(a.Select(Resolve).ToArray());
                case JsonValue v when v.TryGetValue<string>(out var s) && s.StartsWith("@date"):
                    bool full = s.StartsWith("@datetime");
                    int days = int.Parse(s[(full ? 9 : 5)..] is var rest && rest.Length > 0 ? rest : "0", CultureInfo.InvariantCulture);
                    return full ? DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                                : DateTime.Today.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                default: return n?.DeepClone();
            }
        }
    }
}
