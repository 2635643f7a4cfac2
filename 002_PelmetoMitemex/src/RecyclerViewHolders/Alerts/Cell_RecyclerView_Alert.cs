/*
 * Turns an alert value object into one RecyclerView row. SetData casts the bound object to
 * BaseAlertVO and passes its HTML content through findLinksInAlert. That method parses the markup,
 * adds links for bare URLs, emails and phone numbers, and keeps the anchors from the HTML. The
 * button and icon get the Mitemex typeface without forced capitals. CloseButton exposes the button
 * so the adapter can attach its own close handling.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.Alert;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;

using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders.Alerts
{
    public class Cell_RecyclerView_Alert : BaseViewHolder
    {
        [InjectView(Resource.Id.Cell_Alert_Text)]
        Android.Widget.TextView _alertText;

        [InjectView(Resource.Id.Cell_Alert_Button)]
        Android.Widget.Button _alertButton;

        [InjectView(Resource.Id.Cell_Alert_Icon)]
        Android.Widget.TextView _alertIcon;

        public Button CloseButton
        {
            get
            {
                return _alertButton;
            }
        }

        public Cell_RecyclerView_Alert(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Cell_RecyclerView_Alert(View itemView) : base(itemView)
        {
        }

        public override void SetData(object data)
        {
            // A bound object of any other type throws InvalidCastException here. A null one passes
            // the cast, but reading alert.Content then throws.
            BaseAlertVO alert = (BaseAlertVO)data;

            _alertText.TextFormatted = findLinksInAlert(alert.Content);
            // Without LinkMovementMethod the link spans are drawn but do not respond to taps.
            _alertText.MovementMethod = LinkMovementMethod.Instance;

            _alertButton.SetAllCaps(false);
            _alertButton.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);


            _alertIcon.SetAllCaps(false);
            _alertIcon.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);
        }

        private ISpannable findLinksInAlert(string content)
        {
            ISpanned spannable;
            // From API 24 the overload with flags is used, and ModeLegacy asks for the older HTML
            // parsing behaviour. Earlier versions only have the single-argument overload.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                spannable = Html.FromHtml(content, FromHtmlOptions.ModeLegacy);
            }
            else
            {
                spannable = Html.FromHtml(content);
            }

            // The anchor spans from the HTML are collected first because Linkify.AddLinks removes
            // existing URLSpans before adding its own matches.
            var spans = spannable.GetSpans(0, spannable.Length(), Java.Lang.Class.FromType(typeof(URLSpan)));

            var builder = new SpannableString(spannable);

            Linkify.AddLinks(builder, MatchOptions.All);

            // Each saved anchor is re-attached at its original range, which is still valid because
            // the SpannableString copy keeps the same text. Links found by Linkify stay as well.
            foreach (var span in spans)
            {
                var end = spannable.GetSpanEnd(span);
                var start = spannable.GetSpanStart(span);

                builder.SetSpan(span, start, end, 0);
            }
            return builder;
        }
    }
}
