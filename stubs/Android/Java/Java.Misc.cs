// Stand-in for Mono.Android's Java.Interop, java.lang.reflect, java.lang.annotation, java.net and java.nio bindings: only the members the app calls.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Java.Lang.Reflect
{
    public interface IMember : IJavaObject { }

    public class AccessibleObject : Java.Lang.Object
    {
        public bool Accessible { get; set; }
    }

    /// <summary>A field of a bound class, found by its Java name (DEFAULT, SANS_SERIF...) among the .NET type's static fields and properties.</summary>
    public sealed class Field : AccessibleObject, IMember
    {
        readonly MemberInfo member;
        internal Field(string name, MemberInfo member) { Name = name; this.member = member; }
        public string Name { get; }
        /// <summary>
        /// Names match with underscores and case ignored, so SANS_SERIF finds SansSerif; Java's
        /// getField needs the exact name.
        /// </summary>
        internal static MemberInfo Find(Type type, string javaName)
        {
            string Norm(string s) => s.Replace("_", "").ToLowerInvariant();
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            foreach (var p in type.GetProperties(all)) if (Norm(p.Name) == Norm(javaName)) return p;
            foreach (var f in type.GetFields(all)) if (Norm(f.Name) == Norm(javaName)) return f;
            return null;
        }
        public void Set(Java.Lang.Object obj, Java.Lang.Object value)
        {
            if (!Accessible && !(member is PropertyInfo pp && pp.GetSetMethod() != null) && !(member is FieldInfo ff && ff.IsPublic && !ff.IsInitOnly))
                throw new Java.Lang.IllegalAccessException("Field " + Name + " is not accessible");
            if (member is PropertyInfo p) p.GetSetMethod(true).Invoke(obj, new object[] { value });
            else ((FieldInfo)member).SetValue(obj, value);
        }
    }
}

namespace Java.Lang.Annotation
{
    public interface IAnnotation : IJavaObject
    {
        Java.Lang.Class AnnotationType();
    }
}

namespace Java.Net
{
    public class URLEncoder : Java.Lang.Object
    {
        /// <summary>
        /// enc is ignored and WebUtility always encodes as UTF-8; Java uses the named charset and
        /// throws for an unknown one.
        /// </summary>
        public static string Encode(string s, string enc) => System.Net.WebUtility.UrlEncode(s);
    }
}

namespace Java.Nio
{
    public class ByteBuffer : Java.Lang.Object
    {
        readonly byte[] data;
        ByteBuffer(byte[] data) { this.data = data; }
        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);
        public byte[] Array() => data;
    }
}
