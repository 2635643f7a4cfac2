/*
 * Shows a list from a selection controller in a RecyclerView, with a loading indicator and an
 * empty-state text. OnCreateView finds the three views by the IDs the subclass supplies. It
 * attaches the subclass's adapter with a vertical layout and an optional separator, and fills the
 * adapter if the controller has already loaded. Between OnResume and OnPause the fragment listens
 * to the controller's update event. Every update goes through ListUpdated, which refreshes the
 * adapter and chooses between the loader, the list and the empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters.Base;
using Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator;
using Pelmeto.Mitemex.Interfaces;

namespace Pelmeto.Mitemex.Fragments.Base
{
    public abstract class BaseSimpleListFragment: BaseFragment {

        #region Constructors ***********************************************************************

        public BaseSimpleListFragment() {
        }
        public BaseSimpleListFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
             : base(javaReference, transfer) { }
        #endregion
        
        /// <summary>
        /// These view references are set in OnCreateView and used by ListUpdated, so ListUpdated
        /// may only run after the view exists; subscribing in OnResume keeps to that.
        /// </summary>
        private RecyclerView _rv;
        private ProgressBar _loader;
        private TextView _emptyView;

        protected abstract int RecyclerViewResource { get; }
        
		protected abstract Adapter_Base MyAdapter { get; }

		public abstract ISelectionListController SelectionController { get; }

        protected abstract int LoaderResourceId { get; }
        protected abstract int EmptyViewResourceId { get; }
        protected abstract string NoDataText { get; }

        protected RecyclerView MyRecyclerView { 
            get { return _rv; }
        }

		public abstract Android.Graphics.Drawables.Drawable GetListSeperatorDrawable();

        /// <summary>
        /// Hides the loader on any update, even an empty one, and shows the empty text only when
        /// the sequence has no element.
        /// </summary>
        protected virtual void ListUpdated(IEnumerable<object> items) {

            var itemsTmp = items;
            this.MyAdapter.UpdateList(items);

            _loader.Visibility = ViewStates.Invisible;

            if (itemsTmp.Any())
            {
                _emptyView.Visibility = ViewStates.Invisible;
            }
            else {
                _emptyView.Visibility = ViewStates.Visible;
            }
        }

        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {

            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _rv = view.FindViewById(this.RecyclerViewResource) as RecyclerView;
            _loader = view.FindViewById<ProgressBar>(this.LoaderResourceId);
            _emptyView = view.FindViewById(this.EmptyViewResourceId) as TextView;

            _emptyView.Text = this.NoDataText;

            _rv.SetAdapter(this.MyAdapter);
            _rv.SetLayoutManager(new LinearLayoutManager(this.Activity, LinearLayoutManager.Vertical, false));

            var dec = this.GetListSeperatorDrawable();

            if(dec != null)
            {
                RecyclerView.ItemDecoration itemDecoration = new ItemDecoration_List_Vertical(dec);
                this.MyRecyclerView.AddItemDecoration(itemDecoration);
            }

            // Only the adapter is filled here; the loader and empty text are settled when OnResume
            // replays the loaded items through ListUpdated.
            if(this.SelectionController.ListLoaded) {
                this.MyAdapter.UpdateList(this.SelectionController.ListItems);
            }

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView ();
        }

        public override void OnResume()
        {
            base.OnResume ();

            // Subscribed here and removed in OnPause, so each resume adds the handler once and no
            // update reaches a paused fragment.
            this.SelectionController.ListItemsUpdatedEvent += this.ListUpdated;

            if (this.SelectionController.ListLoaded) {
                this.ListUpdated(this.SelectionController.ListItems);
            }
        }

        public override void OnPause()
        {
            base.OnPause();

			this.SelectionController.ListItemsUpdatedEvent -= this.ListUpdated;
        }
    }
}
