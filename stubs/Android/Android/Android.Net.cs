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
        public abstract string Path { get; }
        public abstract string EncodedPath { get; }
        public abstract bool IsHierarchical { get; }
        public int CompareTo(Java.Lang.Object other) => string.CompareOrdinal(ToString(), other?.ToString());
        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();

        sealed class StringUri : Uri
        {
            readonly string s;
            public StringUri(string s) { this.s = s; }
            public override string ToString() => s;
            int SchemeSep { get { int c = s.IndexOf(':'); int other = s.IndexOfAny(new[] { '/', '?', '#' }); return c > 0 && (other < 0 || c < other) ? c : -1; } }
            string AfterScheme { get { var p = s.Substring(SchemeSep + 1); int h = p.IndexOf('#'); return h < 0 ? p : p.Substring(0, h); } }
            public override bool IsHierarchical => SchemeSep < 0 || AfterScheme.StartsWith("/");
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
