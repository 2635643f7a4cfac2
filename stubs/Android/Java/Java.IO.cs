// Stand-in for Mono.Android's java.io binding (Java.IO): only the members the app calls. Files are the host's real files.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject { }

    public class File : Java.Lang.Object, ISerializable, Java.Lang.IComparable
    {
        readonly string path;
        public File(string pathname) { path = pathname ?? throw new Java.Lang.NullPointerException(); }
        public File(string parent, string child) { path = parent == null ? child : System.IO.Path.Combine(parent, child); }
        public File(File parent, string child) : this(parent?.path, child) { }
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public bool Exists() => System.IO.File.Exists(path) || Directory.Exists(path);
        public bool IsDirectory => Directory.Exists(path);
        /// <summary>Milliseconds since the epoch of the last write; 0 when the file does not exist (as Java's).</summary>
        public long LastModified()
        {
            if (!Exists()) return 0;
            var t = System.IO.File.Exists(path) ? System.IO.File.GetLastWriteTimeUtc(path) : Directory.GetLastWriteTimeUtc(path);
            return new DateTimeOffset(t).ToUnixTimeMilliseconds();
        }
        public bool Delete()
        {
            try
            {
                if (System.IO.File.Exists(path)) { System.IO.File.Delete(path); return true; }
                if (Directory.Exists(path)) { if (Directory.EnumerateFileSystemEntries(path).GetEnumerator().MoveNext()) return false; Directory.Delete(path); return true; }
            }
            catch (System.IO.IOException) { }
            catch (UnauthorizedAccessException) { }
            return false;
        }
        /// <summary>The entries of a directory; null when this is not a readable directory (as Java's).</summary>
        public File[] ListFiles()
        {
            if (!Directory.Exists(path)) return null;
            var list = new List<File>();
            foreach (var e in Directory.EnumerateFileSystemEntries(path)) list.Add(new File(e));
            return list.ToArray();
        }
        public int CompareTo(Java.Lang.Object another) => string.CompareOrdinal(path, (another as File)?.path);
        public override bool Equals(object obj) => obj is File f && f.path == path;
        public override int GetHashCode() => path.GetHashCode();
        public override string ToString() => path;
    }
}
