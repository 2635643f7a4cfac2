/*
 * Renders one tutorial step as three text views: an icon drawn as text, a title and a description.
 * The constructor inflates the item layout into this view and binds the views, so SetData can be
 * called right after construction.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Tutorial;
using Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator;
using Pelmeto.Mitemex.Views.ImageViews;


using Mitemex.Droid;

using static Android.Widget.AdapterView;

namespace Pelmeto.Mitemex.Views.Tutorial
{
	public class Tutorial_Item_View : LinearLayout
	{
		#region Actions

		public TextView LogoTextView { get; set; }
		public TextView TitleTextView { get; set; }
		public TextView DescriptionTextView { get; set; }

		#endregion

	
		#region Constructors

		public Tutorial_Item_View(Context context) : base(context)
		{
			Initialize();
		}
		public Tutorial_Item_View(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}
		public Tutorial_Item_View(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		#endregion

		#region Public methodes

		public void SetData(TutorialItemVO item)
		{
			DescriptionTextView.Text = item.Description;
			LogoTextView.Text = item.IconString;
			TitleTextView.Text = item.Title;
			// IconSize picks the icon's text size in scaled pixels: 1 gives 52, 2 gives 35 and 3
			// gives 20. Any other value keeps the size from the layout or from a previous call.
			switch (item.IconSize)
			{
				case 1:
					LogoTextView.TextSize = 52f;
					break;
				case 2:
					LogoTextView.TextSize = 35f;
					break;
				case 3:
					LogoTextView.TextSize = 20f;
					break;
			}
			BzLogging.Log(item.Description);
		}

		#endregion

		#region Private methodes

		private void Initialize()
		{
			// Inflate attaches the layout to this view and returns this root, so the lookups
			// search the inflated children.
			var view = Inflate(Context, Resource.Layout.view_tutorial_item, this);
			LogoTextView = view.FindViewById<TextView>(Resource.Id.tutorialIconText);
			TitleTextView = view.FindViewById<TextView>(Resource.Id.tutorialTitleText);
			DescriptionTextView = view.FindViewById<TextView>(Resource.Id.tutorialDescriptionText);
		}

		#endregion

	}
}
