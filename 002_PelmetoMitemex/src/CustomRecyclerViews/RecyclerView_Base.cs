using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace Pelmeto.Mitemex.CustomRecyclerViews
{
    /// <summary>
    /// RecyclerView with an empty view: the empty view is shown while the adapter has no items and
    /// hidden once it has some. The list's own visibility is left to its screen.
    /// </summary>
    public class RecyclerView_Base : RecyclerView
    {
        private View emptyView;
        private readonly EmptyViewObserver emptyViewObserver;

        public RecyclerView_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            emptyViewObserver = new EmptyViewObserver(this);
        }

        /// <summary>
        /// Watches the new adapter's changes, so the empty view follows its item count.
        /// </summary>
        public override void SetAdapter(Adapter adapter)
        {
            GetAdapter()?.UnregisterAdapterDataObserver(emptyViewObserver);
            base.SetAdapter(adapter);
            adapter?.RegisterAdapterDataObserver(emptyViewObserver);
            checkIfEmpty();
        }

        public void SetEmptyView(View emptyView)
        {
            this.emptyView = emptyView;
            checkIfEmpty();
        }

        /// <summary>
        /// Without an adapter the empty view keeps its visibility.
        /// </summary>
        private void checkIfEmpty()
        {
            if (emptyView != null && GetAdapter() != null)
            {
                emptyView.Visibility = GetAdapter().ItemCount == 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private class EmptyViewObserver : AdapterDataObserver
        {
            private readonly RecyclerView_Base recyclerView;

            public EmptyViewObserver(RecyclerView_Base recyclerView)
            {
                this.recyclerView = recyclerView;
            }

            public override void OnChanged()
            {
                recyclerView.checkIfEmpty();
            }

            public override void OnItemRangeInserted(int positionStart, int itemCount)
            {
                recyclerView.checkIfEmpty();
            }

            public override void OnItemRangeRemoved(int positionStart, int itemCount)
            {
                recyclerView.checkIfEmpty();
            }
        }
    }
}
