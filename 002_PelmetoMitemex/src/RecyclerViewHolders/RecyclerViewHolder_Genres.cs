/*
 * Binds a row that holds a full-width parallax image, a title and an optional like icon. The
 * constructor injects the views, sets the image load height to twice a row dimension, and
 * registers the holder as the image's parallax listener when parallax is enabled.
 * requireValuesForTranslate and animateImage give the parallax mechanism screen positions and the
 * translation step. SetData loads the image and sets the like icon, and OnClick passes taps on
 * that icon to the genre controller.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;
using Android.Support.V7.Widget;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Genres : RecyclerViewHolder_Base
    {
        protected int paralaxImageHeight;

        private ILikeGenreController _iLikeGenreController;

        [InjectView(Resource.Id.Img_Like)]
        public TextView_CustomFont Img_Like { get; set; }

        [InjectView(Resource.Id.Genres_Title)]
        public TextView Title { get; set; }

		[InjectView(Resource.Id.imgGenre)]
		public ParallaxImageView GenreImage { get; set; }

        [InjectView(Resource.Id.ImageDarkGradient)]
        public ImageView ImageDarkGradient { get; set; }


        public RecyclerViewHolder_Genres(View itemView, Action<int> listener, ILikeGenreController controller) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);
            itemView.Click += (sender, e) => listener(AdapterPosition);

            if (Constants_Android.CAN_PARALLAX)
                GenreImage.SetListener(this);

            // Height used for the image load: twice the cinemas row height, so a 180 px dimension
            // gives 360 px. The width used is the full screen width.
            paralaxImageHeight = (int)itemView.Context.Resources.GetDimension(Resource.Dimension.recyclerview_item_the_cinemas_height)*2;

            _iLikeGenreController = controller;
            Title.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_THIN,TypefaceStyle.Normal);
        }

        /// <summary>
        /// Returns four values: row height, row top on screen, list height and list top on screen.
        /// Outside a list the last two are 0.
        /// </summary>
        public override int[] requireValuesForTranslate()
        {
            int[] locItemView = new int[2];
            ItemView.GetLocationOnScreen(locItemView);

            // If the item is not part of a list, so handover default values for automatic fix-render
            if ((RecyclerView)ItemView.Parent != null)    
            {
                int[] locParent = new int[2];
                ((RecyclerView)ItemView.Parent).GetLocationOnScreen(locParent);

                return new int[]{ItemView.MeasuredHeight,locItemView[1],((RecyclerView)ItemView.Parent).MeasuredHeight,locParent[1]};
            }
            return new int[]{ItemView.MeasuredHeight,locItemView[1],0,0};
        }

        public override void animateImage()
        {
            GenreImage.DoTranslate();
        }

        public override ParallaxImageView getBackgroundImage()
        {
            return GenreImage;
        }

        public override void SetData(object data)
        {
            base.SetData(data); 

            Img_Like.SetOnClickListener(this);

            GenreImage.LoadImage(baseObject.ImageUrl,null,true,Constants_Android.SCREEN_WIDTH,paralaxImageHeight);

            // The like icon shows only for theater items with MustShowAdditionalInfo, red for a
            // favorite and white otherwise. Every other item hides it (Gone).
            if (baseObject.MustShowAdditionalInfo && baseObject.GetType() == typeof(TheaterCollectionVO))
            {
                Img_Like.Visibility = ViewStates.Visible;

                if (baseObject.IsFavorite)
                    Img_Like.SetTextColor(Constants_Android.MITEMEX_RED);
                else
                    Img_Like.SetTextColor(Color.White);
            }
            else
                Img_Like.Visibility = ViewStates.Gone;

            Title.Text = baseObject.Title;
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            // The icon color comes from the opposite of the current IsFavorite value and is set
            // before the controller is called. The item must be a GenresCollectionVO for its Genre
            // to be read. With a null controller the whole branch is skipped.
            if (v.Id == Img_Like.Id && _iLikeGenreController!=null)
            {
                Img_Like.Visibility = ViewStates.Visible;

                if (!baseObject.IsFavorite)
                    Img_Like.SetTextColor(Constants_Android.MITEMEX_RED);
                else
                    Img_Like.SetTextColor(Color.White);

                _iLikeGenreController.TapLikeGenre((baseObject as GenresCollectionVO).Genre);
            }
        }
    }
}
