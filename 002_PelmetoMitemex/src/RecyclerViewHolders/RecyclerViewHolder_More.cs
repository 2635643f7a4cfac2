/*
 * Binds one entry of the "more" menu. It shows the title from a MoreOverviewCollectionVO, shows
 * the lock tag only for locked entries, and always hides the counter. Taps report the adapter
 * position to the listener given to the constructor.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.More;
using Pelmeto.Utils;

using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_More : RecyclerViewHolder_Base
    {
        

        [InjectView(Resource.Id.Cell_More_Title)]
        public TextView CellTitle
        {
            get;
            set;
        }

   

        [InjectView(Resource.Id.Cell_More_Tag_Lock)]
        public TextView TagLock
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_More_TagCounter)]
        public TextView TagCount
        {
            get;
            set;
        }

        /// <summary>
        /// Null when Item is of another type. SetData then returns early and leaves the views as
        /// they were.
        /// </summary>
        public MoreOverviewCollectionVO MoreObject
        {
            get
            {
                return Item as MoreOverviewCollectionVO;
            }
        }

        public RecyclerViewHolder_More(View itemView, Action<int> listener) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) =>
            {
                listener(AdapterPosition);
            };

            CellTitle.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_THIN, TypefaceStyle.Normal);
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            if (MoreObject == null)
            {
                return;
            }

            // The lock tag is shown with fixed text for locked entries and removed from layout
            // otherwise.
            if (MoreObject.IsLocked)
            {
                TagLock.Visibility = ViewStates.Visible;
                TagLock.Text = "v";
            }
            else
            {
                TagLock.Visibility = ViewStates.Gone;
            }

            CellTitle.Text = MoreObject.Title;
            // Invisible rather than Gone, so the counter's space stays in the layout.
            TagCount.Visibility = ViewStates.Invisible;
        }
    }
}
