/*
 * Shows a horizontal row of tappable star views and tracks how many are selected. MakeStars
 * rebuilds the row and wraps each view in a RatingItem that stores its index in the view's
 * Position. A tap selects every star from index 0 up to the tapped one. When the tap lowers the
 * rating, the stars above it are cleared first. So the selected stars always form a run starting
 * at index 0, and their count is the rating.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Overlay
{
    public class View_RatingContainer : LinearLayout_Base
    {
        const int fadeDuration = 0;

        const string iconSelected = "a";
        const string iconNotSelected = "b";

        /// <summary>
        /// Created only by the context-taking constructors through initialize. With the JNI-handle
        /// constructor it stays null until assigned.
        /// </summary>
        public IList<RatingItem> RatingList { get; set; }

        /// <summary>
        /// Counts the same selected items as getRating.
        /// </summary>
        public int SelectedStars { get {
                return RatingList.Count(x => x.Selected);
            } }

        #region Constructors
        public View_RatingContainer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_RatingContainer(Context context) : base(context)
        {
            initialize();
        }

        public View_RatingContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_RatingContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_RatingContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }
        #endregion

        /// <summary>
        /// Star views added by an earlier call are removed and RatingList is cleared before the
        /// new stars are added.
        /// </summary>
        public void MakeStars(int stars, string text)
        {
            TextView_CustomFont_Rating tv;
            RatingItem rv;
            LinearLayout.LayoutParams layoutParams;

            // Handlers are detached from the old views before removal, so they no longer call
            // ratingClick.
            foreach (var oldItem in RatingList)
            {
                oldItem.RatingView.Click -= ratingClick;
                RemoveView(oldItem.RatingView);
            }
            RatingList.Clear();

            for (int i = 0; i < stars; i++)
            {
                tv = new TextView_CustomFont_Rating(Context);
                layoutParams = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                // SetMargins takes pixels, so every star, the first included, gets a 50 px gap on
                // its left.
                layoutParams.SetMargins(50, 0, 0, 0);
                tv.LayoutParameters = layoutParams;
                tv.Text = text;
                // RatingItem gives the view its index as Position, which ratingClick compares with
                // the current count.
                rv = new RatingItem(i, tv);
                RatingList.Add(rv);
                AddView(tv);
                tv.Click += ratingClick;
            }
        }

        private int getRating()
        {
            int rating = 0;
            foreach (var ratingItem in RatingList)
            {
                if (ratingItem.Selected)
                {
                    rating++;
                }
            }
            return rating;
        }

        private void ratingClick(object sender, EventArgs e)
        {
            TextView_CustomFont_Rating ratingView = (TextView_CustomFont_Rating)sender;
            TextView_CustomFont_Rating ratingViewTemp = null;
            RatingItem ri = null;
            Animation animation = null;

            int size = RatingList.Count;
            int prevRating = getRating();
            // True when the tapped index is below the current count, meaning the tap lowers the
            // rating.
            bool higher = ratingView.Position < prevRating;

            // Tapping the highest selected star changes nothing. Example with five stars and four
            // selected: tapping index 3 gives 4 - 1 == 3, so nothing happens. Tapping index 1
            // clears indexes 4 down to 1 and then selects 0 and 1, leaving two. With two selected,
            // tapping index 4 selects 0 to 4.
            if (prevRating - 1 != ratingView.Position)
            {

                if (higher)
                {
                    for (int i = (size - 1); i >= ratingView.Position; i--)
                    {
                        animation = new AlphaAnimation(0.0f, 1.0f);
                        // With fadeDuration at 0, the fade finishes as soon as it starts.
                        animation.Duration = fadeDuration;
                        animation.FillAfter = true;
                        animation.FillEnabled = false;

                        ri = RatingList[i];
                        ri.Selected = false;
                        ratingViewTemp = ri.RatingView;
                        ratingViewTemp.StartAnimation(animation);
                        // Cleared stars get the text "p" and no shader. The selected stars set in
                        // the next loop get "t" and a gradient.
                        ratingViewTemp.Text = "p";

                        Shader shader = null;
                        ratingViewTemp.Paint.SetShader(shader);


                    }
                }
                for (int i = 0; i < ratingView.Position + 1; i++)
                {
                    // Animation 
                    animation = new AlphaAnimation(0.0f, 1.0f);
                    animation.Duration = fadeDuration;
                    animation.StartOffset = 0;
                    animation.FillAfter = true;
                    animation.FillEnabled = false;

                    // Do the animation
                    ri = RatingList[i];
                    ri.Selected = true;
                    ratingViewTemp = ri.RatingView;
                    ratingViewTemp.StartAnimation(animation);
                    ratingViewTemp.Text = "t";

                    // The gradient runs vertically from y 0 to the text size and is clamped beyond
                    // that, so its two colours span one line of text.
                    Shader textShader = new LinearGradient(0, 0, 0, ratingViewTemp.TextSize,
                                   new Color(249, 223, 50), new Color(174, 144, 31),
                                Shader.TileMode.Clamp);

                    ratingViewTemp.Paint.SetShader(textShader);

                }
            }
        }

        #region implemented abstract members of ViewGroup
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Orientation = Orientation.Horizontal;

            // The cast needs the parent to be a RelativeLayout. Layout parameters from any other
            // parent throw here.
            RelativeLayout.LayoutParams overlayParams = (RelativeLayout.LayoutParams)LayoutParameters;
            overlayParams.AddRule(LayoutRules.CenterInParent);
            LayoutParameters = overlayParams;
        }
        #endregion

        #region Private Methods
        private void initialize()
        {
            RatingList = new List<RatingItem>();
        }
        #endregion
    }

    public class RatingItem
    {
        public TextView_CustomFont_Rating RatingView { get; set; }

        public bool Selected { get; set; }

        /// <summary>
        /// Sets the view's Position, white text and a 40 dip text size. Selected starts false.
        /// </summary>
        public RatingItem(int position, TextView_CustomFont_Rating ratingView)
        {
            RatingView = ratingView;
            RatingView.Position = position;
            RatingView.SetTextColor(Color.White);
            RatingView.SetTextSize(Android.Util.ComplexUnitType.Dip, 40f);
        }
    }
}
