/*
 * Title block that shows its titles as plain small text. Initialize inflates view_title_plaintext,
 * but SetData then clears every child of this view and adds one small card title text view per
 * title object straight to it, so TitlesContainer is not used for the titles. A title with a
 * special character is paired with a separate red custom-font text view sized by iconSize, and the
 * two sit side by side in a MyFlowLayout.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Title_PlainText : View_Title_Base
    {
        public View_Title_PlainText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Title_PlainText(Context context) : base(context)
        {
            Initialize();
        }

        public View_Title_PlainText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }


        public View_Title_PlainText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public View_Title_PlainText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        public override void Initialize()
        {
            TitleColor = Color.White;
            iconSize = Context.Resources.GetInteger(Resource.Integer.ticket_titles_icon_size);
            Inflate(Context, Resource.Layout.view_title_plaintext, this);
            OnFinishInflate();
        }

        public override void SetData(TicketTitleWrapperVO wrapper)
        {
            DataObject = wrapper;
            // Clears this layout's own children, which include the inflated layout, rather than
            // TitlesContainer.
            this.RemoveAllViews();

            foreach (var title in TitleWrapperObject.Title)
            {
                View viewToAdd = null;
                // The small variant uses fixed dip sizes chosen for tablet or phone instead of the
                // resource sizes.
                var textview = new View_Carousel_CardTitle_TextView_Small(Context);
                textview.SetTextColor(TitleColor);
                textview.SetData(title);
                textview.Gravity = GravityFlags.CenterVertical;
                viewToAdd = textview;

                if (title.HasSpecialCharacter)
                {
                    MyFlowLayout flowLayout = new MyFlowLayout(Context);
                    TextView_CustomFont tv = new TextView_CustomFont(Context);
                    tv.Text = title.SpecialCharacter;
                    tv.SetTextColor(Constants_Android.MITEMEX_RED);
                    // iconSize comes from the ticket_titles_icon_size resource read in Initialize.
                    tv.SetTextSize(ComplexUnitType.Dip, iconSize);

                    flowLayout.AddView(textview);
                    flowLayout.AddView(tv);

                    viewToAdd = flowLayout;
                }

                this.AddView(viewToAdd);
            }
        }
    }
}
