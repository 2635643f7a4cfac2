/*
 * Binds a media thumbnail row with a loading spinner and a play mark. SetData starts the thumbnail
 * load with this holder as callback, and SuccesfullLoadedImage finishes the row once the load
 * reports back.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;
using Android.Content;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Images : RecyclerViewHolder_Base, IMyImageCallBackListener
    {
        [InjectView(Resource.Id.Img_Movie)]
		public ImageView_Base Image { get; set; }

        [InjectView(Resource.Id.Loader)]
        public ProgressBar Loader { get; set; }

        [InjectView(Resource.Id.Btn_Play)]
        public TextView_CustomFont PlayButton { get; set; }


        public BaseMediaVO MediaItem { get { return Item as BaseMediaVO; } }


        public RecyclerViewHolder_Images(View itemView, Action<int> listener) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) => listener(AdapterPosition);
            
            // The play mark's text is set once here; SetData and the callback only change its
            // visibility.
            PlayButton.Text =  "g";
        }

        /// <summary>
        /// The play mark stays hidden until the image callback knows the media type. When ThumbUrl
        /// is empty, no load starts and the loader is hidden.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);

            // Reset on every bind, so a recycled row does not keep the previous item's play mark
            // or a hidden loader.
            PlayButton.Visibility = ViewStates.Invisible;
            Loader.Visibility = ViewStates.Visible;

            if (!System.String.IsNullOrEmpty(MediaItem.ThumbUrl))
            {
                Image.LoadImage(MediaItem.ThumbUrl, new MyImageCallback(this));
            }
            else
            {
                Loader.Visibility = ViewStates.Gone;
            }
        }

        public void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;

            // A failed load leaves a dark blue background where the picture would be.
            if (loaded)
                Image.SetBackgroundColor(Color.Transparent);
            else
                Image.SetBackgroundColor(Constants_Android.MITEMEX_BLUE_DARK_EVENT);

            // Only VIDEO items show the play mark; other types remove it from layout (Gone).
            PlayButton.Visibility = MediaItem.Type == BaseMediaVO.MediaType.VIDEO ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
