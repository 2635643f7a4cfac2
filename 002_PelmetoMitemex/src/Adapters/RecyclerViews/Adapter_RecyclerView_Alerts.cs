/*
 * Shows a list of alerts, each in a Cell_Alert row with a close button. Tapping the button asks
 * AppController to close the alert at that row's current position. Cells are created here
 * directly, and binding goes through the base, which passes the alert to the cell's SetData.
 */
namespace Pelmeto.Mitemex.Adapters.RecyclerViews
{
    using Android.Animation;
    using Android.App;
    using Android.OS;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Views;
    using Pelmeto.Mitemex.Adapters.Base;
    using Pelmeto.Mitemex.BL.Controllers;
    using Pelmeto.Mitemex.BL.Enum;
    using Pelmeto.Mitemex.BL.VO.Alert;
    using Pelmeto.Mitemex.Interfaces;
    using Pelmeto.Utils;
    using RecyclerViewHolders.Alerts;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Adapter_RecyclerView_Alerts : Adapter_Base
    {
        private IDictionary<int, System.Type> _viewHolderIdentifiers;

        protected override IDictionary<int, System.Type> ViewHolderIdentifiers
        {
            get { return _viewHolderIdentifiers; }
        }

        public Adapter_RecyclerView_Alerts() : base()
        {
            initialize();
        }

        public Adapter_RecyclerView_Alerts(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            initialize();
        }

        /// <summary>
        /// Binding is left to the base, which casts the cell to IBaseTableViewCell and gives it the
        /// alert at this position.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            System.BzLogging.Log("Called OnCreateView in Adapter_RecyclerView_Alerts");
            holder = holder as Cell_RecyclerView_Alert;

            base.OnBindViewHolder(holder, position);
        }

        /// <summary>
        /// Builds the cell directly instead of through the base reflection path, so the close
        /// handler can be attached to the new holder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Cell_Alert, parent, false);
            Cell_RecyclerView_Alert viewHolder = new Cell_RecyclerView_Alert(view);
            // Added once per cell, not on every bind: the position is read at tap time, so a
            // rebound cell closes the alert it shows now, and only that one.
            viewHolder.CloseButton.Click += (object sender, EventArgs e) =>
            {
                int position = viewHolder.AdapterPosition;
                // AdapterPosition is -1 (RecyclerView.NoPosition) when the cell is no longer tied
                // to an item. The range check stops the close in that case and for any position
                // past the end.
                if (DataObjects.InRange(position))
                { AppController.Instance.CloseAlert(DataObjects.ElementAt(position) as BaseAlertVO); }
            };
            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            // Every alert uses the one layout. The cast throws InvalidCastException for any item
            // that is not a BaseAlertVO.
            var alert = (BaseAlertVO)DataObjects.ElementAt(position);
            return Resource.Layout.Cell_Alert;
        }

        /// <summary>
        /// Both constructors call this, so the map exists whichever constructor is used.
        /// </summary>
        private void initialize()
        {
            this._viewHolderIdentifiers = new Dictionary<int, System.Type>();
            _viewHolderIdentifiers.Add(Resource.Layout.Cell_Alert, typeof(Cell_RecyclerView_Alert));
        }
    }
}
