/*
 * Shows reviews as a swipeable pager with a circle page indicator under a title, and hides itself
 * when there are no reviews. SetData builds a new Adapter_ViewPager_Reviews from the list, binds
 * the indicator to the pager, styles it and selects the first page. The view also registers itself
 * as the indicator's page change listener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    
    public class View_MovieDetail_Reviews : LinearLayout, ViewPager.IOnPageChangeListener
    {
        public ViewPager ViewPager_Reviews { get; set; }
        public CirclePagerIndicator PageInidcator_Reviews { get; set; }
        public Adapter_ViewPager_Reviews Adapter { get; set; }
        public TextView ReviewsTitle { get; set; }

        public View_MovieDetail_Reviews(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public View_MovieDetail_Reviews(Context context) : base(context)
        {
            initialize();
        }
        
        public View_MovieDetail_Reviews(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }
        
        public View_MovieDetail_Reviews(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_Reviews(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }
        
        public void SetData(string title, IList<ReviewVO> reviews)
        {
            // Null and empty lists both collapse the view. The title and adapter from an earlier
            // call are left as they were.
            if (reviews == null || reviews.Count == 0)
            {
                Visibility = ViewStates.Gone;
                return;
            }
            ReviewsTitle.Text = title;
            // A new adapter on each call replaces the pager's previous one, so the pages follow
            // the latest list.
            Adapter = new Adapter_ViewPager_Reviews(Context, reviews);
            ViewPager_Reviews.Adapter = Adapter;
            PageInidcator_Reviews = PageInidcator_Reviews;
            PageInidcator_Reviews.SetViewPager(ViewPager_Reviews);
            PageInidcator_Reviews.SetFillColor(Constants_Android.MITEMEX_BLUE_SELECTED);
            // With a stroke width of 0 the circles are drawn as fills only: MITEMEX_BLUE_SELECTED
            // for the current page and the given RGB color for the others.
            PageInidcator_Reviews.SetStrokeWidth(0);
            PageInidcator_Reviews.SetPageColor(Android.Graphics.Color.Rgb(170, 170, 170));
            PageInidcator_Reviews.SetOnPageChangeListener(this);
            // The indicator is moved to page 0 and told that page is selected, so a reused view
            // starts again at the first review.
            PageInidcator_Reviews.SetCurrentItem(0);
            PageInidcator_Reviews.OnPageSelected(0);
            Visibility = ViewStates.Visible;
        }
        
        #region IOnPageChangeListener impl
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
        }
        #endregion
        
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            ViewPager_Reviews = FindViewById<ViewPager>(Resource.Id.movieDetailReviews_viewPager);
            PageInidcator_Reviews = FindViewById<CirclePagerIndicator>(Resource.Id.movieDetailReviews_pageIndicator);
            ReviewsTitle = FindViewById<TextView>(Resource.Id.movieDetailReviews_title);
        }

        /// <summary>
        /// initialize inflates nothing and only runs the child lookups. Those lookups find views
        /// only when this view already holds the children, as when it is built from an XML layout.
        /// </summary>
        private void initialize()
        {
            OnFinishInflate();

        }
    }
}
