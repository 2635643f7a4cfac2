/*
 * Fills a spinner with the titles of DropdownOptionVO options and keeps the option objects
 * themselves in Options for per-row styling. SetData replaces the base adapter's list and Options
 * together, so a position refers to the same option in both. GetDropDownView uses that position to
 * build each dropdown row. It paints the row at SelectedItem black with white text and the others
 * white with black text, and it adds a header view to favourite rows with a title.
 */
namespace Pelmeto.Mitemex.Adapters
{
	using Android.Content;
	using Android.Graphics;
	using Android.Views;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Pelmeto.Mitemex.BL.Controllers;
	using Pelmeto.Mitemex.BL.VO.Tickets;
	using Pelmeto.Mitemex.TextViews;
	using Pelmeto.Mitemex.Views.CustomFlowLayout;
	using Pelmeto.Utils;
	using Java.Interop;
	using c = BL.Controllers.AppController;
	using Android.OS;
	using Android.Widget;
	using BL.VO.Movie;

	public class Adapter_Dropdown_Tickets : ArrayAdapter<DropdownOptionVO>
	{
		/// <summary>
		/// Index of the row drawn black in the dropdown; it is set only through
		/// SetSelectedItemBlack and starts at 0.
		/// </summary>
		public int SelectedItem { get; private set; }
		public IList<DropdownOptionVO> Options { get; set; }

		public Adapter_Dropdown_Tickets(Context context, int resource, int textViewResourceId, List<DropdownOptionVO> options) : base(context, resource, textViewResourceId, options)
		{
			this.Options = new List<DropdownOptionVO>();
			this.SetData(options);
		}

		/// <summary>
		/// Only records the index; rows already on screen keep their colours until GetDropDownView
		/// runs for them again.
		/// </summary>
		public void SetSelectedItemBlack(int selected)
		{
			this.SelectedItem = selected;
		}

		/// <summary>
		/// The base list holds only the titles, while Options holds the full objects; both come
		/// from the same options in the same order, so index N of one matches index N of the other.
		/// </summary>
		public void SetData(IList<DropdownOptionVO> options)
		{
			base.Clear();
			this.Options = options;
			base.AddAll(this.Options.Select(x => x.Title).ToList());

			NotifyDataSetChanged();
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			MyFlowLayout view = null;

			TextView text = null;

			TextView_CustomFont textHeader = null;

			// The recycled view is assumed to be a MyFlowLayout, because every row this method
			// returns is inflated from simple_spinner_item as one.
			view = (MyFlowLayout)convertView;


			// text was just set to null, so this branch runs on every call and inflates a fresh
			// row.
			if (text == null)
			{
				var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
				view = (MyFlowLayout)inflater.Inflate(Resource.Layout.simple_spinner_item, parent, false);
			}

			text = view.FindViewById<TextView>(Resource.Id.rowTextView);

			// With SelectedItem 2, row 2 gets a black background and white text, and rows 0, 1, 3
			// and onward get white with black.
			if (position == this.SelectedItem)
			{
				view.SetBackgroundColor(Color.Black);
				text.SetTextColor(Color.White);
			}
			else
			{
				view.SetBackgroundColor(Color.White);
				text.SetTextColor(Color.Black);
			}

			var option = Options[position];
			// A favourite row gets a header view from header_layout appended to it, and its text
			// switches to the blue selected colour, replacing the black or white chosen above.
			if (option.IsFavorite && !string.IsNullOrEmpty(option.Title))
			{
				var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
				textHeader = (TextView_CustomFont)inflater.Inflate(Resource.Layout.header_layout, null);
				view.AddView(textHeader);
				text.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);
			}

			// A null title is shown as an empty string, and all titles are shown in upper case.
			text.Text = (option.Title ?? string.Empty).ToUpper();

			return view;
		}

	}
}
