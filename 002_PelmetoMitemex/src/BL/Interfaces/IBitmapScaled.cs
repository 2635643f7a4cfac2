/*
 * Receives the finished scaled and blurred bitmap, passed as an untyped object.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IBitmapScaled
    {
        void BitmapScaledAndBlurred(object Bitmap);
    }
}
