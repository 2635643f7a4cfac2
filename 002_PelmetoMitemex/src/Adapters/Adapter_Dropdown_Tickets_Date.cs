/*
 * Fills a dropdown of ticket dates. The constructor and SetData load TicketDateVO items into the
 * ArrayAdapter and keep the same list in Options. GetDropDownView inflates a DropList_Autocomplete
 * row for a position, reads that item from Options and highlights the row whose index equals
 * SelectedItem. SetSelectedItem only stores the index, so the new highlight appears the next time
 * rows are drawn.
 */
namespace Pelmeto.Mitemex.Adapters
{
    using Android.Content;
    using Android.Graphics;
    using Android.Views;
    using Android.Widget;
    using BL.VO.Tickets;
    using System.Collections.Generic;
    using System.Linq;
    using Views.CustomFlowLayout;

    public class Adapter_Dropdown_Tickets_Date : ArrayAdapter<TicketDateVO>
    {
        /// <summary>
        /// Index of the highlighted row. It starts at -1, which matches no position because
        /// positions start at 0, so no row is highlighted until SetSelectedItem is called.
        /// </summary>
        public int SelectedItem { get; private set; }

        public IList<TicketDateVO> Options { get; set; }

        public Adapter_Dropdown_Tickets_Date(Context context, int resource, int textViewResourceId, List<TicketDateVO> options) : base(context, resource, textViewResourceId, options)
        {
            System.BzLogging.Log(nameof(Adapter_Dropdown_Tickets_Date));
            Options = options;
            SelectedItem = -1;
            SetData(Options);
        }

        public void SetSelectedItem(int selected)
        {
            System.BzLogging.Log("SelectedItem");
            SelectedItem = selected;
        }

        /// <summary>
        /// Clears the adapter, keeps the new list in Options, adds its items and notifies the view.
        /// A null list leaves the adapter empty and Options null.
        /// </summary>
        public void SetData(IList<TicketDateVO> options)
        {
            Clear();
            Options = options;
            if (Options != null)
            {
                AddAll(Options.ToArray());
            }
            NotifyDataSetChanged();
            System.BzLogging.Log(nameof(SetData));
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            System.BzLogging.Log(nameof(GetDropDownView));
            MyFlowLayout view = null;
            TextView viewText = null;
            view = (MyFlowLayout)convertView;

            if (viewText == null)
            {
                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                view = (MyFlowLayout)inflater.Inflate(Resource.Layout.DropList_Autocomplete, parent, false);
            }

            viewText = view.FindViewById<TextView>(Resource.Id.itemText);

            // The selected row is drawn with inverted colours, white text on black; every other
            // row is black text on white.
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

            // The row text comes from Options, not from the adapter's own items, so Options must
            // hold the same items in the same order as were added.
            var ticket = Options[position];

            // Example: a Day of "fri" gives "FRI, " followed by FormattedDate. ToUpper uses the
            // current culture.
            viewText.Text = ticket.Day.ToUpper() + ", " + ticket.FormattedDate;

            return view;
        }
    }
}
