/*
 * The tablet version of the tickets list. It groups the flat ITicketScreenType list into one row
 * per movie, paired with the ticket groups that follow that movie. The rows are kept in _movies
 * rather than DataObjects, so ItemCount and binding both read _movies. Every row uses
 * Cell_Programmation_Tablet, whose holder gets the shared TicketsController, then the movie and
 * tickets pair and its position.
 */
namespace Pelmeto.Mitemex.Adapters.RecyclerViews
{
    using Android.App;
    using Android.OS;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Pelmeto.Mitemex.Adapters.Base;
    using Pelmeto.Mitemex.BL.Controllers;
    using Pelmeto.Mitemex.BL.Enum;
    using Pelmeto.Mitemex.BL.Interfaces;
    using Pelmeto.Mitemex.BL.VO.Movie;
    using Pelmeto.Mitemex.RecyclerViewHolders.TicketViewHolders;
    using Com.Lilarcor.Cheeseknife;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Adapter_RecyclerView_Tickets_Tablet : Pelmeto.Mitemex.Adapters.Base.Adapter_Base
    {
        private TicketsController myTicketsController;
        private IDictionary<int, System.Type> _viewHolderIdentifiers;

        /// <summary>
        /// Each tuple holds a movie and its ticket groups, in list order.
        /// </summary>
        private List<Tuple<MovieDetailVO, List<TicketGroupVO>>> _movies;

        protected override IDictionary<int, System.Type> ViewHolderIdentifiers
        {
            get { return this._viewHolderIdentifiers; }
        }

        /// <summary>
        /// Counts movies. This class's UpdateList never fills DataObjects.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (_movies != null && _movies.Any())
                { return _movies.Count(); }

                return 0;
            }
        }

        public Adapter_RecyclerView_Tickets_Tablet() : base()
        { }

        public Adapter_RecyclerView_Tickets_Tablet(TicketsController myTicketsController) : base()
        {
            this.myTicketsController = myTicketsController;
            this._viewHolderIdentifiers = new Dictionary<int, System.Type>();
            // Only this constructor registers the tablet holder type and the controller.
            this._viewHolderIdentifiers.Add(Resource.Layout.Cell_Programmation_Tablet, typeof(RecyclerViewHolder_MovieTicketsCell_Tablet));
        }

        public Adapter_RecyclerView_Tickets_Tablet(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Replaces the base version entirely and groups the items instead of storing them.
        /// </summary>
        public override void UpdateList(IEnumerable<object> list)
        {
            if (list != null)
            {
                var _tickets = list as IEnumerable<ITicketScreenType>;

                IEnumerable<MovieDetailVO> movies = _tickets.OfType<MovieDetailVO>().ToList();
                // Example: M1, T1, T2, M2, T3, X, T4 gives (M1, [T1, T2]) and (M2, [T3]).
                // TakeWhile stops at X, so T4 belongs to no row, and neither does any item before
                // the first movie. SkipWhile finds the movie by reference and rescans the list
                // from the start for each movie.
                _movies = movies.Select(movie =>
                {
                    return Tuple.Create(movie, _tickets
                    .SkipWhile(obj => obj != movie)
                    .Skip(1).TakeWhile(obj => obj is TicketGroupVO)
                    .Cast<TicketGroupVO>()
                    .ToList());
                }).ToList();
            }
            else
            {
                // A null list gives no rows and is reported under the base adapter's name.
                _movies = new List<Tuple<MovieDetailVO, List<TicketGroupVO>>>();
                System.BzLogging.SendException(new System.Exception("list is null in Adapter base"), nameof(Adapter_Base));
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// The controller is set before SetData, so the holder already has it when the row data is
        /// applied.
        /// </summary>
        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            (holder as RecyclerViewHolder_MovieTicketsCell_Tablet).MyTicketsController = myTicketsController;
            (holder as RecyclerViewHolder_MovieTicketsCell_Tablet).SetData(_movies.ElementAt(position), position);
        }

        public override int GetItemViewType(int position)
        {
            return Resource.Layout.Cell_Programmation_Tablet;
        }
    }
}
