/*
 * Binds an event cell that reuses the movie cell logic but swaps in its own title and icon views
 * and sizes its poster from its own height. SetData adds the cell title and an additional color. A
 * one-time layout listener on the title then sets the poster width. Load results also color the
 * image container, not only the title.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Movie_Event : RecyclerViewHolder_Movie, View.IOnLayoutChangeListener
    {
		Color additionalColor;

        [InjectView(Resource.Id.rlImageContainer)]
        public RelativeLayout CellImageContainer { get; set; }

        /// <summary>
        /// These overrides take their views from numeric resource ids instead of the base class's
        /// ids.
        /// </summary>
        [InjectView(2131230920)]
        public override TextView MovieTitle { get; set; }

        [InjectView(Resource.Id.background_image)]
        public ImageView EventBackground { get; set; }

        [InjectView(Resource.Id.rlBackground)]
        public RelativeLayout Background { get; set; }

        [InjectView(2131230987)]
        public override TextView ImgLove { get; set; }

        [InjectView(2131230988)]
        public override TextView ImgWantToSee { get; set; }


        public RecyclerViewHolder_Movie_Event(View itemView, Action<int> listener, IMovieCollectionController controller) : base(itemView, listener, controller)
        {
            Cheeseknife.Inject(this, itemView);
            itemView.Click += (sender, e) => listener(AdapterPosition);
        }

		public override void SetData(object data)
		{
			base.SetData(data);

			// Registered on every bind; OnLayoutChange removes it after its first call.
			CellTitle.AddOnLayoutChangeListener(this);
			CellTitle.Text = baseObject.Title;

			setMainColor(baseObject.MainColor);
			setAdditionalColor(baseObject.AdditionalColor);
		}

        public override void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;

            imageLoaded(loaded);
        }

		void setMainColor(IValidColor color)
		{
		}

        void setAdditionalColor(IValidColor color)
		{
			// A valid color becomes an RGB Color taken from the item; otherwise the selected blue
			// is used. imageLoaded uses it as the container background when a load fails.
			additionalColor = color.ValidColor ? new Color(baseObject.AdditionalColor.Red,baseObject.AdditionalColor.Green,baseObject.AdditionalColor.Blue) : Constants_Android.MITEMEX_BLUE_SELECTED;
		}

        void imageLoaded(bool loaded)
        {
            if (loaded)
            {
                MovieTitle.Visibility = ViewStates.Gone;
                CellImageContainer.SetBackgroundColor(Color.Transparent);
            }
            else
            {
                CellImageContainer.SetBackgroundColor(additionalColor);
                MovieTitle.Text = baseObject.Title;
                MovieTitle.Visibility = ViewStates.Visible;
            }
        }


        /**
        * Needed to handle the sizes after the own poster ratio
        */
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            CellTitle.RemoveOnLayoutChangeListener(this);

            // The poster width follows the height left under the title. For example, a 500 px cell
            // with a 44 px title leaves 456, and 456 / 1.52 gives 300 px for both the container
            // and the image.
            int restHeight = ItemView.Height - CellTitle.Height;

            int newWidth = (int) (restHeight / 1.52f);
            CellImageContainer.LayoutParameters.Width = newWidth;
            ImgMovie.LayoutParameters.Width = newWidth;
            ImgMovie.RequestLayout();

            ImgMovie.Visibility = ViewStates.Visible;
        }
    }
}
