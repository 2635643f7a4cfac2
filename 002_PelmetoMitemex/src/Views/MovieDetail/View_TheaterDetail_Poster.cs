/*
 * The theater version of the detail poster. OnClick is replaced with an empty method, so the love
 * and want-to-see buttons do nothing. SetData tints the love button when the theater is a
 * favourite, hides the poster when there is no thumbnail, and paints the cell white. Sizing comes
 * unchanged from the base UpdateSize.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail {
    public class View_TheaterDetail_Poster : View_Detail_Poster {
        public TheaterVO MyTheater {
            get { return (TheaterVO)MyDataObject; }
        }

        /// <summary>
        /// Casts MyController without a check, so a controller of another type throws on access.
        /// </summary>
        public TheaterDetailController TheaterDetailController {
            get { return (TheaterDetailController)MyController; }
        }

        public View_TheaterDetail_Poster(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
                                                                                                       transfer) {
        }

        public View_TheaterDetail_Poster(Context context) : base(context) {
        }

        public View_TheaterDetail_Poster(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        public View_TheaterDetail_Poster(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
                                                                                                        defStyleAttr) {
        }

        public View_TheaterDetail_Poster(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
                                                                                                                         context, attrs,
                                                                                                                         defStyleAttr,
                                                                                                                         defStyleRes) {
        }

        public override void OnClick(View v) {
        }

        /// <summary>
        /// The love button is tinted only when MustShowAdditionalInfo is set, and its visibility is
        /// left unchanged here. A null or empty ThumbImage makes the poster invisible, which keeps
        /// its layout space.
        /// </summary>
        public override void SetData(BaseDetailVO movie) {
            base.SetData(movie);
            if (MyTheater.MustShowAdditionalInfo) {
                if (MyTheater.IsFavorite) {
                    ImgLove.SetTextColor(Constants_Android.MITEMEX_RED);
                } else {
                    ImgLove.SetTextColor(Color.White);
                }
            }
            PosterImageView.Visibility = !string.IsNullOrEmpty(MyTheater.ThumbImage) ? ViewStates.Visible : ViewStates.Invisible;
            SetBackgroundColor(Color.White);
        }

        /// <summary>
        /// base.OnFinishInflate runs first because ImgWantToSee and PosterImageView are found
        /// there. CenterCrop fills the frame and crops the overflow instead of stretching.
        /// </summary>
        protected override void OnFinishInflate() {
            base.OnFinishInflate();

            ImgWantToSee.Visibility = ViewStates.Invisible;

            PosterImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
        }
    }
}
