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

        public Resources() { }
        protected Resources(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual DisplayMetrics DisplayMetrics { get; } = DisplayMetrics.Phone();
        public virtual Configuration Configuration { get; } = new Configuration();

        /// <summary>Registers the value behind a resource id (the host fills the table).</summary>
        public void SetValue(int id, object value) { lock (values) values[id] = value; }
        T Value<T>(int id, T def) { lock (values) return values.TryGetValue(id, out var v) && v is T t ? t : def; }
        object Raw(int id) { lock (values) return values.TryGetValue(id, out var v) ? v : null; }

        public virtual string GetString(int id) => Value(id, "");
        public virtual bool GetBoolean(int id) => Value(id, false);
        public virtual int GetInteger(int id) => Value(id, 0);
        public virtual float GetDimension(int id) { var v = Raw(id); return v is float f ? f : v is int i ? i : 0f; }
        public virtual Color GetColor(int id) { var v = Raw(id); return v is Color c ? c : v is int i ? new Color(i) : Color.Transparent; }
        public virtual Drawable GetDrawable(int id) => Raw(id) as Drawable ?? new ColorDrawable(GetColor(id)) { ResourceId = id };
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

    /// <summary>Styled attribute values of one view (from its attribute set; defaults where absent).</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly int[] attrs;
        public TypedArray(IAttributeSet set, int[] attrs) { this.set = set; this.attrs = attrs ?? new int[0]; }
        public bool GetBoolean(int index, bool defValue) => defValue;
        public int GetInt(int index, int defValue) => defValue;
        public int GetInteger(int index, int defValue) => defValue;
        public float GetFloat(int index, float defValue) => defValue;
        public float GetDimension(int index, float defValue) => defValue;
        public int GetDimensionPixelSize(int index, int defValue) => defValue;
        public Color GetColor(int index, Color defValue) => defValue;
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
