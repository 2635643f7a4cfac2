using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.Fragments
{
    /// <summary>
    /// Shows a list of genre collection cards for one sub-filter. The list is seeded from the
    /// FilmEventOverviewController's CurrentlyFilteredBaseCollection. It falls back to
    /// FilterResultMatchingFilter on fresh creation or when that seed is empty. While resumed, the
    /// fragment listens to DiscoverCollectionCollectedEvent and replaces its list with results
    /// whose filter type matches its own. Pull-to-refresh refilters locally through ReloadList and
    /// stops the refresh indicator. On recreation with saved state, OnCreate restores the filter
    /// type from SubFilter.
    /// </summary>
    public class Fragment_Card_Genres : Fragment_Filter_Base<BaseCollectionVO>
    {

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_CARD_GENRE";
            }
        }
        /// <summary>
        /// The getter always returns the fixed tag, whatever a setter stored in the base.
        /// </summary>
        public override string PicassoTag { get => "PTAG_GENRE_CELL"; set => base.PicassoTag = value; }

        /// <summary>
        /// Filled by the constructor or, after recreation, by OnCreate; used to match incoming
        /// collection events.
        /// </summary>
        FilmEventFilterTypeEnum selectedFilmEventFilter;

        public Fragment_Card_Genres()
        {
        }

        public Fragment_Card_Genres(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Fragment_Card_Genres(BaseSubFilterVO item, SubFilterBaseController controller) : base(item, controller)
        {
            if (controller is FilmEventOverviewController)
                selectedFilmEventFilter = (item as FilmEventSubFilterVO).Type;
        }

        public override void ReloadList()
        {
            Items = Controller?.FilterResultMatchingFilter(SubFilter) ?? new List<BaseCollectionVO>();
            SetListView(Items);
            // Stops the pull-to-refresh spinner once the list is set, so this needs RefreshLayout
            // to exist and must run after view creation.
            RefreshLayout.Refreshing = false;
            RefreshLayout.ClearAnimation();
        }

        public static Fragment_Filter_Base<BaseCollectionVO> NewInstance(int position, BaseSubFilterVO item, SubFilterBaseController controller)
        {
            var fragment = new Fragment_Card_Genres(item, controller);
            var args = new Bundle();
            args.PutInt("position", position);
            fragment.Arguments = args;
            return fragment;
            
        }

        public override void OnRefresh()
        {
            // Refreshes by refiltering the controller's current data; it does not start a new
            // collection.
            ReloadList();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Only on recreation with saved state, and only when a SubFilter exists, is the type
            // read back; SubFilter must then be a FilmEventSubFilterVO.
            if (savedInstanceState != null && Controller is FilmEventOverviewController)
                if (SubFilter != null)
                    selectedFilmEventFilter = (SubFilter as FilmEventSubFilterVO).Type;
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {

            // With no controller, no items or adapter are prepared and the base view is returned
            // as is.
            if (Controller == null)
            {
                return base.OnCreateView(inflater, container, savedInstanceState);
            }

            // Assumes the non-null controller is a FilmEventOverviewController, because the
            // as-cast result is dereferenced.
            Items = (Controller as FilmEventOverviewController).CurrentlyFilteredBaseCollection ?? new List<BaseCollectionVO>();

            var lineDividerResource = Context.Resources.GetDrawable(Resource.Drawable.resource_list_divider);
            var itemDecorator = new ItemDecoration_List_Custom(lineDividerResource);
            if (this.ItemDecorator != null)
                this.ItemDecorator = itemDecorator;

            // Keeps the seed only when restoring state with a non-empty seed. For example, saved
            // state with 3 seeded items keeps those 3; a fresh start, or saved state with 0 items,
            // refilters.
            if (savedInstanceState == null || Items == null || !Items.Any())
            {
                if (Controller != null)
                    Items = Controller.FilterResultMatchingFilter(SubFilter) ?? new List<GenresCollectionVO>();
            }
                

            RecyclerViewAdapter = new Adapter_RecyclerView_BaseCollection(Items?.ToList(), this.Activity, Controller);
            SetListView(Items);

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            checkListReload();
            // Subscribes only; unlike the actor/director card, it does not request a new
            // collection on resume.
            if (Controller != null && Controller is FilmEventOverviewController)
            {
                (Controller as FilmEventOverviewController).DiscoverCollectionCollectedEvent += DiscoverCollectionCollectedHandler;
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // Unsubscribing balances the subscription made in OnResume, so handlers do not
            // accumulate across resumes.
            if (Controller != null && Controller is FilmEventOverviewController)
                (Controller as FilmEventOverviewController).DiscoverCollectionCollectedEvent -= DiscoverCollectionCollectedHandler;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
        }

        /// <summary>
        /// Reloads only when the controller reports MustReloadOnSight.
        /// </summary>
        void checkListReload()
        {
            if (Controller == null)
                return;

            if (Controller.MustReloadOnSight)
            {
                ReloadList();
            }
        }

        void DiscoverCollectionCollectedHandler(IEnumerable<BaseCollectionVO> collection, FilmEventFilterTypeEnum filterType)
        {
            // Results for a different filter type are ignored; here the list is set before
            // OnItemsLoadedCompleted runs.
            if (Controller is FilmEventOverviewController && selectedFilmEventFilter == filterType)
            {
                Items = collection ?? new List<GenresCollectionVO>();
                Items = collection;
                SetListView(Items);
                OnItemsLoadedCompleted();
            }
        }
    }
}
