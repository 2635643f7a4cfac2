/*
 * Turns a text into a PNG-encoded barcode image. A ZXing writer is configured with the requested
 * size and margin, and the app's format enum is mapped onto a ZXing format. The text is then
 * rendered to an Android bitmap, which is compressed into an in-memory PNG whose bytes are
 * returned.
 */
using System.IO;
using Android.Graphics;
using Pelmeto.Mitemex.BL.Enum;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using ZXing.Rendering;

namespace Pelmeto.Mitemex.Barcode
{
    public class BarcodeGenerator : BL.Interfaces.IBarcodeGenerator
    {
        public BarcodeGenerator()
        { 
        }

        public byte[] GetBarcode(string text, BarcodeFormatEnum format, int width, int height, int margin)
        {
			var writer = new ZXing.Mobile.BarcodeWriter
			{
                Options = new ZXing.Common.EncodingOptions
                {
                    Width = width,
                    Height = height,
                    Margin = margin
                }
			};

            // Only four enum values are mapped explicitly; any other value, including ones added
            // later, falls through to Code 128.
            switch(format)
            {
                case BarcodeFormatEnum.QRCode:
				    writer.Format = ZXing.BarcodeFormat.QR_CODE;
                    break;
                case BarcodeFormatEnum.Code39:
					writer.Format = ZXing.BarcodeFormat.CODE_39;
                    break;
                case BarcodeFormatEnum.Code93:
					writer.Format = ZXing.BarcodeFormat.CODE_93;
                    break;
                case BarcodeFormatEnum.Ean13:
					writer.Format = ZXing.BarcodeFormat.EAN_13;
                    break;
                default:
					writer.Format = ZXing.BarcodeFormat.CODE_128;
                    break;
            }

			writer.Renderer = new ZXing.Mobile.BitmapRenderer();
			var bitmap = writer.Write(text);

			var stream = new MemoryStream();
			// PNG is lossless, so the quality argument of 100 has no effect on the output bytes.
			bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);

			var data = stream.ToArray();

            return data;
        }
    }
}
