/*
 * Plain title bar that exposes its separator line and title text, both found by id once the layout
 * is inflated. The constructors call an empty initialize, so none of them looks anything up.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.TitleBars
{
    public class View_TitleBar_Plain : RelativeLayout
    {
        public View Seperator { get; set; }

        public TextView_FontMedium TitleText { get; set; }

        public View_TitleBar_Plain(Context context) : base(context)
        {
            initialize();
        }

        public View_TitleBar_Plain(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_TitleBar_Plain(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
            initialize();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // Both properties stay null until OnFinishInflate runs after inflation from a layout,
            // and either one is null if its id is missing from that layout.
            Seperator = FindViewById<View>(Resource.Id.header_seperator);
            TitleText = FindViewById<TextView_FontMedium>(Resource.Id.context_title);
        }

        private void initialize()
        {
        }
     }
}
