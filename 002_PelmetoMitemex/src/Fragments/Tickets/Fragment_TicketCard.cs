/*
 * Builds one ticket card from a BaseMyTicketCardVO held in Item. OnCreateView looks up the card's
 * child views and, if Item is already set, calls SetData, which runs the base handling and then
 * builds the header and the info rows. On tablets, the card and poster are sized from the screen
 * dimensions. The header is a title view chosen by device type and the small flag. The info
 * container gets an optional bold subtitle followed by label/value rows for ticket count, time,
 * hall and seats.
 */
using System;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.Delegates;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex.Fragments_MyMitemex.Cards;
using Pelmeto.Mitemex.Views.MyMitemex;
using Pelmeto.Mitemex.Views.Tickets;
using Pelmeto.Utils;

using Newtonsoft.Json;
using Mitemex.Droid.Pelmeto;
using Android.Content.Res;

namespace Pelmeto.Mitemex.Fragments.Tickets
{
    /// <summary>
    /// Fragment my mitemex card movie.
    /// </summary>
    public class Fragment_TicketCard : Fragment_MyMitemex_Card_Base
    {
        #region propertiesprotected
        public override string ScreenName => "/app/TAG_SUBSCREEN_TICKETCARD";

        /// <summary>
        /// Null whenever Item is not a MyMitemexTicketVO; setMovieInfo reads it without a check, so
        /// cards shown here need an item of that type.
        /// </summary>
        public MyMitemexTicketVO TicketItem => Item as MyMitemexTicketVO;

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>The movie header.</value>
        public LinearLayout MovieHeader { get; set; }

        /// <summary>
        /// Gets the content container.
        /// </summary>
        /// <value>The content container.</value>
        public LinearLayout CardContentContainer { get; set; }

        /// <summary>
        /// Gets the seperator second.
        /// </summary>
        /// <value>The seperator second.</value>
        public View Seperator_Second { get; set; }
        #endregion

        #region properties
        /// <summary>
        /// Gets the layout resource id.
        /// </summary>
        /// <value>The layout resource.</value>
        public override int FragmentLayout => Resource.Layout.Fragment_TicketCard;

        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="Fragment_TicketCard"/> class.
        /// </summary>
        public Fragment_TicketCard()
        {
        }

        public Fragment_TicketCard(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Fragment_TicketCard(BaseMyTicketCardVO item)
        {
            // Only stores the item; the views do not exist yet, so OnCreateView applies the item
            // after inflation.
            this.Item = item;
        }
        #endregion
        #region methods
        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="item">Item.</param>
        public override void SetData(BaseMyTicketCardVO item)
        {
            // Each call adds a new title view and new info rows rather than replacing them, so
            // call it once per inflated view to avoid duplicate header and rows.
            base.SetData(item);
            this.setHeader();
            this.setMovieInfo();
        }
        #endregion

        #region Lifetime methods
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var retVal = base.OnCreateView(inflater, container, savedInstanceState);

            // These lookups must come before SetData below, because setHeader and setMovieInfo
            // write into these views.
            CardContentContainer = retVal.FindViewById<LinearLayout>(Resource.Id.Fragment_TicketCard_Content_Container);
            MovieCardHeader = retVal.FindViewById<LinearLayout>(Resource.Id.Fragment_TicketCard_MovieHeader);
            CardInfoContainer = retVal.FindViewById<LinearLayout>(Resource.Id.Fragment_TicketCard_MovieCardInfo);
            Seperator_Second = retVal.FindViewById<View>(Resource.Id.card_seperator_second);
            InnerContainer = retVal.FindViewById<RelativeLayout>(Resource.Id.Fragment_TicketCard_InnerContainer);
            Ticketcard = retVal.FindViewById<RelativeLayout>(Resource.Id.Fragment_TicketCard_Background);
            PosterImage = retVal.FindViewById<Views.ImageViews.ImageView_Base>(Resource.Id.Fragment_TicketCard_PosterImage);
            NoBarcodeText = retVal.FindViewById<TextView>(Resource.Id.Fragment_TicketCard_NoBarcodeText);

            if (Constants_Android.IsTablet)
            {
                // Card size is a fraction of the screen: on a 1600×2560 screen the height is 2560
                // × 0.65 = 1664 px and the width is 1600 × 0.6 = 960 px.
                int cardHeight = (int)(Constants_Android.SCREEN_HEIGHT * .65f);
                int cardWidth = (int)(Constants_Android.SCREEN_WIDTH * .6f);

                Ticketcard.LayoutParameters.Width = cardWidth;
                Ticketcard.LayoutParameters.Height = cardHeight;

                // Poster height is the card height minus the title dimension and 170 dp converted
                // to pixels. For example, 1664 − (100 + 170 × 2.0) = 1224 px at density 2.0 with a
                // 100 px title.
                PosterImage.LayoutParameters.Height = (int)(cardHeight - (Context.Resources.GetDimension(Resource.Dimension.OpenbarcodeTitleHeight) + (170f * Context.Resources.DisplayMetrics.Density)));
                // Keeps a 1 : 1.52 width-to-height ratio; 1224 / 1.52 ≈ 805.26, which the int cast
                // truncates to 805 px.
                PosterImage.LayoutParameters.Width = (int)(PosterImage.LayoutParameters.Height / 1.52f);
            }

            // The copy text is fetched by key and set on every card, whatever the item.
            NoBarcodeText.Text = AppController.Instance.GetCopy("TICKET_NO_BARCODE_YET");
                
            // With no item yet, the views stay empty until SetData is called from outside.
            if (Item != null)
            {
                SetData(Item);
            }
            return retVal;
        }
        #endregion

        #region private methods
        private void setHeader()
        {
            // The poster is used only on tablets. It is set to Gone when there is no title wrapper
            // or no image, so it takes no layout space.
            if (Constants_Android.IsTablet)
            {
                if (TicketItem?.TitleWrapper != null && TicketItem.TitleWrapper.HasImage)
                {
                    PosterImage.Visibility = ViewStates.Visible;
                    PosterImage.LoadImage(TicketItem.TitleWrapper.BackgroundImage);
                }
                else
                {
                    PosterImage.Visibility = ViewStates.Gone;
                }
            }
            // Phones get the image-style title unless small is set. Tablets and small cards get a
            // vertical plain-text title instead.
            if (!Constants_Android.IsTablet && !small)
            {
                TitleContainer = new View_Title_Image(Context);
            }
            else
            {
                TitleContainer = new View_Title_PlainText(Context);
                TitleContainer.Orientation = Android.Widget.Orientation.Vertical;
            }
            // Hides the first separator only when the title list exists but is empty; a null title
            // list leaves the separator unchanged.
            if(Item?.TitleWrapper?.Title != null && Item.TitleWrapper.Title.Count == 0)
            {
                Seperator_First.Visibility = ViewStates.Gone;
            }
            TitleContainer.TitleColor = Color.Black;
            // Keeps only the size bits of the screen layout (for example SizeLarge); the value is
            // only written to the debug log.
            var screenLayoutSize = Resources.Configuration.ScreenLayout & ScreenLayout.SizeMask;
            System.BzLogging.Log(string.Format("LOG: The layout size is => {0}", screenLayoutSize), "DEBUG", false, false);
           
            // Gives the new title view the item's title wrapper, then appends it to the header
            // container.
            TitleContainer?.SetData(Item.TitleWrapper);

            MovieCardHeader?.AddView(TitleContainer);
        }

        private void setMovieInfo()
        {
            LinearLayout.LayoutParams lp;
            // With a subtitle, the second separator and content container are shown and a bold
            // black label is added. Without one, both are Gone so no empty gap remains.
            if (!string.IsNullOrEmpty(TicketItem.SubTitle))
            {
                Seperator_Second.Visibility = ViewStates.Visible;
                CardContentContainer.Visibility = ViewStates.Visible;
                TextView subText = new TextView(Context);
                subText.SetTextColor(Color.Black);
                // The size is given in dp, so it scales with screen density.
                subText.SetTextSize(Android.Util.ComplexUnitType.Dip, defaultFontSize);
                subText.SetTypeface(Constants_Android.TYPEFACE_BOLD, Android.Graphics.TypefaceStyle.Normal);
                subText.Text = TicketItem.SubTitle;
                CardContentContainer.AddView(subText);
            }
            else
            {
                Seperator_Second.Visibility = ViewStates.Gone;
                CardContentContainer.Visibility = ViewStates.Gone;
            }
            // Full-width, wrap-content params shared by all four info rows. The rows appear in
            // this order: ticket count, time, hall and seats, each with a localized label followed
            // by a space. Amount + "" turns the number into text, e.g. 3 becomes "3".
            lp = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);

            //Line with seats
            CardInfoContainer.AddView(
                GetInfoLine(
                    AppController.Instance.GetCopy("COPY_MYMITEMEX_CARD_TICKETCOUNT") + " ",
                    TicketItem.Amount + ""
                ),
                lp
            );

            //Line with timing
            CardInfoContainer.AddView(
                GetInfoLine(
                    $"{AppController.Instance.GetCopy("COPY_MYMITEMEX_CARD_HOUR") } ",
                    TicketItem.FormattedMovieDate
                ),
                lp
            );

            //Line with Hall Number
            CardInfoContainer.AddView(
                GetInfoLine(
                    $"{AppController.Instance.GetCopy("COPY_MYMITEMEX_CARD_ROOM") } ",
                    $"{TicketItem.HallNumber }"
                ),
                lp
            );

            //Line with the type of movie
            CardInfoContainer.AddView(
                GetInfoLine(
                    $"{AppController.Instance.GetCopy("COPY_MYMITEMEX_CARD_SEATS") } ",
                    TicketItem.FormattedSeats
                ),
                lp
            );
        }
        #endregion
    }
}
