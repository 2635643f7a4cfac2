/*
 * Shows the search history as a card list inside a filter fragment. OnCreateView takes the history
 * from a FilmEventOverviewController, creating one when none was passed in. It builds the
 * decorator and adapter before the base inflates the view, then fills the list and sets the empty
 * text. A swipe refresh or ReloadList swaps the items for the controller's results for the current
 * sub-filter and stops the spinner. The factory stores only the position in the arguments bundle;
 * the item and controller travel through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.CustomRecyclerViews.CustomItemDecorator;

namespace Pelmeto.Mitemex.Fragments.Fragment_Cards
{
    public class Fragment_Card_SearchSuggestion : Fragment_Filter_Base<BaseCollectionVO>, SwipeRefreshLayout.IOnRefreshListener
    {
        public override string ScreenName => "/app/TAG_SUBSCREEN_CARD";
        FilmEventFilterTypeEnum selectedFilmEventFilter;
        View view;

        public Fragment_Card_SearchSuggestion()
        {
        }

        public Fragment_Card_SearchSuggestion(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { 
        }

        public Fragment_Card_SearchSuggestion(BaseSubFilterVO item, SubFilterBaseController controller) : base(item, controller) 
        {
            // The filter type is kept only for film event controllers; other controllers leave it
            // at the enum default.
            if(controller is FilmEventOverviewController) 
            {
				this.selectedFilmEventFilter = (item as FilmEventSubFilterVO).Type;
			}
        }

        public override void ReloadList() {
            // A null result becomes an empty list, so SetListView always gets a sequence.
            this.Items = Controller.FilterResultMatchingFilter(SubFilter)?? new List<BaseCollectionVO>();
			SetListView(Items);
            this.RefreshLayout.Refreshing = false;
            this.RefreshLayout.ClearAnimation();
        }

        /// <summary>
        /// Hides the base factory with new, so callers must call it on this type to get this
        /// fragment.
        /// </summary>
        public new static Fragment_Filter_Base<BaseCollectionVO> NewInstance(int position, BaseSubFilterVO item, SubFilterBaseController controller) {
            var fragment = new Fragment_Card_SearchSuggestion(item, controller);
            var bundle = new Bundle();
            bundle.PutInt("position", position);
            fragment.Arguments = bundle;
            return fragment;
        }
        public override void OnRefresh() {
            this.ReloadList();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // After recreation only the parameterless constructor has run, so the filter type is
            // read again from SubFilter.
            if(savedInstanceState != null && this.Controller is FilmEventOverviewController) 
            {
				this.selectedFilmEventFilter = (this.SubFilter as FilmEventSubFilterVO).Type;
			}
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            // A missing controller, as after recreation, is replaced by a fresh
            // FilmEventOverviewController, which the cast below relies on.
            if(this.Controller == null)
            {
                this.Controller = new FilmEventOverviewController(false);
            }

            var history = (this.Controller as FilmEventOverviewController).SearchHistory;
            // A null history becomes an empty list, so the adapter and CheckEmptyView get a
            // sequence.
            this.Items = history ?? new List<BaseCollectionVO>();

            var itemDE = this.Context.Resources.GetDrawable(Resource.Drawable.card_list_item_decorator);
            var itemDecoration = new ItemDecoration_List_Custom(itemDE);
            this.ItemDecorator = itemDecoration;


            // The adapter is made first, so that the base's inflation binds it to the new list with
            // one decorator and one scroll listener. The view is inflated each time so the
            // injected views are set again after the view was destroyed.
            this.RecyclerViewAdapter = new Adapter_RecyclerView_BaseCollection(this.Items.ToList(), this.Activity, Controller);
            this.view = base.OnCreateView(inflater, container, savedInstanceState);

            this.SetListView(Items);
            this.CheckEmptyView();

            return view;
        }

        public override void OnResume() {
            base.OnResume();
         }

        public override void OnPause() {
            base.OnPause();
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy) {
            base.OnScrolled(recyclerView, dx, dy);
        }

        /// <summary>
        /// Does nothing until both the empty view and the controller exist. Otherwise it sets the
        /// no-history text, hides the progress bar in both cases, and shows the empty text only
        /// when Items has no items.
        /// </summary>
        void CheckEmptyView()
        {
            if(EmptyView != null && Controller != null)
            {
                EmptyView.Text = AppController.Instance.GetCopy("SEARCH_NO_HISTORY");

                if (!Items.HasItems())
                {
                    this.EmptyView.Visibility = ViewStates.Visible;
                    if (this.Progressbar != null)
                    {
                        this.Progressbar.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    if (this.Progressbar != null)
                    {
                        this.Progressbar.Visibility = ViewStates.Invisible;
                    }
                    this.EmptyView.Visibility = ViewStates.Invisible;
                }
            }
        }
    }
}
