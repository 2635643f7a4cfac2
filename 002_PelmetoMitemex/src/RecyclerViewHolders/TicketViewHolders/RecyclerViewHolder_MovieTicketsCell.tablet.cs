/*
 * Binds one tablet list row that shows a movie's poster, title, info strip, score badges and a
 * stack of cinema ticket groups. The adapter passes each row a Tuple of the movie and its ticket
 * groups through SetData. The overload that also takes the row position hides the separator above
 * the first row. Each bind clears and rebuilds the info strip. The two score badges and the cinema
 * container views stay alive across binds and are rebound, added or removed to match the new data.
 * Tapping the poster asks MyTicketsController to open the movie detail, and the poster's image
 * callback hides its loading spinner.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Android.Support.V4.Content;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.RecyclerViewHolders.TicketViewHolders
{
	public class RecyclerViewHolder_MovieTicketsCell_Tablet : BaseViewHolder, View.IOnClickListener, IMyImageCallBackListener
	{
        /// <summary>
        /// Pixel sizes computed once in the constructor from dp values and the display density.
        /// </summary>
        private int infoIconSize;
        private int sizeMitemexLogo;
        private int sizeImdbLogo;
        /// <summary>
        /// Set once the matching badge view has been created and added to ScoreContainer; after
        /// that, setScore only updates or hides that same view.
        /// </summary>
        private bool isScoreIMDBCreated;
        private bool isScoreMitemexCreated;
        private View_MovieDetail_Score scoreMitemex, scoreIMDB;
		public TicketsController MyTicketsController { get; set; }
		public List<TicketGroupVO> Tickets { get; set; }
        public MovieDetailVO MovieDetailObject { get; set; }

        [InjectView(Resource.Id.txt_name)] public TextView MovieTitle { get; set; }
        [InjectView(Resource.Id.txt_name_origin)] public TextView MovieSubtitle { get; set; }
        [InjectView(Resource.Id.InfoContainer)] public Views.CustomFlowLayout.MyFlowLayout InfoContainer { get; set; }
        [InjectView(Resource.Id.view_seperator_movie)] public View Seperator { get; set; }
        [InjectView(Resource.Id.ScoreContainer)] public Views.CustomFlowLayout.MyFlowLayout ScoreContainer { get; set; }
        [InjectView(Resource.Id.TicketsContainer)] public LinearLayout TicketsContainer { get; set; }
		[InjectView(Resource.Id.movieDetail_moviePoster)] private View_MovieDetail_MoviePoster Poster { get; set; }

		/// <summary>
		/// Size in dp for the info and score labels that setInfo and setScore build.
		/// </summary>
		private int infoTextSize = 14;
		public RecyclerViewHolder_MovieTicketsCell_Tablet(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public RecyclerViewHolder_MovieTicketsCell_Tablet(View itemView) : base(itemView)
		{
		    // The ticket column takes 70% of the stored screen width, so 1280 px becomes 896 px;
		    // this changes the inflated layout params in place.
		    TicketsContainer.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.7f);
            // dp to px: at density 2.0 the info icon and the visitor logo become 40 px and the
            // IMDb logo 60 px.
            infoIconSize = (int)(20 * ItemView.Context.Resources.DisplayMetrics.Density);
            sizeMitemexLogo = (int)(20 * ItemView.Context.Resources.DisplayMetrics.Density);
            sizeImdbLogo = (int)(30 * ItemView.Context.Resources.DisplayMetrics.Density);
			// Poster Image
			Poster.SetBackgroundColor(Color.White);
			// Routes image-load results on the poster back to SuccesfullLoadedImage on this
			// holder.
			Poster.PosterImageView._listener = new MyImageCallback(this);
			Poster.SetOnClickListener(this);
		    MovieTitle.SetTextSize(ComplexUnitType.Dip, 22);
		    // The subtitle line is hidden for every row built by this holder.
		    MovieSubtitle.Visibility = ViewStates.Gone;
		}

		public void SuccesfullLoadedImage(bool loaded)
		{
			// The spinner is hidden whether or not the load succeeded, because the flag is not
			// read.
			Poster.Loader.Visibility = ViewStates.Invisible;
			BzLogging.Log("LOG: loaded this image: " + MovieDetailObject.BackgroundImage, "DEBUG", false, false);
		}

		public override void OnClick(View v)
		{
			base.OnClick(v);

			// Only the poster navigates; any other click stops after the base handling.
			if (v.Id == Poster.Id)
			{
				MyTicketsController.GoToDetail(MovieDetailObject);
			}
		}

        public void SetData(object data, int position)
        {
            // Invisible rather than Gone keeps the separator's space, so the first row has the
            // same height as the others.
            Seperator.Visibility = position != 0 ? ViewStates.Visible : ViewStates.Invisible;
            this.SetData(data);
        }

		public override void SetData(object data)
		{
		    // The data must be a Tuple of the movie and its ticket groups; any other type throws
		    // InvalidCastException here.
		    MovieDetailObject = ((Tuple<MovieDetailVO, List<TicketGroupVO>>)data).Item1;
			Tickets = ((Tuple<MovieDetailVO, List<TicketGroupVO>>)data).Item2;
			Poster.SetData(MovieDetailObject);
			MovieTitle.Text = MovieDetailObject.FullTitle;
            // The title shows FullTitle, but whether it is visible depends on Title being
            // non-empty.
            MovieTitle.Visibility = !string.IsNullOrEmpty(MovieDetailObject.Title) ? ViewStates.Visible : ViewStates.Gone;
		    setInfo();
		    setScore();

            LayoutInflater inflater = (LayoutInflater)ItemView.Context.GetSystemService(Context.LayoutInflaterService);
			int count = 0;
			// Cinema views are recycled by index: child n is rebound to ticket group n, and a new
			// view is inflated only for groups beyond the current child count. Tickets must not be
			// null.
			foreach (TicketGroupVO item in Tickets)
			{
				View_MovieDetail_CinemaContainer v;
				if (TicketsContainer.ChildCount > count)
				{
					v = ((View_MovieDetail_CinemaContainer)TicketsContainer.GetChildAt(count));
					v.SetData(item, false);
				}
				else {
					v = (View_MovieDetail_CinemaContainer)inflater.Inflate(Resource.Layout.Row_Tickets_Detail_cinema, TicketsContainer, false);
					// The controller is assigned only when a view is first inflated; reused
					// children keep the one they got then.
					v.MyController = MyTicketsController;
					v.SetData(item, false);
					TicketsContainer.AddView(v);
				}
				count++;
			}

			// Trims leftover children from the end. With 5 children and 3 groups it removes index
			// 4, then index 3, so the remaining indices stay valid while it removes.
			if (TicketsContainer.ChildCount > Tickets.Count)
			{
				for (int i = TicketsContainer.ChildCount - 1; i >= Tickets.Count; i--)
				{
					TicketsContainer.RemoveViewAt(i);
				}
			}
		}

        private void setInfo()
        {
            // The info strip is rebuilt from scratch on each bind, in this order: rating icons,
            // country, duration, release date.
            InfoContainer.RemoveAllViews();
            View_MovieDetail_Info text = null;
            ImageView_Base img = null;
            if (MovieDetailObject.Ratings != null)
            {
                foreach (RatingsVO rating in MovieDetailObject.Ratings)
                {
                    if (rating.ImageUrl != null)
                    {
                        // Each rating icon is wrapped in its own LinearLayout before it goes into
                        // the flow layout.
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
            if (!string.IsNullOrEmpty(MovieDetailObject.CountryName))
            {
                text = new View_MovieDetail_Info(ItemView.Context);
                text.SetData(string.Empty, MovieDetailObject.CountryName);
                text.Icon.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                // The country entry has no icon, so the icon text view is taken out of the layout.
                text.Icon.Visibility = ViewStates.Gone;
                text.Info.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                InfoContainer.AddView(text);
            }
            if (!string.IsNullOrEmpty(MovieDetailObject.FormattedDuration))
            {
                text = new View_MovieDetail_Info(ItemView.Context);
                text.Icon.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                text.Info.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                // Even when a formatted duration string exists, the entry shows "-" if the raw
                // Duration is 0.
                text.SetData("j", MovieDetailObject.Duration != 0 ? MovieDetailObject.FormattedDuration : "-");
                InfoContainer.AddView(text);
            }

            if (!string.IsNullOrEmpty(MovieDetailObject.ReleaseDate))
            {
                TextView_Base txt = new TextView_Base(ItemView.Context);
                // The label starts with the prefix from the app's copy table, then a space, then
                // the date string as given.
                txt.Text = AppController.Instance.GetCopy("COPY_MOVIEDETAIL_RELEASE") + " " + MovieDetailObject.ReleaseDate;
                txt.SetTextColor(Color.White);
                txt.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                txt.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                InfoContainer.AddView(txt);
            }
        }

	    private void setScore()
	    {
            // A score within 0.1 of zero counts as missing: 7.5 shows the badge, while 0.0 or 0.05
            // hides it.
            if (Math.Abs(MovieDetailObject.IMDBScore) > 0.1)
            {
                if (isScoreIMDBCreated)
                {
                    // Reuse updates the text and shows a badge hidden by an earlier bind again.
                    scoreIMDB.Info.Text = MovieDetailObject.IMDBScore.ToString();
                    scoreIMDB.Visibility = ViewStates.Visible;
                }
                else
                {
                    scoreIMDB = new View_MovieDetail_Score(ItemView.Context);
                    // The IMDb icon is drawn at 80% of its width in height; at density 2.0 that is
                    // 60 by 48 px.
                    var lp = scoreIMDB.Icon.LayoutParameters;
                    lp.Height = (int)(sizeImdbLogo * 0.8);
                    lp.Width = sizeImdbLogo;
                    scoreIMDB.Icon.LayoutParameters = lp;
                    scoreIMDB.Info.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                    // Badges are appended in the order they are created, so if the first movie
                    // bound has only a visitor score, its badge sits before an IMDb badge added
                    // later.
                    ScoreContainer.AddView(scoreIMDB);
                    scoreIMDB.SetData(Resource.Mipmap.imdb, MovieDetailObject.IMDBScore.ToString());
                }
                isScoreIMDBCreated = true;
            }
            else if (isScoreIMDBCreated)
            {
                // Gone leaves no gap in the flow layout, and the view is kept for later rows.
                scoreIMDB.Visibility = ViewStates.Gone;
            }

            if (Math.Abs(MovieDetailObject.VisitorScore) > 0.1)
            {
                if (isScoreMitemexCreated)
                {
                    // Same as IMDb: a badge hidden earlier is made visible again by this path.
                    scoreMitemex.Info.Text = MovieDetailObject.VisitorScore.ToString();
                    scoreMitemex.Visibility = ViewStates.Visible;
                }
                else
                {
                    scoreMitemex = new View_MovieDetail_Score(ItemView.Context);
                    var lp = scoreMitemex.Icon.LayoutParameters;
                    lp.Height = sizeMitemexLogo;
                    lp.Width = sizeMitemexLogo;
                    scoreMitemex.Icon.LayoutParameters = lp;
                    scoreMitemex.Info.SetTextSize(ComplexUnitType.Dip, infoTextSize);
                    ScoreContainer.AddView(scoreMitemex);
                    scoreMitemex.SetData(Resource.Mipmap.ic_mitemex, MovieDetailObject.VisitorScore.ToString());
                }
                isScoreMitemexCreated = true;
            }
            else if (isScoreMitemexCreated)
            {
                scoreMitemex.Visibility = ViewStates.Gone;
            }
        }
	}
}
