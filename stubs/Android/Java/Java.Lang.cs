// Stand-in for Mono.Android's java.lang binding (Java.Lang): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Plain .NET objects stand in for Java ones here, and no JNI peer exists. The boxed numbers
    /// keep their value in a readonly field, and the exception classes are ordinary .NET
    /// exceptions. Handle is a counter that rises by one per instance, and a zero handle passed in
    /// gets a new number too; it is not a JNI reference. Dispose only sets IsDisposed, and Equals
    /// compares references.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        static long nextHandle = 1;
        public Object() { Handle = new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle)); }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle == IntPtr.Zero ? new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle)) : handle; }
        public IntPtr Handle { get; protected set; }
        public bool IsDisposed { get; private set; }
        public virtual Class Class => new Class(GetType());
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { IsDisposed = true; }
        public override bool Equals(object obj) => base.Equals(obj);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => base.ToString();

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public sealed class Class : Object
    {
        public Class(Type type) { Type = type; }
        public Type Type { get; }
        /// <summary>
        /// This is the .NET full type name here, not the Java class name that Mono.Android's
        /// Class.Name gives.
        /// </summary>
        public string Name => Type.FullName;
        public string SimpleName => Type.Name;
        public static Class FromType(Type type) => new Class(type);
        public Java.Lang.Reflect.Field GetDeclaredField(string name)
        {
            var m = Java.Lang.Reflect.Field.Find(Type, name);
            if (m == null) throw new NoSuchFieldException(name);
            return new Java.Lang.Reflect.Field(name, m);
        }
        public override string ToString() => "class " + Name;
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public interface IComparable : IJavaObject
    {
        int CompareTo(Object another);
    }
    public interface IAppendable : IJavaObject { }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String() { value = ""; }
        public String(string value) { this.value = value ?? ""; }
        public String(char[] value) { this.value = new string(value); }
        public String(byte[] data) { value = System.Text.Encoding.UTF8.GetString(data); }
        public String(byte[] data, string charsetName) { value = System.Text.Encoding.GetEncoding(charsetName).GetString(data); }
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(value.Substring(start, end - start));
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s ? s.value == value : obj is string t && t == value;
        public override int GetHashCode() => value.GetHashCode();
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => value.GetEnumerator();
    }

    public abstract class Number : Object
    {
        public abstract int IntValue();
        public abstract long LongValue();
        public abstract double DoubleValue();
        public abstract float FloatValue();
    }

    public sealed class Integer : Number, IComparable
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public override int IntValue() => value;
        public override long LongValue() => value;
        public override double DoubleValue() => value;
        public override float FloatValue() => value;
        /// <summary>
        /// In this stub an argument that is null or not a Number compares as 0, where Java's
        /// compareTo throws; Long, Double and Float do the same, and Boolean treats it as false.
        /// </summary>
        public int CompareTo(Object another) => value.CompareTo((another as Number)?.IntValue() ?? 0);
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Long : Number, IComparable
    {
        readonly long value;
        public Long(long value) { this.value = value; }
        public override int IntValue() => (int)value;
        public override long LongValue() => value;
        public override double DoubleValue() => value;
        public override float FloatValue() => value;
        public int CompareTo(Object another) => value.CompareTo((another as Number)?.LongValue() ?? 0);
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Long l && l.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Double : Number, IComparable
    {
        readonly double value;
        public Double(double value) { this.value = value; }
        public override int IntValue() => (int)value;
        public override long LongValue() => (long)value;
        public override double DoubleValue() => value;
        public override float FloatValue() => (float)value;
        /// <summary>
        /// This uses .NET ordering, so NaN sorts below every number and -0.0 equals 0.0; Java's
        /// Double.compareTo puts NaN above infinity and -0.0 below 0.0.
        /// </summary>
        public int CompareTo(Object another) => value.CompareTo((another as Number)?.DoubleValue() ?? 0);
        /// <summary>
        /// This gives .NET invariant text, so 1.0 prints as "1" where Java prints "1.0"; Float does
        /// the same.
        /// </summary>
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// This compares with ==, so NaN is unequal to itself and 0.0 equals -0.0, the reverse of
        /// Java's equals; Float does the same.
        /// </summary>
        public override bool Equals(object obj) => obj is Double d && d.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Float : Number, IComparable
    {
        readonly float value;
        public Float(float value) { this.value = value; }
        public override int IntValue() => (int)value;
        public override long LongValue() => (long)value;
        public override double DoubleValue() => value;
        public override float FloatValue() => value;
        public int CompareTo(Object another) => value.CompareTo((another as Number)?.FloatValue() ?? 0);
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Float f && f.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Boolean : Object, IComparable
    {
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public int CompareTo(Object another) => value.CompareTo((another as Boolean)?.value ?? false);
        public override string ToString() => value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception cause) : base(message, cause) { }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; protected set; }
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, Throwable cause) : base(message, cause) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException() { }
        public ReflectiveOperationException(string message) : base(message) { }
    }

    public class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException() { }
        public NoSuchFieldException(string message) : base(message) { }
    }

    public class IllegalAccessException : ReflectiveOperationException
    {
        public IllegalAccessException() { }
        public IllegalAccessException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }
}

namespace Java.Lang.Ref
{
    public class WeakReference : Java.Lang.Object
    {
        readonly System.WeakReference<Java.Lang.Object> weak;
        public WeakReference(Java.Lang.Object r) { weak = new System.WeakReference<Java.Lang.Object>(r); }
        public Java.Lang.Object Get() => weak.TryGetTarget(out var t) ? t : null;
    }
}
