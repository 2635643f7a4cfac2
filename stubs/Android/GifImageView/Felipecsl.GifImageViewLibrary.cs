// Stand-in for GifImageView (Felipecsl.GifImageViewLibrary): keeps the GIF's bytes and whether it plays; no frames are decoded or drawn.
using System;

namespace Felipecsl.GifImageViewLibrary
{
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Widget;

    /// <summary>An image view that plays a GIF given as bytes.</summary>
    public class GifImageView : ImageView
    {
        byte[] bytes;

        public GifImageView(Context context) : base(context) { }
        public GifImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GifImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>True from StartAnimation (with GIF bytes set) until StopAnimation.</summary>
        public bool IsAnimating { get; private set; }

        /// <summary>Keeps the GIF; bytes that are no GIF are logged and not played, as the decoder refuses them.</summary>
        public void SetBytes(byte[] bytes)
        {
            if (bytes != null && !(bytes.Length >= 6 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F'))
            {
                Log.Error("GifDecoderView", "Bytes are not a GIF");
                bytes = null;
            }
            this.bytes = bytes;
            IsAnimating = IsAnimating && bytes != null;
        }

        public void StartAnimation()
        {
            IsAnimating = bytes != null;
        }

        public void StopAnimation()
        {
            IsAnimating = false;
        }
    }
}
