/*
 * Adds Spacing to the right of each item, producing gaps between items in a row. The last adapter
 * item gets the spacing only when SpacingOnLastItem is set.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator
{
	public class ItemDecorator_List : ItemDecorator_Base
	{
		/// <summary>
		/// This constructor leaves SpacingOnLastItem false. Callers can still set it afterwards
		/// through the property.
		/// </summary>
		public ItemDecorator_List(int horizontalSeperator)
			: base(horizontalSeperator)
		{

		}

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			if (parent.GetChildAdapterPosition(view) != parent.GetAdapter().ItemCount - 1)
			{
				outRect.Right = Spacing;

			}
			else
			{
				if (SpacingOnLastItem)
				{
					outRect.Right = Spacing;
				}
				else
				{
					outRect.Right = 0;
				}
			}
		}
	}
}
