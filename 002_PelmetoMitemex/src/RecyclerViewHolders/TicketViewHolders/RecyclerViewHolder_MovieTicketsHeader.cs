/*
 * Binds the movie header of the ticket list: the thumbnail, the full title, an info strip, and
 * IMDb and visitor score badges for one MovieDetailVO. Every tappable part, including the whole
 * item view and each score badge, sends its click to OnClick, which opens the movie detail through
 * MyTicketsController. SetData rebuilds the info strip on each call. The two score badges are
 * created once per holder and afterwards only refreshed, shown or hidden. Text sizes here use sp,
 * so they follow the user's font scale.
 */
using System;
using Com.Lilarcor.Cheeseknife;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.RecyclerViewHolders.TicketViewHolders
{
    public class RecyclerViewHolder_MovieTicketsHeader : BaseViewHolder, View.IOnClickListener
    {
        private int infoIconSize;
        private int sizeMitemexLogo;
        private int sizeImdbLogo;
        /// <summary>
        /// True once the badge exists in ScoreContainer; setScore relies on it so it never adds a
        /// second badge for the same score.
        /// </summary>
        private bool isScoreIMDBCreated;
        private bool isScoreMitemexCreated;
        private View_MovieDetail_Score scoreMitemex, scoreIMDB;
        public TicketsController MyTicketsController { get; set; }
        [InjectView(Resource.Id.default2)] public ImageView_Base _headerImage { get; set; }

        [InjectView(2131231073)] public TextView _movieTitle { get; set; }
        [InjectView(Resource.Id.InfoContainer)] public Views.CustomFlowLayout.MyFlowLayout InfoContainer { get; set; }
        [InjectView(Resource.Id.ScoreContainer)] public Views.CustomFlowLayout.MyFlowLayout ScoreContainer { get; set; }
        public MovieDetailVO MovieDetail { get; set; }
        private int infoTextSize = 14;

        public RecyclerViewHolder_MovieTicketsHeader(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RecyclerViewHolder_MovieTicketsHeader(View itemView) : base(itemView)
        {
            // dp to px: at density 3.0 the rating icons become 51 px, the visitor logo 60 px and
            // the IMDb logo 90 px.
            infoIconSize = (int)(17 * ItemView.Context.Resources.DisplayMetrics.Density);
            sizeMitemexLogo = (int)(20 * ItemView.Context.Resources.DisplayMetrics.Density);
            sizeImdbLogo = (int)(30 * ItemView.Context.Resources.DisplayMetrics.Density);
            // Spacing between wrapped lines of both flow layouts, set as the raw value 10.
            InfoContainer.VerticalSpacing = 10;
            ScoreContainer.VerticalSpacing = 10;
            _headerImage.SetOnClickListener(this);
            _movieTitle.SetOnClickListener(this);
            InfoContainer.SetOnClickListener(this);
            // The whole row is clickable as well, so a tap anywhere on the header reaches OnClick.
            itemView.SetOnClickListener(this);
            ScoreContainer.SetOnClickListener(this);
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);
            // Every registered view leads here, so the clicked view is not checked.
            MyTicketsController.GoToDetail(MovieDetail);
        }

        public override void SetData(object data)
        {
            // A value that is not a MovieDetailVO becomes null and fails with a
            // NullReferenceException on the next line.
            MovieDetail = data as MovieDetailVO;
            _movieTitle.Text = MovieDetail.FullTitle;
            _headerImage.LoadImage(MovieDetail.ThumbImage);
            _headerImage.SetBackgroundColor(Color.White);

            // LOAD DETAIL 
            setInfo();
            setScore();
        }

        private void setInfo()
        {
            // Cleared on each bind so that info views from an earlier movie never pile up.
            InfoContainer.RemoveAllViews();
            View_MovieDetail_Info text = null;
            ImageView_Base img = null;
            if (MovieDetail.Ratings != null)
            {
                foreach (RatingsVO rating in MovieDetail.Ratings)
                {
                    if (rating.ImageUrl != null)
                    {
                        var ll = new LinearLayout(ItemView.Context);
                        img = new ImageView_Base(ItemView.Context);
                        img.LayoutParameters = new ViewGroup.LayoutParams(infoIconSize, infoIconSize);
                        img.SetScaleType(ImageView.ScaleType.FitXy);
                        img.LoadImage(rating.ImageUrl, null);
                        ll.AddView(img);
                        InfoContainer.AddView(ll);
                    }
                }
            }
            if (!string.IsNullOrEmpty(MovieDetail.CountryName))
            {
                text = new View_MovieDetail_Info(ItemView.Context);
                // Unlike the tablet cell, the empty icon view stays visible here.
                text.SetData(string.Empty, MovieDetail.CountryName);
                text.Icon.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                text.Info.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                InfoContainer.AddView(text);
            }
            if (!string.IsNullOrEmpty(MovieDetail.FormattedDuration))
            {
                text = new View_MovieDetail_Info(ItemView.Context);
                text.Icon.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                text.Info.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                // Even when a formatted duration string exists, the entry shows "-" if the raw
                // Duration is 0.
                text.SetData("j", MovieDetail.Duration != 0 ? MovieDetail.FormattedDuration : "-");
                InfoContainer.AddView(text);
            }
            
            if (!string.IsNullOrEmpty(MovieDetail.ReleaseDate))
            {
                TextView_Base txt = new TextView_Base(ItemView.Context);
                txt.Text = AppController.Instance.GetCopy("COPY_MOVIEDETAIL_RELEASE") + " " + MovieDetail.ReleaseDate;
                txt.SetTextColor(Color.White);
                txt.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                txt.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                InfoContainer.AddView(txt);
            }
        }

        private void setScore()
        {
            // A score within 0.1 of zero is treated as absent: 0.05 hides the badge, while 6.8
            // shows it.
            if (Math.Abs(MovieDetail.IMDBScore) > 0.1)
            {
                if (isScoreIMDBCreated)
                {
                    // On reuse, SetData is called again with the icon, so the badge is fully
                    // refreshed and a badge hidden by an earlier bind comes back.
                    scoreIMDB.SetData(Resource.Mipmap.imdb, MovieDetail.IMDBScore.ToString());
                    scoreIMDB.Visibility = ViewStates.Visible;
                }
                else
                {
                    scoreIMDB = new View_MovieDetail_Score(ItemView.Context);
                    var lp = scoreIMDB.Icon.LayoutParameters;
                    // The IMDb icon keeps a 5:4 shape; at density 2.0 it is 60 px wide and 48 px
                    // high.
                    lp.Height = (int)(sizeImdbLogo * 0.8);
                    lp.Width = sizeImdbLogo;
                    scoreIMDB.Icon.LayoutParameters = lp;
                    scoreIMDB.Info.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                    ScoreContainer.AddView(scoreIMDB);
                    scoreIMDB.SetData(Resource.Mipmap.imdb, MovieDetail.IMDBScore.ToString());
                    // Badges get the same click handler, so a tap on a score also opens the
                    // detail.
                    scoreIMDB.SetOnClickListener(this);
                }
                isScoreIMDBCreated = true;
            }
            else if (isScoreIMDBCreated)
            {
                // Gone keeps the badge for later binds without leaving space in the flow layout.
                scoreIMDB.Visibility = ViewStates.Gone;
            }

            if (Math.Abs(MovieDetail.VisitorScore) > 0.1)
            {
                if (isScoreMitemexCreated)
                {
                    scoreMitemex.SetData(Resource.Mipmap.ic_mitemex, MovieDetail.VisitorScore.ToString());
                    scoreMitemex.Visibility = ViewStates.Visible;
                }
                else
                {
                    scoreMitemex = new View_MovieDetail_Score(ItemView.Context);
                    var lp = scoreMitemex.Icon.LayoutParameters;
                    lp.Height = sizeMitemexLogo;
                    lp.Width = sizeMitemexLogo;
                    scoreMitemex.Icon.LayoutParameters = lp;
                    scoreMitemex.Info.SetTextSize(ComplexUnitType.Sp, infoTextSize);
                    // Badges are added in the order they are created, so the visitor badge can sit
                    // before the IMDb badge if it was created first.
                    ScoreContainer.AddView(scoreMitemex);
                    scoreMitemex.SetData(Resource.Mipmap.ic_mitemex, MovieDetail.VisitorScore.ToString());
                    scoreMitemex.SetOnClickListener(this);
                }
                isScoreMitemexCreated = true;
            }
            else if (isScoreMitemexCreated){
                scoreMitemex.Visibility = ViewStates.Gone;
            }
        }
    }
}
