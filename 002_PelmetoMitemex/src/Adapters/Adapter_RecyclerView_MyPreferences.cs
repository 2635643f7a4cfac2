/*
 * Shows the user's preference entries in a RecyclerView, each bound by
 * RecyclerViewHolder_PreferenceHolder, which also receives the detail controller. The constructor
 * sets Context and itemsNotToAnimate, then loads the items through SetData. Binding hides the
 * separator of the first row and animates rows from index 6 onward. Taps are only logged here.
 */
namespace Pelmeto.Mitemex.Adapters
{
    using Android.Content;
    using Android.Support.V7.Widget;
    using Android.Views;
    using BL.Controllers.BaseControllers;
    using BL.VO.MyMitemex;
    using RecyclerViewHolders;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Mitemex.Adapters;

    public class Adapter_RecyclerView_MyPreferences : Adapter_RecyclerView_Base<BaseMyMitemexPreferenceHolderVO>
    {
        /// <summary>
        /// Passed to every holder at creation, so holders act on the controller in place at that
        /// moment.
        /// </summary>
        public BaseDetailController Controller { get; set; }

        public IEnumerable<BaseMyMitemexPreferenceHolderVO> Items { get; private set; }

        public override AnimationDirection AnimationDirection
        {
            get
            {
                return AnimationDirection.InFromRight;
            }
        }

        public Adapter_RecyclerView_MyPreferences(IEnumerable<BaseMyMitemexPreferenceHolderVO> items, BaseDetailController detailController, Context context)
        {
            this.Controller = detailController;
            this.Context = context;
            itemsNotToAnimate = Context.Resources.GetInteger(Resource.Integer.items_not_animate);
            // The tag argument is ignored by SetData, which just stores the items and refreshes.
            this.SetData(items, TAG_PICASSO: "PTAG_DIRECTORACTOR");
        }

        public override void SetData(IEnumerable<BaseMyMitemexPreferenceHolderVO> items, string TAG_PICASSO)
        {
            try
            {
                this.Items = items;
                NotifyDataSetChanged();
            }
            catch (System.Exception ex)
            {
                BzLogging.SendException(ex, "");
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each row is inflated from genres_active_cell.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.genres_active_cell, parent, false);
            var vh = new RecyclerViewHolder_PreferenceHolder(itemView, OnClick, this.Controller);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as RecyclerViewHolder_PreferenceHolder;
            var item = this.Items.ElementAt(position);
            viewHolder.SetData(item);

            // The top row has no separator above it, so its separator is made invisible.
            if (position == 0)
            {
                viewHolder.Seperator.Visibility = ViewStates.Invisible;
            }


            // The threshold is fixed at index 5 rather than itemsNotToAnimate, so the seventh row
            // (index 6) and later ones slide in.
            if (position > 5)
            {
                this.RunAnimation(holder, position, duration: defaultItemAnimationDuration, animationDirection: this.AnimationDirection);
            }
        }

        public override int ItemCount
        {
            get
            {
                return this.Items.Count();
            }
        }

        private void OnClick(int position)
        {
            // Clicking only writes the position to the log, with no navigation.
            BzLogging.Log(string.Format("LOG: clicked on position: {0}", position));
        }
    }
}
