/*
 * Forwards scroll-state changes and scroll deltas to a listener. On each scroll it first asks
 * every attached child's view holder to animate its image.
 */
using Android.Support.V7.Widget;
using Com.Bumptech.Glide;
using Pelmeto.Mitemex.RecyclerViewHolders;

namespace Pelmeto.Mitemex.CustomRecyclerViews
{
	public class OnScrollListener_RecyclerView_Base: RecyclerView.OnScrollListener
	{
		public IOnscrollListener_RecyclerView Listener { get; set; }

		public OnScrollListener_RecyclerView_Base(IOnscrollListener_RecyclerView listener)
		{
			Listener = listener;
		}
		public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
		{
			base.OnScrollStateChanged(recyclerView, newState);
			Listener.OnScrollStateChanged(recyclerView, newState);
		}

		public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
		{
			base.OnScrolled(recyclerView, dx, dy);
            // Every attached child's holder must be a RecyclerViewHolder_Base, or the cast throws
            // an InvalidCastException.
            for (int i = 0; i < recyclerView.ChildCount; i++)
            {
                ((RecyclerViewHolder_Base)recyclerView.GetChildViewHolder(recyclerView.GetChildAt(i))).animateImage();
            }
			// The listener runs after the holders are animated, and it must not be null.
			Listener.OnScrolled(recyclerView, dx, dy);
		}
	}
}
