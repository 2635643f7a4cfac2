/*
 * Binds a notification row, copying title, time and content from a NotificationVO and always
 * showing the deeplink mark.
 */
using System;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_MyNotification : RecyclerViewHolder_Base
    {
        [InjectView(Resource.Id.CellTitle)]
        public TextView CellTitle { get; set; }

        [InjectView(Resource.Id.Img_Deeplink)]
        public TextView Deeplinking { get; set; }

        [InjectView(Resource.Id.CellTime)]
        public TextView CellTime { get; set; }

        [InjectView(Resource.Id.CellContent)]
        public TextView CellContent { get; set; }


        /// <summary>
        /// SetData reads this without a null check, so the bound item has to be a NotificationVO.
        /// </summary>
        public NotificationVO MyMitemexObject { get { return Item as NotificationVO; } }

        public RecyclerViewHolder_MyNotification(View itemView, Action<int> listener) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);
            itemView.Click += (sender, e) => listener(AdapterPosition);
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            CellTitle.Text = MyMitemexObject.Title;
            CellTime.Text = MyMitemexObject.Time;
            CellContent.Text = MyMitemexObject.Content;

            // Set visible on every bind; nothing in this holder hides it.
            Deeplinking.Visibility = ViewStates.Visible;
        }
    }
}
