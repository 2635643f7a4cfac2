// Stand-in for Mono.Android's android.util (Android.Util): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
        bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue);
        float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue);
        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
        string IdAttribute { get; }
        string ClassAttribute { get; }
        string StyleAttribute { get; }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public DisplayMetrics() { }
        public float Density { get; set; } = 1f;
        public float ScaledDensity { get; set; } = 1f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Medium;
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Xdpi { get; set; } = 160f;
        public float Ydpi { get; set; } = 160f;
        public void SetTo(DisplayMetrics o)
        {
            Density = o.Density; ScaledDensity = o.ScaledDensity; DensityDpi = o.DensityDpi;
            WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Xdpi = o.Xdpi; Ydpi = o.Ydpi;
        }
        /// <summary>The fixed phone display: 1080x1920 at xxhdpi (density 3).</summary>
        public static DisplayMetrics Phone() => new DisplayMetrics
        {
            Density = 3f, ScaledDensity = 3f, DensityDpi = DisplayMetricsDensity.Xxhigh,
            WidthPixels = 1080, HeightPixels = 1920, Xdpi = 480f, Ydpi = 480f,
        };
    }

    public enum DisplayMetricsDensity
    {
        Medium = 160, Xxhigh = 480,
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public int ResourceId { get; set; }
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch ((int)unit)
            {
                case 0: return value;
                case 1: return value * metrics.Density;
                case 2: return value * metrics.ScaledDensity;
                case 3: return value * metrics.Xdpi * (1.0f / 72);
                case 4: return value * metrics.Xdpi;
                case 5: return value * metrics.Xdpi * (1.0f / 25.4f);
                default: return 0;
            }
        }
        static float ComplexToFloat(int complex)
        {
            float[] radix = { 1f / (1 << 8), 1f / (1 << 15), 1f / (1 << 23), 1f / (1 << 31) };
            return (complex & unchecked((int)0xffffff00)) * radix[(complex >> 4) & 3];
        }
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics)
        {
            float value = ComplexToFloat(data);
            float f = ApplyDimension((ComplexUnitType)(data & 15), value, metrics);
            int res = (int)(f >= 0 ? f + 0.5f : f - 0.5f);
            if (res != 0) return res;
            if (value == 0) return 0;
            return value > 0 ? 1 : -1;
        }
    }

    public static class Log
    {
        /// <summary>
        /// Writes the line to standard error and returns 0; Android's Log.e writes to logcat and
        /// returns the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine($"{level}/{tag}: {msg}"); return 0; }
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }

    public static class Patterns
    {
        public static readonly Java.Util.Regex.Pattern EmailAddress = Java.Util.Regex.Pattern.Compile(
            "[a-zA-Z0-9\\+\\.\\_\\%\\-\\+]{1,256}\\@[a-zA-Z0-9][a-zA-Z0-9\\-]{0,64}(\\.[a-zA-Z0-9][a-zA-Z0-9\\-]{0,25})+");
    }

    public class SparseArray : Java.Lang.Object
    {
        readonly SortedList<int, Java.Lang.Object> map = new SortedList<int, Java.Lang.Object>();
        public SparseArray() { }
        public SparseArray(int initialCapacity) { }
        public int Size() => map.Count;
        public Java.Lang.Object ValueAt(int index) => map.Values[index];
        public void Put(int key, Java.Lang.Object value) { map[key] = value; }
    }
}
