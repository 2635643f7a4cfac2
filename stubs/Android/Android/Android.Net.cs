// Stand-in for Mono.Android's android.net (Android.Net): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    /// <summary>An immutable URI reference, parsed like Android's (opaque "mailto:x" and hierarchical "http://h/p?q" forms).</summary>
    public abstract class Uri : Java.Lang.Object, Java.Lang.IComparable
    {
        public static Uri Parse(string uriString) => new StringUri(uriString ?? throw new Java.Lang.NullPointerException("uriString"));
        public static string Encode(string s) => s == null ? null : System.Uri.EscapeDataString(s);
        public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s.Replace('+', ' '));

        public abstract string Scheme { get; }
        public abstract string SchemeSpecificPart { get; }
        public abstract string Authority { get; }
        public abstract string Host { get; }
        public abstract int Port { get; }
        public abstract string Path { get; }
        public abstract string EncodedPath { get; }
        public abstract string Query { get; }
        public abstract string EncodedQuery { get; }
        public abstract string Fragment { get; }
        public abstract IList<string> PathSegments { get; }
        public abstract bool IsHierarchical { get; }
        public abstract string GetQueryParameter(string key);
        public abstract IList<string> GetQueryParameters(string key);
        public abstract ICollection<string> QueryParameterNames { get; }
        public int CompareTo(Java.Lang.Object other) => string.CompareOrdinal(ToString(), other?.ToString());
        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();

        sealed class StringUri : Uri
        {
            readonly string s;
            public StringUri(string s) { this.s = s; }
            public override string ToString() => s;
            int SchemeSep { get { int c = s.IndexOf(':'); int other = s.IndexOfAny(new[] { '/', '?', '#' }); return c > 0 && (other < 0 || c < other) ? c : -1; } }
            public override string Scheme => SchemeSep < 0 ? null : s.Substring(0, SchemeSep);
            string AfterScheme { get { var p = s.Substring(SchemeSep + 1); int h = p.IndexOf('#'); return h < 0 ? p : p.Substring(0, h); } }
            public override string SchemeSpecificPart => Decode(AfterScheme);
            public override bool IsHierarchical => SchemeSep < 0 || AfterScheme.StartsWith("/");
            string RawAuthority
            {
                get
                {
                    var p = AfterScheme;
                    if (!p.StartsWith("//")) return null;
                    int end = p.IndexOfAny(new[] { '/', '?' }, 2);
                    return end < 0 ? p.Substring(2) : p.Substring(2, end - 2);
                }
            }
            public override string Authority => Decode(RawAuthority);
            public override string Host
            {
                get
                {
                    var a = RawAuthority; if (a == null) return null;
                    int at = a.LastIndexOf('@'); if (at >= 0) a = a.Substring(at + 1);
                    int colon = a.LastIndexOf(':'); if (colon >= 0 && !a.EndsWith("]")) a = a.Substring(0, colon);
                    return Decode(a);
                }
            }
            public override int Port
            {
                get
                {
                    var a = RawAuthority; if (a == null) return -1;
                    int colon = a.LastIndexOf(':');
                    return colon >= 0 && int.TryParse(a.Substring(colon + 1), out var p) ? p : -1;
                }
            }
            public override string EncodedPath
            {
                get
                {
                    if (!IsHierarchical) return null;
                    var p = AfterScheme;
                    if (p.StartsWith("//")) { int end = p.IndexOfAny(new[] { '/', '?' }, 2); p = end < 0 ? "" : p.Substring(end); }
                    int q = p.IndexOf('?');
                    return q < 0 ? p : p.Substring(0, q);
                }
            }
            public override string Path => Decode(EncodedPath);
            public override string EncodedQuery { get { if (!IsHierarchical) return null; var p = AfterScheme; int q = p.IndexOf('?'); return q < 0 ? null : p.Substring(q + 1); } }
            public override string Query => Decode(EncodedQuery);
            public override string Fragment { get { int h = s.IndexOf('#'); return h < 0 ? null : Decode(s.Substring(h + 1)); } }
            public override IList<string> PathSegments => (EncodedPath ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Decode).ToList();
            IEnumerable<(string key, string value)> Pairs() =>
                (EncodedQuery ?? "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => { int e = p.IndexOf('='); return e < 0 ? (Decode(p), "") : (Decode(p.Substring(0, e)), Decode(p.Substring(e + 1))); });
            public override string GetQueryParameter(string key)
            {
                if (!IsHierarchical) throw new NotSupportedException("This isn't a hierarchical URI.");
                foreach (var p in Pairs()) if (p.key == key) return p.value;
                return null;
            }
            public override IList<string> GetQueryParameters(string key) => Pairs().Where(p => p.key == key).Select(p => p.value).ToList();
            public override ICollection<string> QueryParameterNames => Pairs().Select(p => p.key).Distinct().ToList();
        }

        public sealed class Builder : Java.Lang.Object
        {
            string scheme, authority, path = "", query, fragment;
            public Builder() { }
            public Uri Build()
            {
                var sb = new System.Text.StringBuilder();
                if (scheme != null) sb.Append(scheme).Append(':');
                if (authority != null) sb.Append("//").Append(authority);
                if (authority != null && path.Length > 0 && !path.StartsWith("/")) sb.Append('/');
                sb.Append(path);
                if (!string.IsNullOrEmpty(query)) sb.Append('?').Append(query);
                if (!string.IsNullOrEmpty(fragment)) sb.Append('#').Append(Encode(fragment));
                return Parse(sb.ToString());
            }
            public override string ToString() => Build().ToString();
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; } = true;
    }

    /// <summary>Connectivity: the stand-in phone is online (the host can set Current to another state, or null for no network).</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public static NetworkInfo Current { get; set; } = new NetworkInfo();
        public NetworkInfo ActiveNetworkInfo => Current;
    }
}
