/*
 * Fills a dropdown of theaters held as TheaterCollectionVO items. SetData stores the list in
 * Options and fills the ArrayAdapter. GetDropDownView builds each row from Options[position]: it
 * highlights the SelectedItem row in black and white, and it marks favourite theaters with an
 * extra star view and blue title text.
 */
namespace Pelmeto.Mitemex.Adapters
{
    using Pelmeto.Mitemex.TextViews;
    using Android.Content;
    using Android.Graphics;
    using Android.Views;
    using Android.Widget;
    using BL.VO.Theater;
    using System.Collections.Generic;
    using System.Linq;
    using Pelmeto.Utils;
    using Views.CustomFlowLayout;
    using System;

    public class Adapter_Dropdown_Tickets_Theaters : ArrayAdapter<TheaterCollectionVO>
    {
        /// <summary>
        /// Index of the highlighted row. The constructor sets it to -1, which matches no position.
        /// Callers set it directly.
        /// </summary>
        public int SelectedItem { get; set; }

        public IList<TheaterCollectionVO> Options { get; set; }

        public Adapter_Dropdown_Tickets_Theaters(Context context, int resource, int textViewResourceId, List<TheaterCollectionVO> options) : base(context, resource, textViewResourceId, options)
        {
            this.Options = new List<TheaterCollectionVO>();
            SelectedItem = -1;

            this.SetData(options);
        }

        /// <summary>
        /// Replaces a null list with an empty one, so Options is never null after this call and
        /// GetDropDownView can index it. The adapter itself is filled with the theater titles.
        /// </summary>
        public void SetData(IList<TheaterCollectionVO> options)
        {
            this.Clear();
            this.Options = options;

            if (this.Options == null)
            {
                this.Options = new List<TheaterCollectionVO>();
            }

            this.AddAll(this.Options.Select(x => x.Title).ToList());
            this.NotifyDataSetChanged();
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            MyFlowLayout view = null;
            TextView viewText = null;
            TextView_CustomFont favoriteText = null;
            view = (MyFlowLayout)convertView;

            if (viewText == null)
            {
                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                view = (MyFlowLayout)inflater.Inflate(Resource.Layout.DropList_Autocomplete, parent, false);
            }

            viewText = view.FindViewById<TextView>(Resource.Id.itemText);

            // Selected row: white text on black. Other rows: black text on white.
            if (position == this.SelectedItem)
            {
                view.SetBackgroundColor(Color.Black);
                viewText.SetTextColor(Color.White);
            }
            else
            {
                view.SetBackgroundColor(Color.White);
                viewText.SetTextColor(Color.Black);
            }

            var theatre = Options[position];
            // This runs after the colours above, so a favourite's blue text replaces them, even on
            // the selected row. A favourite with a null or empty title gets no star.
            if (theatre.IsFavorite && !string.IsNullOrEmpty(theatre.Title))
            {
                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // The star is inflated without a root. AddView then gives it default layout params
                // in place of the star layout's own root layout attributes.
                favoriteText = (TextView_CustomFont)inflater.Inflate(Resource.Layout.Button_CheckBox_GoldStar, null);
                view.AddView(favoriteText);
                viewText.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);
            }

            // A null title is shown as an empty row label instead of throwing.
            viewText.Text = (theatre.Title ?? string.Empty).ToUpper();

            return view;
        }
    }
}
