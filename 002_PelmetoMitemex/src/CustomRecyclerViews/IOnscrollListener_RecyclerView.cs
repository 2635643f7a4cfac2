/*
 * Mirrors the two RecyclerView scroll callbacks: scroll-state changes and scroll offsets dx and
 * dy.
 */
using Android.Support.V7.Widget;

namespace Pelmeto.Mitemex.CustomRecyclerViews
{
    public interface IOnscrollListener_RecyclerView
    {
        void OnScrollStateChanged(RecyclerView recyclerView, int newState);
        void OnScrolled(RecyclerView recyclerView, int dx, int dy);
    }
}
