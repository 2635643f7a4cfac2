// Stand-in for FFImageLoading (Xamarin.FFImageLoading: FFImageLoading, .Views, .Work, .Extensions, .Drawables): the app names these namespaces and calls none of their members.
namespace FFImageLoading
{
    /// <summary>The image loading service; the app loads its images another way.</summary>
    public sealed class ImageService
    {
        ImageService() { }
    }
}

namespace FFImageLoading.Views
{
    using Android.Content;
    using Android.Util;

    /// <summary>The library's image view: a plain ImageView here.</summary>
    public class ImageViewAsync : Android.Widget.ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace FFImageLoading.Work
{
    /// <summary>Where an image is loaded from.</summary>
    public enum ImageSource
    {
        Filepath,
        Url,
        ApplicationBundle,
        CompiledResource,
        Stream
    }
}

namespace FFImageLoading.Extensions
{
    /// <summary>The library's unit conversion extensions; the app converts units itself.</summary>
    public static class UnitsExtensions
    {
    }
}

namespace FFImageLoading.Drawables
{
    /// <summary>The library's bitmap drawable: a plain BitmapDrawable here.</summary>
    public class SelfDisposingBitmapDrawable : Android.Graphics.Drawables.BitmapDrawable
    {
        public SelfDisposingBitmapDrawable(Android.Content.Res.Resources res, Android.Graphics.Bitmap bitmap) : base(res, bitmap) { }
    }
}
