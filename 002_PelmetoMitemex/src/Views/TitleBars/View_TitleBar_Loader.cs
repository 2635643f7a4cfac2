/*
 * Title bar variant that adds a progress bar, looked up by the titlebarLoader id after the base
 * title bar has done its own post-inflation work.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.MovieDetail;

namespace Pelmeto.Mitemex.Views.TitleBars
{
    public class View_TitleBar_Loader : View_TitleBar
    {
        public ProgressBar Loader { get; set; }

        public View_TitleBar_Loader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_TitleBar_Loader(Context context) : base(context)
        {
        }

        public View_TitleBar_Loader(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            // Loader stays null until inflation finishes, and it is null if the layout has no view
            // with that id.
            Loader = FindViewById<ProgressBar>(Resource.Id.titlebarLoader);
        }
    }
}
