/*
 * Binds one small tile in a horizontal preference list. A tile is a movie or event collection from
 * baseObject, or otherwise a person from Item. SetData picks the image, title, background colour
 * and margins, then loads the image at the little-image size. A tap on a movie tile goes to the
 * untyped controller, cast to the wishlist or watched interface according to PreferenceType.
 * SuccesfullLoadedImage receives the image load result through MyImageCallback.
 */
using System;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;

using Android.OS;
using Android.Graphics;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_DetailPreferenceHolder : RecyclerViewHolder_Base, IMyImageCallBackListener
    {

        [InjectView(Resource.Id.CellImage)]
        public ImageView_Base CellImage
        {
            get;
            set;
        }

        [InjectView(Resource.Id.CellBackground)]
        public ImageView CellBackground
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_Tag_Love)]
        public TextView LoveTag
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_Loader)]
        public ProgressBar Loader
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_Title)]
        public TextView Name
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_ParallaxBG)]
        public ParallaxImageView CellParallaxBG
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_FirstName)]
        public TextView FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// These hold pixel sizes read from dimension resources in the constructor, passed as the
        /// target size when CellImage loads.
        /// </summary>
        int littlImageHeight;
        int littleImageWidth;

        /// <summary>
        /// The controller must implement IAddMovieToWishlist or IAddMovieToWatchList to match
        /// PreferenceType. Otherwise a tap throws InvalidCastException in OnClick.
        /// </summary>
        public RecyclerViewHolder_DetailPreferenceHolder(Android.Views.View itemView, Action<int> listener, object controller) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) =>
            {
                listener(AdapterPosition);
            };

            if (CellParallaxBG != null && Constants_Android.CAN_PARALLAX)
            {
                CellParallaxBG.SetListener(this);
            }

            Name.SetTypeface(Constants_Android.TYPEFACE_LIGHT, TypefaceStyle.Normal);

            // The love tag is display-only in this holder.
            LoveTag.Clickable = false;

            littlImageHeight = (int)itemView.Resources.GetDimension(Resource.Dimension.little_image_height);
            littleImageWidth = (int)itemView.Resources.GetDimension(Resource.Dimension.little_image_width);

            _controller = controller;
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            // Only taps on the item view itself count. Genre tiles ignore taps, and only MOVIE
            // collections are dispatched. Any other PreferenceType does nothing.
            if (v.Id == ItemView.Id)
            {
                if (PreferenceType == MyMitemexPreferenceTypeEnum.GENRES)
                {
                    return;
                }

                if (baseObject != null)
                {
                    if (baseObject.Type == BaseCollectionVO.CollectionType.MOVIE)
                    {
                        if (PreferenceType == MyMitemexPreferenceTypeEnum.TO_WATCH)
                        {
                            ((IAddMovieToWishlist)_controller).TapAddMovieToWishlist(baseObject);
                        }
                        else if (PreferenceType == MyMitemexPreferenceTypeEnum.WATCHED)
                        {
                            ((IAddMovieToWatchList)_controller).TapWatchedMovie(baseObject);
                        }
                    }
                }

            }
        }

        #region IMyImageCallBackListener implementation

        public void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;

            if (!loaded)
            {
                CellImage.Visibility = ViewStates.Gone;
            }
            else
            {
                CellImage.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
        }

        /// <summary>
        /// Set by whoever creates the holder. Until then it holds the enum's default value 0.
        /// </summary>
        public MyMitemexPreferenceTypeEnum PreferenceType
        {
            get;
            set;
        }


        #endregion

        private object _controller;

        public override void SetData(object data)
        {
            base.SetData(data);

            // Margins are 0 unless the tile is an event, which gets 20 px on top and 10 px left
            // and right.
            int topPosition = 0;
            int leftRightPosition = 0;

            // The background is blue by default. Events use their own AdditionalColor when it is
            // valid, and the selected blue when it is not.
            Color colorToLoad = Constants_Android.MITEMEX_BLUE;

            string imageurl = "";
            string title = "";
            bool mustshowadditionalinfo = false;
            bool favorite = false;

            if (baseObject != null)
            {
                imageurl = baseObject.ImageUrl;
                title = baseObject.Title;
                mustshowadditionalinfo = baseObject.MustShowAdditionalInfo;
                favorite = baseObject.IsFavorite;

                // An exact type comparison, so a subclass of EventCollectionVO keeps the default
                // margins and colour.
                if (baseObject.GetType() == typeof(EventCollectionVO))
                {
                    topPosition = 20;
                    leftRightPosition = 10;

                    EventCollectionVO baseMovieObject = baseObject as EventCollectionVO;

                    if (baseMovieObject.AdditionalColor.ValidColor)
                    {
                        // The three-argument Color constructor gives an opaque colour.
                        colorToLoad = new Android.Graphics.Color(baseMovieObject.AdditionalColor.Red, baseMovieObject.AdditionalColor.Green, baseMovieObject.AdditionalColor.Blue);
                    }
                    else
                    {
                        colorToLoad = Constants_Android.MITEMEX_BLUE_SELECTED;
                    }
                }
            }
            else
            {
                // With no baseObject, Item must be a BaseActorDirectorVO. Otherwise the as cast
                // yields null and this line throws.
                imageurl = (Item as BaseActorDirectorVO).ImageUrl;
                title = (Item as BaseActorDirectorVO).UnformattedName;
                mustshowadditionalinfo = (Item as BaseActorDirectorVO).MustShowAdditionalInfo;
                favorite = (Item as BaseActorDirectorVO).Liked;
            }

            // The cast requires CellImage to sit in a RelativeLayout. Margins are reset on every
            // bind so a recycled holder does not keep an event's margins.
            RelativeLayout.LayoutParams ivImageParams = (RelativeLayout.LayoutParams)CellImage.LayoutParameters;
            ivImageParams.SetMargins(leftRightPosition, topPosition, leftRightPosition, 0);
            CellImage.LayoutParameters = ivImageParams;

            CellBackground.SetBackgroundColor(colorToLoad);

            if (!string.IsNullOrEmpty(imageurl))
            {
                CellImage.Visibility = ViewStates.Visible;

                CellImage.LoadImage(imageurl, new MyImageCallback(this), true, littleImageWidth, littlImageHeight);
            }
            else
            {
                CellImage.Visibility = ViewStates.Gone;
                Loader.Visibility = ViewStates.Gone;
            }

            Name.Text = title;

            if (mustshowadditionalinfo)
            {
                LoveTag.Visibility = ViewStates.Visible;

                // Red marks a liked or favourite item, and white marks the rest.
                if (favorite)
                {
                    LoveTag.SetTextColor(Constants_Android.MITEMEX_RED);
                }
                else
                {
                    LoveTag.SetTextColor(Android.Graphics.Color.White);
                }
            }
            else
            {
                LoveTag.Visibility = ViewStates.Gone;
            }
        }
    }
}
