/*
 * Holds a spacing value and a flag saying whether the last item also receives it, for the list
 * decorators that derive from this class.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;

namespace Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator {
    public class ItemDecorator_Base : RecyclerView.ItemDecoration
    {
        public int Spacing { get; private set; }
        public bool SpacingOnLastItem { get; set; }

        public ItemDecorator_Base(int spacing, bool spacingOnLastItem = false)
        {
            Spacing = spacing;
            SpacingOnLastItem = spacingOnLastItem;
        }
    }
}
