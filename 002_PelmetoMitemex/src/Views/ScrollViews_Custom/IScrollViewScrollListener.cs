/*
 * Callback for scroll events that passes an EScrolled state together with the vertical content
 * offset and a distance, both as integers.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Webkit;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.ScrollViews_Custom
{
    public interface IScrollViewScrollListener
    {
        void OnScrolled(EScrolled scrolled, int contentOffsetY, int distance);
    }
}
