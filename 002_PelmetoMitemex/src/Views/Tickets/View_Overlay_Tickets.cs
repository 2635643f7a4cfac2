/*
 * Upsell overlay that lists several alternative tickets in a vertical RecyclerView under a title,
 * with a bottom button that closes the popup and logs a click. initialize inflates the layout and
 * lets OnFinishInflate find the views, subscribe the button and fill the texts. Only after that
 * does it build the adapter from Item.AlternativeTickets, so the list exists before SetData is
 * called. SetData swaps in a new popup object, pushes its tickets into the existing adapter and
 * refreshes the title and button texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.Adapters.RecyclerViews;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Overlay_Tickets<T> : View_Overlay_Tickets_Base<T>
    {
        const float PERCENTOFSCREEN = 0.4f;

        public RecyclerView_Base RecyclerView { get; set; }
        public LinearLayoutManager LayoutManager { get; set; }
        public Adapter_RecyclerView_Base<BaseCollectionVO> RecyclerViewAdapter { get; set; }

        /// <summary>
        /// Handed to the adapter in InitRecyclerView together with Item; this class never invokes
        /// it.
        /// </summary>
        public Action<BasePopupContentVO> Action { get; private set; }

        public View_Overlay_Tickets(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Overlay_Tickets(Context context) : base(context)
        {
            initialize();
        }

        public View_Overlay_Tickets(Context context, BasePopupContentVO item, Action<BasePopupContentVO> action) : base(context, item)
        {
            Action = action;
            initialize();
        }

        public View_Overlay_Tickets(Context context,  IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_Overlay_Tickets(Context context,  IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_Overlay_Tickets(Context context,  IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }    

        /// <summary>
        /// InitRecyclerView must already have run, because SetListView writes into
        /// RecyclerViewAdapter.
        /// </summary>
        public override void SetData(BasePopupContentVO item)
        {
            base.SetData(item);
            SetListView(Item.AlternativeTickets);
            updateView();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Title = FindViewById<TextView>(Resource.Id.overlay_title);
            RecyclerView = FindViewById<RecyclerView_Base>(Resource.Id.upsell_recyclerview);
            Bottom_Button = FindViewById<TextView_MitemexButton>(Resource.Id.overlay_button_upsell_altenative);
            // A handler is added without one being removed first, so each call to OnFinishInflate
            // subscribes bottomButtonClick once more.
            Bottom_Button.Click += bottomButtonClick;
            // updateView reads Item.Title here, so Item must already be set when OnFinishInflate
            // runs.
            updateView();
        }

        /// <summary>
        /// A null or empty list leaves the adapter and the visibility as they were; this method
        /// never hides the list.
        /// </summary>
        protected void SetListView(IEnumerable<UpsellTicketCollectionVO> items)
        {
            if(items != null && items.Any())
            {
                RecyclerViewAdapter.SetData(items as IEnumerable<BaseCollectionVO>, "");
                RecyclerView.Visibility = ViewStates.Visible;
            }
        }

        protected void InitRecyclerView(IEnumerable<BaseCollectionVO> items)
        {
            // The list starts hidden and is shown only when there is at least one ticket, so an
            // empty popup shows just the title and the button.
            RecyclerView.Visibility = ViewStates.Gone;
            RecyclerView.OverScrollMode = OverScrollMode.Never;

            // A null list is handed to the adapter as an empty list.
            RecyclerViewAdapter = new Adapter_RecyclerView_Upsell((items ?? Enumerable.Empty<BaseCollectionVO>()).ToList(), Context, new object(), Item, Action);
            RecyclerView.SetAdapter(RecyclerViewAdapter);
            // The layout is vertical and not reversed, so tickets appear top to bottom in list
            // order.
            LayoutManager = new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false);
            RecyclerView.SetLayoutManager(LayoutManager);

            if (items != null && items.Any())
            {
                RecyclerView.Visibility = ViewStates.Visible;
            }

        }

        private void updateView()
        {
            Title.Text = Item.Title;
            Bottom_Button.Text = Item.CancelText;
        }

        private void bottomButtonClick(object sender, EventArgs e)
        {
            _appController.ClosePopup();
            BL.Controllers.AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TICKET_UPSELL_FURTHER");
        }

        private void initialize()
        {
            Inflate(Context, Resource.Layout.view_overlay_tickets, this);
            OnFinishInflate();

            InitRecyclerView(Item.AlternativeTickets);
        }
    }
}
