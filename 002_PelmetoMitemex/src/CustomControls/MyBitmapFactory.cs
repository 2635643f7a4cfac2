/*
 * Makes blurred copies of bitmaps with the RenderScript intrinsic blur and saves bitmaps as JPEG
 * files under the app's personal folder. CreateBlurredImage checks the platform level and shrinks
 * the radius before passing to blurImage, which consumes the input bitmap and returns a new one.
 * DoesBitmapExists checks a path exactly as given, while SaveBitmapToMemory builds its own path
 * under the personal folder.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Renderscripts;

namespace Pelmeto.Mitemex.CustomControls
{
    public static class MyBitmapFactory
    {
        /// <summary>
        /// Creates blur image from a bitmap.
        /// </summary>
        /// <param name="radius">Is between 0-25</param>
        /// <returns></returns>
        public static Bitmap CreateBlurredImage(int radius, Bitmap bitmap, Context context)
        {

            //This renderscript way can be used in Android4.2 and higher
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.JellyBeanMr1)
            {
                // Below API 17 the input is returned untouched, so callers get an unblurred bitmap
                // that has not been recycled.
                return bitmap;
            }
            else
            {
                if (radius <= 25)
                {
                    return blurImage(radius, bitmap, context);
                }
                else
                {
                    // Radii above 25 drop by 25 per recursion until they fit; for example 60
                    // becomes 35, then 10, and the image is blurred once with radius 10.
                    return CreateBlurredImage(radius - 25, bitmap, context);
                }
            }

        }

        private static Bitmap blurImage(int radius, Bitmap bitmap, Context context)
        {
            var bmp = bitmap;
            // The result goes into a mutable copy with the same config, because the source bitmap
            // is recycled below.
            var blurredBitmap = bmp.Copy(bmp.GetConfig(), true);
            RenderScript renderScript = RenderScript.Create(context);
            var blurInput = Allocation.CreateFromBitmap(renderScript, bmp, Allocation.MipmapControl.MipmapFull, AllocationUsage.Script);
            var blurOutput = Allocation.CreateTyped(renderScript, blurInput.Type);
            ScriptIntrinsicBlur blur = ScriptIntrinsicBlur.Create(renderScript, Android.Renderscripts.Element.U8_4(renderScript));
            blur.SetInput(blurInput);
            blur.SetRadius(radius);
            blur.ForEach(blurOutput);
            blurOutput.CopyTo(blurredBitmap);

            if (bitmap != null && !bitmap.IsRecycled)
            {
                // The caller's bitmap is recycled here, so only the returned copy stays usable
                // after this call.
                bitmap.Recycle();
                bitmap.Dispose();
            }
            renderScript.Destroy();
            renderScript.Dispose();
            blurInput.Destroy();
            blurOutput.Destroy();
            blur.Destroy();
            return blurredBitmap;
        }

        public static bool DoesBitmapExists(string uri)
        {
            return System.IO.File.Exists(uri);
        }

        public static void SaveBitmapToMemory(Bitmap bitmap, string uri, string folderPath)
        {
            System.IO.FileStream fos = null;

            try
            {
                string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, folderPath));

                // uri is appended straight onto the combined folder path with no separator, so it
                // needs to start with one; e.g. folderPath "imgs" and uri "/a" give
                // .../imgs/a.jpg.
                fos = new System.IO.FileStream(System.IO.Path.Combine(folder, folderPath) + uri + ".jpg", System.IO.FileMode.OpenOrCreate);
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, fos);
                fos.Flush();
            }
            catch (System.Exception e)
            {
                // Failures are only logged, so callers get no signal that the file was not
                // written.
                System.BzLogging.SendException(e, "");
            }
            finally
            {
                if (fos != null)
                {
                    fos.Close();
                }
            }
        }
    }
}
