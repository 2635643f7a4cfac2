// Stand-in for Glide (Xamarin.Android.Glide: Com.Bumptech.Glide, .Load, .Load.Engine, .Request, .Request.Target): only the types the app names, to implement a request listener.
namespace Com.Bumptech.Glide
{
    /// <summary>Glide's entry point; the app loads its images another way and calls none of its members.</summary>
    public sealed class Glide : Java.Lang.Object
    {
        Glide() { }
    }
}

namespace Com.Bumptech.Glide.Load
{
    /// <summary>Where a loaded resource came from.</summary>
    public sealed class DataSource : Java.Lang.Object
    {
        DataSource(string name) { Name = name; }

        public string Name { get; }

        public static readonly DataSource Local = new DataSource("LOCAL");
        public static readonly DataSource Remote = new DataSource("REMOTE");
        public static readonly DataSource DataDiskCache = new DataSource("DATA_DISK_CACHE");
        public static readonly DataSource ResourceDiskCache = new DataSource("RESOURCE_DISK_CACHE");
        public static readonly DataSource MemoryCache = new DataSource("MEMORY_CACHE");

        public override string ToString() => Name;
    }
}

namespace Com.Bumptech.Glide.Load.Engine
{
    /// <summary>Why a load failed.</summary>
    public sealed class GlideException : Java.Lang.Exception
    {
        public GlideException(string detailMessage) : base(detailMessage) { }
    }
}

namespace Com.Bumptech.Glide.Request.Target
{
    /// <summary>What a loaded resource is put into.</summary>
    public interface ITarget : Android.Runtime.IJavaObject
    {
    }
}

namespace Com.Bumptech.Glide.Request
{
    using Com.Bumptech.Glide.Load;
    using Com.Bumptech.Glide.Load.Engine;
    using Com.Bumptech.Glide.Request.Target;

    /// <summary>Hears whether a load failed or its resource is ready; true means the listener handled it.</summary>
    public interface IRequestListener : Android.Runtime.IJavaObject
    {
        bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3);
        bool OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, DataSource p3, bool p4);
    }
}
