/*
 * Lists past search entries as SearchHistoryVO items in Cell_SearchSuggestion rows. Each cell is
 * created with OnClick as its callback, and OnClick forwards the received position to
 * SearchSuggestionEvent. Binding casts the item itself and calls the cell's SetData. Callers read
 * the items back through Collection to resolve a tapped position.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.Movie;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.Adapters.RecyclerViews
{
    using Pelmeto.Mitemex.Adapters.Base;
    using Pelmeto.Mitemex.RecyclerViewHolders.Search;

    [Activity(Label = "Adapter_RecyclerView_SearchSuggestions")]
    public class Adapter_RecyclerView_SearchSuggestions : Adapter_Base
    {
        public delegate void SearchSuggestionDelegate(int position);

        /// <summary>
        /// Raised with the position a tapped cell reports. Subscribers look the entry up through
        /// Collection.
        /// </summary>
        public event SearchSuggestionDelegate SearchSuggestionEvent;

        private IDictionary<int, System.Type> _viewHolderIdentifiers;

        protected override IDictionary<int, System.Type> ViewHolderIdentifiers
        {
            get { return _viewHolderIdentifiers; }
        }

        /// <summary>
        /// Returns the current DataObjects list itself. UpdateList swaps in a new list, so a
        /// reference taken earlier keeps the old items, and changes made through it are not
        /// announced to the view.
        /// </summary>
        public IList<object> Collection => this.DataObjects;

        public Adapter_RecyclerView_SearchSuggestions() : base()
        {
            initialize();
        }

        public Adapter_RecyclerView_SearchSuggestions(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            initialize();
        }

        /// <summary>
        /// binds the view to the recyclerview, to use it on the position
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Binds directly rather than through the base. A non-SearchHistoryVO item throws here.
            var movie = (SearchHistoryVO)DataObjects.ElementAt(position);

            (holder as Cell_RecyclerView_SearchSuggestion).SetData(movie);
        }

        /// <summary>
        /// creates the search suggestion cell, with a click listener for its position
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Cell_SearchSuggestion, parent, false);
            // OnClick is handed to each cell as its click callback.
            Cell_RecyclerView_SearchSuggestion viewHolder = new Cell_RecyclerView_SearchSuggestion(view, OnClick);
            return viewHolder;
        }

        /// <summary>
        /// Method to get the itemview type of a recyclerview, to point to the correct view
        /// </summary>
        public override int GetItemViewType(int position)
        {
            // Every entry uses the one layout. The cast still requires each item to be a
            // SearchHistoryVO.
            var movie = (SearchHistoryVO)DataObjects.ElementAt(position);
            return Resource.Layout.Cell_SearchSuggestion;
        }

        #region Private methods
        private void initialize()
        {
            this._viewHolderIdentifiers = new Dictionary<int, System.Type>();
            _viewHolderIdentifiers.Add(Resource.Layout.Cell_SearchSuggestion, typeof(Cell_RecyclerView_SearchSuggestion));
        }
        #endregion

        /// <summary>
        /// With no subscribers the tap is ignored, because of the null-conditional invoke.
        /// </summary>
        private void OnClick(int position)
        {
            SearchSuggestionEvent?.Invoke(position);
        }
    }
}
