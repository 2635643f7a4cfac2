// Stand-in for Mono.Android's android.content.res (Android.Content.Res): only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Java.Lang;

namespace Android.Content.Res
{
    public enum Orientation { Portrait = 1 }

    [Flags]
    public enum ScreenLayout
    {
        SizeNormal = 2, SizeMask = 15, LongYes = 32,
    }

    public sealed class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration o) { if (o != null) { Orientation = o.Orientation; ScreenLayout = o.ScreenLayout; Locale = o.Locale; FontScale = o.FontScale; ScreenWidthDp = o.ScreenWidthDp; ScreenHeightDp = o.ScreenHeightDp; SmallestScreenWidthDp = o.SmallestScreenWidthDp; DensityDpi = o.DensityDpi; } }
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal | ScreenLayout.LongYes;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public float FontScale { get; set; } = 1f;
        public int ScreenWidthDp { get; set; } = 360;
        public int ScreenHeightDp { get; set; } = 640;
        public int SmallestScreenWidthDp { get; set; } = 360;
        public int DensityDpi { get; set; } = 480;
    }

    public class Resources : Java.Lang.Object
    {
        /// <summary>The one resource table of the app (values looked up by id).</summary>
        public static Resources System { get; } = new Resources();

        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        /// <summary>Finds the value of an id the table lacks (the stand-in runtime reads the values files); null if there is none.</summary>
        internal static Func<int, object> Lookup;
        /// <summary>Told about an id that has no value of the kind asked for (the stand-in runtime warns).</summary>
        internal static Action<int> Missing;

        public Resources() { }
        protected Resources(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual DisplayMetrics DisplayMetrics { get; } = DisplayMetrics.Phone();
        public virtual Configuration Configuration { get; } = new Configuration();

        /// <summary>Registers the value behind a resource id (it wins over the values files).</summary>
        public void SetValue(int id, object value) { lock (values) values[id] = value; }
        object Raw(int id) { lock (values) if (values.TryGetValue(id, out var v)) return v; return Lookup?.Invoke(id); }
        T Value<T>(int id, T def) { if (Raw(id) is T t) return t; Missing?.Invoke(id); return def; }

        public virtual string GetString(int id) => Value(id, "");
        public virtual string GetText(int id) => GetString(id);
        public virtual bool GetBoolean(int id) => Value(id, false);
        public virtual int GetInteger(int id) => Value(id, 0);
        public virtual float GetDimension(int id) { var v = Raw(id); if (v is float f) return f; if (v is int i) return i; Missing?.Invoke(id); return 0f; }
        public virtual int GetDimensionPixelSize(int id) { float f = GetDimension(id); int px = (int)(f + 0.5f); return px == 0 && f > 0 ? 1 : px; }
        public virtual Color GetColor(int id) { var v = Raw(id); if (v is Color c) return c; if (v is int i) return new Color(i); Missing?.Invoke(id); return Color.Transparent; }
        public virtual Drawable GetDrawable(int id) { var v = Raw(id); return v as Drawable ?? new ColorDrawable(v is Color c ? c : Color.Transparent) { ResourceId = id }; }
        public virtual Stream OpenRawResource(int id) { var v = Raw(id); return v is byte[] b ? new MemoryStream(b) : v is string p && File.Exists(p) ? (Stream)File.OpenRead(p) : new MemoryStream(); }
        public Theme NewTheme() => new Theme(this);

        public sealed class Theme : Java.Lang.Object
        {
            readonly Resources resources;
            internal Theme(Resources resources) { this.resources = resources; }
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs) { outValue.ResourceId = resid; return false; }
        }
    }

    /// <summary>Styled attribute values of one view: read from its attribute set by the attribute's name (defaults where absent).</summary>
    public class TypedArray : Java.Lang.Object
    {
        /// <summary>Names the attribute at an index of a styleable array (the stand-in runtime reads the app's Resource class).</summary>
        internal static Func<int[], int, string> AttributeName;
        /// <summary>Turns an attribute's text into a value of a kind ("bool", "int", "float", "dimension" in pixels, "color"); null if it can't.</summary>
        internal static Func<string, string, object> Convert;
        readonly IAttributeSet set;
        readonly int[] attrs;
        public TypedArray(IAttributeSet set, int[] attrs) { this.set = set; this.attrs = attrs ?? new int[0]; }
        string Raw(int index)
        {
            if (set == null || index < 0 || index >= attrs.Length) return null;
            var name = AttributeName?.Invoke(attrs, index);
            return name == null ? null : set.GetAttributeValue(null, name);
        }
        T Get<T>(int index, string kind, T defValue) { var raw = Raw(index); return raw != null && Convert?.Invoke(kind, raw) is T t ? t : defValue; }
        public bool GetBoolean(int index, bool defValue) => Get(index, "bool", defValue);
        public int GetInt(int index, int defValue) => Get(index, "int", defValue);
        public int GetInteger(int index, int defValue) => Get(index, "int", defValue);
        public float GetFloat(int index, float defValue) => Get(index, "float", defValue);
        public float GetDimension(int index, float defValue) => Get(index, "dimension", defValue);
        public int GetDimensionPixelSize(int index, int defValue) { var raw = Raw(index); return raw != null && Convert?.Invoke("dimension", raw) is float f ? (int)(f + 0.5f) : defValue; }
        public Color GetColor(int index, Color defValue) => Get(index, "color", defValue);
        public void Recycle() { }
    }

    public class ColorStateList : Java.Lang.Object
    {
        readonly int[][] states;
        readonly int[] colors;
        public ColorStateList(int[][] states, int[] colors) { this.states = states ?? new int[0][]; this.colors = colors ?? new int[0]; }
        public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }

    /// <summary>The app's assets: files under AssetManager.Root (the host sets it to the project's Assets folder).</summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Shared = new AssetManager();
        public static string Root { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
        public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(Root, fileName));
    }
}
