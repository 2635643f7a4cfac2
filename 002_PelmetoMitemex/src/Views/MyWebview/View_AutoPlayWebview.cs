/*
 * Web view variant whose AddAutoPlayClient override reports true and whose initialize adds a
 * Chrome client and file access before the base setup runs. The constructors only forward to the
 * base.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Webkit;
using Pelmeto.Mitemex.Views.MyMitemex;

namespace Pelmeto.Mitemex.Views.MyWebview
{
    public class View_AutoPlayWebview : View_Webview
    {
        public override bool AddAutoPlayClient
        {
            get { return true; }
        }

        public View_AutoPlayWebview(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_AutoPlayWebview(Context context) : base(context)
        {
        }

        public View_AutoPlayWebview(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_AutoPlayWebview(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        public View_AutoPlayWebview(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(
            context, attrs, defStyleAttr, privateBrowsing)
        {
        }

        public View_AutoPlayWebview(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override void initialize()
        {
            this.SetWebChromeClient(new WebChromeClient());
            // On API levels below 18 plugins are switched on; higher levels skip this call.
            if ((int)Android.OS.Build.VERSION.SdkInt < 18)
            {
                Settings.SetPluginState(WebSettings.PluginState.On);
            }
            Settings.AllowFileAccess = true;

            // The base setup runs last, after the Chrome client and settings here have been
            // applied.
            base.initialize();
        }
    }
}
