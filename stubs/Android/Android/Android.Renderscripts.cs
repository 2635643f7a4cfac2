// Stand-in for Mono.Android's android.renderscript (Android.Renderscripts): only the members the app calls. The blur is a plain stand-in: it copies the input.
using System;

namespace Android.Renderscripts
{
    public class BaseObj : Java.Lang.Object
    {
        public bool IsDestroyed { get; private set; }
        public virtual void Destroy() { IsDestroyed = true; }
    }

    public class RenderScript : Java.Lang.Object
    {
        RenderScript() { }
        public static RenderScript Create(Android.Content.Context ctx) => new RenderScript();
        public bool IsDestroyed { get; private set; }
        public void Destroy() { IsDestroyed = true; }
    }

    public class Element : BaseObj
    {
        Element() { }
        public static Element U8_4(RenderScript rs) => new Element();
    }

    public class Type : BaseObj
    {
        internal Type(int x, int y) { X = x; Y = y; }
        public int X { get; }
        public int Y { get; }
    }

    [Flags]
    public enum AllocationUsage { Script = 1 }

    public class Allocation : BaseObj
    {
        Android.Graphics.Bitmap bitmap;
        Allocation(Type type) { Type = type; }
        public Type Type { get; }
        public enum MipmapControl { MipmapFull = 1 }
        public static Allocation CreateFromBitmap(RenderScript rs, Android.Graphics.Bitmap b) => new Allocation(new Type(b.Width, b.Height)) { bitmap = b.Copy(b.GetConfig(), true) };
        public static Allocation CreateFromBitmap(RenderScript rs, Android.Graphics.Bitmap b, MipmapControl mips, AllocationUsage usage) => CreateFromBitmap(rs, b);
        public static Allocation CreateTyped(RenderScript rs, Type type) => new Allocation(type) { bitmap = Android.Graphics.Bitmap.CreateBitmap(type.X, type.Y, Android.Graphics.Bitmap.Config.Argb8888) };
        public void CopyTo(Android.Graphics.Bitmap b)
        {
            int w = Math.Min(b.Width, bitmap.Width), h = Math.Min(b.Height, bitmap.Height);
            var px = new int[w * h];
            bitmap.GetPixels(px, 0, w, 0, 0, w, h);
            b.SetPixels(px, 0, w, 0, 0, w, h);
        }
        internal Android.Graphics.Bitmap Bitmap { get => bitmap; set => bitmap = value; }
    }

    public class Script : BaseObj { }
    public class ScriptIntrinsic : Script { }

    public sealed class ScriptIntrinsicBlur : ScriptIntrinsic
    {
        Allocation input;
        ScriptIntrinsicBlur() { }
        public static ScriptIntrinsicBlur Create(RenderScript rs, Element e) => new ScriptIntrinsicBlur();
        public float Radius { get; private set; } = 5f;
        public void SetRadius(float radius)
        {
            if (radius <= 0 || radius > 25) throw new Java.Lang.IllegalArgumentException("Radius out of range (0 < r <= 25).");
            Radius = radius;
        }
        public void SetInput(Allocation ain) { input = ain; }
        public void ForEach(Allocation aout) { if (input != null) aout.Bitmap = input.Bitmap.Copy(input.Bitmap.GetConfig(), true); }
    }
}
