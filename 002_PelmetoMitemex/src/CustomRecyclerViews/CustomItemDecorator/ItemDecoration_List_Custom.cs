/*
 * Draws a drawable separator below each visible RecyclerView child, spanning the width inside the
 * list's padding. It reserves room for that separator under every item except the last in the
 * adapter.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;
using Android.Graphics.Drawables;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator
{
	public class ItemDecoration_List_Custom : RecyclerView.ItemDecoration
    {
        public Drawable SeperatorLayout { get; private set; }

        public ItemDecoration_List_Custom(Drawable seperatorLayout)
        {
            SeperatorLayout = seperatorLayout;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Every item except the last adapter position gets a bottom offset equal to the
            // separator's intrinsic height. For example, with 5 items, position 4 gets 0.
            outRect.Bottom = parent.GetChildAdapterPosition(view) != parent.GetAdapter().ItemCount - 1 ? SeperatorLayout.IntrinsicHeight : 0;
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

                // The separator begins below the child's bottom margin and is as tall as the
                // drawable's intrinsic height.
                int top = child.Bottom + layoutParams.BottomMargin;
                int bottom = top + SeperatorLayout.IntrinsicHeight;

                SeperatorLayout.SetBounds(left, top, right, bottom);
                SeperatorLayout.Draw(cValue);
            }
        }
    }
}
