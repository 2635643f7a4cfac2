/*
 * Item decoration for vertical lists that reserves space below each item except the last and draws
 * the separator drawable under the visible children.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator
{
    public class ItemDecoration_List_Vertical : RecyclerView.ItemDecoration
    {
        public Drawable SeperatorLayout { get; private set; }

        public ItemDecoration_List_Vertical(Drawable seperatorLayout)
        {
            SeperatorLayout = seperatorLayout;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Comparing the adapter position with ItemCount - 1 leaves the last item flush with
            // the end of the list; every other item gets a gap as tall as the drawable.
            outRect.Bottom = parent.GetChildAdapterPosition(view) == parent.GetAdapter().ItemCount - 1 ? 0 : SeperatorLayout.IntrinsicHeight;
        }

        public override void OnDraw(Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            int paddingLeft = parent.PaddingLeft;
            int paddingRight = parent.Width - parent.PaddingRight;
            int childCount = parent.ChildCount;

            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                RecyclerView.LayoutParams param = (RecyclerView.LayoutParams)child.LayoutParameters;
                // The separator is drawn under every visible child, the last one too, and spans
                // the width inside the horizontal padding. Example: Bottom 400, margin 0 and a 1
                // px drawable give 400 to 401.
                int top = child.Bottom + param.BottomMargin;
                int bottom = top + SeperatorLayout.IntrinsicHeight;
                SeperatorLayout.SetBounds(paddingLeft, top, paddingRight, bottom);
                SeperatorLayout.Draw(cValue);
            }
        }
    }
}
