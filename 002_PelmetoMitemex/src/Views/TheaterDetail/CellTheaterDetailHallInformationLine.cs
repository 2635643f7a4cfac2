/*
 * Table row for one hall: four text columns plus a wrapping row of small icons loaded from image
 * URLs. OnFinishInflate binds the children, colors the texts white and sizes the columns as
 * fractions of the screen width, using half the screen on tablets. SetData fills the four texts
 * and appends one icon per image URL. The constructors do not inflate, so the row works only when
 * inflated from XML.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.CustomFlowLayout;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;
using Object = Java.Lang.Object;

namespace Pelmeto.Mitemex.Views.TheaterDetail
{
    public class CellTheaterDetailHallInformationLine : LinearLayout
    {
        public TextView HallNumber { get; set; }
        public TextView Places { get; set; }
        public TextView UtilityPlaces { get; set; }
        public TextView Screensizes { get; set; }
        public MyFlowLayout ImagesList { get; set; }
        public LinearLayout IconsContainer { get; set; }
        /// <summary>
        /// Icon edge length in dp; it is multiplied by the display density. Example: at density 2
        /// each icon is 44 px square.
        /// </summary>
        public const int INFORMATIONICON_SIZE = 22;

        #region Overriden properties and functions

        public CellTheaterDetailHallInformationLine(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public CellTheaterDetailHallInformationLine(Context context) : base(context)
        {
            initialize();
        }

        public CellTheaterDetailHallInformationLine(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public CellTheaterDetailHallInformationLine(Context context, IAttributeSet attrs, int defStyleAttr) : base(
            context, attrs, defStyleAttr)
        {
            initialize();
        }

        public CellTheaterDetailHallInformationLine(Context context, IAttributeSet attrs, int defStyleAttr,
            int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        #endregion

        #region Support functions

        /// <summary>
        /// images must be non-null; an empty sequence just leaves the icon row as it was.
        /// </summary>
        public void SetData(string hallNumber, string places, string utilityPlaces, string screenSizes, System.Collections.Generic.IEnumerable<string> images)
        {
            HallNumber.Text = hallNumber;
            Places.Text = places;
            UtilityPlaces.Text = utilityPlaces;
            Screensizes.Text = screenSizes;

            // Icons are added to whatever ImagesList already holds; nothing is removed first.
            foreach(var image in images)
            {
                ImageView_Base imageView = new ImageView_Base(Context);
                // The gray background shows wherever the loaded image does not cover the square.
                imageView.SetBackgroundColor(Color.Gray);

                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(
                    (int)(INFORMATIONICON_SIZE * Context.Resources.DisplayMetrics.Density),
                    (int)(INFORMATIONICON_SIZE * Context.Resources.DisplayMetrics.Density));

                imageView.LayoutParameters = layoutParams;
                // The minimum size matches the layout size, so the flow layout cannot shrink an
                // icon below that square.
                int minLenght = (int)(INFORMATIONICON_SIZE * Context.Resources.DisplayMetrics.Density);
                imageView.SetMinimumWidth(minLenght);
                imageView.SetMinimumHeight(minLenght);

                // No callback is passed, so a failed load is not handled here and leaves the gray
                // square.
                imageView.LoadImage(image, null, true);

                ImagesList.AddView(imageView);
            }
        }

        #endregion

        #region Event handlers

        #endregion

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            HallNumber = FindViewById<TextView>(Resource.Id.TheaterRow_Information_HallNumber);
            Places = FindViewById<TextView>(Resource.Id.TheaterRow_Information_Places);
            UtilityPlaces = FindViewById<TextView>(Resource.Id.TheaterRow_Information_UtilityPlaces);
            Screensizes = FindViewById<TextView>(Resource.Id.TheaterRow_Information_Screensizes);
            ImagesList = FindViewById<MyFlowLayout>(Resource.Id.TheaterRow_Information_Images);

            HallNumber.SetTextColor(Constants_Android.MITEMEX_WHITE);
            Places.SetTextColor(Constants_Android.MITEMEX_WHITE);
            UtilityPlaces.SetTextColor(Constants_Android.MITEMEX_WHITE);
            Screensizes.SetTextColor(Constants_Android.MITEMEX_WHITE);

            // Example: a phone with SCREEN_WIDTH 1080 gives widths of 140, 183, 129, 270 and 270
            // px, 0.92 of the width in total; a tablet first halves the width, so 2048 becomes
            // 1024.
            var multiplier = (Constants_Android.IsTablet) ? 0.5f : 1f;
            var width = (int)(Constants_Android.SCREEN_WIDTH * multiplier);
            // Assumes the inflated XML already gave each child layout parameters; only their Width
            // is overwritten.
            HallNumber.LayoutParameters.Width = (int)(width * 0.13);
            Places.LayoutParameters.Width = (int)(width * 0.17);
            UtilityPlaces.LayoutParameters.Width = (int)(width * 0.12);
            Screensizes.LayoutParameters.Width = (int)(width * 0.25);
            ImagesList.LayoutParameters.Width = (int)(width * 0.25);
        }

        #region Class specific functions

        private void initialize()
        {
        }

        #endregion

    }
}
