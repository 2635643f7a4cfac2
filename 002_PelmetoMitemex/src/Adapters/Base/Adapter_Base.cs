/*
 * Base for RecyclerView adapters in which the view type is a layout resource id.
 * OnCreateViewHolder inflates the layout named by the view type, then builds the holder class
 * mapped to that id in ViewHolderIdentifiers through reflection. UpdateList replaces DataObjects,
 * and OnBindViewHolder hands each item to its holder's SetData through IBaseTableViewCell.
 * Subclasses supply the map and GetItemViewType.
 */
namespace Pelmeto.Mitemex.Adapters.Base
{
    using Android.OS;
    using Android.Runtime;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Pelmeto.Mitemex.RecyclerViewHolders;
    using Pelmeto.Mitemex.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class Adapter_Base : RecyclerView.Adapter
    {
        /// <summary>
        /// Maps a layout id to a holder type. Each type must be a BaseViewHolder with a constructor
        /// that takes the inflated View.
        /// </summary>
        protected abstract IDictionary<int, global::System.Type> ViewHolderIdentifiers { get; }

        public abstract override int GetItemViewType(int position);

        #region Properties
        protected virtual IList<object> DataObjects { get; set; }
        #endregion

        protected Adapter_Base() : base()
        {
            DataObjects = new List<object>();
        }

        protected Adapter_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            DataObjects = new List<object>();
        }

        /// <summary>
        /// Copies the items into a new list. A null list gives an empty adapter and is reported
        /// through BzLogging instead of thrown. The view is notified in both cases.
        /// </summary>
        public virtual void UpdateList(IEnumerable<object> list)
        {
            if (list != null)
            {
                DataObjects = list.ToList();
            }
            else
            {
                DataObjects = new List<object>();
                System.BzLogging.SendException(new System.Exception("list is null in Adapter base"), nameof(Adapter_Base));
            }
            NotifyDataSetChanged();
        }

        protected virtual RecyclerView.ViewHolder GetViewHolderResourceId(int viewType, View view)
        {
            global::System.Type viewHolderType = null;
            // On a miss, TryGetValue leaves the type null, so the method returns null for an
            // unmapped view type.
            ViewHolderIdentifiers.TryGetValue(viewType, out viewHolderType);
            if (viewHolderType != null)
            {
                // Activator picks the constructor that matches a single View argument. A type
                // without one throws MissingMethodException at runtime.
                RecyclerView.ViewHolder viewHolder = (BaseViewHolder)Activator.CreateInstance(viewHolderType, view);
                return viewHolder;
            }

            return null;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The view type is inflated as a layout id, so GetItemViewType must return layout
            // resource ids.
            View view = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

            RecyclerView.ViewHolder viewHolder = GetViewHolderResourceId(viewType, view);

            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as IBaseTableViewCell).SetData(DataObjects.ElementAt(position));
        }

        public override int ItemCount
        {
            get
            {
                // Returns 0 when DataObjects is null or empty.
                if (DataObjects != null && DataObjects.Any())
                {
                    return DataObjects.Count();
                }

                return 0;
            }
        }
    }
}
