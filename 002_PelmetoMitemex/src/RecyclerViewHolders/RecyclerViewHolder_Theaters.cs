/*
 * Reuses the parallax row for theaters. It passes no genre controller, so the genre like branch is
 * skipped, and sends like-icon taps to the theater controller with the bound theater instead.
 */
using System;
using Android.Views;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.Theater;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Theaters : RecyclerViewHolder_Genres
    {
        private readonly ILikeMitemexTheater _iLikeMitemexTheaterController;

        TheaterCollectionVO theaterObject
        {
            get { return Item as TheaterCollectionVO; }
        }

        public RecyclerViewHolder_Theaters(View itemView, Action<int> listener, ILikeMitemexTheater controller) : base(itemView, listener, null)
        {
            _iLikeMitemexTheaterController = controller;
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            if (v.Id == Img_Like.Id)
            {
                // The item has to be a TheaterCollectionVO here for its Theater to be read.
                _iLikeMitemexTheaterController.TapLikeMitemexTheater(theaterObject.Theater);
            }
        }
    }
}
