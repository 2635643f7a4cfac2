/*
 * Shows films and events as a tab strip over a swipeable pager, with one page per sub-filter that
 * the FilmEventOverviewController reports, and a search bar that filters through the same adapter.
 * OnCreate builds the controller, runs and clears any one-shot NavigationBridge callback, and
 * wires the pager, tabs, search bar and adapter to each other. While the activity is resumed it
 * listens for sub-filter updates and search suggestion clicks, and each update rebuilds the pages
 * through UpdateTabTitles. Selecting a page tells both the adapter and the controller which
 * sub-filter is visible, so MoviesSubFilters must stay in the same order as the adapter's pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using com.refractored;
using Android.Support.V4.Content;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.CustomToolbar;
using Pelmeto.Mitemex.Fragments;
using Android.Support.V4.View;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Android.Support.V4.App;
using Android.Runtime;
using Android.Hardware;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.Views.SearchBar;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Views.NoInternetBar;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Activities.TabbarActivities
{
	[Activity (Theme="@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
	public class Activity_FilmEvent : Activity_BaseSubfilterController, IOnTabReselectedListener, ViewPager.IOnPageChangeListener
	{
		#region Properties
		Adapter_Viewpager_MyMovies adapter;
		ViewPager pager;
		RelativeLayout topBar;
		View_Navigationbar_Subbages tabs;
		const int ACTIONBAR_INDICATOR_HEIGHT = 2;

		public override bool IsClosingAppOnBackPressed {
			get {
				return true; 
			}
		}

		public override string ScreenName {
			get {
				return "/app/TAG_ACTIVITY_FILMS_EVENTS";
			}
		}

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.Activity_MyMovies_Array;
            }
        }

		public View_Toolbar_CustomToolbar CustomToolbar {
			get;
			set;
		}

		public IList<BaseSubFilterVO> MoviesSubFilters {
			get;
			set;
		}

		public RelativeLayout TabsBar
		{
			get;
			set;
		}

		Handler handlerTabBar = new Handler () ;

        public View_SearchBar_Button SearchBarButton { get; set; }

        public View_SearchBar SearchBar { get; set; }
        public RelativeLayout SearchEmptyHolder { get; set; }
        public TextView SearchEmptyTitle { get; set; }
        public TextView SearchEmptyContent { get; set; }

        #endregion

        #region Initialize

        #region ActivityMethods
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The bridge callback runs after this, so a callback that assigns Controller replaces
            // this one before the sub-filters are read below.
            Controller = new FilmEventOverviewController(false);
            // The bridge callback is one-shot: it is invoked with this activity and then cleared,
            // so a later activity does not run it again.
            if (NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }
            MoviesSubFilters = Controller.SubFilterList;

            pager = FindViewById<ViewPager>(Resource.Id.view_pager);
            tabs = FindViewById<View_Navigationbar_Subbages>(Resource.Id.tab_navigation);
            SearchBarButton = FindViewById<View_SearchBar_Button>(Resource.Id.view_SearchBar_Button);
            SearchBar = FindViewById<View_SearchBar>(Resource.Id.view_SearchBar);
            NoInternetBar = FindViewById<View_Bar_NoInternetBar>(Resource.Id.view_Bar_NoInternetBar);
            CustomToolbar = FindViewById<View_Toolbar_CustomToolbar>(Resource.Id.view_Toolbar_CustomToolbar);
            topBar = FindViewById<RelativeLayout>(Resource.Id.RelativeLayout_Topbar);
            TabsBar = FindViewById<RelativeLayout>(Resource.Id.relativeLayout_TabsBar);
            var girlImage = FindViewById<TextView_CustomFont>(Resource.Id.img_search_content);
            girlImage.Text = "D";
            SearchEmptyTitle = FindViewById<TextView>(Resource.Id.searchbar_emptytitle);
            SearchEmptyContent = FindViewById<TextView>(Resource.Id.searchbar_emptycontent);
            SearchEmptyContent.Text = _appController.GetCopy("SEARCH_EMPTY_CONTENT");
            adapter = new Adapter_Viewpager_MyMovies(SupportFragmentManager, MoviesSubFilters, Controller);
            // Keeping as many off-screen pages as there are sub-filters keeps every page's
            // fragment alive while swiping; UpdateTabTitles resets this whenever the list changes.
            pager.OffscreenPageLimit = MoviesSubFilters.Count;
            pager.Adapter = adapter;
            // The search button and search bar hold references to each other, and the bar also
            // gets the top bar, the shared adapter and the controller it searches through.
            SearchBarButton.SearchBar = SearchBar;
            SearchBar.SearchBarButton = SearchBarButton;
            SearchBar.TopBar = topBar;
            SearchBar.Adapter = adapter;
            SearchEmptyHolder = FindViewById<RelativeLayout>(Resource.Id.searchbar_emptyholder);
            SearchBar.SearchController = Controller as FilmEventOverviewController;
            // The empty-search message starts hidden; UpdateTabTitles decides later whether to
            // show it.
            SearchEmptyHolder.Visibility = ViewStates.Gone;
            // The tabs are bound to the pager before the listeners are set, and this activity
            // receives their page-change and reselect callbacks.
            tabs.SetViewPager(pager);
            tabs.OnPageChangeListener = this;
            tabs.OnTabReselectedListener = this;
            tabs.IndicatorHeight = ACTIONBAR_INDICATOR_HEIGHT;
            tabs.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);
            // A margin of 0 dip converts to 0 pixels at any density, so the pages sit flush
            // against each other.
            int pageMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 0, Resources.DisplayMetrics);
            pager.PageMargin = pageMargin;
            pager.TranslationY = 0;
            changeColor(Color.Transparent);
            CustomToolbar.SetBackgroundColor(Color.Transparent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            var appController = BL.Controllers.AppController.Instance;
            appController.ShowTutorial(Pelmeto.Mitemex.BL.Enum.TutorialPageEnum.MOVIE_OVERVIEW);
            // Handlers are added on every resume and removed in OnPause, so they are attached once
            // while the screen is visible.
            if (Controller != null)
            {
                Controller.SubFiltersUpdatedEvent += subFilterUpdated;
                ((FilmEventOverviewController)Controller).SearchSuggestionClickedEvent += searchSuggestionsClicked;
            }
            // Rebuilds the pages on return only when the controller reports that it must reload.
            checkListReload();
        }

        protected override void OnPause()
        {
            base.OnPause();
            Controller.SubFiltersUpdatedEvent -= subFilterUpdated;
            ((FilmEventOverviewController)Controller).SearchSuggestionClickedEvent -= searchSuggestionsClicked;
        }
        #endregion

        private void searchSuggestionsClicked(string text)
        {
            // Hides the keyboard, then puts the chosen suggestion text into the search bar as its
            // query.
            SearchBar.KeyboardVisible(false);
            SearchBar.Query = text;
        }

        private void searchSuggestionClicked(int position)
        {
        }
        #endregion

        #region detailmanager
        void subFilterUpdated(IList<BaseSubFilterVO> subfilterList)
        {
            UpdateTabTitles();
        }
        void checkListReload()
        {
            if (Controller == null)
            {
                return;
            }
            if (Controller.MustReloadOnSight)
            {
                UpdateTabTitles();
            }
        }
        #endregion

        #region ViewPagerIndicator
        public void OnTabReselected(int position)
        {

        }

        public void OnPageScrollStateChanged(int state)
        {

        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {

        }

        /// <summary>
        /// The position indexes MoviesSubFilters directly, so the list must hold the same items in
        /// the same order as the adapter's pages.
        /// </summary>
        public void OnPageSelected(int position)
        {
            adapter.NotifyVisibleFragment(position);
            Controller.ChangedSelectedFilter(MoviesSubFilters[position]);
        }
        /// <summary>
        /// Scales dip by the display density; at density 2.0, 50 dp becomes 100 px and -5 dp
        /// becomes -10 px.
        /// </summary>
        float ConvertDpToPix(float dp)
		{
			return dp * Resources.DisplayMetrics.Density;
		}
        #endregion

        /// <summary>
        /// Reloads the sub-filter list from the controller, clears the adapter's cached fragments,
        /// and notifies the adapter, tab strip and pager so that titles and pages match the new
        /// list.
        /// </summary>
        public void UpdateTabTitles()
        {
            MoviesSubFilters = Controller.SubFilterList;
            adapter.Fragments.Clear();
            adapter.SetItems(MoviesSubFilters);
            adapter.NotifyDataSetChanged();
            tabs.NotifyDataSetChanged();
            pager.Adapter.NotifyDataSetChanged();
            pager.OffscreenPageLimit = MoviesSubFilters.Count;
            if (((ISearchController)Controller).IsSearching)
            {
                try
                {
                    // The placeholder is lowered to "[search]" before Replace, so only that
                    // lowercase form in the copy text is swapped for the lowercased search string;
                    // for example, "No results for [search]" with the search "Dune" gives "No
                    // results for dune".
                    SearchEmptyTitle.Text = _appController.GetCopy("SEARCH_EMPTY_TITLE").Replace("[SEARCH]".ToLower(),((ISearchController)Controller).SearchString.ToLower());
                    // The empty message is shown only when a search left no sub-filters.
                    SearchEmptyHolder.Visibility = MoviesSubFilters.Any() ? ViewStates.Gone : ViewStates.Visible;
                }
                catch(Exception x)
                {
                    BzLogging.Log(x.Message);
                }
            }
            else
            {
                // Outside a search the empty message is made Invisible, so it still takes up
                // layout space, unlike the Gone state set in OnCreate.
                SearchEmptyHolder.Visibility = ViewStates.Invisible;
            }
            // The tab bar stays when at least one sub-filter has a name that is not the empty
            // string; a null name also counts, because null != "" is true.
            if (Controller.SubFilterList.Any(si => si.Name != ""))
            {
                TabsBar.Visibility = ViewStates.Visible;
                if (SearchBar.Adapter.IsSearching)
                {
                    // While the adapter is searching, the pager moves down by 50 dp; otherwise it
                    // moves up by 5 dp. RunOnUiThread applies the change at once when already on
                    // the UI thread and posts it otherwise.
                    RunOnUiThread(() =>
                    {
                        pager.TranslationY = ConvertDpToPix(50);
                    });
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        pager.TranslationY = ConvertDpToPix(-5);
                    });
                }
            }
            else
            {
                // With no named sub-filter, the tab bar is removed from the layout and the pager
                // shift is reset to 0.
                HideTabs();
                RunOnUiThread(() =>
                {
                    pager.TranslationY = 0;
                });
            }
        }

        void HideTabs()
        {
            TabsBar.Visibility = ViewStates.Gone;
        }
        void ShowTabs()
        {
            TabsBar.Visibility = ViewStates.Visible;
        }
        private void changeColor(Color newColor)
		{
			tabs.SetBackgroundColor(newColor);
		}

        public override void OnBackPressed()
        {
            // Back first ends an active search; only when no search is active does it fall through
            // to the base behaviour.
            if(adapter!=null && SearchBar != null && adapter.IsSearching)
            {
                SearchBar.CancelSearch();
            }
            else
            {
                base.OnBackPressed();
            }
        }
    }
}
