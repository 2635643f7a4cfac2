/*
 * The movie version of the detail poster. It adds an event title, a coloured event background and
 * a play icon on top of the base poster. SetData shows or hides the love and want-to-see buttons
 * and tints them to match the movie's state. UpdateSize shrinks the poster to leave room for the
 * event title when the item is an event. OnClick sends button taps to MovieDetailController,
 * starts the fullscreen trailer from the play icon, and passes any other click on to the view's
 * own click listener.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.Activities.Activities.Detail;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail {
    public class View_MovieDetail_MoviePoster : View_Detail_Poster, View.IOnClickListener {
        public TextView PlayIcon { get; set; }

        /// <summary>
        /// Casts the stored data object: this returns null when no data is set and throws when the
        /// object is not a MovieDetailVO.
        /// </summary>
        public MovieDetailVO MovieDetail {
            get { return (MovieDetailVO)MyDataObject; }
        }

        public MovieDetailController MovieController {
            get { return (MovieDetailController)MyController; }
        }

        public View_MovieDetail_MoviePoster(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        public View_MovieDetail_MoviePoster(Context context) : base(context) {
        }

        public View_MovieDetail_MoviePoster(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        public View_MovieDetail_MoviePoster(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
                                                                                                           defStyleAttr) {
        }

        public View_MovieDetail_MoviePoster(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
                                                                                                                            attrs,
                                                                                                                            defStyleAttr,
                                                                                                                            defStyleRes) {
        }

        public TextView EventTitle { get; set; }

        public Pelmeto.Mitemex.Views.ImageViews.ImageView_Base EventBackground { get; set; }

        /// <summary>
        /// The two branches are checked by view id. The want-to-see button calls TapWatchedMovie
        /// and the love button calls TapAddMovieToWishlist. Any other view except the play icon
        /// triggers CallOnClick, which fires this view's own click listener, so taps on the event
        /// title or background act as a tap on the whole cell.
        /// </summary>
        public override void OnClick(View v) {
            base.OnClick(v);
            if (v.Id == ImgWantToSee.Id) {
                MovieController.TapWatchedMovie(MovieDetail);
            } else if (v.Id == ImgLove.Id) {
                MovieController.TapAddMovieToWishlist(MovieDetail);
            } else if (v.Id != PlayIcon.Id) {
                CallOnClick();
            }

            if (v.Id == PlayIcon.Id) {
                if (MyDataObject != null && MovieDetail.VideoVO != null) {
                    AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIEDETAIL_        AYTRAILER_BIG");
                    // The callback is registered before StartActivity so that it can set up the
                    // fullscreen activity, in trailer mode with the movie's video as its only
                    // item, once navigation finishes.
                    NavigationBridge.FinishedNavigating = activityDiscover => {
                        var c = (Activity_Images_Fullscreen)activityDiscover;
                        c.ShowTrailer = true;
                        c.MediaItems = new System.Collections.Generic.List<BL.VO.BaseVO.BaseMediaVO> { MovieDetail.VideoVO };
                    };
                    var i = new Intent(Context, typeof(Activity_Images_Fullscreen));
                    Context.StartActivity(i);
                } else if (Context != null && Context is Activity && !((Activity)Context).IsFinishing) {
                    Toast.MakeText(Context, AppController.Instance.GetCopy("COPY_MESSAGE_NOVIDEO"), ToastLength.Short).Show();
                }
            }
        }

        /// <summary>
        /// Replaces the base sizing and does not call it. For an event, the title is measured with
        /// unspecified size limits and twice its height is taken off the poster. For example, with
        /// Height 600 and a title height of 40, the poster gets 520. Non-events use the full height
        /// on a white background.
        /// </summary>
        public override void UpdateSize() {
            if (MovieDetail != null) {
                if (MovieDetail.IsEvent) {
                    EventTitle.Visibility = ViewStates.Visible;
                    EventTitle.Measure(0, 0);
                    var m = EventTitle.MeasuredHeight*2;
                    PosterImageView.UpdatePosterSize(Height - m);
                    EventBackground.SetBackgroundColor(ParseColor(MovieDetail.MainColor));
                } else {
                    PosterImageView.UpdatePosterSize(Height);
                    EventBackground.SetBackgroundColor(Color.White);
                }
                PosterImageView.Visibility = ViewStates.Visible;
                PosterImageView.LoadImage(MovieDetail.ThumbImage);
            }
        }

        /// <summary>
        /// base.SetData stores the object that MovieDetail casts, and it already calls this
        /// UpdateSize override. That call runs before EventTitle.Text is set below, so the repeat
        /// at the end measures the current title.
        /// </summary>
        public override void SetData(BL.VO.BaseVO.BaseDetailVO movie) {
            base.SetData(movie);

            if (MovieDetail.MustShowAdditionalInfo) {
                ImgLove.Visibility = ViewStates.Visible;
                ImgWantToSee.Visibility = ViewStates.Visible;
                if (MovieDetail.IsFavorite) {
                    ImgLove.SetTextColor(Constants_Android.MITEMEX_RED);
                } else {
                    ImgLove.SetTextColor(Color.White);
                }
                if (MovieDetail.AddedToWatchedList) {
                    ImgWantToSee.SetTextColor(Constants_Android.MITEMEX_YELLOW);
                } else {
                    ImgWantToSee.SetTextColor(Color.White);
                }
            } else {
                ImgLove.Visibility = ViewStates.Invisible;
                ImgWantToSee.Visibility = ViewStates.Invisible;
            }

            EventTitle.Text = MovieDetail.IsEvent ? MovieDetail.Title : "";

            if (Height != 0) {
                UpdateSize();
            }
        }

        /// <summary>
        /// The subclass views are looked up before base.OnFinishInflate, and the base lookups exist
        /// once it returns. ImgWantToSee stays hidden until SetData decides to show it. FitXy
        /// stretches the poster to fill its bounds.
        /// </summary>
        protected override void OnFinishInflate() {
            EventTitle = FindViewById<TextView>(Resource.Id.event_title);
            EventBackground = FindViewById<ImageViews.ImageView_Base>(Resource.Id.event_background);
            PlayIcon = FindViewById<TextView>(Resource.Id.play_icon_termsnconditions);

            base.OnFinishInflate();

            ImgWantToSee.Visibility = ViewStates.Invisible;

            EventTitle.SetOnClickListener(this);
            EventBackground.SetOnClickListener(this);
            PosterImageView.SetScaleType(ImageView.ScaleType.FitXy);
        }
    }
}
