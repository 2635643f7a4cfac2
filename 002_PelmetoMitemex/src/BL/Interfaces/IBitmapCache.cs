/*
 * Keyed bitmap cache over type T, with add, get and remove by key. It can also build a plain
 * bitmap, or a scaled and blurred one, from a local file at a given size. The blurred variant
 * takes an IBitmapScaled receiver, and loading can be cancelled per key, paused or resumed.
 */
using Android.Graphics;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IBitmapCache<T>
	{
	    void AddBitmapToMemoryCache(string key, T bitmap);
	    T GetBitmapFromMemCache(string key);
	    void RemoveBitmapFromMemCache(string key);

        void GenerateBitmap(string localLocation, string key, int width, int height, object imageView);

        void GenerateScaledAndBlurredBitmap(string localLocation, string key, int width, int height, IBitmapScaled imageView, int blurRadius);

        void CancelBitmap(string key);
        void ContinueLoading();
        void PauseLoading();
    }
}
