/*
 * FragmentStatePagerAdapter that shows one filter card per sub-filter item and uses the item names
 * as page titles. When the controller is a FilmEventOverviewController, GetItem picks the card
 * fragment from the item's filter type and stores it in Fragments by position.
 * NotifyVisibleFragment reads that list to set CurrentFragment and to tell the card it is shown,
 * so it depends on GetItem having run for that position. SetItems replaces Items and Titles
 * together, and because GetItemPosition returns PositionNone, the pager then rebuilds every page.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.Fragments;
using Java.Lang;

namespace Pelmeto.Mitemex.Adapters
{
    public class Adapter_Viewpager_MyMovies : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Page titles, kept index for index with Items by the constructor and SetItems.
        /// </summary>
        string[] Titles;

        /// <summary>
        /// Cards by page position; slots for pages not built yet hold null.
        /// </summary>
        public IList<Fragment> Fragments { get; set; }

        public Fragment CurrentFragment { get; set; }

        public IList<BaseSubFilterVO> Items { get; set; }

        public SubFilterBaseController SubFilterController { get; set; }
        public bool IsSearching { get; set; }

        public Adapter_Viewpager_MyMovies(FragmentManager fm, IList<BaseSubFilterVO> items, SubFilterBaseController controller) : base(fm)
        {
            Fragments = new List<Fragment>();
            Items = items;
            Titles = items.Select(x => x.Name).ToArray();
            SubFilterController = controller;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // An out-of-range position is caught here, so that page gets a null title instead of
            // an exception.
            try
            {
                var item = new Java.Lang.String(Titles[position]);
                return item;
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        public override Android.OS.IParcelable SaveState()
        {
            return null;
        }

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            return PagerAdapter.PositionNone;
        }

        public override int Count => Items.Count;

        public override Fragment GetItem(int position)
        {
            BaseSubFilterVO item = Items[position];
            Fragment_Filter_Base<BaseCollectionVO> fragmentCard = null;

            // With any other controller no card is made, and null is both stored and returned.
            if (SubFilterController is FilmEventOverviewController)
            {
                // Items must be FilmEventSubFilterVO here: the as-cast gives null otherwise, and
                // reading vo.Type then throws.
                var vo = item as FilmEventSubFilterVO;
                switch (vo.Type)
                {
                    // Genre, director, country and actor filters share the genres card. Popular,
                    // events and any unlisted type use the movie card, and search history has its
                    // own card.
                    case FilmEventFilterTypeEnum.GENRES:
                        fragmentCard = Fragment_Card_Genres.NewInstance(position, item, SubFilterController);
                        break;

                    case FilmEventFilterTypeEnum.POPULAIR:
                        fragmentCard = Fragment_Card_Movie.NewInstance(position, item, SubFilterController);
                        break;

                    case FilmEventFilterTypeEnum.EVENTS:
                        fragmentCard = Fragment_Card_Movie.NewInstance(position, item, SubFilterController);
                        break;

                    case FilmEventFilterTypeEnum.DIRECTORS:
                        fragmentCard = Fragment_Card_Genres.NewInstance(position, item, SubFilterController);
                        break;
                    case FilmEventFilterTypeEnum.COUNTRY:
                        fragmentCard = Fragment_Card_Genres.NewInstance(position, item, SubFilterController);
                        break;
                    case FilmEventFilterTypeEnum.ACTORS:
                        fragmentCard = Fragment_Card_Genres.NewInstance(position, item, SubFilterController);
                        break;

                    case FilmEventFilterTypeEnum.SEARCH_HISTORY:
                        fragmentCard = Pelmeto.Mitemex.Fragments.Fragment_Cards.Fragment_Card_SearchSuggestion.NewInstance(position, item, SubFilterController);
                        break;


                    default:
                        fragmentCard = Fragment_Card_Movie.NewInstance(position, item, SubFilterController);
                        break;
                }
            }

            // Every created card is stored at its page position, replacing any earlier card there.
            while (Fragments.Count <= position)
            {
                Fragments.Add(null);
            }
            // Example: with 1 stored card and position 3, three nulls are added to reach 4 slots,
            // then slot 3 takes the card.
            Fragments[position] = fragmentCard;
            return fragmentCard;
        }

        public override void DestroyItem(View container, int position, Java.Lang.Object objectValue)
        {
            base.DestroyItem(container, position, objectValue);
        }

        /// <summary>
        /// Makes the fragment at currentPosition current, then tells it that it is
        /// visible. currentPosition must be
        /// below Fragments.Count.
        /// </summary>
        public void NotifyVisibleFragment(int currentPosition)
        {
            if (Fragments.Any())
            {
                // Only the empty list is guarded. A null slot, or a card of another type, skips
                // the notify.
                CurrentFragment = Fragments[currentPosition];

                if (CurrentFragment is Fragment_Filter_Base<BaseCollectionVO> f)
                {
                    f.NotifyFragmentVisible();
                }
            }
            else
            {
                // With no cards built yet, the call is recorded as an analytics event instead of
                // indexing into the empty list.
                HockeyApp.MetricsManager.TrackEvent("ArgumentOutOfRangeException", new Dictionary<string, string>
                {
                    { "Class", Class.SimpleName },
                    { "Method", nameof(NotifyVisibleFragment)},
                    { "currentPosition", currentPosition.ToString()},
                    { "Fragments.Count", Fragments.Count().ToString()}
                }, new Dictionary<string, double>() { });
            }

        }

        public void SetItems(IList<BaseSubFilterVO> movieFilters)
        {
            // Titles is rebuilt from the new list so the two stay aligned before the pager asks
            // for titles again.
            Items = movieFilters;
            Titles = movieFilters.Select(x => x.Name).ToArray();
            NotifyDataSetChanged();
        }
    }
}
