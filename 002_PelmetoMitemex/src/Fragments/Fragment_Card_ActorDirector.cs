/*
 * Shows a list of collection cards picked by one sub-filter. Items come from the controller's
 * FilterResultMatchingFilter for the fragment's SubFilter. When the controller is a
 * FilmEventOverviewController, the fragment subscribes to DiscoverCollectionCollectedEvent in
 * OnResume and unsubscribes in OnPause. It then asks the controller to collect movies for its
 * filter type, and only results tagged with that same type replace the list. OnRefresh also starts
 * a fresh collection rather than refiltering locally.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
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
    public class Fragment_Card_ActorDirector : Fragment_Filter_Base<BaseCollectionVO>
    {

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_CARD_ACTORDIRECTOR";
            }
        }

        /// <summary>
        /// Set only by the item/controller constructor when the controller is a
        /// FilmEventOverviewController; otherwise it keeps the enum default. The event handler
        /// compares incoming results against this value.
        /// </summary>
        FilmEventFilterTypeEnum selectedFilmEventFilter;

        public Fragment_Card_ActorDirector()
        {

        }

        public Fragment_Card_ActorDirector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        public Fragment_Card_ActorDirector(BaseSubFilterVO item, SubFilterBaseController controller) : base(item, controller)
        {
            // Assumes item is a FilmEventSubFilterVO here; any other type makes the as-cast yield
            // null and reading Type throw.
            if (controller is FilmEventOverviewController)
                selectedFilmEventFilter = (item as FilmEventSubFilterVO).Type;
        }

        public override void ReloadList()
        {
            // A null filter result becomes an empty list, so SetListView always receives a
            // collection.
            Items = Controller.FilterResultMatchingFilter(SubFilter) ?? new List<BaseCollectionVO>();
            SetListView(Items);
        }

        /// <summary>
        /// Item and controller reach the fragment only through the constructor; the bundle carries
        /// just the position.
        /// </summary>
        public static Fragment_Filter_Base<BaseCollectionVO> NewInstance(int position, BaseSubFilterVO item, SubFilterBaseController controller)
        {
            var fragment = new Fragment_Card_ActorDirector(item, controller);
            var args = new Bundle();
            args.PutInt("position", position);
            fragment.Arguments = args;
            return fragment;
        }

        /// <summary>
        /// Does nothing for other controller types; otherwise the new results arrive later through
        /// DiscoverCollectionCollectedHandler, and only while the fragment is resumed and
        /// subscribed.
        /// </summary>
        public override void OnRefresh()
        {
            (Controller as FilmEventOverviewController)?.CollectMoviesMatchingFilter(selectedFilmEventFilter);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // This seed list only feeds the adapter (as a ToList copy); it is then replaced by the
            // filtered result before SetListView.
            Items = (Controller as FilmEventOverviewController)?.CurrentlyFilteredBaseCollection ?? new List<BaseCollectionVO>();

            var lineDividerResource = Context.Resources.GetDrawable(Resource.Drawable.resource_list_divider);
            var itemDecorator = new ItemDecoration_List_Custom(lineDividerResource);
            this.ItemDecorator = itemDecorator;
            var controller = Controller as FilmEventOverviewController;

            RecyclerViewAdapter = new Adapter_RecyclerView_BaseCollection(Items.ToList(), this.Activity, controller);
            Items = Controller?.FilterResultMatchingFilter(SubFilter) ?? new List<ActorDirectorCollectionVO>();
            SetListView(Items);

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // A pending reload runs before subscribing, so the list is current before new
            // collection results can arrive.
            checkListReload();
            // Assumes any non-null Controller is a FilmEventOverviewController, because the
            // as-cast result is dereferenced directly.
            if (Controller != null)
            {
                (Controller as FilmEventOverviewController).DiscoverCollectionCollectedEvent += DiscoverCollectionCollectedHandler;
                (Controller as FilmEventOverviewController).CollectMoviesMatchingFilter(selectedFilmEventFilter);
            }
        }

        /// <summary>
        /// Removing the handler here balances the += in OnResume, so repeated resume/pause cycles
        /// never stack duplicate handlers.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            if (Controller != null)
                (Controller as FilmEventOverviewController).DiscoverCollectionCollectedEvent -= DiscoverCollectionCollectedHandler;
        }

        /// <summary>
        /// Reloads only when the controller flags MustReloadOnSight; a null controller is skipped.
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
            // Ignores results collected for another filter type; for example, a fragment holding
            // type A skips an event raised for type B.
            if (Controller is FilmEventOverviewController && selectedFilmEventFilter == filterType)
            {
                Items = collection ?? new List<GenresCollectionVO>();
                OnItemsLoadedCompleted();
                Items = collection;
                SetListView(Items);
            }
        }
    }
}
