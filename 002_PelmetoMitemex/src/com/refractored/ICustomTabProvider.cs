/*
 * Supplies the custom View shown for the tab at a given position, with the parent ViewGroup passed
 * in alongside the position.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Math = System.Math;
using Java.Lang.Ref;
using Android.Graphics;
using Android.OS;
using Object = Java.Lang.Object;

namespace com.refractored
{
    public interface ICustomTabProvider
    {
        View GetCustomTabView(ViewGroup parent, int position);
    }
}
