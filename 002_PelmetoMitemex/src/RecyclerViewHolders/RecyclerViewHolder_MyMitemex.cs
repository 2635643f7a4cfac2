/*
 * Binds an overview row with a title, a lock tag and a badge counter, all read from a
 * MyMitemexOverviewCollectionVO.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_MyMitemex : RecyclerViewHolder_Base
    {
        [InjectView(Resource.Id.CellTitle)]
        public TextView CellTitle { get; set; }

        [InjectView(Resource.Id.TagLock)]
        public TextView TagLock { get; set; }

        [InjectView(Resource.Id.TagCount)]
        public TextView TagCount { get; set; }

        public MyMitemexOverviewCollectionVO MyMitemexObject
        {
            get { return Item as MyMitemexOverviewCollectionVO; }
        }


        public RecyclerViewHolder_MyMitemex(View itemView, Action<int> listener) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);
            itemView.Click += (sender, e) => listener(AdapterPosition);

            CellTitle.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_THIN,TypefaceStyle.Normal);
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // Items of any other type leave the row's views as they were from the previous bind.
            if (MyMitemexObject == null) return;

            CellTitle.Text = MyMitemexObject.Title;

            // The lock tag shows a fixed text only while IsLocked; unlocked rows drop it from
            // layout.
            if (MyMitemexObject.IsLocked)
            {
                TagLock.Visibility = ViewStates.Visible;
                TagLock.Text = "v";
            }
            else
            {
                TagLock.Visibility = ViewStates.Gone;
            }

            // A zero badge is Invisible and keeps its space, while any other count shows; BadgeNr
            // 3, for example, shows "3". The text is set either way.
            TagCount.Visibility = MyMitemexObject.BadgeNr==0 ? ViewStates.Invisible : ViewStates.Visible;
            TagCount.Text = MyMitemexObject.BadgeNr.ToString();
        }
    }
}
