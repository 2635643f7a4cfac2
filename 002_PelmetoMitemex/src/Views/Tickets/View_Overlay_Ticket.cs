/*
 * Upsell overlay for a single alternative ticket. It shows the first entry of the popup's
 * AlternativeTickets as a title, a poster, three centred title lines and a buy button, plus a
 * bottom button that only closes the popup. initialize inflates the layout, OnFinishInflate looks
 * up and sizes the child views, and updateView then fills them; SetData refills them for a new
 * popup object. A loader stays visible until the image load reports back through
 * SuccesfullLoadedImage.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Overlay_Ticket<T> : View_Overlay_Tickets_Base<T>
    {
        public ImageView_Base Overlay_Image { get; set; }
        public LinearLayout TextViewContainer { get; set; }

        public View_Carousel_CardTitle_TextView MovieTitle { get; set; }
        public View_Carousel_CardTitle_TextView CinemaTitle { get; set; }
        public View_Carousel_CardTitle_TextView DateTitle { get; set; }

        public TextView_MitemexButton BuyTickets { get; set; }

        /// <summary>
        /// The handler the caller passes for the buy button. It may be null, in which case the
        /// button only closes the popup.
        /// </summary>
        public Action<BasePopupContentVO> Action { get; private set; }

        public UpsellTicketCollectionVO TicketItem
        {
            get
            {
                // Returns null when the list is empty, and updateView then leaves the card fields
                // unset.
                return Item.AlternativeTickets.FirstOrDefault();
            }
        }

        /// <summary>
        /// The base constructor stores item as PopupObject before initialize runs, so updateView
        /// can already read Item.
        /// </summary>
        public View_Overlay_Ticket(Context context, BasePopupContentVO item, Action<BasePopupContentVO> action) : base(context, item)
        {
            Action = action;
            initialize();
        }

        /// <summary>
        /// Hides the loader whether or not the image loaded.
        /// </summary>
        public override void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;
        }

        public override void SetData(BasePopupContentVO item)
        {
            base.SetData(item);
            updateView();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Title = FindViewById<TextView>(Resource.Id.overlay_title);
            Overlay_Image = FindViewById<ImageView_Base>(Resource.Id.upsell_overlay_image);
            TextViewContainer = FindViewById<LinearLayout>(Resource.Id.upsell_textview_container);
            BuyTickets = FindViewById<TextView_MitemexButton>(Resource.Id.overlay_button_upsell_right);
            Bottom_Button = FindViewById<TextView_MitemexButton>(Resource.Id.overlay_button_upsell_altenative);
            Loader = FindViewById<ProgressBar>(Resource.Id.upsell_progressbar);     

            // The poster is sized from the screen height: its height is 40% of the screen and its
            // width is height / 1.52. For a 1920 pixel screen that gives 768 by 505 (768 / 1.52 =
            // 505.26, truncated).
            var imageParams = Overlay_Image.LayoutParameters;
            var height = (int)(Constants_Android.SCREEN_HEIGHT * 0.4);
            var width = (int)(height / 1.52f);
            imageParams.Height = height;
            imageParams.Width = width;
            Overlay_Image.LayoutParameters = imageParams;

            // The three title lines are built in code rather than taken from the layout, and they
            // are stacked in TextViewContainer in the order they are added.
            MovieTitle = new View_Carousel_CardTitle_TextView(Context);
            CinemaTitle = new View_Carousel_CardTitle_TextView(Context);
            DateTitle = new View_Carousel_CardTitle_TextView(Context);

            MovieTitle.Gravity = GravityFlags.Center;
            CinemaTitle.Gravity = GravityFlags.Center;
            DateTitle.Gravity = GravityFlags.Center;

            TextViewContainer.AddView(MovieTitle);
            TextViewContainer.AddView(CinemaTitle);
            TextViewContainer.AddView(DateTitle); 
        }

        private void updateView()
        {
            var ticketItem = TicketItem;
            if (ticketItem == null)
            {
                Loader.Visibility = ViewStates.Gone;
            }
            else
            {
                Loader.Visibility = ViewStates.Visible;

                Title.Text = ticketItem.Title;

                Overlay_Image.LoadImage(ticketItem.ImageUrl, new MyImageCallback(this));

                // The movie line takes the plain ticket title. The cinema and date lines go
                // through SetData, so their size follows each title object's type.
                MovieTitle.Text = ticketItem.Title;
                CinemaTitle.SetData(ticketItem.CinemaTitle);
                DateTitle.SetData(ticketItem.DateTitle);

                BuyTickets.Text = ticketItem.BuyTicketsText;
            }
            Bottom_Button.Text = AppController.Instance.GetCopy("COPY_ORDER_TICKETS_FURTHER");

            // Removing each handler before adding it keeps exactly one subscription, even though
            // updateView runs from both initialize and SetData.
            BuyTickets.Click -= buyTicketsHandler;
            Bottom_Button.Click -= bottomButton;
            BuyTickets.Click += buyTicketsHandler;
            Bottom_Button.Click += bottomButton;
        }

        private void bottomButton(object sender, EventArgs e)
        {
            _appController.ClosePopup();
        }

        private void buyTicketsHandler(object sender, EventArgs e)
        {
            if(Action == null)
            {
                _appController.ClosePopup();
            }
            else
            {
                // The whole popup object is passed to the action, not just the first ticket; the
                // popup closes on both branches.
                Action(Item);
                _appController.ClosePopup();
            }

            // The click is logged after the popup has been asked to close, on both branches.
            AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TICKET_UPSELL_FURTHER");
        }

        private void initialize()
        {
            Inflate(Context, Resource.Layout.view_overlay_ticket, this);
            OnFinishInflate();
            updateView();
        }
    }
}
