/*
 * Lays out the tickets screen from a flat list of ITicketScreenType items. GetItemViewType turns
 * each item into a layout id through _cellIdentifiers. The first movie item gets the full movie
 * header, later movie items get a separator header, and ticket groups get a programmation cell.
 * OnCreateViewHolder inflates that id and builds the mapped holder through the base. Every holder
 * receives the shared TicketsController when it is created and again on each bind.
 */
namespace Pelmeto.Mitemex.Adapters.RecyclerViews
{
    using Android.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Pelmeto.Mitemex.Adapters.Base;
    using BL.Controllers;
    using Pelmeto.Mitemex.RecyclerViewHolders.TicketViewHolders;
    using BL.Interfaces;
    using BL.VO.Movie;
    using Com.Lilarcor.Cheeseknife;
    using RecyclerViewHolders;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Adapter_RecyclerView_Tickets : Adapter_Base
    {
        /// <summary>
        /// Maps a layout id to the holder type built for it.
        /// </summary>
        private IDictionary<int, System.Type> _viewHolderIdentifiers;

        // List of cell identifiers, to identify the cell layout for the specific ticket screen type
        private IDictionary<System.Enum, int> _cellIdentifiers;

        protected override IDictionary<int, System.Type> ViewHolderIdentifiers
        {
            get { return _viewHolderIdentifiers; }
        }
        protected IDictionary<System.Enum, int> CellIdentifiers
        {
            get { return _cellIdentifiers; }
        }

        /// <summary>
        /// The controller shared with every holder. It is null when either of the other
        /// constructors is used.
        /// </summary>
        private TicketsController myTicketsController;

        public Adapter_RecyclerView_Tickets() : base()
        {
        }

        public Adapter_RecyclerView_Tickets(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Only this constructor builds the two maps that GetItemViewType and OnCreateViewHolder
        /// read.
        /// </summary>
        public Adapter_RecyclerView_Tickets(TicketsController myTicketsController) : base()
        {
            this.myTicketsController = myTicketsController;

            _viewHolderIdentifiers = new Dictionary<int, System.Type>();
            _viewHolderIdentifiers.Add(Resource.Layout.Header_Movie_Ticket, typeof(RecyclerViewHolder_MovieTicketsHeader));
            _viewHolderIdentifiers.Add(Resource.Layout.Header_Movie_Ticket_Seperator, typeof(Cell_RecyclerView_MovieTicketHeader_Seperator));
            _viewHolderIdentifiers.Add(Resource.Layout.Cell_Programmation, typeof(RecyclerViewHolder_TicketProgrammation));

            _cellIdentifiers = new Dictionary<System.Enum, int>();
            // The keys are boxed values of two different enum types. Enum equality compares the
            // type as well as the value, so TicketScreenTypeEnum.MOVIE and TicketCellType.HEADER
            // stay separate keys even if they share an underlying number.
            _cellIdentifiers.Add(BL.Enum.TicketScreenTypeEnum.MOVIE, Resource.Layout.Header_Movie_Ticket);
            _cellIdentifiers.Add(BL.Enum.TicketScreenTypeEnum.TICKET, Resource.Layout.Cell_Programmation);
            _cellIdentifiers.Add(TicketCellType.HEADER, Resource.Layout.Header_Movie_Ticket_Seperator);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

            // The holder type is found through ViewHolderIdentifiers and built by reflection in
            // the base.
            RecyclerView.ViewHolder viewHolder = this.GetViewHolderResourceId(viewType, view);

            // The types are compared exactly. The separator holder derives from the header holder,
            // so it fails the first test and matches the second.
            if (viewHolder.GetType() == typeof(RecyclerViewHolder_MovieTicketsHeader))
                (viewHolder as RecyclerViewHolder_MovieTicketsHeader).MyTicketsController = myTicketsController;
            else if (viewHolder.GetType() == typeof(Cell_RecyclerView_MovieTicketHeader_Seperator))
                (viewHolder as Cell_RecyclerView_MovieTicketHeader_Seperator).MyTicketsController = myTicketsController;
            else if (viewHolder.GetType() == typeof(RecyclerViewHolder_TicketProgrammation))
                (viewHolder as RecyclerViewHolder_TicketProgrammation).MyTicketsController = myTicketsController;

            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base passes the item to the holder through IBaseTableViewCell, so each of the
            // three holder types must implement that interface.
            base.OnBindViewHolder(holder, position);

            if (holder.GetType() == typeof(RecyclerViewHolder_MovieTicketsHeader))
                (holder as RecyclerViewHolder_MovieTicketsHeader).MyTicketsController = myTicketsController;
            else if (holder.GetType() == typeof(Cell_RecyclerView_MovieTicketHeader_Seperator))
                (holder as Cell_RecyclerView_MovieTicketHeader_Seperator).MyTicketsController = myTicketsController;
            else if (holder.GetType() == typeof(RecyclerViewHolder_TicketProgrammation))
                (holder as RecyclerViewHolder_TicketProgrammation).MyTicketsController = myTicketsController;
        }

        public override int GetItemViewType(int position)
        {
            // Get the ticket type we want to show
            int cellIdentifier = 0;
            // Every item must implement ITicketScreenType; any other item makes the as-cast null.
            var activeobjects = DataObjects.ElementAt(position) as ITicketScreenType;

            switch (activeobjects.Type)
            {
                // Example: a list of movie, ticket group, movie, ticket group gives
                // Header_Movie_Ticket, Cell_Programmation, Header_Movie_Ticket_Seperator and
                // Cell_Programmation.
                case BL.Enum.TicketScreenTypeEnum.MOVIE:
                    // if it is the first cell, show the movieheader cell (_cellIdentifiers -> ticketscreentypeenum.movie). 
                    // For other cells, show the seperator cell (_cellIdentifiers -> key seperator)
                    if (position == 0)
                        _cellIdentifiers.TryGetValue((activeobjects as MovieDetailVO).Type, out cellIdentifier);
                    else
                        _cellIdentifiers.TryGetValue(TicketCellType.HEADER, out cellIdentifier);
                    break;
                // A ticket group is looked up by its TicketGroupVO Type, which selects
                // Cell_Programmation.
                case BL.Enum.TicketScreenTypeEnum.TICKET:
                    _cellIdentifiers.TryGetValue((activeobjects as TicketGroupVO).Type, out cellIdentifier);
                    break;
                // A Type that is not in the map leaves cellIdentifier at 0, because TryGetValue
                // writes the default on a miss.
                default:
                    // If the ITicketScreenType is neither a movie, nor a ticket, take both for a default type
                    _cellIdentifiers.TryGetValue(activeobjects.Type, out cellIdentifier);
                    break;
            }

            // The returned value is the layout id that OnCreateViewHolder inflates.
            return cellIdentifier;
        }
    }

    /// <summary>
    /// Holder for movie items after the first. It reuses the movie header holder and adds the
    /// Seperator view, bound by InjectView from Resource.Id.Seperator.
    /// </summary>
    public class Cell_RecyclerView_MovieTicketHeader_Seperator : RecyclerViewHolder_MovieTicketsHeader
    {
        #region Outlets
        [InjectView(Resource.Id.Seperator)]
        public View Seperator { get; set; }
        #endregion

        /// <summary>
        /// Xamarin.Android uses this constructor when it needs a managed wrapper for an existing
        /// Java instance.
        /// </summary>
        public Cell_RecyclerView_MovieTicketHeader_Seperator(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Activator calls this constructor from GetViewHolderResourceId, passing the inflated
        /// view.
        /// </summary>
        public Cell_RecyclerView_MovieTicketHeader_Seperator(View itemView) : base(itemView)
        { }
    }
}
