/*
 * The abstract base for the poster cell of a detail screen. OnFinishInflate finds the child views
 * by id and registers this view as the click listener for the love and want-to-see buttons.
 * SetData stores the detail object, resets the poster, and starts the image load. UpdateSize sizes
 * the poster to the view's height once the view has one. Subclasses override SetData, UpdateSize
 * and OnClick, and they rely on the child properties being filled in here first.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;
using ImageView = Pelmeto.Mitemex.Views.ImageViews.ImageView_Base;

namespace Pelmeto.Mitemex.Views.MovieDetail {
    public abstract class View_Detail_Poster : RelativeLayout, View.IOnClickListener {
        public TextView CellTitle { get; set; }
        public ImageView PosterImageView { get; set; }
        public ProgressBar Loader { get; set; }
        public TextView MovieTitle { get; set; }
        public TextView ImgLove { get; set; }
        public TextView ImgWantToSee { get; set; }
        public BaseDetailVO MyDataObject { get; set; }
        public BaseDetailController MyController { get; set; }

        public View_Detail_Poster(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        public View_Detail_Poster(Context context) : base(context) {
        }

        public View_Detail_Poster(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        public View_Detail_Poster(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
                                                                                                   defStyleAttr) {
        }

        public View_Detail_Poster(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
                                                                                                                    attrs,
                                                                                                                    defStyleAttr,
                                                                                                                    defStyleRes) {
        }

        /// <summary>
        /// Does nothing until SetData has stored a data object. It then matches the poster to the
        /// current height and reloads the thumbnail at that size.
        /// </summary>
        public virtual void UpdateSize() {
            if (MyDataObject != null) {
                PosterImageView.UpdatePosterSize(Height);
                PosterImageView.LoadImage(MyDataObject.ThumbImage);
            }
        }

        /// <summary>
        /// MyDataObject is assigned first so that UpdateSize and subclass casts see the new item.
        /// The title bubble is shown only when the thumbnail is the default image, so a placeholder
        /// poster still names the item. When Height is 0 the view has not been laid out yet, so the
        /// resize is skipped here.
        /// </summary>
        public virtual void SetData(BaseDetailVO movie) {
            MyDataObject = movie;
            // resetear posters:
            PosterImageView.SetBackgroundColor(Constants_Android.MITEMEX_BLUE);
            // Loader
            if (PosterImageView.IsLoading) {
                Loader.Visibility = ViewStates.Visible;
            }
            if (StringHelper.IsDefaultImage(movie.ThumbImage)) {
                MovieTitle.Text = movie.Title;
                MovieTitle.Visibility = ViewStates.Visible;
            } else {
                MovieTitle.Visibility = ViewStates.Invisible;
            }
            PosterImageView.LoadImage(movie.ThumbImage);

            if (Height != 0) {
                UpdateSize();
            }
        }

        /// <summary>
        /// An invalid colour falls back to the dark event blue. Otherwise the red, green and blue
        /// parts become an opaque colour; for example 255, 0, 0 gives solid red.
        /// </summary>
        public Color ParseColor(RGBColor color) {
            if (!color.ValidColor) {
                return Constants_Android.MITEMEX_BLUE_DARK_EVENT;
            }
            return new Color(color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Must run before SetData or UpdateSize, because both dereference the child views found
        /// here. The loader starts hidden, and SetData shows it only while the poster image is
        /// loading.
        /// </summary>
        protected override void OnFinishInflate() {
            CellTitle = FindViewById<TextView>(Resource.Id.cell_title);
            PosterImageView = FindViewById<ImageView>(Resource.Id.movie_poster_image);
            Loader = FindViewById<ProgressBar>(Resource.Id.pb_progressBarCharging);
            MovieTitle = FindViewById<TextView>(Resource.Id.movie_poster_title_bubble);
            ImgLove = FindViewById<TextView>(Resource.Id.cell_tap_love_img_button);
            ImgWantToSee = FindViewById<TextView>(Resource.Id.cell_tap_wanttosee_img_button);
            Loader.Visibility = ViewStates.Gone;
            ImgWantToSee.SetOnClickListener(this);
            ImgLove.SetOnClickListener(this);

            base.OnFinishInflate();
        }

        /// <summary>
        /// Empty by default, so clicks on the love and want-to-see buttons do nothing unless a
        /// subclass overrides this.
        /// </summary>
        public virtual void OnClick(View v) {
        }
    }
}
