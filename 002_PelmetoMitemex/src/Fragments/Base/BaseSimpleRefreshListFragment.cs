/*
 * Adds pull-to-refresh to the simple list fragment. When the subclass gives a nonzero layout ID,
 * the swipe layout is found after the base view is built and reports refresh gestures to this
 * fragment. A refresh asks the selection controller to reload, and the spinner is stopped when the
 * next update reaches ListUpdated.
 */
using System;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;

namespace Pelmeto.Mitemex.Fragments.Base
{
    public abstract class BaseSimpleRefreshListFragment: BaseSimpleListFragment , SwipeRefreshLayout.IOnRefreshListener {

        #region Constructors ***********************************************************************
        public BaseSimpleRefreshListFragment() { }

        public BaseSimpleRefreshListFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        #endregion
        
        #region UI Elements ************************************************************************

        private SwipeRefreshLayout _refreshLayout;

        #endregion

        protected abstract int SwipeRefreshLayoutId { get; }

        public void OnItemsLoadedCompleted()
        {
            // A zero SwipeRefreshLayoutId leaves the field null, so every call becomes a no-op.
            if (this._refreshLayout == null)
            {
                return;
            }
            this._refreshLayout.Refreshing = false;
            this._refreshLayout.ClearAnimation();
        }

        public virtual void OnRefresh()
        {
            this.SelectionController.ReloadList();
        }

        protected override void ListUpdated(System.Collections.Generic.IEnumerable<object> items)
        {
            base.ListUpdated(items);
            // Runs after the base has refreshed the adapter and empty view, so the spinner stops
            // once the new items are shown.
            this.OnItemsLoadedCompleted();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {

            var view = base.OnCreateView(inflater, container, savedInstanceState);

            if (SwipeRefreshLayoutId != 0)
            {
                this._refreshLayout = view.FindViewById<SwipeRefreshLayout>(SwipeRefreshLayoutId);
                this._refreshLayout.SetOnRefreshListener(this);
            }
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            // The base OnPause has just unsubscribed from updates, so a reload still running could
            // no longer stop the spinner; it is stopped here instead.
            this.OnItemsLoadedCompleted();
        }
    }
}
