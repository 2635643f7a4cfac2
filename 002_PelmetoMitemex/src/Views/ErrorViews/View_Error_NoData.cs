/*
 * Shows a message for an empty result next to a progress bar, built from the View_Error_NoData
 * layout. The constructor inflates that layout into this view and then calls OnFinishInflate
 * itself, so the text and loader are looked up and styled before SetData is used.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using static Android.Views.View;

namespace Pelmeto.Mitemex.Views.ErrorViews
{
    public class View_Error_NoData : LinearLayout_Base
    {
        public TextView NoDataText { get; set; }
        public ProgressBar NoDataLoader { get; set; }

        public View_Error_NoData(Context context) : base(context)
        {
            initialize();
        }

        public void SetData(string text)
        {
            // The text must not be null, because ToUpper is called on it before display.
            NoDataText.Text = text.ToUpper();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            NoDataText = FindViewById<TextView>(Resource.Id.noData_Text);
            NoDataText.SetTextColor(Constants_Android.MITEMEX_GRAY_DARK);
            NoDataText.SetTypeface(Constants_Android.TYPEFACE_LIGHT, TypefaceStyle.Normal);

            NoDataLoader = FindViewById<ProgressBar>(Resource.Id.noData_Loader);
        }

        private void initialize()
        {
            Inflate(Context, Resource.Layout.View_Error_NoData, this);
            OnFinishInflate();
        }
    }
}
