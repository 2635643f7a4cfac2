/*
 * Turns text into a barcode of a given format, size and margin, returned as a byte array.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IBarcodeGenerator
    {
        byte[] GetBarcode(string text, BarcodeFormatEnum format, int width, int height, int margin);
    }
}
