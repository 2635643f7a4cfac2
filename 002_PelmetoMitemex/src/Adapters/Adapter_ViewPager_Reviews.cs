/*
 * ViewPager adapter that shows one review per page, building a fresh review view for each position
 * and removing it when the pager destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Views.MovieDetail;

namespace Pelmeto.Mitemex.Adapters
{
    public class Adapter_ViewPager_Reviews : PagerAdapter
    {
        private readonly IList<ReviewVO> reviewItems;
        private Context context;

        public Adapter_ViewPager_Reviews(Context context, IList<ReviewVO> twitterItems)
        {
            this.context = context;
            this.reviewItems = twitterItems;
        }

        /// <summary>
        /// The view itself is the page object, which is why IsViewFromObject compares by identity
        /// and DestroyItem casts it back to a View.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var view = new View_MovieDetail_Review(context);
            var item = reviewItems[position];
            view.SetData(item);
            container.AddView(view);
            return view;
        }

        /// <summary>
        /// Returning null means the adapter keeps no state across pager save and restore.
        /// </summary>
        public override IParcelable SaveState()
        {
            return null;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
        {
            container.RemoveView((View)obj);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == objectValue;
        }

        public override int Count => reviewItems.Count;
    }
}
