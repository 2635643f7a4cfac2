/*
 * Shows the user's tickets in a pull-to-refresh recycler list, with date and theater dropdowns
 * above it, all backed by one TicketsController. OnAttach takes the controller from the hosting
 * Activity_TicketsList, creating it there if needed. OnCreate may replace it with one restored
 * through MainApplication. OnResume subscribes to the controller's dates/theaters and
 * tickets-loaded events and starts a new ticket load; the handlers fill the dropdowns and pass the
 * tickets to ListUpdated. OnPause unsubscribes, so the events reach the fragment only while it is
 * resumed. The fragment also serves as its own selection controller, exposing ListLoaded and
 * ListItems from the controller.
 */
using System;
using static System.BzLogging;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.Activities.TabbarActivities;
using Pelmeto.Mitemex.Adapters.Base;
using Pelmeto.Mitemex.Adapters.RecyclerViews;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.Delegates;
using Pelmeto.Mitemex.Fragments.Base;
using Pelmeto.Mitemex.Interfaces;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Utils;

using Com.Lilarcor.Cheeseknife;

using HockeyApp;

using Mitemex.Droid.Pelmeto;

using ISelectionListController = Pelmeto.Mitemex.Interfaces.ISelectionListController;

namespace Pelmeto.Mitemex.Fragments.Tickets
{
    /// <summary>
    /// Fragment tickets programming.
    /// </summary>
    public class Fragment_Tickets_List : BaseSimpleRefreshListFragment, ISelectionListController
    {
        #region fields
        /// <summary>
        /// Created lazily by MyAdapter and then reused for the fragment's lifetime.
        /// </summary>
        private Adapter_Base _adapter;
        /// <summary>
        /// Bound from these ids by Cheeseknife; this file only uses them after base.OnCreateView.
        /// </summary>
        [InjectView(Resource.Id.Fragment_TicketsList_Dropdown_Container1)]
        private LinearLayout _dropdown_Container1 = default(LinearLayout);
        [InjectView(Resource.Id.Fragment_TicketsList_Dropdown_Container2)]
        private LinearLayout _dropdown_Container2 = default(LinearLayout);
        /// <summary>
        /// Created in OnCreateView, so the dates/theaters handler checks both for null before using
        /// them.
        /// </summary>
        private View_MovieDetail_Ticket_Dropdown_Dates _dropdownDates;
        private View_MovieDetail_Ticket_Dropdown_Theater _dropdownTheaters;
        [InjectView(Resource.Id.Fragment_Tickets_List_Background)]
        private ImageView_Base _background = default(ImageView_Base);
        #endregion

        #region events
        public event ListItemsUpdatedDelegate ListItemsUpdatedEvent;
        #endregion

        #region propertiesprotected
        public override string ScreenName => "/app/TAG_SUBSCREEN_TICKETS";

        #endregion

        #region properties
        public TicketsController MyTicketsController { get; set; }

        /// <summary>
        /// Gets the selection controller.
        /// </summary>
        /// <value>The selection controller.</value>
        public override ISelectionListController SelectionController => this;

        /// <summary>
        /// Gets a value indicating whether this instance is list loaded.
        /// </summary>
        /// <value><c>true</c> if this instance is list loaded; otherwise, <c>false</c>.</value>
        public bool ListLoaded
        {
            get
            {
                // Without a controller, the list reports not loaded instead of throwing.
                if (MyTicketsController == null)
                {
                    return false;
                }
                return MyTicketsController.TicketsLoaded;
            }
        }

        /// <summary>
        /// Gets the list items.
        /// </summary>
        /// <value>The list items.</value>
        public System.Collections.Generic.IEnumerable<object> ListItems
        {
            get
            {
                if (MyTicketsController == null)
                {
                    // Returns an empty list so callers can always enumerate without a null check.
                    var retVal = new System.Collections.Generic.List<ITicketScreenType>();
                    return retVal;
                }
                return MyTicketsController.TicketsList;
            }
        }

        /// <summary>
        /// Gets the adapter.
        /// </summary>
        /// <value>The adapter.</value>
        protected override Adapter_Base MyAdapter
        {
            get
            {
                // The adapter is built once, with whatever MyTicketsController holds at first
                // access; a later change to MyTicketsController does not reach it.
                if (_adapter == null)
                {
                    if (Constants_Android.IsTablet)
                    {
                        _adapter = new Adapter_RecyclerView_Tickets_Tablet(MyTicketsController);
                    }
                    else
                    {
                        _adapter = new Adapter_RecyclerView_Tickets(MyTicketsController);
                    }
                }
                return _adapter;
            }
        }

        /// <summary>
        /// Gets the recycler view resource.
        /// </summary>
        /// <value>The recycler view resource.</value>
        protected override int RecyclerViewResource => Resource.Id.FragmentTicketList_RecyclerView;

        /// <summary>
        /// Gets the swipe refresh layout identifier.
        /// </summary>
        /// <value>The swipe refresh layout identifier.</value>
        protected override int SwipeRefreshLayoutId => Resource.Id.SwipeRefreshLayoutbase_List;

        /// <summary>
        /// Gets the empty view resource identifier.
        /// </summary>
        /// <value>The empty view resource identifier.</value>
        protected override int EmptyViewResourceId => Resource.Id.FragmentTicketList_EmptyList_Container;

        /// <summary>
        /// Gets the loader resource identifier.
        /// </summary>
        /// <value>The loader resource identifier.</value>
        protected override int LoaderResourceId => Resource.Id.Fragment_TicketList_Loader;

        /// <summary>
        /// Gets the layout resource.
        /// </summary>
        /// <value>The layout resource.</value>
        protected override int LayoutResource => Resource.Layout.Fragment_TicketsList;

        /// <summary>
        /// Gets the no data text.
        /// </summary>
        /// <value>The no data text.</value>
        protected override string NoDataText
        {
            get
            {
                
                // A missing controller is recorded as a HockeyApp event, and the empty view shows
                // no text.
                if (MyTicketsController == null)
                {
                    MetricsManager.TrackEvent("HOCKEY_NULLREFERENCE warning - MyTicketsController is null in Fragment_Tickets_List - NoDataText get");
                    return "";
                }
                // Shows the loading copy while tickets are loading, and the no-data copy
                // otherwise.
                if (!MyTicketsController.LoadingTickets)
                {
                    return AppController.Instance.GetCopy("PROGRAMMATION_NO_DATA");
                }
                return AppController.Instance.GetCopy("PROGRAMMATION_LOADING");
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="Fragment_Tickets_List"/> class.
        /// </summary>
        public Fragment_Tickets_List()
        {
        }

        public Fragment_Tickets_List(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Fragment_Tickets_List(TicketsController myTicketsController)
        {
            // OnAttach later replaces this value with the activity's controller, so this argument
            // only matters until attach.
            MyTicketsController = myTicketsController;
        }

        #endregion

        public override void OnAttach(Context context)
        {
            // Assumes the host is Activity_TicketsList and keeps the controller on the activity,
            // so fragments attached to that activity share one instance.
            if ((context as Activity_TicketsList).MyTicketsController == null)
            {
                (context as Activity_TicketsList).MyTicketsController = new TicketsController();
            }
            MyTicketsController = (context as Activity_TicketsList).MyTicketsController;
            base.OnAttach(context);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Stores the controller through MainApplication and saves the returned string under
            // the key "MyTicketsController".
            outState.PutString(nameof(MyTicketsController), MainApplication.StoreInstanceState(MyTicketsController));
            base.OnSaveInstanceState(outState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // On recreation, uses the restored controller when the lookup returns one; otherwise
            // it keeps the one set in OnAttach.
            if(savedInstanceState != null)
                MyTicketsController = (MainApplication.GetInstanceState(savedInstanceState.GetString(nameof(MyTicketsController))) as TicketsController) ?? MyTicketsController;
            
            base.OnCreate(savedInstanceState);
           
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var retval = base.OnCreateView(inflater, container, savedInstanceState);

            // The dropdowns are built in code, placed in the injected containers, and both point
            // at this list's controller.
            _dropdownDates = new View_MovieDetail_Ticket_Dropdown_Dates(Context);
            _dropdownTheaters = new View_MovieDetail_Ticket_Dropdown_Theater(Context);
            _dropdown_Container1.AddView(_dropdownDates);
            _dropdown_Container2.AddView(_dropdownTheaters);
            
            _dropdownDates.DetailController = MyTicketsController;
            _dropdownTheaters.DetailController = MyTicketsController;

            _background.LoadFile("Mitemex/Images/", Constants_Android.BACKGROUND_SNAPSHOT_URL, ".jpg");

            // Converts 60 dp of bottom padding to pixels (density 2.0 gives 120 px) and keeps the
            // other three paddings.
            int adjuster = (int)(60 * Context.Resources.DisplayMetrics.Density);

            if (MyRecyclerView != null)
            {
                MyRecyclerView.SetPadding(MyRecyclerView.PaddingLeft, MyRecyclerView.PaddingTop, MyRecyclerView.PaddingRight, adjuster);
            }

            return retval;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (MyTicketsController == null)
            {
                // Last fallback so the subscriptions below never run on a null controller.
                MyTicketsController = new TicketsController();
            }
            // Each += here must stay matched by a -= in OnPause; otherwise every resume adds
            // another subscription and the handlers run more than once.
            MyTicketsController.DatesAndTheatersUpdateEvent += datesAndTheatersUpdatedEventHandler;
            MyTicketsController.TicketsLoadedEvent += ticketsLoadedHandler;
            // Starts the load after subscribing, so its results reach the handlers above.
            MyTicketsController.StartNewTicket();
        }

        public override void OnPause()
        {
            base.OnPause();
            if (MyTicketsController != null)
            {
                MyTicketsController.DatesAndTheatersUpdateEvent -= datesAndTheatersUpdatedEventHandler;
                MyTicketsController.TicketsLoadedEvent -= ticketsLoadedHandler;
            }
        }

        public override Drawable GetListSeperatorDrawable()
        {
            // Returning null gives no separator between rows.
            return null;
        }
        /// <summary>
        /// Reloads the list.
        /// </summary>
        public void ReloadList()
        {
            // Does nothing when there is no controller.
            MyTicketsController?.Refresh();
        }


        private void datesAndTheatersUpdatedEventHandler(IList<BL.VO.Theater.TheaterCollectionVO> theaters, IList<BL.VO.Tickets.TicketDateVO> dates)
        {
            // Updates that arrive before the dropdowns exist are dropped.
            if (_dropdownDates != null && _dropdownTheaters != null)
            {
                _dropdownTheaters.SetDropdownData(theaters);
                _dropdownDates.SetDropdownData(dates);
            }

        }

        private void ticketsLoadedHandler(IEnumerable<ITicketScreenType> tickets)
        {
            ListUpdated(tickets);
        }
    }
}
