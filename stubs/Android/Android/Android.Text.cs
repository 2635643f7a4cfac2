// Stand-in for Mono.Android's android.text and its sub-packages (Android.Text, .Style, .Method, .Format, .Util): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassPhone = 3, TextVariationEmailAddress = 32, TextVariationPassword = 128, TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
    }

    [Flags]
    public enum SpanTypes { InclusiveExclusive = 17, ExclusiveExclusive = 33 }

    [Flags]
    public enum FromHtmlOptions { ModeLegacy = 0 }

    public interface INoCopySpan : IJavaObject { }

    public interface ITextWatcher : INoCopySpan
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public interface IGetChars : ICharSequence { }

    public interface ISpanned : ICharSequence
    {
        int GetSpanEnd(Java.Lang.Object tag);
        SpanTypes GetSpanFlags(Java.Lang.Object tag);
        Java.Lang.Object[] GetSpans(int start, int end, Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int NextSpanTransition(int start, int limit, Class type);
    }

    public interface ISpannable : ISpanned
    {
        void RemoveSpan(Java.Lang.Object what);
        void SetSpan(Java.Lang.Object what, int start, int end, [GeneratedEnum] SpanTypes flags);
    }

    public interface IEditable : IGetChars, ISpannable, IAppendable
    {
        IEditable Append(ICharSequence text);
        IEditable Append(char text);
        void Clear();
        void ClearSpans();
        IEditable Delete(int st, int en);
        IEditable Insert(int where, ICharSequence text);
        IEditable Replace(int st, int en, ICharSequence text);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    /// <summary>Text with spans: the characters and a list of (span, start, end, flags).</summary>
    public abstract class SpannableStringInternal : Java.Lang.Object, ISpannable
    {
        protected sealed class Entry { public Java.Lang.Object What; public int Start; public int End; public SpanTypes Flags; }
        protected System.Text.StringBuilder text;
        protected readonly List<Entry> spans = new List<Entry>();

        protected SpannableStringInternal(string source) { text = new System.Text.StringBuilder(source ?? ""); }
        protected SpannableStringInternal(ICharSequence source, int start, int end)
        {
            string s = source?.ToString() ?? "";
            text = new System.Text.StringBuilder(s.Substring(start, end - start));
            if (source is ISpanned sp)
                foreach (var o in sp.GetSpans(start, end, null))
                {
                    int st = System.Math.Max(sp.GetSpanStart(o), start) - start, en = System.Math.Min(sp.GetSpanEnd(o), end) - start;
                    spans.Add(new Entry { What = o, Start = st, End = en, Flags = sp.GetSpanFlags(o) });
                }
        }

        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(this, start, end);
        public override string ToString() => text.ToString();
        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public virtual void SetSpan(Java.Lang.Object what, int start, int end, [GeneratedEnum] SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
            var e = spans.Find(x => x.What == what);
            if (e == null) spans.Add(new Entry { What = what, Start = start, End = end, Flags = flags });
            else { e.Start = start; e.End = end; e.Flags = flags; }
        }
        public virtual void RemoveSpan(Java.Lang.Object what) { spans.RemoveAll(x => x.What == what); }
        public int GetSpanStart(Java.Lang.Object tag) => spans.Find(x => x.What == tag)?.Start ?? -1;
        public int GetSpanEnd(Java.Lang.Object tag) => spans.Find(x => x.What == tag)?.End ?? -1;
        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => spans.Find(x => x.What == tag)?.Flags ?? 0;
        public Java.Lang.Object[] GetSpans(int start, int end, Class type) =>
            spans.Where(x => x.Start <= end && x.End >= start && (type == null || type.Type.IsInstanceOfType(x.What))).Select(x => x.What).ToArray();
        public int NextSpanTransition(int start, int limit, Class type)
        {
            int next = limit;
            foreach (var x in spans)
            {
                if (type != null && !type.Type.IsInstanceOfType(x.What)) continue;
                if (x.Start > start && x.Start < next) next = x.Start;
                if (x.End > start && x.End < next) next = x.End;
            }
            return next;
        }
    }

    public class SpannableString : SpannableStringInternal, ISpannable, IGetChars
    {
        public SpannableString(string source) : base(source) { }
        public SpannableString(ICharSequence source) : base(source, 0, source?.Length() ?? 0) { }
        internal SpannableString(ICharSequence source, int start, int end) : base(source, start, end) { }
    }

    public sealed class SpannedString : SpannableStringInternal, ISpanned, IGetChars
    {
        public SpannedString(ICharSequence source) : base(source, 0, source?.Length() ?? 0) { }
        internal SpannedString(string text, IEnumerable<(Java.Lang.Object what, int start, int end)> marks) : base(text)
        {
            foreach (var m in marks) spans.Add(new Entry { What = m.what, Start = m.start, End = m.end, Flags = SpanTypes.ExclusiveExclusive });
        }
    }

    public class SpannableStringBuilder : SpannableStringInternal, IEditable
    {
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(ICharSequence text) : base(text, 0, text?.Length() ?? 0) { }

        public IEditable Replace(int st, int en, ICharSequence tb)
        {
            string ins = tb?.ToString() ?? "";
            int delta = ins.Length - (en - st);
            text.Remove(st, en - st).Insert(st, ins);
            // Span ends move without regard to their Flags, and no ITextWatcher spans are told of
            // the change; Android's SpannableStringBuilder does both. At an insert point (st ==
            // en), a start there moves right and an end there grows: span (2,5) with three
            // characters inserted at 5 becomes (2,8).
            foreach (var s in spans.ToArray())
            {
                if (s.Start >= en) s.Start += delta; else if (s.Start > st) s.Start = st;
                if (s.End >= en) s.End += delta; else if (s.End > st) s.End = st + ins.Length;
            }
            if (tb is ISpanned sp)
                foreach (var o in sp.GetSpans(0, ins.Length, null))
                    spans.Add(new Entry { What = o, Start = st + sp.GetSpanStart(o), End = st + sp.GetSpanEnd(o), Flags = sp.GetSpanFlags(o) });
            return this;
        }
        public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);
        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(""));
        public IEditable Append(ICharSequence text) => Replace(Length(), Length(), text);
        public IEditable Append(char text) => Replace(Length(), Length(), new Java.Lang.String(text.ToString()));
        public void Clear() { Replace(0, Length(), new Java.Lang.String("")); }
        public void ClearSpans() { spans.Clear(); }
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>Reads the text of simple HTML: tags give line breaks, bold/italic/underline and link spans; entities are decoded.</summary>
        public static ISpanned FromHtml(string source, [GeneratedEnum] FromHtmlOptions flags)
        {
            var sb = new System.Text.StringBuilder();
            var marks = new List<(Java.Lang.Object, int, int)>();
            var open = new Stack<(string tag, int start, string href)>();
            int i = 0;
            source = source ?? "";
            while (i < source.Length)
            {
                char c = source[i];
                if (c == '<')
                {
                    int close = source.IndexOf('>', i);
                    if (close < 0) { sb.Append(source.Substring(i)); break; }
                    string tag = source.Substring(i + 1, close - i - 1).Trim();
                    i = close + 1;
                    bool end = tag.StartsWith("/");
                    string name = Regex.Match(tag.TrimStart('/'), "^[a-zA-Z0-9]+").Value.ToLowerInvariant();
                    if (name == "br") { sb.Append('\n'); continue; }
                    if ((name == "p" || name == "div") && sb.Length > 0 && (end || sb[sb.Length - 1] != '\n')) { sb.Append(end ? "\n\n" : "\n"); continue; }
                    if (!end)
                    {
                        string href = null;
                        var m = Regex.Match(tag, "href\\s*=\\s*(\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);
                        if (m.Success) href = System.Net.WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
                        if (!tag.EndsWith("/")) open.Push((name, sb.Length, href));
                    }
                    else
                    {
                        var items = open.ToArray();
                        int idx = Array.FindIndex(items, x => x.tag == name);
                        if (idx < 0) continue;
                        for (int k = 0; k <= idx; k++)
                        {
                            var o = open.Pop();
                            if (k < idx) continue;
                            Java.Lang.Object span = null;
                            // Only a, b, strong, i, em and u make spans, and br, p and div make
                            // breaks; other tags such as h1, font or img are dropped with no
                            // effect, whereas Android's Html.fromHtml styles them.
                            switch (o.tag)
                            {
                                case "a": if (o.href != null) span = new URLSpan(o.href); break;
                                case "b": case "strong": span = new StyleSpan(TypefaceStyle.Bold); break;
                                case "i": case "em": span = new StyleSpan(TypefaceStyle.Italic); break;
                                case "u": span = new UnderlineSpan(); break;
                            }
                            if (span != null) marks.Add((span, o.start, sb.Length));
                        }
                    }
                }
                else if (char.IsWhiteSpace(c))
                {
                    if (sb.Length > 0 && !char.IsWhiteSpace(sb[sb.Length - 1])) sb.Append(' ');
                    i++;
                }
                else
                {
                    int next = source.IndexOfAny(new[] { '<', ' ', '\n', '\r', '\t' }, i);
                    if (next < 0) next = source.Length;
                    sb.Append(System.Net.WebUtility.HtmlDecode(source.Substring(i, next - i)));
                    i = next;
                }
            }
            string text = sb.ToString();
            // Trailing newlines and spaces are cut, and spans are clipped to the cut. For
            // "<p>Hi</p>", the opening p adds nothing while the builder is empty, the closing p
            // adds "\n\n", and the result is "Hi". Android's Html.fromHtml keeps such trailing
            // line breaks.
            int trimmed = text.TrimEnd('\n', ' ').Length;
            var clipped = marks.Select(m => (m.Item1, System.Math.Min(m.Item2, trimmed), System.Math.Min(m.Item3, trimmed)));
            return new SpannedString(text.Substring(0, trimmed), clipped.ToList());
        }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public TextPaint(Paint p) : base(p) { }
        public Color LinkColor { get; set; }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(TextPaint textPaint);
    }

    public class UnderlineSpan : CharacterStyle
    {
        public UnderlineSpan() { }
        public override void UpdateDrawState(TextPaint ds) { ds.UnderlineText = true; }
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public ForegroundColorSpan(int color) { ForegroundColor = new Color(color); }
        public Color ForegroundColor { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.Color = ForegroundColor; }
    }

    public class RelativeSizeSpan : MetricAffectingSpan
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }
        public float SizeChange { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.TextSize *= SizeChange; }
        public override void UpdateMeasureState(TextPaint ds) { ds.TextSize *= SizeChange; }
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.SetTypeface(Typeface.Create(ds.Typeface, Style)); }
        public override void UpdateMeasureState(TextPaint paint) { paint.SetTypeface(Typeface.Create(paint.Typeface, Style)); }
    }

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public string Family { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.SetTypeface(Typeface.Create(Family, TypefaceStyle.Normal)); }
        public override void UpdateMeasureState(TextPaint paint) { paint.SetTypeface(Typeface.Create(Family, TypefaceStyle.Normal)); }
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        public override void UpdateDrawState(TextPaint ds) { ds.Color = ds.LinkColor; ds.UnderlineText = true; }
    }

    /// <summary>
    /// Has no OnClick here, so a URLSpan opens nothing; Android's URLSpan opens its URL with an
    /// ACTION_VIEW intent when clicked.
    /// </summary>
    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }
    public interface ITransformationMethod : IJavaObject { }

    public class BaseMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }

    /// <summary>
    /// Adds no touch handling here, so taps on links run no span; Android's LinkMovementMethod
    /// finds the ClickableSpan under a tap and clicks it.
    /// </summary>
    public class LinkMovementMethod : BaseMovementMethod
    {
        static LinkMovementMethod instance;
        public static IMovementMethod Instance => instance ?? (instance = new LinkMovementMethod());
    }

    /// <summary>
    /// Masks nothing here; Android's PasswordTransformationMethod shows the text as dots in a
    /// TextView.
    /// </summary>
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        static PasswordTransformationMethod instance;
        public static PasswordTransformationMethod Instance => instance ?? (instance = new PasswordTransformationMethod());
    }
}

namespace Android.Text.Format
{
    public class DateFormat : Java.Lang.Object
    {
        /// <summary>
        /// Always true here, whatever the context; Android's DateFormat reads the user's 12/24-hour
        /// setting and falls back to the locale.
        /// </summary>
        public static bool Is24HourFormat(Context context) => true;
    }
}

namespace Android.Text.Util
{
    [Flags]
    public enum MatchOptions { WebUrls = 1, EmailAddresses = 2, PhoneNumbers = 4, All = 15 }

    public class Linkify : Java.Lang.Object
    {
        /// <summary>
        /// A bare host name is linked only with one of the endings listed here (com, net, org and a
        /// few more); Android's Linkify checks web addresses against its full list of top-level
        /// domains.
        /// </summary>
        static readonly Regex Web = new Regex(@"\b((https?://|www\.)[^\s<>""]+|[a-zA-Z0-9][a-zA-Z0-9\-]*(\.[a-zA-Z0-9\-]+)*\.(com|net|org|ch|be|nl|de|fr|lu|info|io)(/[^\s<>""]*)?)", RegexOptions.IgnoreCase);
        static readonly Regex Email = new Regex(@"[a-zA-Z0-9\+\._%\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+");
        static readonly Regex Phone = new Regex(@"(\+[0-9]+[\- \.]*)?(\([0-9]+\)[\- \.]*)?([0-9][0-9\- \.]{5,}[0-9])");

        /// <summary>Replaces the URL spans of the text with links found in it (web addresses, e-mails, phone numbers).</summary>
        public static bool AddLinks(ISpannable text, [GeneratedEnum] MatchOptions mask)
        {
            if (mask == 0) return false;
            foreach (var old in text.GetSpans(0, text.Length(), Class.FromType(typeof(URLSpan)))) text.RemoveSpan(old);
            string s = text.ToString();
            var taken = new List<(int start, int end)>();
            bool any = false;
            void Scan(Regex r, Func<string, string> url)
            {
                foreach (Match m in r.Matches(s))
                {
                    if (taken.Any(t => m.Index < t.end && m.Index + m.Length > t.start)) continue;
                    taken.Add((m.Index, m.Index + m.Length));
                    text.SetSpan(new URLSpan(url(m.Value)), m.Index, m.Index + m.Length, SpanTypes.ExclusiveExclusive);
                    any = true;
                }
            }
            if ((mask & MatchOptions.EmailAddresses) != 0) Scan(Email, v => "mailto:" + v);
            if ((mask & MatchOptions.WebUrls) != 0) Scan(Web, v => v.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? v : "http://" + v);
            if ((mask & MatchOptions.PhoneNumbers) != 0) Scan(Phone, v => "tel:" + Regex.Replace(v, "[^0-9+]", ""));
            return any;
        }
    }
}
