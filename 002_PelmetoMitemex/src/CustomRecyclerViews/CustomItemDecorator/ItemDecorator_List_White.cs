/*
 * Draws a white bordered divider drawable below each visible RecyclerView child, spanning the
 * list's width inside its padding. It does not override item offsets, so the dividers are drawn
 * without space reserved for them.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;
using Android.Content;
using Android.Graphics.Drawables;

using Pelmeto.Mitemex.BL.Controllers;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator
{
	public class ItemDecorator_List_White : ItemDecorator_Base
    {
        private Drawable mDivider;

        public ItemDecorator_List_White(Context context, int resId, int horizontalSeperator) : base(horizontalSeperator)
        {
            // The divider is always the shapewithborder_white drawable, loaded from the context's
            // resources once at construction.
            mDivider = context.Resources.GetDrawable(global::Mitemex.Droid.Resource.Drawable.shapewithborder_white);
        }

        public override void OnDraw(Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;

            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);
                RecyclerView.LayoutParams layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

                // For example, a child whose bottom is 200 with an 8 px bottom margin and a 2 px
                // tall drawable gets its divider drawn from 208 to 210.
                int top = child.Bottom + layoutParams.BottomMargin;
                int bottom = top + mDivider.IntrinsicHeight;

                mDivider.SetBounds(left, top, right, bottom);
                mDivider.Draw(cValue);
            }
        }
    }
}
