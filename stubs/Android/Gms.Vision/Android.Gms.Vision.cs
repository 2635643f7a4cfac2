// Stand-in for Google Play services vision (Xamarin.GooglePlayServices.Vision: Android.Gms.Vision, Android.Gms.Vision.Barcodes): a camera that sees only the QR codes the host holds in front of it (CameraSource.ShowQrCode).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Android.Gms.Vision
{
    using Android.Content;
    using Android.Runtime;
    using Android.Views;

    public enum CameraFacing
    {
        Back = 0,
        Front = 1
    }

    /// <summary>Finds things in camera frames and hands them to its processor.</summary>
    public abstract class Detector : Java.Lang.Object
    {
        protected Detector() { }

        IProcessor processor;
        bool released;

        public void SetProcessor(IProcessor processor) { this.processor = processor; }

        /// <summary>Releases the detector and its processor.</summary>
        public virtual void Release()
        {
            if (released) return;
            released = true;
            processor?.Release();
            processor = null;
        }

        /// <summary>What this detector finds in a frame that shows the QR code (nothing when it doesn't look for QR codes).</summary>
        internal virtual Java.Lang.Object Detect(string qrText) => null;

        /// <summary>A frame: what the detector finds goes to its processor (on the calling thread, the camera's frame thread).</summary>
        internal void ReceiveFrame(string qrText)
        {
            var found = Detect(qrText);
            var items = new Android.Util.SparseArray();
            if (found != null) items.Put(0, found);
            var target = processor;
            if (!released) target?.ReceiveDetections(new Detections(items));
        }

        public interface IProcessor : IJavaObject
        {
            void ReceiveDetections(Detections detections);
            void Release();
        }

        /// <summary>What one frame showed: the detected items by id.</summary>
        public class Detections : Java.Lang.Object
        {
            public Detections(Android.Util.SparseArray detectedItems) { DetectedItems = detectedItems; }

            public Android.Util.SparseArray DetectedItems { get; }
        }
    }

    /// <summary>
    /// The camera feeding a detector. The stand-in phone's camera sees nothing but the QR codes that
    /// ShowQrCode holds in front of it while it runs.
    /// </summary>
    public class CameraSource : Java.Lang.Object
    {
        CameraSource() { }

        static readonly List<CameraSource> running = new List<CameraSource>();

        /// <summary>
        /// Holds a QR code with the text in front of the running camera for 1.2 seconds: its frame thread hands the
        /// detector a frame every 100 ms while the camera runs, as a phone's does. Null when no camera is running.
        /// </summary>
        public static Task ShowQrCode(string text)
        {
            CameraSource source;
            lock (running) source = running.Count == 0 ? null : running[running.Count - 1];
            if (source == null) return null;
            return Task.Run(() =>
            {
                for (int frame = 0; frame < 13 && source.IsRunning; frame++)
                {
                    if (frame > 0) Thread.Sleep(100);
                    if (source.IsRunning) source.detector.ReceiveFrame(text);
                }
            });
        }

        Detector detector;
        CameraFacing facing;
        int previewWidth, previewHeight;
        bool autoFocus, released;

        /// <summary>Whether the preview runs (between Start and Stop).</summary>
        public bool IsRunning { get; private set; }

        /// <summary>Starts the preview on the surface.</summary>
        public CameraSource Start(ISurfaceHolder surfaceHolder)
        {
            if (released) throw new Java.Lang.IllegalStateException("CameraSource was released");
            IsRunning = true;
            lock (running) if (!running.Contains(this)) running.Add(this);
            return this;
        }

        public void Stop()
        {
            IsRunning = false;
            lock (running) running.Remove(this);
        }

        public void Release()
        {
            Stop();
            released = true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly CameraSource source = new CameraSource();

            public Builder(Context context, Detector detector)
            {
                if (context == null) throw new ArgumentException("No context supplied.");
                source.detector = detector ?? throw new ArgumentException("No detector supplied.");
            }

            public Builder SetRequestedPreviewSize(int width, int height)
            {
                if (width <= 0 || width > 1000000 || height <= 0 || height > 1000000) throw new ArgumentException("Invalid preview size: " + width + "x" + height);
                source.previewWidth = width;
                source.previewHeight = height;
                return this;
            }

            public Builder SetFacing(CameraFacing facing)
            {
                source.facing = facing;
                return this;
            }

            public Builder SetAutoFocusEnabled(bool autoFocusEnabled)
            {
                source.autoFocus = autoFocusEnabled;
                return this;
            }

            public CameraSource Build() => source;
        }
    }
}

namespace Android.Gms.Vision.Barcodes
{
    using Android.Content;

    [Flags]
    public enum BarcodeFormat
    {
        AllFormats = 0,
        Code128 = 1,
        Code39 = 2,
        Code93 = 4,
        Codabar = 8,
        DataMatrix = 16,
        Ean13 = 32,
        Ean8 = 64,
        Itf = 128,
        QrCode = 256,
        UpcA = 512,
        UpcE = 1024,
        Pdf417 = 2048,
        Aztec = 4096
    }

    /// <summary>A detected barcode.</summary>
    public class Barcode : Java.Lang.Object
    {
        public Barcode(BarcodeFormat format, string rawValue) { Format = format; RawValue = rawValue; }

        public BarcodeFormat Format { get; }
        public string RawValue { get; }
    }

    /// <summary>Finds barcodes of the chosen formats.</summary>
    public sealed class BarcodeDetector : Android.Gms.Vision.Detector
    {
        BarcodeDetector(BarcodeFormat formats) { Formats = formats; }

        public BarcodeFormat Formats { get; }

        internal override Java.Lang.Object Detect(string qrText) =>
            Formats == BarcodeFormat.AllFormats || (Formats & BarcodeFormat.QrCode) != 0 ? new Barcode(BarcodeFormat.QrCode, qrText) : null;

        public sealed class Builder : Java.Lang.Object
        {
            BarcodeFormat formats = BarcodeFormat.AllFormats;

            public Builder(Context context)
            {
                if (context == null) throw new ArgumentNullException(nameof(context));
            }

            public Builder SetBarcodeFormats(BarcodeFormat format)
            {
                formats = format;
                return this;
            }

            public BarcodeDetector Build() => new BarcodeDetector(formats);
        }
    }
}
