/*
 * Binds a titled preference section that contains a nested horizontal RecyclerView. SetData checks
 * the exact type of the section value object. For a movie holder it builds an
 * Adapter_RecyclerView_Preferences over its collections, and for a people holder over its persons.
 * It passes along Controller and the section Type, and shows the nested list once it has items.
 * The constructor prepares the nested list hidden, without overscroll, and with a horizontal
 * layout manager.
 */
using System;
using System.Linq;
using Android.Support.V7.Widget;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_PreferenceHolder : RecyclerViewHolder_Base
    {

       [InjectView(Resource.Id.Cell_Seperator)]
       public Android.Views.View Seperator
       {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_Title)]
        public Android.Widget.TextView Title
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_Collection)]
        public RecyclerView_Base RecyclerView
        {
            get;
            set;
        }

        public BaseMyMitemexPreferenceHolderVO PrefrenceItem
        {
            get
            {
                return Item as BaseMyMitemexPreferenceHolderVO;
            }
        }

        public Object Controller
        {
            get;
            set;
        }

        public RecyclerViewHolder_PreferenceHolder(Android.Views.View itemView, Action<int> listener, object controller) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) =>
            {
                listener(AdapterPosition);
            };

            Controller = controller;

            // The nested list starts hidden and is shown only if Item is already set at
            // construction, or later by SetData.
            RecyclerView.Visibility = Android.Views.ViewStates.Gone;
            RecyclerView.OverScrollMode = Android.Views.OverScrollMode.Never;

            // Horizontal and not reversed, so items run from left to right.
            LinearLayoutManager layoutManager = new LinearLayoutManager(itemView.Context, LinearLayoutManager.Horizontal, false);

            RecyclerView.SetLayoutManager(layoutManager);

            if (Item != null)
            {
                RecyclerView.Visibility = Android.Views.ViewStates.Visible;
            }

        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // PrefrenceItem must be non-null, or this line throws. An Item of another type also
            // ends here.
            Title.Text = PrefrenceItem.Title;

            // Exact type checks, so a subclass of either holder gets no adapter.
            if (PrefrenceItem.GetType() == typeof(MyMitemexPreferenceHolderVO))
            {
                var moviecollections = (PrefrenceItem as MyMitemexPreferenceHolderVO).Movies;

                // A new adapter is built on every bind and given the same list through its
                // constructor and through SetData.
                Adapter_RecyclerView_Base<BaseCollectionVO> movieAdapter = new Adapter_RecyclerView_Preferences<BaseCollectionVO>(moviecollections, ItemView.Context, Controller, PrefrenceItem.Type);

                movieAdapter.SetData(moviecollections, "");

                RecyclerView.SetAdapter(movieAdapter);

                if (moviecollections.Any())
                {
                    RecyclerView.Visibility = Android.Views.ViewStates.Visible;
                    // Returning skips the people check. An empty list leaves the nested list's
                    // visibility as it was.
                    return;
                }
            }

            if (PrefrenceItem.GetType() == typeof(PeopleHolderVO))
            {
                var People = (PrefrenceItem as PeopleHolderVO).People;
                Adapter_RecyclerView_Base<BaseActorDirectorVO> peopleAdapter = new Adapter_RecyclerView_Preferences<BaseActorDirectorVO>(People, ItemView.Context, Controller, PrefrenceItem.Type);

                peopleAdapter.SetData(People, "");

                RecyclerView.SetAdapter(peopleAdapter);

                if (People.Any())
                {
                    RecyclerView.Visibility = Android.Views.ViewStates.Visible;
                    return;
                }
            }

        }
    }
}
