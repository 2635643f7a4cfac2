/*
 * Text view for one title line on a ticket card. It starts white, reads three text sizes from
 * integer resources, and SetData copies a title object's text and picks one of those sizes from
 * the title's type. The size getters are virtual, so a subclass can replace the resource values
 * without touching SetData.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Carousel_CardTitle_TextView : TextView
    {
        public Color TitleColor { get { return color; } set { color = value; } }
        public virtual int FONTSIZE_SMALL { get { return smallFont; } }
        public virtual int FONTSIZE_MEDIUM { get { return mediumFont; } }
        public virtual int FONTSIZE_LARGE { get { return largeFont; } }

        /// <summary>
        /// Fallback sizes in dip; initialize overwrites all three from resources in every
        /// constructor except the JNI one.
        /// </summary>
        int smallFont = 11;
        int mediumFont = 11;
        int largeFont = 20;

        Color color = Color.White;

        public View_Carousel_CardTitle_TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public View_Carousel_CardTitle_TextView(Context context) : base(context)
        {
            initialize();
        }

        public View_Carousel_CardTitle_TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_Carousel_CardTitle_TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_Carousel_CardTitle_TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public void SetData(TicketTitleVO titleObject)
        {
            this.Text = titleObject.Title;
            // A type outside SMALL, MEDIUM and BIG keeps the small size. A BIG title gets
            // FONTSIZE_LARGE, which is the big_desc_text_size resource here, or 18 on a tablet in
            // the small subclass.
            float size = FONTSIZE_SMALL;
            switch (titleObject.Type)
            {
                case BL.Enum.TicketTitleTypeEnum.SMALL:
                    size = FONTSIZE_SMALL;
                    break;
                case BL.Enum.TicketTitleTypeEnum.MEDIUM:
                    size = FONTSIZE_MEDIUM;
                    break;
                case BL.Enum.TicketTitleTypeEnum.BIG:
                    size = FONTSIZE_LARGE;
                    break;
            }
            // The integer is applied as density-independent pixels, so 20 becomes 20 dip on any
            // screen density.
            SetTextSize(ComplexUnitType.Dip, size);
        }

        private void initialize()
        {
            smallFont = Context.Resources.GetInteger(Resource.Integer.normal_desc_text_size);
            mediumFont = Context.Resources.GetInteger(Resource.Integer.medium_desc_text_size);
            largeFont = Context.Resources.GetInteger(Resource.Integer.big_desc_text_size);
            // Passing null as root means the inflated layout is not attached to this view.
            Inflate(Context, Resource.Layout.view_carousel_cardtitle_textview, null);
            SetTextColor(color);
        }
    }
}
