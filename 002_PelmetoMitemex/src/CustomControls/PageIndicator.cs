/*
 * Indicator bound to a ViewPager that is itself a page-change listener. It can bind with an
 * optional start position, jump to an item, take another page-change listener and refresh after
 * its data changes.
 */
using Android.App;
using Android.Support.V4.View;

namespace Pelmeto.Mitemex.CustomControls
{
    public interface PageIndicator : ViewPager.IOnPageChangeListener
    {
        void SetViewPager(ViewPager view);
        void SetViewPager(ViewPager view, int initialPosition);
        void SetCurrentItem(int item);
        void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
        void NotifyDataSetChanged();
    }
}
