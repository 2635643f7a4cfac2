/*
 * Abstract base for the ticket title blocks. It holds a TicketTitleWrapperVO in DataObject, and
 * SetData rebuilds TitlesContainer with one card title text view per title object. A title with a
 * special character gets that character appended as a small red glyph in the custom typeface and
 * is wrapped in a MyFlowLayout. Initialize is virtual and is called from every constructor except
 * the JNI one, so a subclass override that inflates its own layout runs from here.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public abstract class View_Title_Base : LinearLayout_Base
    {
        public LinearLayout TitlesContainer { get; set; }
        public TicketTitleWrapperVO TitleWrapperObject { get { return DataObject as TicketTitleWrapperVO; } }
        public Color TitleColor { get; set; }

        /// <summary>
        /// True only when a wrapper is set and either it has an image or its Title list holds at
        /// least one entry; an image with no titles still counts.
        /// </summary>
        public bool HasTitle { get { bool hastitle = TitleWrapperObject != null; if (hastitle) { hastitle = TitleWrapperObject.HasImage; if (hastitle) { return true; } if (TitleWrapperObject.Title != null && TitleWrapperObject.Title.Count > 0) { return true; } } return false; } }

        /// <summary>
        /// Default icon size; Initialize replaces it with the ticket_titles_icon_size resource.
        /// </summary>
        protected int iconSize = 11;

        protected View_Title_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected View_Title_Base(Context context) : base(context)
        {
            Initialize();
        }

        protected View_Title_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected View_Title_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        protected View_Title_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        public virtual void Initialize()
        {
            TitleColor = Color.White;
            iconSize = Context.Resources.GetInteger(Resource.Integer.ticket_titles_icon_size);
        }

        public virtual void SetData(TicketTitleWrapperVO wrapper)
        {
            View_Carousel_CardTitle_TextView textview = null;
            MyFlowLayout flowlayout = null;
            DataObject = wrapper;
            // Clearing first means that calling SetData again replaces the old titles instead of
            // adding to them.
            TitlesContainer.RemoveAllViews();

            foreach (var title in TitleWrapperObject.Title)
            {
                textview = new View_Carousel_CardTitle_TextView(Context);
                // Overrides the white colour that the text view applies during its own initialize.
                textview.SetTextColor(TitleColor);
                textview.SetData(title);
                textview.Gravity = GravityFlags.CenterVertical;

                if (title.HasSpecialCharacter)
                {
                    flowlayout = new MyFlowLayout(Context);
                    // The special character follows the title text after one space. With the title
                    // "Dune" and a one-character symbol, the text has length 6 and the spans cover
                    // index 5 to 6.
                    var builder = new Android.Text.SpannableStringBuilder(textview.Text + " " + title.SpecialCharacter);
                    // Each span covers only the final character, so only the last character of
                    // SpecialCharacter gets the typeface, the red colour and the half size.
                    builder.SetSpan(new CustomTypeFaceSpan("", Constants_Android.TYPEFACE_MITEMEX), builder.Length() - 1, builder.Length(), Android.Text.SpanTypes.InclusiveExclusive);
                    builder.SetSpan(new Android.Text.Style.ForegroundColorSpan(Constants_Android.MITEMEX_RED), builder.Length() - 1, builder.Length(), Android.Text.SpanTypes.InclusiveExclusive);
                    builder.SetSpan(new Android.Text.Style.RelativeSizeSpan(0.5f), builder.Length() - 1, builder.Length(), Android.Text.SpanTypes.InclusiveExclusive);
                    textview.TextFormatted = builder;
           
                    flowlayout.AddView(textview);
                    TitlesContainer.AddView(flowlayout);
                }
                else
                {
                    TitlesContainer.AddView(textview);
                }
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            TitlesContainer = FindViewById<LinearLayout>(Resource.Id.final_view_titles_container);
        }

        public override void SuccesfullLoadedImage(bool loaded)
        {
            base.SuccesfullLoadedImage(loaded);
        }
    }
}
