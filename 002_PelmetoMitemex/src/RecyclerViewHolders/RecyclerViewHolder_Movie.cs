/*
 * Binds a poster grid cell with a loader, a fallback title and optional love and want-to-see
 * icons. The constructor sizes the cell from the screen width and the column count. SetData starts
 * the poster load with this holder as callback and sets the icons, and SuccesfullLoadedImage
 * settles the loader and title when the load reports back. OnClick passes icon taps to the movie
 * collection controller. The view properties are virtual, so a subclass can supply other views.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Movie : RecyclerViewHolder_Base, IMyImageCallBackListener
    {
        /// <summary>
        /// Target of the love and want-to-see taps handled in OnClick.
        /// </summary>
        protected readonly IMovieCollectionController _movieController;

        private int width;

        private int height;

        [InjectView(Resource.Id.CellTitle)]
        public virtual TextView CellTitle { get; set; }

        [InjectView(Resource.Id.Img_Movie)]
        public virtual ImageView_Base ImgMovie { get; set; }

        [InjectView(Resource.Id.Loader)]
        public virtual ProgressBar Loader { get; set; }

        [InjectView(Resource.Id.movieTitle)]
        public virtual TextView MovieTitle { get; set; }

        [InjectView(Resource.Id.Img_Love)]
        public virtual TextView ImgLove { get; set; }

        [InjectView(Resource.Id.Img_WantToSee)]
        public virtual TextView ImgWantToSee { get; set; }


        private readonly Color backgroundColor = Color.Black;


        public RecyclerViewHolder_Movie(View itemView, Action<int> listener, IMovieCollectionController controller) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) => listener(AdapterPosition);
            
            _movieController = controller;

            int numberOfColumns = itemView.Resources.GetInteger(Resource.Integer.numberOfColumns);

            // Each cell is one column's share of the screen width, with 1.52 times that as its
            // height. For example, 1080 px over 3 columns gives 360 by 547 (547.2 truncated).
            width = Constants_Android.SCREEN_WIDTH / numberOfColumns;
            height = (int)(width * 1.52f);

            TableRow.LayoutParams param = new TableRow.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                height);

            // The width fills the parent and only the height is fixed; the params are
            // TableRow.LayoutParams.
            ItemView.LayoutParameters = param;
            ItemView.SetBackgroundColor(backgroundColor);
        }

        #region implementation

        public virtual void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;

            // A failed load shows the item title where the poster would be.
            if (!loaded)
            {
                MovieTitle.Text = baseObject.Title;
                MovieTitle.Visibility = ViewStates.Visible;
            }
            else
            { 
                MovieTitle.Visibility = ViewStates.Invisible;
            }
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            ImgLove.SetOnClickListener(this);
            ImgWantToSee.SetOnClickListener(this);

            ImgMovie.LoadImage(baseObject.ImageUrl, new MyImageCallback(this));
            ImgMovie.SetBackgroundColor(Constants_Android.MITEMEX_BLUE);

            // The loader is made visible only while the load is still running; otherwise its
            // visibility is left as it was.
            if (ImgMovie.IsLoading)
                Loader.Visibility = ViewStates.Visible;


            // Items that carry the default image show their title text over it.
            if (baseObject.ImageUrl.IsDefaultImage())
            {
                MovieTitle.Text = baseObject.Title;
                MovieTitle.Visibility = ViewStates.Visible;
            }
            else
                MovieTitle.Visibility = ViewStates.Invisible;


            // The icons show only with MustShowAdditionalInfo. Love is red for favorites,
            // want-to-see is yellow for watch-list items, and both are white otherwise.
            if (baseObject.MustShowAdditionalInfo)
            {
                ImgLove.Visibility = ViewStates.Visible;
                ImgWantToSee.Visibility = ViewStates.Visible;

                if (baseObject.IsFavorite)
                    ImgLove.SetTextColor(Constants_Android.MITEMEX_RED);
                else
                    ImgLove.SetTextColor(Color.White);

                if (baseObject.AddedToWatchedList)
                    ImgWantToSee.SetTextColor(Constants_Android.MITEMEX_YELLOW);
                else
                    ImgWantToSee.SetTextColor(Color.White);
            }
            else
            {
                ImgLove.Visibility = ViewStates.Gone;
                ImgWantToSee.Visibility = ViewStates.Gone;
            }
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            if (v.Id == ImgWantToSee.Id)
            {
                _movieController.TapWatchedMovie(baseObject);
            }
            else if (v.Id == ImgLove.Id)
            {
                // The love color is flipped from the current IsFavorite value before the wishlist
                // call, so the old flag value decides it.
                if (!baseObject.IsFavorite)
                    ImgLove.SetTextColor(Constants_Android.MITEMEX_RED);
                else
                    ImgLove.SetTextColor(Color.White);

                _movieController.TapAddMovieToWishlist(baseObject);
            }
        }

        #endregion
    }
}
