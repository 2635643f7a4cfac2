/*
 * Shows, in a grid, the items that match one sub-filter of the controller. When the controller is
 * a FilmEventOverviewController, OnCreateView seeds the list from its current results if its
 * selected filter type is this page's. OnResume either refilters in the background or re-applies
 * what it has, then subscribes to one of two collected events, and OnPause unsubscribes. Incoming
 * results are shown only when their filter type matches selectedFilmEventFilter; any other type
 * triggers a background refilter of this page's own sub-filter.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Utils;
using Com.Lilarcor.Cheeseknife;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelmeto.Mitemex.Fragments
{
    public class Fragment_Card_Movie : Fragment_Filter_Base<BaseCollectionVO>, Android.Support.V4.Widget.SwipeRefreshLayout.IOnRefreshListener
    {
        /// <summary>
        /// Filter type of this page's sub-filter, compared with the type each controller event
        /// carries. Set by the item constructor and re-read from SubFilter in OnCreate after
        /// recreation.
        /// </summary>
        private FilmEventFilterTypeEnum selectedFilmEventFilter;
        /// <summary>
        /// Cached root view; OnCreateView returns it again instead of inflating a second layout.
        /// </summary>
        private View view;

        public override string ScreenName => "/app/TAG_SUBSCREEN_CARD_MOVIE";

        public override string PicassoTag
        {
            get => "PTAG_MOVIEDETAIL";
            set => base.PicassoTag = value;
        }

        public Fragment_Card_Movie()
        {
        }

        public Fragment_Card_Movie(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Fragment_Card_Movie(BaseSubFilterVO item, SubFilterBaseController controller) : base(item, controller)
        {
            // item must be a FilmEventSubFilterVO: for any other type or null, the as-cast gives
            // null and reading Type throws.
            selectedFilmEventFilter = (item as FilmEventSubFilterVO).Type;
        }

        public static Fragment_Filter_Base<BaseCollectionVO> NewInstance(int position, BaseSubFilterVO item, SubFilterBaseController controller)
        {
            // Without a controller or sub-filter list, the page gets no SubFilter and no
            // "position" argument.
            if (controller?.SubFilterList == null)
            {
                return new Fragment_Card_Movie();
            }

            Fragment_Filter_Base<BaseCollectionVO> fragment_Card = new Fragment_Card_Movie(item, controller);

            if (controller != null)
            {
                // A position past the end falls back to the first sub-filter: with 3 sub-filters
                // lastIndex is 2, so position 5 stores sub-filter 0 and position 0.
                int? lastIndex = controller.SubFilterList?.Count() - 1;
                if (lastIndex < position)
                {
                    fragment_Card.SubFilter = controller?.SubFilterList[0];
                    fragment_Card.Arguments = new Bundle();
                    fragment_Card.Arguments.PutInt("position", 0);
                    return fragment_Card;
                }
            }
            if (controller?.SubFilterList != null)
            {
                fragment_Card.SubFilter = controller?.SubFilterList[position];
                fragment_Card.Arguments = new Bundle();
                fragment_Card.Arguments.PutInt("position", position);
            }

            return fragment_Card;
        }

        public override void ReloadList()
        {
            // Filters synchronously on the calling thread and falls back to an empty list, so
            // SetListView never gets null.
            Items = Controller.FilterResultMatchingFilter(SubFilter) ?? new List<MovieCollectionVO>();
            SetListView(Items);
        }

        public override void OnRefresh()
        {
            // Only a FilmEventOverviewController reacts: this page's sub-filter is made the
            // selected one before the reload is requested. Any other controller ignores the swipe.
            if (Controller != null && Controller is FilmEventOverviewController)
            {
                (Controller as FilmEventOverviewController).ChangedSelectedFilter(SubFilter);
                (Controller as FilmEventOverviewController).ReloadMovies();
            }

        }

        public override LinearLayoutManager GetLinearLayoutManager()
        {
            // The column count comes from an integer resource, so it can differ by device
            // configuration.
            var columnNumber = Resources.GetInteger(Resource.Integer.movieColumnNumber);
            var layoutManager = new GridLayoutManager(Activity, columnNumber);
            layoutManager.AutoMeasureEnabled = false;
            return layoutManager;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The system recreates fragments through the parameterless constructor, so the filter
            // type is rebuilt from SubFilter when one is set.
            if (savedInstanceState != null && SubFilter != null)
            {
                selectedFilmEventFilter = (SubFilter as FilmEventSubFilterVO).Type;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With no controller, the base view is returned without an adapter being built here.
            if (Controller == null)
            {
                view = base.OnCreateView(inflater, container, savedInstanceState);
                return view;
            }

            if (view == null)
            {
                SubFilterBaseController controller;
                // Items are seeded from the controller's current results only when its selected
                // type equals this page's, so a neighbouring page never shows another filter's
                // items. Otherwise Items keeps what it held.
                if (Controller is FilmEventOverviewController &&
                (Controller as FilmEventOverviewController).SelectedFilterType == selectedFilmEventFilter)
                {
                    if (IsDiscover())
                    {
                        Items = (Controller as FilmEventOverviewController).CurrentlyFilteredBaseCollection ?? new List<BaseCollectionVO>();
                    }
                    else
                    {
                        Items = (Controller as FilmEventOverviewController).CurrentlyFilteredMovies ?? new List<BaseCollectionVO>();
                    }
                }

                controller = Controller;
                // The adapter always gets a list, either a copy of Items or an empty one.
                if (Items != null && Items.Any())
                {
                    RecyclerViewAdapter = new Adapters.Adapter_RecyclerView_BaseCollection(Items.ToList(), Activity, controller);
                }
                else
                {
                    RecyclerViewAdapter = new Adapters.Adapter_RecyclerView_BaseCollection(new List<BaseCollectionVO>(), Activity, controller);
                }

                view = base.OnCreateView(inflater, container, savedInstanceState);
            }
            else
            {
                Cheeseknife.Inject(this, view);
            }

            RefreshLayout.Enabled = true;
            // The empty-view message is chosen first and then blanked when there are items to
            // show.
            CheckEmptyViewText();

            if (Items != null && Items.Any())
            {
                EmptyView.Text = "";
            }

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // With nothing shown, a background refilter fills the page. With items, the matching
            // handler re-applies them with this page's own type, which always passes its filter
            // check.
            if (Items == null || !Items.Any())
            {
                CheckAsyncFilterResults();
            }
            else
            {
                if (Controller is FilmEventOverviewController)
                {
                    if (IsDiscover())
                    {
                        GenresLoaded(Items, selectedFilmEventFilter);
                    }
                    else
                    {
                        MoviesLoaded(Items, selectedFilmEventFilter);
                    }
                }
            }

            // Subscribed on resume and removed in OnPause, so the handler runs only while the page
            // is resumed and is never attached twice.
            if (Controller is FilmEventOverviewController)
            {
                if (IsDiscover())
                {
                    (Controller as FilmEventOverviewController).DiscoverCollectionCollectedEvent += GenresLoaded;
                }
                else
                {
                    (Controller as FilmEventOverviewController).MoviesCollectedEvent += MoviesLoaded;
                }
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            OnItemsLoadedCompleted();

            if (Controller is FilmEventOverviewController)
            {
                if (IsDiscover())
                {
                    (Controller as FilmEventOverviewController).DiscoverCollectionCollectedEvent -= GenresLoaded;
                }
                else
                {
                    (Controller as FilmEventOverviewController).MoviesCollectedEvent -= MoviesLoaded;
                }
            }
        }

        private void MoviesLoaded(IEnumerable<BaseCollectionVO> items, FilmEventFilterTypeEnum filterType)
        {
            // Results for another filter type are not shown; this page refilters its own
            // sub-filter in the background instead.
            if (Controller is FilmEventOverviewController && selectedFilmEventFilter == filterType)
            {
                Items = items ?? new List<BaseCollectionVO>();

                SetListView(Items);

                OnItemsLoadedCompleted();
            }
            else
            {
                CheckAsyncFilterResults();
            }
        }

        private void GenresLoaded(IEnumerable<BaseCollectionVO> collection, FilmEventFilterTypeEnum filterType)
        {
            if (Controller is FilmEventOverviewController && selectedFilmEventFilter == filterType)
            {
                Items = collection ?? new List<MovieCollectionVO>();

                // Unlike MoviesLoaded, completion is signalled before the list is set.
                OnItemsLoadedCompleted();

                SetListView(Items);
            }
            else
            {
                CheckAsyncFilterResults();
            }
        }

        private async void CheckAsyncFilterResults()
        {
            bool newListIsEqual = false;
            if (Controller != null)
            {
                // Filtering runs on the thread pool, and the await resumes on the calling context,
                // so SetListView runs where the lifecycle call started.
                var newList = await Task.Run(() =>
                {
                    var filteredList = Controller.FilterResultMatchingFilter(SubFilter) ?? new List<BaseCollectionVO>();

                    // Equal means both lists are non-empty and Equalizer.Matches agrees. Two empty
                    // lists count as different, so an empty result is still applied.
                    if (Items != null && Items.Any() && filteredList != null && filteredList.Any() && Equalizer.Matches(Items, filteredList))
                    {
                        newListIsEqual = true;
                    }

                    return filteredList;
                });

                // The list is replaced only when it changed, which avoids redrawing identical
                // items.
                if (!newListIsEqual)
                {
                    Items = newList;
                    SetListView(Items);
                }
            }
        }

        private void CheckEmptyViewText()
        {
            if (EmptyView != null && Controller != null)
            {
                // For EVENTS with no items, the events label is shown and the method stops.
                if (Controller is FilmEventOverviewController && selectedFilmEventFilter == FilmEventFilterTypeEnum.EVENTS)
                {
                    if (Items == null || !Items.Any())
                    {
                        EmptyView.Text = AppController.Instance.GetCopy("NO_EVENTS_LABEL");
                        return;
                    }
                }

                if (Controller is FilmEventOverviewController)
                {

                    // Directors and actors pages show no empty text. Every other case, including a
                    // controller of another type, falls through to the movies label.
                    if (selectedFilmEventFilter == FilmEventFilterTypeEnum.DIRECTORS || selectedFilmEventFilter == FilmEventFilterTypeEnum.ACTORS)
                    {
                        EmptyView.Text = "";
                        return;
                    }
                }

                EmptyView.Text = AppController.Instance.GetCopy("NO_MOVIES_LABEL");
            }
        }

        /// <summary>
        /// Every listed filter type returns true; any other type returns false. This reads the
        /// page's own filter, so a page keeps the event it subscribed to.
        /// </summary>
        private bool IsDiscover()
        {
            bool isDiscover = false;
            switch (selectedFilmEventFilter)
            {
                case FilmEventFilterTypeEnum.GENRES:
                    isDiscover = true;
                    break;
                case FilmEventFilterTypeEnum.POPULAIR:
                    isDiscover = true;
                    break;
                case FilmEventFilterTypeEnum.EVENTS:
                    isDiscover = true;
                    break;
                case FilmEventFilterTypeEnum.DIRECTORS:
                    isDiscover = true;
                    break;
                case FilmEventFilterTypeEnum.COUNTRY:
                    isDiscover = true;
                    break;
                case FilmEventFilterTypeEnum.ACTORS:
                    isDiscover = true;
                    break;
            }
            return isDiscover;
        }
    }
}
