// Stand-in for Mono.Android's android.content (Android.Content): only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Java.Lang;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000, ClearTop = 0x4000000, NewTask = 0x10000000,
    }

    [Flags]
    public enum FileCreationMode { Private = 0 }

    public abstract class Context : Java.Lang.Object
    {
        /// <summary>The app-data folder the host chooses: shared preferences and the files directory live in it.</summary>
        public static string AppDataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "android-standin-appdata");

        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";
        public const string ConnectivityService = "connectivity";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Context ApplicationContext => Android.App.Application.Context ?? this;
        public virtual Resources Resources => Resources.System;
        public virtual AssetManager Assets => AssetManager.Shared;
        public virtual string PackageName => Android.App.Application.DefaultPackageName;
        public virtual PackageManager PackageManager => PackageManager.Shared;
        public virtual ContentResolver ContentResolver => ContentResolver.Shared;
        public virtual Resources.Theme Theme => Resources.NewTheme();
        public virtual Java.IO.File FilesDir => Dir(Path.Combine(AppDataFolder, "files"));
        static Java.IO.File Dir(string path) { Directory.CreateDirectory(path); return new Java.IO.File(path); }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetText(int resId) => Resources.GetText(resId);
        /// <summary>
        /// Both overloads ignore the theme, and this one also ignores defStyleAttr and defStyleRes,
        /// so values come only from the attribute set. Android also falls back to the default style
        /// and the theme.
        /// </summary>
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);

        readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (services.TryGetValue(name, out var s)) return s;
                s = CreateSystemService(name);
                if (s != null) services[name] = s;
                return s;
            }
        }
        protected virtual Java.Lang.Object CreateSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return new Android.Views.LayoutInflater(this);
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case WindowService: return new Android.Views.WindowManagerImpl();
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                default: return null;
            }
        }

        /// <summary>
        /// When Activity.Navigator is null the call does nothing and throws nothing. Android throws
        /// ActivityNotFoundException when no activity matches the intent.
        /// </summary>
        public virtual void StartActivity(Intent intent) { Android.App.Activity.Navigator?.StartActivity(this, intent, -1, null); }
    }

    public class ContextWrapper : Context
    {
        Context baseContext;
        public ContextWrapper() { }
        public ContextWrapper(Context @base) { baseContext = @base; }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>The wrapped context; without one, the stand-in's plain context (as the system attaches one on a phone).</summary>
        public virtual Context BaseContext => baseContext ?? PlainContext.Instance;

        sealed class PlainContext : Context { internal static readonly PlainContext Instance = new PlainContext(); }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) { PackageName = pkg?.PackageName; ClassName = cls?.FullName; Type = cls; }
        public ComponentName(Context pkg, string cls) { PackageName = pkg?.PackageName; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        public Type Type { get; }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        Bundle extras;
        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) { Action = action; Data = uri; Component = new ComponentName(packageContext, type); }
        public Intent(Intent o)
        {
            if (o == null) return;
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; Package = o.Package;
            categories.AddRange(o.categories);
            if (o.extras != null) extras = new Bundle(o.extras);
        }
        protected Intent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }

        Bundle E => extras ?? (extras = new Bundle());
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent SetClass(Context packageContext, Type cls) { Component = new ComponentName(packageContext, cls); return this; }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }

        public string GetStringExtra(string name) => extras?.GetString(name);

        public int DescribeContents() => 0;
        /// <summary>
        /// Writes nothing to the parcel. Android's Intent writes its action, data, type, flags,
        /// component, categories and extras.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which); }
    public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public static class DialogInterface
    {
        public const int ButtonPositive = -1;
        public const int ButtonNeutral = -3;
        public const int ButtonNegative = -2;
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    /// <summary>File-backed shared preferences: one XML file per name under Context.AppDataFolder/shared_prefs.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly object gate = new object();
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        public static SharedPreferences Get(string name)
        {
            string file = Path.Combine(Context.AppDataFolder, "shared_prefs", (name ?? "default") + ".xml");
            lock (open)
            {
                if (!open.TryGetValue(file, out var p)) open[file] = p = new SharedPreferences(file);
                return p;
            }
        }

        SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            try
            {
                foreach (var e in XDocument.Load(path).Root.Elements())
                {
                    string key = (string)e.Attribute("name");
                    if (key == null) continue;
                    string v = (string)e.Attribute("value");
                    switch (e.Name.LocalName)
                    {
                        case "string": values[key] = e.Value; break;
                        case "int": values[key] = int.Parse(v); break;
                        case "long": values[key] = long.Parse(v); break;
                        case "float": values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                        case "boolean": values[key] = v == "true"; break;
                        case "set": values[key] = e.Elements("string").Select(x => x.Value).ToList(); break;
                    }
                }
            }
            catch (System.Exception) { values.Clear(); }
        }

        public IDictionary<string, object> All { get { lock (gate) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (gate) return values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        T Get<T>(string key, T def) { lock (gate) return values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) { var l = Get<List<string>>(key, null); return l == null ? defValues : new List<string>(l); }
        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) { lock (gate) listeners.Add(listener); }
        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) { lock (gate) listeners.Remove(listener); }

        void Apply(bool clear, Dictionary<string, object> changes)
        {
            List<string> changed = new List<string>();
            List<ISharedPreferencesOnSharedPreferenceChangeListener> ls;
            lock (gate)
            {
                if (clear) values.Clear();
                foreach (var kv in changes)
                {
                    if (kv.Value == null) values.Remove(kv.Key); else values[kv.Key] = kv.Value;
                    changed.Add(kv.Key);
                }
                Save();
                ls = new List<ISharedPreferencesOnSharedPreferenceChangeListener>(listeners);
            }
            // Listeners run on the thread that committed, after the lock is released. Android
            // calls them on the main thread.
            foreach (var l in ls) foreach (var k in changed) l.OnSharedPreferenceChanged(this, k);
        }

        void Save()
        {
            var root = new XElement("map");
            foreach (var kv in values)
            {
                var name = new XAttribute("name", kv.Key);
                switch (kv.Value)
                {
                    case string s: root.Add(new XElement("string", name, s)); break;
                    case int i: root.Add(new XElement("int", name, new XAttribute("value", i))); break;
                    case long l: root.Add(new XElement("long", name, new XAttribute("value", l))); break;
                    case float f: root.Add(new XElement("float", name, new XAttribute("value", f.ToString(System.Globalization.CultureInfo.InvariantCulture)))); break;
                    case bool b: root.Add(new XElement("boolean", name, new XAttribute("value", b ? "true" : "false"))); break;
                    case List<string> set: root.Add(new XElement("set", name, set.Select(x => new XElement("string", x)))); break;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string tmp = path + ".tmp";
            new XDocument(root).Save(tmp);
            if (File.Exists(path)) File.Delete(path);
            File.Move(tmp, path);
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences owner) { this.owner = owner; }
            /// <summary>
            /// Runs Commit at once on the caller's thread, so the XML file is written before Apply
            /// returns. Android's apply writes the file in the background.
            /// </summary>
            public void Apply() { Commit(); }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            /// <summary>
            /// Always returns true, and an exception from Save reaches the caller with the pending
            /// changes left in place. Android's commit returns false when the write fails.
            /// </summary>
            public bool Commit() { owner.Apply(clear, changes); changes.Clear(); clear = false; return true; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutFloat(string key, float value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutLong(string key, long value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) { changes[key] = values == null ? null : new List<string>(values); return this; }
            public ISharedPreferencesEditor Remove(string key) { changes[key] = null; return this; }
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Shared = new ContentResolver();
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public enum ScreenOrientation
    {
        Unspecified = -1, Portrait = 1, SensorLandscape = 6,
    }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; } = "1.0";
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Shared = new StandInPackageManager();
        /// <summary>
        /// Any package name gives a PackageInfo with VersionName "1.0", and the flags are ignored.
        /// Android throws PackageManager.NameNotFoundException for a package that is not installed.
        /// </summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName };
        public virtual PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        sealed class StandInPackageManager : PackageManager { }
    }
}
