/*
 * Shared base for list row holders: it keeps the bound item, sends taps on the row itself to a
 * position callback, and offers do-nothing parallax hooks that subclasses with a parallax image
 * override.
 */
using System;
using Android.Support.V7.Widget;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Android.Views;
using Pelmeto.Mitemex.CustomRecyclerViews;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Base : RecyclerView.ViewHolder, ParallaxImageView.IParallaxImageListener, View.IOnClickListener
    {
        /// <summary>
        /// Receives the row position when the row view itself is tapped.
        /// </summary>
        public Action<int> ListenerAction { get; private set; }

        public object Item { get; set; }

        protected BaseCollectionVO baseObject { get { return Item as BaseCollectionVO; } }

        public RecyclerViewHolder_Base(View itemView, Action<int> listener) : base(itemView)
        {
            ListenerAction = listener;
        }

        public virtual int[] requireValuesForTranslate()
        {
            return new int[0];
        }

        public virtual void animateImage()
        {
        }

        public virtual ParallaxImageView getBackgroundImage()
        {
            return null;
        }


        #region implementation


        public virtual void SetData(object data)
        {
            Item = data;

            // Resets the row's click listener to this holder on each bind, so a recycled view
            // reports to the holder now bound to it.
            ItemView.SetOnClickListener(null);
            ItemView.SetOnClickListener(this);
        }

        public virtual void OnClick(View v)
        {
            // Only taps on the row view itself reach ListenerAction. If the adapter has no
            // position for the holder (NoPosition), the bound item's own Position is passed
            // instead, which needs Item to be a BaseCollectionVO.
            if (v.Id == ItemView.Id)
                ListenerAction(AdapterPosition == RecyclerView.NoPosition ? baseObject.Position : AdapterPosition);
        }

        #endregion
    }
}
