/*
 * Binds an upsell ticket card made of a poster, three stacked title views, a colored backdrop and
 * a buy button. The constructor replaces the title container's children with the movie, cinema and
 * date views and reads the poster's full size from dimensions. SetData sets the margins and color
 * according to whether the ticket is an event, starts the poster load and fills the texts. A buy
 * tap points the shared popup content at this ticket and hands it to the click action.
 */
using System;
using TorroVio = System.BzLogging;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.Tickets;
using Com.Lilarcor.Cheeseknife;
using Android.Content;
using Android.Graphics;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_Ticket_Event : RecyclerViewHolder_Base, IMyImageCallBackListener
    {
        /// <summary>
        /// Called with ContentVO when the buy button is tapped.
        /// </summary>
        private Action<BasePopupContentVO> _clickAction;

        [InjectView(2131231357)]
        public ImageView BackgroundImageView { get; set; }

        [InjectView(Resource.Id.Img_Movie)]
        public ImageView_Base Image { get; set; }

        [InjectView(Resource.Id.title_Container)]
        public LinearLayout Title_Container { get; set; }

        private View_Carousel_CardTitle_TextView _movieTitle;
        private View_Carousel_CardTitle_TextView _cinemaTitle;
        private View_Carousel_CardTitle_TextView _dateTitle;

        [InjectView(Resource.Id.BuyTickets)]
        public TextView_MitemexButton BuyTickets { get; set; }

        [InjectView(Resource.Id.Loader)]
        public ProgressBar Loader { get; set; }

        /// <summary>
        /// Has to be set before a buy tap, because OnClick writes the selected ticket into it and
        /// passes it on.
        /// </summary>
        public UpsellTicketPopupContentVO ContentVO
        {
            get;
            set;
        }

        public UpsellTicketCollectionVO TicketItem { get { return Item as UpsellTicketCollectionVO; } }
        int imageHeight;
        int imageWidth;

        public RecyclerViewHolder_Ticket_Event(View itemView, Action<int> listener, Action<BasePopupContentVO> clickAction, Context context) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);
            itemView.Click += (sender, e) => listener(AdapterPosition);

            // Children from the layout are removed, so the container holds exactly the three views
            // added below, in movie, cinema, date order.
            Title_Container.RemoveAllViews();

            _movieTitle = new View_Carousel_CardTitle_TextView(itemView.Context);
            _cinemaTitle = new View_Carousel_CardTitle_TextView(itemView.Context);
            _dateTitle = new View_Carousel_CardTitle_TextView(itemView.Context);

            Title_Container.AddView(_movieTitle);
            Title_Container.AddView(_cinemaTitle);
            Title_Container.AddView(_dateTitle);

            _clickAction = clickAction;

            imageWidth = (int) context.Resources.GetDimension(Resource.Dimension.recyclerview_item_event_ticket_image_width);
            imageHeight = (int) context.Resources.GetDimension(Resource.Dimension.recyclerview_item_event_ticket_image_height);
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            if (v.Id == BuyTickets.Id)
            {
                ContentVO.SelectedAlternativeTicket = TicketItem;

                _clickAction(ContentVO);

                // The click is also recorded with the analytics manager under a fixed tag.
                AppController.Instance.AnalyticsManager.RegisterButtonClick(ItemView.Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MYMITEMEX_MYTICKETS_BUYTICKETS");
            }
        }

        public void SuccesfullLoadedImage(bool loaded)
        {
            // Hides the loader for both outcomes; the backdrop color set in SetData stays.
            Loader.Visibility = ViewStates.Gone;
            TorroVio.Log("Movie ticket event Loaded", "DEBUG", false, false);
        }

        public override void SetData(object data)
        {
            base.SetData(data);


            try
            {
                int topMargin = 1;
                int sideMargin = 1;
                int bottomMargin = 1;
                Color color = Color.Transparent;

                // Non-events keep 1 px margins on top, sides and bottom with a transparent
                // backdrop. Events get 20 top, 10 per side and 0 bottom, plus the item's
                // additional color, or the selected blue if that color is not valid.
                if (TicketItem.IsEvent)
                {
                    topMargin = 20;
                    sideMargin = 10;
                    bottomMargin = 0;

                    color = TicketItem.AdditionalColor.ValidColor ? new Color(TicketItem.AdditionalColor.Red,TicketItem.AdditionalColor.Green,TicketItem.AdditionalColor.Blue) : Constants_Android.MITEMEX_BLUE_SELECTED;
                }

                BackgroundImageView.SetBackgroundColor(color);

                // The cast requires the poster's parent to be a RelativeLayout.
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams) Image.LayoutParameters;
                layoutParams.SetMargins(sideMargin, topMargin, sideMargin, bottomMargin);

                // The poster shrinks by its margins. With a 300 by 200 px slot, an event poster
                // becomes 280 by 180 and a non-event one 298 by 199.
                layoutParams.Height = imageHeight - topMargin;
                layoutParams.Width = imageWidth - sideMargin * 2;
                Image.LayoutParameters = layoutParams;


                BuyTickets.SetOnClickListener(this);

                Image.LoadImage(TicketItem.ImageUrl, new MyImageCallback(this));

                _movieTitle.Text =  TicketItem.Title;
                _cinemaTitle.SetData(TicketItem.CinemaTitle);
                _dateTitle.SetData(TicketItem.DateTitle);
                
                BuyTickets.Text = TicketItem.BuyTicketsText;

            }
            catch (Exception e)
            {
                // Any failure while binding is reported with SendException, and the steps after it
                // are skipped for this bind.
                TorroVio.SendException(e, "");
            }
        }
    }
}
