// Stand-in runtime, no Android counterpart: what android.view.LayoutInflater does with a layout file on a phone (create the views, set their attributes, add the children).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    /// <summary>
    /// Inflates Resources/layout/NAME.xml: platform tags become the stand-in widgets, dotted tags the type of that full
    /// name (ignoring case) among the loaded assemblies, built through (Context, IAttributeSet) or (Context).
    /// </summary>
    internal static class LayoutReader
    {
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly string[] platformNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static readonly object gate = new object();
        static Dictionary<string, Type> viewTypes;
        static int indexedAssemblies;

        internal static View Inflate(LayoutInflater inflater, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var context = inflater.Context ?? root?.Context ?? Android.App.Application.Context;
            var doc = AppResources.Layout(layoutId, out var name);
            var element = doc?.Root;
            if (element != null && element.Name.LocalName == "merge")
            {
                // Android throws an InflateException for a <merge> root without a root and
                // attachToRoot; this stub warns and wraps the children in a FrameLayout instead.
                if (root != null && attachToRoot) { InflateChildren(element, root, context, name, false); return root; }
                StandInRuntime.Warn("layout " + name + " is a <merge> but was inflated without a root to attach to; a FrameLayout holds it");
                var holder = new FrameLayout(context);
                InflateChildren(element, holder, context, name, false);
                return holder;
            }
            View view;
            ViewGroup.LayoutParams lp = null;
            if (element == null) view = new FrameLayout(context);
            else
            {
                view = CreateView(element, context, name);
                if (root != null) lp = LayoutParamsFor(root, new XmlAttributes(element));
                if (lp != null && !attachToRoot) view.LayoutParameters = lp;
                InflateChildren(element, view, context, name, true);
            }
            if (root != null && attachToRoot)
            {
                if (lp != null) root.AddView(view, lp); else root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>Creates and adds the children of an element, then calls the parent's OnFinishInflate (children first, as Android does).</summary>
        static void InflateChildren(XElement element, View parent, Context context, string layout, bool finishInflate)
        {
            foreach (var child in element.Elements())
            {
                string tag = child.Name.LocalName;
                // The tag is dropped, whereas Android gives focus to the enclosing view.
                if (tag == "requestFocus") continue;
                var group = parent as ViewGroup;
                if (group == null) { StandInRuntime.Warn(Where(layout, child) + ": " + parent.GetType().Name + " is not a ViewGroup; its children are left out"); break; }
                if (tag == "include") { Include(child, group, context, layout); continue; }
                // A nested <merge> is skipped with a warning, whereas Android throws an
                // InflateException.
                if (tag == "merge") { StandInRuntime.Warn(Where(layout, child) + ": <merge> must be the root of a layout"); continue; }
                var view = CreateView(child, context, layout);
                var lp = LayoutParamsFor(group, new XmlAttributes(child));
                InflateChildren(child, view, context, layout, true);
                group.AddView(view, lp);
            }
            if (finishInflate) parent.PerformFinishInflate();
        }

        static void Include(XElement include, ViewGroup parent, Context context, string layout)
        {
            int id = AppResources.ReferenceId((string)include.Attribute("layout"));
            // Android throws an InflateException for an <include> without a valid layout
            // reference; here it is skipped with a warning.
            if (id == 0) { StandInRuntime.Warn(Where(layout, include) + ": <include> names no known layout (" + (string)include.Attribute("layout") + ")"); return; }
            var element = AppResources.Layout(id, out var name)?.Root;
            if (element == null) return;
            if (element.Name.LocalName == "merge") { InflateChildren(element, parent, context, name, false); return; }
            var view = CreateView(element, context, name);
            // The include's own layout_* attributes win over those of the included root.
            var overrides = include.Attributes().Where(a => a.Name.NamespaceName == AndroidNs && a.Name.LocalName.StartsWith("layout_", StringComparison.Ordinal)).ToList();
            var merged = element.Attributes().Where(a => !overrides.Any(o => o.Name == a.Name)).Concat(overrides);
            var lp = LayoutParamsFor(parent, new XmlAttributes(merged));
            InflateChildren(element, view, context, name, true);
            var includeId = include.Attribute(XName.Get("id", AndroidNs));
            if (includeId != null) view.Id = AppResources.ViewId(includeId.Value);
            var visibility = include.Attribute(XName.Get("visibility", AndroidNs));
            if (visibility != null) view.Visibility = Visibility(visibility.Value);
            parent.AddView(view, lp);
        }

        static string Where(string layout, XElement e) => "layout/" + layout + ".xml line " + ((IXmlLineInfo)e).LineNumber;

        /// <summary>Creates the view of one element and applies its attributes.</summary>
        static View CreateView(XElement element, Context context, string layout)
        {
            string tag = element.Name.LocalName;
            if (tag == "view") tag = (string)element.Attribute("class") ?? tag;
            var attrs = new XmlAttributes(element);
            Type type;
            if (tag == "fragment")
            {
                StandInRuntime.Warn(Where(layout, element) + ": <fragment> tags are not run; an empty FrameLayout holds its place");
                type = typeof(FrameLayout);
            }
            else
            {
                type = ViewType(tag);
                if (type == null)
                {
                    // An unknown class is replaced by a FrameLayout (when the element has
                    // children) or a plain View, unlike Android, which throws an InflateException.
                    type = element.HasElements ? typeof(FrameLayout) : typeof(View);
                    StandInRuntime.Warn(Where(layout, element) + ": no view class '" + tag + "'; a " + type.Name + " takes its place");
                }
            }
            View view;
            try
            {
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs })
                    : (View)(type.GetConstructor(new[] { typeof(Context) }) ?? throw new MissingMethodException(type.FullName + " has no (Context, IAttributeSet) or (Context) constructor")).Invoke(new object[] { context });
            }
            catch (TargetInvocationException e) { throw new InvalidOperationException(Where(layout, element) + ": error inflating class " + tag + ": " + e.InnerException?.Message, e.InnerException); }
            Apply(view, attrs);
            return view;
        }

        /// <summary>The view class of a tag: a platform widget by its short name, or a full class name (Java or .NET spelling, ignoring case) among the loaded assemblies.</summary>
        static Type ViewType(string tag)
        {
            if (tag.IndexOf('.') < 0)
            {
                foreach (var ns in platformNamespaces)
                {
                    var t = typeof(View).Assembly.GetType(ns + tag);
                    if (t != null && typeof(View).IsAssignableFrom(t)) return t;
                }
                return null;
            }
            lock (gate)
            {
                var key = tag.ToLowerInvariant();
                if (viewTypes != null && viewTypes.TryGetValue(key, out var found)) return found;
                var assemblies = AppResources.Assemblies().ToList();
                if (viewTypes != null && assemblies.Count == indexedAssemblies) return null;
                viewTypes = new Dictionary<string, Type>();
                foreach (var t in assemblies.SelectMany(AppResources.TypesOf))
                    if (typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.FullName != null)
                        viewTypes[t.FullName.Replace('+', '.').ToLowerInvariant()] = t;
                indexedAssemblies = assemblies.Count;
                if (viewTypes.TryGetValue(key, out found)) return found;
                // A Java package a binding renamed (com.facebook... is Xamarin.Facebook...): the one type ending in the same tail.
                var parts = key.Split('.');
                for (int skip = 1; skip <= parts.Length - 2; skip++)
                {
                    var tail = "." + string.Join(".", parts, skip, parts.Length - skip);
                    var matches = viewTypes.Where(kv => kv.Key.EndsWith(tail, StringComparison.Ordinal)).Select(kv => kv.Value).Distinct().ToList();
                    if (matches.Count == 1) return viewTypes[key] = matches[0];
                    if (matches.Count > 1) break;
                }
                return null;
            }
        }

        /// <summary>Sets what the element's android: attributes say: id, tag, visibility, enabled, text, hint, orientation, checked, stub layout.</summary>
        static void Apply(View view, XmlAttributes attrs)
        {
            string Attr(string name) => attrs.GetAttributeValue(AndroidNs, name);
            var v = Attr("id");
            if (v != null) view.Id = AppResources.ViewId(v);
            v = Attr("tag");
            if (v != null) view.Tag = new Java.Lang.String(Text(view, v));
            v = Attr("enabled");
            if (v != null) view.Enabled = v != "false";
            if (view is TextView text)
            {
                v = Attr("text");
                if (v != null) text.Text = Text(view, v);
                v = Attr("hint");
                if (v != null) text.Hint = Text(view, v);
            }
            if (view is LinearLayout linear && (v = Attr("orientation")) != null)
                linear.Orientation = v == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            if (view is CompoundButton compound && (v = Attr("checked")) != null) compound.Checked = v == "true";
            if (view is ViewStub stub)
            {
                stub.LayoutResource = AppResources.ReferenceId(Attr("layout"));
                if ((v = Attr("inflatedId")) != null) stub.InflatedId = AppResources.ViewId(v);
            }
            v = Attr("visibility");
            if (v != null) view.Visibility = Visibility(v);
        }

        static ViewStates Visibility(string value) => value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        /// <summary>A text attribute: a literal, or @string/name from the values.</summary>
        static string Text(View view, string value)
        {
            if (value.StartsWith("@string/", StringComparison.Ordinal))
            {
                int id = AppResources.ReferenceId(value);
                if (id != 0) return view.Resources.GetString(id);
                StandInRuntime.Warn("the app's Resource.String has no '" + value.Substring(8) + "'");
                return "";
            }
            return value.StartsWith("\\@", StringComparison.Ordinal) ? value.Substring(1) : value;
        }

        /// <summary>Layout params of the parent's kind (GenerateLayoutParams) with the element's size, margins, weight and gravity.</summary>
        static ViewGroup.LayoutParams LayoutParamsFor(ViewGroup parent, XmlAttributes attrs)
        {
            string Attr(string name) => attrs.GetAttributeValue(AndroidNs, name);
            var lp = parent.GenerateLayoutParams(attrs);
            lp.Width = Size(Attr("layout_width"));
            lp.Height = Size(Attr("layout_height"));
            if (lp is ViewGroup.MarginLayoutParams m)
            {
                int all = Pixels(Attr("layout_margin"), 0);
                m.LeftMargin = Pixels(Attr("layout_marginLeft") ?? Attr("layout_marginStart"), all);
                m.TopMargin = Pixels(Attr("layout_marginTop"), all);
                m.RightMargin = Pixels(Attr("layout_marginRight") ?? Attr("layout_marginEnd"), all);
                m.BottomMargin = Pixels(Attr("layout_marginBottom"), all);
            }
            var gravity = Attr("layout_gravity");
            if (lp is LinearLayout.LayoutParams linear)
            {
                if (AppResources.Convert("float", Attr("layout_weight")) is float weight) linear.Weight = weight;
                if (gravity != null) linear.Gravity = Gravity(gravity);
            }
            if (lp is FrameLayout.LayoutParams frame && gravity != null) frame.Gravity = Gravity(gravity);
            return lp;
        }

        static int Size(string value)
        {
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            return Pixels(value, ViewGroup.LayoutParams.WrapContent);
        }

        static int Pixels(string value, int fallback) => value != null && AppResources.Convert("dimen", value) is float px ? (int)(px + 0.5f) : fallback;

        static GravityFlags Gravity(string value)
        {
            var flags = new Dictionary<string, int>
            {
                ["top"] = 48, ["bottom"] = 80, ["left"] = 3, ["right"] = 5, ["start"] = 8388611, ["end"] = 8388613,
                ["center_vertical"] = 16, ["center_horizontal"] = 1, ["center"] = 17, ["fill"] = 119, ["fill_vertical"] = 112, ["fill_horizontal"] = 7,
            };
            int g = 0;
            foreach (var part in value.Split('|')) if (flags.TryGetValue(part.Trim(), out var f)) g |= f;
            return (GravityFlags)g;
        }
    }

    /// <summary>The attributes of one layout element, as custom views read them in their constructors.</summary>
    internal sealed class XmlAttributes : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> list;

        public XmlAttributes(XElement element) : this(element.Attributes()) { }
        public XmlAttributes(IEnumerable<XAttribute> attributes) { list = attributes.Where(a => !a.IsNamespaceDeclaration).ToList(); }

        public int AttributeCount => list.Count;
        public string GetAttributeName(int index) => index >= 0 && index < list.Count ? list[index].Name.LocalName : null;
        public string GetAttributeValue(int index) => index >= 0 && index < list.Count ? list[index].Value : null;

        /// <summary>The attribute of that name in that namespace; with no namespace (or no match in it), the app's attribute of that name, else any.</summary>
        public string GetAttributeValue(string namespaceURI, string name)
        {
            XAttribute found = null;
            if (!string.IsNullOrEmpty(namespaceURI)) found = list.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == namespaceURI);
            // With a namespace given but not matched, this stub falls back to the same name in
            // another namespace, unlike Android, where getAttributeValue returns null for an
            // attribute outside the requested namespace.
            if (found == null) found = list.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName != LayoutReader.AndroidNs) ?? list.FirstOrDefault(a => a.Name.LocalName == name);
            return found?.Value;
        }

        public bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue) =>
            AppResources.Convert("bool", GetAttributeValue(namespaceURI, attribute)) is bool b ? b : defaultValue;
        public int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue) =>
            AppResources.Convert("int", GetAttributeValue(namespaceURI, attribute)) is int i ? i : defaultValue;
        public float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue) =>
            AppResources.Convert("float", GetAttributeValue(namespaceURI, attribute)) is float f ? f : defaultValue;
        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            int id = AppResources.ReferenceId(GetAttributeValue(namespaceURI, attribute));
            return id != 0 ? id : defaultValue;
        }
        public string IdAttribute => GetAttributeValue(LayoutReader.AndroidNs, "id");
        public string ClassAttribute => list.FirstOrDefault(a => a.Name == "class")?.Value;
        public string StyleAttribute => list.FirstOrDefault(a => a.Name == "style")?.Value;
    }
}
