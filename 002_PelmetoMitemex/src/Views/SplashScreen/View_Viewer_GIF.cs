/*
 * GIF player that reads a raw resource into a byte array and hands the bytes to the GifImageView
 * base, which decodes and plays them.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Views.Login;
using Android.Support.V7.App;
using Pelmeto.Mitemex.BL.VO.Login;
using Xamarin.Facebook.Login.Widget;
using Pelmeto.Mitemex.Views.TextViews;
using Android.Support.V4.Content;
using System.IO;
using Pelmeto.Mitemex.Utils;
using Felipecsl.GifImageViewLibrary;

namespace Pelmeto.Mitemex.Views.SplashScreen
{
    public class View_Viewer_GIF : GifImageView
    {
        public View_Viewer_GIF(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // From Honeycomb on, this view draws in a software layer instead of a hardware one.
            if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.Honeycomb)
            {
                this.SetLayerType(Android.Views.LayerType.Software, null);
            }
        }

        public void SetDrawableAndPlay(int drawable)
        {
            // drawable must be a raw resource id; OpenRawResource throws
            // Resources.NotFoundException when no resource matches.
            Stream istr = Resources.OpenRawResource(drawable);
            byte[] gifByteArray = StreamUtil.ConvertByteArray(istr);
            SetBytes(gifByteArray);
            StartAnimation();
        }
    }
}
