/*
 * Displays a horizontally scrolling list of actors or directors under a title, or collapses itself
 * entirely when there is nothing to show. UpdateActorsOrDirectors is the entry point: it stores
 * the controller, then builds a fresh adapter over a materialized copy of the list and wires a new
 * horizontal layout manager on every call. The RecyclerView and title are found in
 * OnFinishInflate, so the view must come from a layout containing the cast_rvItems and title_txt
 * ids.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.CustomRecyclerViews;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a View_MovieDetail_RecyclerView_Horizontal_DirectorsActors.
    /// </summary>
    public class View_MovieDetail_RecyclerView_Horizontal_DirectorsActors : LinearLayout
    {
        public MovieDetailController Controller { get; set; }

        public TextView Title { get; set; }

        public RecyclerView_Base RecyclerView { get; set; }

        public Android.Support.V7.Widget.LinearLayoutManager LayoutManager { get; set; }

        public Adapter_RecyclerView_Base<BaseActorDirectorVO> RecyclerViewAdapter { get; set; }

        /// <summary>
        /// Items.
        /// </summary> 
        public IEnumerable<BaseActorDirectorVO> Items { get; set; }

        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors(Context context) : base(context) { }

        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }


        public View_MovieDetail_RecyclerView_Horizontal_DirectorsActors(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        /// <summary>
        /// A null or empty list sets the whole view to Gone and leaves the previous Controller and
        /// adapter untouched.
        /// </summary>
        public void UpdateActorsOrDirectors(IEnumerable<BaseActorDirectorVO> list, MovieDetailController controller)
        {
            if (list != null && list.Any())
            {
                Controller = controller;
                setListView(list);
                Visibility = ViewStates.Visible;
            }
            else
                Visibility = ViewStates.Gone;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            RecyclerView = FindViewById<RecyclerView_Base>(Resource.Id.cast_rvItems);
            Title = FindViewById<TextView>(Resource.Id.title_txt);
        }

        private void setListView(IEnumerable<BaseActorDirectorVO> list)
        {
            // ToList materializes the sequence once, so the adapter and the Any check below do not
            // enumerate a lazy source again.
            Items = list.ToList();
            // The controller is read from the property, so UpdateActorsOrDirectors must assign it
            // before this runs.
            RecyclerViewAdapter = new Adapter_RecyclerView_Preferences<BaseActorDirectorVO>(Items, Context, Controller);
            initRecyclerView(Items);
            RecyclerView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Hides the list, attaches the adapter and a new non-reversed horizontal
        /// LinearLayoutManager, then shows the list again only when items exist.
        /// </summary>
        private void initRecyclerView(IEnumerable<BaseActorDirectorVO> items)
        {
            RecyclerView.Visibility = ViewStates.Gone;
            RecyclerView.OverScrollMode = OverScrollMode.Never;
            RecyclerView.SetAdapter(RecyclerViewAdapter);
            LayoutManager = new Android.Support.V7.Widget.LinearLayoutManager(Context, Android.Support.V7.Widget.LinearLayoutManager.Horizontal, false);
            RecyclerView.SetLayoutManager(LayoutManager);
            if (items != null && items.Any())
            {
                RecyclerView.Visibility = ViewStates.Visible;
            }
        }
    }
}
