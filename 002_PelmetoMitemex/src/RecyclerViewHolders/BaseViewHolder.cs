/*
 * Provides the abstract base for row holders. The view-based constructor injects annotated views
 * with Cheeseknife and registers the holder as the item view's click listener. Subclasses
 * implement SetData to bind a row's object and may override OnClick and AnimateImage, whose base
 * bodies are empty.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Interfaces;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public abstract class BaseViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IBaseTableViewCell, View.IOnClickListener
    {       
        public abstract void SetData(object data);

        public Android.Graphics.Color BackgroundColor
        {
            get;
            set;
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object. It does no view injection and no
        /// click registration.
        /// </summary>
        public BaseViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        public BaseViewHolder(View itemView) : base(itemView)
        {
            // Injection runs before the subclass constructor body, so subclass code can already
            // use its injected fields.
            Cheeseknife.Inject(this, itemView);
            ItemView.SetOnClickListener(this);
        }


        #region IBaseTableViewCell implementation

        public void CellPosition(int row, int section)
        {

        }

        public virtual void AnimateImage()
        {
        }


        public virtual void OnClick(View v)
        {

        }

        #endregion

        public void NextCellType(string type)
        {
            
        }
    }
}
