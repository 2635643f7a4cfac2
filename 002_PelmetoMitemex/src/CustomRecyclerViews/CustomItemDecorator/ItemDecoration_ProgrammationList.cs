/*
 * Item decoration that reserves a separator gap below every second item of a vertical list,
 * skipping odd positions and the last item. GetItemOffsets decides this for each item and logs the
 * choice, and OnDraw paints the drawable below each visible child.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator
{
    public class ItemDecoration_ProgrammationList : RecyclerView.ItemDecoration
    {
        public Drawable SeperatorLayout { get; private set; }

        /// <summary>
        /// Set by each GetItemOffsets call for the item just measured; OnDraw does not read it.
        /// </summary>
        bool drawLine;

        public ItemDecoration_ProgrammationList(Drawable seperatorLayout)
        {
            SeperatorLayout = seperatorLayout;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildAdapterPosition(view);
            // True only for even positions that are not the last. Example: with 5 items, positions
            // 0 and 2 get a gap, while 1 and 3 are odd and 4 is the last.
            drawLine = position == parent.GetAdapter().ItemCount - 1 || position % 2 != 0 ? false : true;
            System.BzLogging.Log($"LOG: bool =>  {drawLine}");
            outRect.Bottom = drawLine ? SeperatorLayout.IntrinsicHeight : 0;
        }

        public override void OnDraw(Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            int paddingLeft = parent.PaddingLeft;
            int paddingRight = parent.Width - parent.PaddingRight;
            int childCount = parent.ChildCount;

            // The separator is drawn under every visible child, whether or not a gap was reserved
            // for it.
            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                RecyclerView.LayoutParams param = (RecyclerView.LayoutParams)child.LayoutParameters;
                int top = child.Bottom + param.BottomMargin;
                int bottom = top + SeperatorLayout.IntrinsicHeight;
                SeperatorLayout.SetBounds(paddingLeft, top, paddingRight, bottom);
                SeperatorLayout.Draw(cValue);
            }
        }
    }
}
