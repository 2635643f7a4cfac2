/*
 * Barcode formats that IBarcodeGenerator.GetBarcode can be asked to produce.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum BarcodeFormatEnum
    {
        Code128,
        QRCode,
        Code39,
        Code93,
        Ean13
    }
}
