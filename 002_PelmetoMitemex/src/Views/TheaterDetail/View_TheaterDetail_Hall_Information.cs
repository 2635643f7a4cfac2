/*
 * Renders a theater's hall table: a header row set up once in OnFinishInflate, plus one inflated
 * line for each screen, added by SetData. The header texts come from AppController copy keys. The
 * header's five columns get widths that are fixed fractions of the screen width, halved on
 * tablets. SetData sets the section title and inflates cell_theaterdetail_hallinformation_line for
 * each TheaterScreenVO, filling it with ScreenId, Seats, HandicapedAmount, ScreenDimension and
 * Icons.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.TheaterDetail
{
    public class View_TheaterDetail_Hall_Information : LinearLayout
    {
        public View_TheaterDetail_Hall_Information(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_TheaterDetail_Hall_Information(Context context) : base(context)
        {
            initialize();
        }

        public View_TheaterDetail_Hall_Information(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_TheaterDetail_Hall_Information(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_TheaterDetail_Hall_Information(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public LinearLayout TheaterDetailHallContainer { get; set; }
        public TextView TheaterDetailHallTitle { get; set; }
        public LinearLayout TheaterDetailHallList { get; set; }

        public TextView HallNumberTitle { get; set; }
        public TextView PlacesTitle { get; set; }
        public ImageViews.ImageView_Base UtilityPlacesTitle { get; set; }
        public TextView ScreensizesTitle { get; set; }
        public TextView ImagesListTitle { get; set; }

        #region overrides
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            TheaterDetailHallContainer = FindViewById<LinearLayout>(Resource.Id.view_theater_detail_hall_container);
            TheaterDetailHallTitle = FindViewById<TextView>(Resource.Id.view_theater_detail_hall_title);
            TheaterDetailHallList = FindViewById<LinearLayout>(Resource.Id.view_theater_detail_hall_list);

            // Four header cells are text views. UtilityPlacesTitle is an image view and shows an
            // icon instead of text, so it gets no colour or copy.
            HallNumberTitle = FindViewById<TextView>(Resource.Id.cell_theaterdetail_hall_information_line_screen);
            PlacesTitle = FindViewById<TextView>(Resource.Id.cell_theaterdetail_hall_information_line_available_seats);
            UtilityPlacesTitle = FindViewById<ImageViews.ImageView_Base>(Resource.Id.cell_theaterdetail_hall_information_line_disabled_seats);
            ScreensizesTitle = FindViewById<TextView>(Resource.Id.cell_theaterdetail_hall_information_line_screen_dimension);
            ImagesListTitle = FindViewById<TextView>(Resource.Id.cell_theaterdetail_hall_information_line_utility_icons);

            HallNumberTitle.SetTextColor(Constants_Android.MITEMEX_WHITE);
            PlacesTitle.SetTextColor(Constants_Android.MITEMEX_WHITE);
            ScreensizesTitle.SetTextColor(Constants_Android.MITEMEX_WHITE);
            ImagesListTitle.SetTextColor(Constants_Android.MITEMEX_WHITE);

            HallNumberTitle.Text = BL.Controllers.AppController.Instance.GetCopy("HALL_NUMBER_LIST_HEADER");
            PlacesTitle.Text = BL.Controllers.AppController.Instance.GetCopy("HALL_CAPACITY_LIST_HEADER");
            ScreensizesTitle.Text = BL.Controllers.AppController.Instance.GetCopy("HALL_SCREEN_SIZE_LIST_HEADER");
            ImagesListTitle.Text = BL.Controllers.AppController.Instance.GetCopy("HALL_ICONS_LIST_HEADER");

            // On tablets each column gets half its phone width, so the header spans half the
            // screen instead of all of it.
            float multiplierSeats = Constants_Android.IsTablet ? 0.5f : 1f;

            // The five fractions sum to 1.0. With SCREEN_WIDTH 1080 on a phone, the widths
            // truncate to 140, 183, 129, 270 and 356, which is 1078 pixels in total.
            HallNumberTitle.LayoutParameters.Width = (int)((Constants_Android.SCREEN_WIDTH * 0.13) * multiplierSeats);
            PlacesTitle.LayoutParameters.Width = (int)((Constants_Android.SCREEN_WIDTH * 0.17) * multiplierSeats);
            UtilityPlacesTitle.LayoutParameters.Width = (int)((Constants_Android.SCREEN_WIDTH * 0.12) * multiplierSeats);
            ScreensizesTitle.LayoutParameters.Width = (int)((Constants_Android.SCREEN_WIDTH * 0.25) * multiplierSeats);
            ImagesListTitle.LayoutParameters.Width = (int)((Constants_Android.SCREEN_WIDTH * 0.33) * multiplierSeats);

            UtilityPlacesTitle.SetImageResource(Resource.Drawable.icon_CS_Wheelchair);
        }
        #endregion overrides

        /// <summary>
        /// Rows are appended to TheaterDetailHallList without clearing it, so each call adds a full
        /// set. An empty sequence leaves only the title set, and a null one throws when enumerated.
        /// </summary>
        public void SetData(IEnumerable<TheaterScreenVO> hallInformations)
        {
            TheaterDetailHallTitle.Text = BL.Controllers.AppController.Instance.GetCopy("COPY_THEATERDETAIL_ROOMINFORMATION");

            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);

            CellTheaterDetailHallInformationLine CtvCell = null;
            foreach (TheaterScreenVO item in hallInformations)
            {
                // attachToRoot is false, so the row gets layout parameters from
                // TheaterDetailHallList but is added explicitly below. The cast requires the
                // layout's root element to be a CellTheaterDetailHallInformationLine.
                CtvCell = (CellTheaterDetailHallInformationLine)inflater.Inflate(Resource.Layout.cell_theaterdetail_hallinformation_line, TheaterDetailHallList, false);

                // The numeric fields are turned into strings here; the line cell receives text
                // plus the Icons value.
                CtvCell.SetData(item.ScreenId.ToString(), item.Seats.ToString(), item.HandicapedAmount.ToString(), item.ScreenDimension, item.Icons);

                TheaterDetailHallList.AddView(CtvCell);
            }
        }

        private void initialize()
        {

        }
    }
}
