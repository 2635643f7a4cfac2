/*
 * Displays one price line, a price and its description, both in white text. initialize does
 * nothing and the child views are looked up only in OnFinishInflate. The cell must therefore come
 * from layout inflation before SetData is called; otherwise Price and Detail are null.
 */
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Utils;
using System;

namespace Pelmeto.Mitemex.Views.TheaterDetail
{
    public class CellTheaterDetailPriceLine : LinearLayout
    {
        public CellTheaterDetailPriceLine(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CellTheaterDetailPriceLine(Android.Content.Context context) : base(context)
        {
            initialize();
        }

        public CellTheaterDetailPriceLine(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public CellTheaterDetailPriceLine(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public CellTheaterDetailPriceLine(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }


        public TextView Price { get; set; }
        public TextView Detail { get; set; }


        /// <summary>
        /// Both strings are shown as given, with no formatting applied.
        /// </summary>
        public void SetData(string price, string description)
        {
            this.Price.Text = price;
            this.Detail.Text = description;
        }


        #region overrides
        protected override void OnFinishInflate()
        {
            // The base call runs first, then the children are bound and recoloured.
            base.OnFinishInflate();

            Price = FindViewById<TextView>(Resource.Id.cell_theaterdetail_pricing_line_price);
            Detail = FindViewById<TextView>(Resource.Id.cell_theaterdetail_pricing_line_detail);

            Price.SetTextColor(Constants_Android.MITEMEX_WHITE);
            Detail.SetTextColor(Constants_Android.MITEMEX_WHITE);
        }
        #endregion overrides

        private void initialize()
        {

        }
    }
}
