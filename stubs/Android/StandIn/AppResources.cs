// Stand-in runtime, no Android counterpart: what aapt and the resource table do on a phone (the app's R class by reflection, Resources/values/*.xml, layout files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;
using Path = System.IO.Path;
using Android.Util;

namespace Android.StandIn
{
    /// <summary>
    /// Resource names and ids from the app's Resource class (found by reflection: a type named Resource with nested
    /// Layout and Id classes, outside Mono.Android), values from the values files, and the layout files.
    /// </summary>
    internal static class AppResources
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, string> kindOfClass = new Dictionary<string, string>
        {
            ["Animation"] = "anim", ["Attribute"] = "attr", ["Boolean"] = "bool", ["Dimension"] = "dimen",
            ["Integer"] = "integer", ["Style"] = "style", ["Animator"] = "animator",
        };
        static Type resourceClass;
        static Dictionary<string, Dictionary<string, int>> ids;           // kind -> name -> id
        static Dictionary<int, List<(string kind, string name)>> names;  // id -> kinds and names
        static readonly Dictionary<string, int> syntheticIds = new Dictionary<string, int>();
        static readonly Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>();
        static readonly Dictionary<string, XDocument> layouts = new Dictionary<string, XDocument>();
        static bool referencesLoaded;

        internal static string ResourcesDir { get; private set; }

        internal static void Load(string resourcesDir)
        {
            lock (gate)
            {
                ResourcesDir = resourcesDir;
                values.Clear();
                layouts.Clear();
                // Only the unqualified Resources/values folder is read, so qualified folders such
                // as values-night or values-fr are never consulted, unlike Android, which picks
                // among them by configuration.
                var dir = Path.Combine(resourcesDir ?? "", "values");
                if (!Directory.Exists(dir)) { StandInRuntime.Warn("no values folder " + dir); return; }
                foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    XDocument doc;
                    try { doc = XDocument.Load(file); }
                    catch (Exception e) { StandInRuntime.Warn("cannot read " + file + ": " + e.Message); continue; }
                    foreach (var e in doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
                    {
                        string kind = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
                        string name = (string)e.Attribute("name");
                        if (kind == null || name == null) continue;
                        if (!values.TryGetValue(kind, out var map)) values[kind] = map = new Dictionary<string, string>();
                        map[name] = kind == "string" ? Unescape(e.Value) : e.Value.Trim();
                    }
                }
            }
        }

        /// <summary>The loaded assemblies that may hold app or library types (the entry assembly's references are loaded once).</summary>
        internal static IEnumerable<Assembly> Assemblies()
        {
            if (!referencesLoaded)
            {
                referencesLoaded = true;
                var entry = Assembly.GetEntryAssembly();
                if (entry != null)
                    foreach (var n in entry.GetReferencedAssemblies())
                        try { Assembly.Load(n); } catch (Exception) { }
            }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a =>
            {
                if (a.IsDynamic) return false;
                var n = a.GetName().Name;
                return !(n.StartsWith("System", StringComparison.Ordinal) || n.StartsWith("Microsoft.", StringComparison.Ordinal)
                    || n == "mscorlib" || n == "netstandard" || n.StartsWith("xunit", StringComparison.Ordinal));
            });
        }

        internal static Type[] TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        /// <summary>Reads the app's Resource class once it is loaded; false while it is not.</summary>
        static bool EnsureIds()
        {
            if (ids != null) return true;
            var platform = typeof(Android.Views.View).Assembly;
            var r = Assemblies().Where(a => a != platform).SelectMany(TypesOf)
                .FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null && t.GetNestedType("Id") != null);
            if (r == null) return false;
            var byKind = new Dictionary<string, Dictionary<string, int>>();
            var byId = new Dictionary<int, List<(string, string)>>();
            foreach (var nested in r.GetNestedTypes())
            {
                if (nested.Name == "Styleable") continue;
                string kind = kindOfClass.TryGetValue(nested.Name, out var k) ? k : nested.Name.ToLowerInvariant();
                var map = byKind[kind] = new Dictionary<string, int>();
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (f.FieldType != typeof(int)) continue;
                    int id = (int)f.GetValue(null);
                    map[f.Name] = id;
                    if (!byId.TryGetValue(id, out var list)) byId[id] = list = new List<(string, string)>();
                    list.Add((kind, f.Name));
                }
            }
            resourceClass = r;
            names = byId;
            ids = byKind;
            return true;
        }

        /// <summary>The id of a resource by kind ("layout", "id", "string"...) and name (exact, else ignoring case); 0 if none.</summary>
        internal static int IdOf(string kind, string name)
        {
            lock (gate)
            {
                if (!EnsureIds() || !ids.TryGetValue(kind, out var map)) return 0;
                if (map.TryGetValue(name, out var id)) return id;
                // A name that differs only in case still matches in this stub, unlike Android,
                // where resource names are case-sensitive.
                foreach (var kv in map) if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
                return 0;
            }
        }

        /// <summary>The name of an id of the given kind (any kind if null); null if none.</summary>
        internal static string NameOf(int id, string kind = null)
        {
            lock (gate)
            {
                if (EnsureIds() && names.TryGetValue(id, out var list))
                    foreach (var e in list) if (kind == null || e.kind == kind) return e.name;
                if (kind == null || kind == "id")
                {
                    foreach (var kv in syntheticIds) if (kv.Value == id) return kv.Key;
                    foreach (var f in typeof(Android.Resource.Id).GetFields()) if (f.FieldType == typeof(int) && (int)f.GetValue(null) == id) return "android:" + f.Name.ToLowerInvariant();
                }
                return null;
            }
        }

        /// <summary>
        /// The name of the attribute at an index of a styleable array: from Resource.Attribute by its id, else from the
        /// Resource.Styleable constant ARRAY_NAME = index (android_NAME for platform attributes); null if none.
        /// </summary>
        internal static string AttributeName(int[] styleable, int index)
        {
            if (styleable == null || index < 0 || index >= styleable.Length) return null;
            var name = NameOf(styleable[index], "attr");
            if (name != null) return name;
            Type styleables;
            lock (gate) { if (!EnsureIds()) return null; styleables = resourceClass.GetNestedType("Styleable"); }
            var fields = styleables?.GetFields(BindingFlags.Public | BindingFlags.Static);
            var array = fields?.FirstOrDefault(f => f.FieldType == typeof(int[]) && ReferenceEquals(f.GetValue(null), styleable));
            if (array == null) return null;
            var constant = fields.FirstOrDefault(f => f.FieldType == typeof(int) && f.Name.StartsWith(array.Name + "_", StringComparison.Ordinal) && (int)f.GetValue(null) == index);
            if (constant == null) return null;
            name = constant.Name.Substring(array.Name.Length + 1);
            return name.StartsWith("android_", StringComparison.Ordinal) ? name.Substring(8) : name;
        }

        /// <summary>The view id a layout names: @+id/x and @id/x through Resource.Id, @android:id/x through Android.Resource.Id; ids the R class lacks get a made-up id.</summary>
        internal static int ViewId(string reference)
        {
            if (string.IsNullOrEmpty(reference)) return Android.Views.View.NoId;
            string r = reference.TrimStart('@').TrimStart('+');
            bool platform = r.StartsWith("android:", StringComparison.Ordinal);
            if (platform) r = r.Substring(8);
            if (r.StartsWith("id/", StringComparison.Ordinal)) r = r.Substring(3);
            else if (int.TryParse(reference, out var literal)) return literal;
            if (platform)
            {
                foreach (var f in typeof(Android.Resource.Id).GetFields())
                    if (f.FieldType == typeof(int) && string.Equals(f.Name, r, StringComparison.OrdinalIgnoreCase)) return (int)f.GetValue(null);
            }
            else
            {
                int id = IdOf("id", r);
                if (id != 0) return id;
            }
            string key = (platform ? "android:" : "") + r;
            lock (gate)
            {
                if (!syntheticIds.TryGetValue(key, out var made))
                {
                    // On Android every @+id/x gets its id in R at build time; here an id the R
                    // class lacks gets one made up per key, counting up from 0x7e000001 (the first
                    // gets 0x7e000001, the second 0x7e000002).
                    syntheticIds[key] = made = 0x7e000001 + syntheticIds.Count;
                    StandInRuntime.Warn("the app's Resource.Id has no '" + key + "'; it gets a made-up id");
                }
                return made;
            }
        }

        /// <summary>The id a "@kind/name" reference names; 0 if none.</summary>
        internal static int ReferenceId(string reference)
        {
            if (reference == null || !reference.StartsWith("@", StringComparison.Ordinal)) return 0;
            var r = reference.Substring(1).TrimStart('+');
            int slash = r.IndexOf('/');
            if (slash <= 0 || r.StartsWith("android:", StringComparison.Ordinal)) return 0;
            string kind = r.Substring(0, slash), name = r.Substring(slash + 1);
            return kind == "id" ? ViewId(reference) : IdOf(kind, name);
        }

        /// <summary>The value behind an id from the values files, typed as Resources hands it out; null if there is none.</summary>
        internal static object Value(int id)
        {
            List<(string kind, string name)> list;
            lock (gate) { if (!EnsureIds() || !names.TryGetValue(id, out list)) return null; }
            foreach (var (kind, name) in list)
            {
                string raw;
                lock (gate) { if (!values.TryGetValue(kind, out var map) || !map.TryGetValue(name, out raw)) continue; }
                var v = Convert(kind, raw);
                if (v != null) return v;
            }
            // A drawable file (Resources/<kind>/<name>.xml): a <transition> of colour items is a TransitionDrawable.
            foreach (var (kind, name) in list)
            {
                var file = Path.Combine(ResourcesDir ?? "", kind, name + ".xml");
                // Only a <transition> file of colour items becomes a drawable here; any other
                // drawable file gives null, unlike Android, which inflates many kinds of drawable
                // XML.
                if (File.Exists(file) && XDocument.Load(file).Root is XElement root && root.Name.LocalName == "transition")
                    return new Android.Graphics.Drawables.TransitionDrawable(root.Elements().Select(e =>
                        (Android.Graphics.Drawables.Drawable)new Android.Graphics.Drawables.ColorDrawable(Convert("color", (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == "drawable")) as Color? ?? Color.Transparent)).ToArray());
            }
            return null;
        }

        /// <summary>Warns once that an id has no value.</summary>
        internal static void ReportMissing(int id)
        {
            var name = NameOf(id);
            string kind = null;
            lock (gate) if (names != null && names.TryGetValue(id, out var list)) kind = list[0].kind;
            StandInRuntime.Warn(name == null ? "no resource with id 0x" + id.ToString("x8") : "no value for @" + kind + "/" + name + " in values/*.xml; a default is used");
        }

        /// <summary>Turns a resource text into a value of a kind ("string", "bool", "int"/"integer", "float", "dimen"/"dimension" in pixels, "color"), following @kind/name references; null if it can't.</summary>
        internal static object Convert(string kind, string raw)
        {
            for (int depth = 0; raw != null && raw.StartsWith("@", StringComparison.Ordinal) && depth < 10; depth++)
            {
                if (raw.StartsWith("@android:color/", StringComparison.Ordinal))
                {
                    // Only white, black and transparent are known among the platform colours, so
                    // any other @android:color/ name gives null, unlike Android, which defines
                    // many more.
                    switch (raw.Substring(15)) { case "white": return Color.White; case "black": return Color.Black; case "transparent": return Color.Transparent; default: return null; }
                }
                var r = raw.Substring(1);
                int slash = r.IndexOf('/');
                if (slash <= 0) return null;
                string refKind = r.Substring(0, slash), refName = r.Substring(slash + 1);
                lock (gate) { raw = values.TryGetValue(refKind, out var map) && map.TryGetValue(refName, out var v) ? v : null; }
            }
            // A ?attr theme reference gives null in this stub, unlike Android, which resolves it
            // against the current theme.
            if (raw == null || raw.StartsWith("?", StringComparison.Ordinal)) return null;
            var inv = CultureInfo.InvariantCulture;
            switch (kind)
            {
                case "string": return raw;
                case "bool": return bool.TryParse(raw.Trim(), out var b) ? (object)b : null;
                case "int":
                case "integer":
                    raw = raw.Trim();
                    if (raw.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && int.TryParse(raw.Substring(2), NumberStyles.HexNumber, inv, out var hex)) return hex;
                    return int.TryParse(raw, NumberStyles.Integer, inv, out var i) ? (object)i : null;
                case "float": return float.TryParse(raw.Trim(), NumberStyles.Float, inv, out var f) ? (object)f : null;
                case "dimen":
                case "dimension": return Dimension(raw.Trim());
                case "color": return ParseColor(raw.Trim());
                default: return raw;
            }
        }

        static object Dimension(string raw)
        {
            var units = new[] { ("dip", ComplexUnitType.Dip), ("dp", ComplexUnitType.Dip), ("sp", ComplexUnitType.Sp), ("px", ComplexUnitType.Px), ("pt", (ComplexUnitType)3), ("in", (ComplexUnitType)4), ("mm", (ComplexUnitType)5) };
            var metrics = Resources.System.DisplayMetrics;
            foreach (var (suffix, unit) in units)
                if (raw.EndsWith(suffix, StringComparison.Ordinal) && float.TryParse(raw.Substring(0, raw.Length - suffix.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out var n))
                    return TypedValue.ApplyDimension(unit, n, metrics);
            return float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out var px) ? (object)px : null;
        }

        static object ParseColor(string raw)
        {
            if (!raw.StartsWith("#", StringComparison.Ordinal) || !uint.TryParse(raw.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return null;
            switch (raw.Length - 1)
            {
                case 3: return new Color((int)(0xff000000 | ((v >> 8) & 15) * 0x110000 | ((v >> 4) & 15) * 0x1100 | (v & 15) * 0x11));
                case 4: return new Color((int)(((v >> 12) & 15) * 0x11000000 | ((v >> 8) & 15) * 0x110000 | ((v >> 4) & 15) * 0x1100 | (v & 15) * 0x11));
                case 6: return new Color(unchecked((int)(0xff000000 | v)));
                case 8: return new Color(unchecked((int)v));
                default: return null;
            }
        }

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            var sb = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
            }
            return sb.ToString();
        }

        /// <summary>The layout file for a layout id, parsed (null, with a warning, if the id or the file is unknown).</summary>
        internal static XDocument Layout(int layoutId, out string name)
        {
            var layout = name = NameOf(layoutId, "layout");
            if (layout == null) { StandInRuntime.Warn("no layout with id 0x" + layoutId.ToString("x8") + " in the app's Resource.Layout; an empty FrameLayout is used"); return null; }
            var dir = Path.Combine(ResourcesDir ?? "", "layout");
            string file = Path.Combine(dir, name + ".xml");
            if (!File.Exists(file) && Directory.Exists(dir))
                file = Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), layout, StringComparison.OrdinalIgnoreCase)) ?? file;
            lock (gate) if (layouts.TryGetValue(file, out var cached)) return cached;
            if (!File.Exists(file)) { StandInRuntime.Warn("no layout file " + file + "; an empty FrameLayout is used"); return null; }
            var doc = XDocument.Load(file, LoadOptions.SetLineInfo);
            lock (gate) layouts[file] = doc;
            return doc;
        }
    }
}
