/*
 * Hosts a camera preview that reads QR codes and reports accepted values through the CodeScanned
 * event and the listener. StartScanning builds a SurfaceView, a QR-only BarcodeDetector with this
 * view as its processor, and a back-facing CameraSource. The camera starts only when the surface
 * is created and stops when the surface is destroyed. IsScanning records that a scan was requested
 * even when the view had no size yet, so OnSizeChanged can start it later.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using CameraFacing = Android.Gms.Vision.CameraFacing;

namespace Pelmeto.Mitemex.Views.ScannerView
{
    public class CodeScannerView : FrameLayout, Detector.IProcessor, ISurfaceHolderCallback
    {
        private bool _disposed;
        private SurfaceView _surfaceView;
        private BarcodeDetector _barcodeDetector;
        private CameraSource _cameraSource;

        private DateTime _lastScannedDate;

        public event EventHandler<string> CodeScanned;

        public IScannerListener CodeScannerListener { get; set; }

        public bool IsScanning { get; private set; }

        public CodeScannerView(Context context) : base(context)
        {
        }

        public CodeScannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CodeScannerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // A start made while width or height was zero still leaves IsScanning true, so the
            // scan is retried here once the view has a size. The no-argument Handler posts the
            // restart 50 ms later on the calling thread's looper.
            if (w > 0 && h > 0 && IsScanning)
                new Android.OS.Handler().PostDelayed(async () =>
                {
                    await StartScanning();
                }, 50);
        }

        public async Task StartScanning()
        {
            // Tearing down any previous detector, camera and surface stops repeated starts from
            // stacking views or cameras.
            StopScanning();

            IsScanning = true;

            if (Width <= 0 || Height <= 0)
            {
                BzLogging.Log($"{nameof(CodeScannerView)}: scanning can only be started when the Width and Height are set", "DEBUG");
                return;
            }

            // Because the throttle clock starts here, detections in the first second after a start
            // are ignored.
            _lastScannedDate = DateTime.Now;

            _surfaceView = new SurfaceView(Context)
            {
                LayoutParameters = new FrameLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };

            AddView(_surfaceView);

            _barcodeDetector = new BarcodeDetector.Builder(Context)
                .SetBarcodeFormats(BarcodeFormat.QrCode)
                .Build();

            _barcodeDetector.SetProcessor(this);

            _cameraSource = new CameraSource.Builder(Context, _barcodeDetector)
                .SetRequestedPreviewSize(Height, Width)
                .SetFacing(CameraFacing.Back)
                .SetAutoFocusEnabled(true)
                .Build();

            _surfaceView.Holder.AddCallback(this);
        }

        public void StopScanning()
        {
            // Each field is nulled after release, so a second call finds nothing to release and
            // only resets IsScanning.
            _barcodeDetector?.Release();
            _barcodeDetector = null;

            _cameraSource?.Stop();
            _cameraSource?.Release();
            _cameraSource = null;

            if (_surfaceView != null)
            {
                RemoveView(_surfaceView);
                _surfaceView = null;
            }

            IsScanning = false;
        }

        public void ReceiveDetections(Detector.Detections detections)
        {
            if (detections?.DetectedItems == null)
            {
                return;
            }
            
            var items = detections.DetectedItems;

            if (items != null && items.Size() > 0)
            {
                // At most one result is accepted per second. If the last accepted scan was at 0
                // ms, a detection at 400 ms is dropped, while one at 1000 ms is accepted and
                // restarts the clock.
                if ((DateTime.Now - _lastScannedDate).TotalMilliseconds >= 1000)
                {
                    _lastScannedDate = DateTime.Now;

                    // Only the first detected item is reported; the cast relies on the detector
                    // built in StartScanning yielding Barcode objects.
                    var result = ((Android.Gms.Vision.Barcodes.Barcode) items.ValueAt(0))?.RawValue;

                    BzLogging.Log($"Scanned result: {result}", "DEBUG");

                    CodeScanned?.Invoke(this, result);
                    CodeScannerListener?.OnScanned(result);
                }
            }
        }

        public void Release()
        {

        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {

        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            _cameraSource?.Start(holder);
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            _cameraSource?.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            // The flag means StopScanning runs only on the first Dispose call, while base.Dispose
            // runs on every call.
            if (!_disposed)
            {
                _disposed = true;

                StopScanning();
            }

            base.Dispose(disposing);
        }
    }
}
