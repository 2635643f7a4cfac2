/*
 * Item decoration for horizontal lists that leaves a gap to the right of every item and paints the
 * separator drawable into it.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator
{
    public class ItemDecoration_List_Horizontal : RecyclerView.ItemDecoration
    {

        public Drawable SeperatorLayout { get; private set; }

        public ItemDecoration_List_Horizontal(Drawable seperatorLayout)
        {
            SeperatorLayout = seperatorLayout;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Every item, the last one included, gets a right gap as wide as the drawable's
            // intrinsic width.
            outRect.Set(0, 0, SeperatorLayout.IntrinsicWidth, 0);
        }

        public override void OnDraw(Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            // paddingLeft and paddingRight hold the top and bottom limits here, so the separator
            // spans the parent's height inside its vertical padding.
            int paddingLeft = parent.PaddingTop;
            int paddingRight = parent.Height - parent.PaddingBottom;

            int childCount = parent.ChildCount;

            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                RecyclerView.LayoutParams param = (RecyclerView.LayoutParams)child.LayoutParameters;
                // Example: a child whose Right is 300, with an 8 px right margin and a 2 px wide
                // drawable, gets a separator from 308 to 310.
                int left = child.Right + param.RightMargin;
                int right = left + SeperatorLayout.IntrinsicWidth;
                SeperatorLayout.SetBounds(left, paddingLeft, right, paddingRight);
                SeperatorLayout.Draw(cValue);
            }
        }
    }
}
