/*
 * Drives a RecyclerView of mixed BaseCollectionVO items, choosing a cell layout and view-holder
 * class from each item's CollectionType. GetItemViewType turns the type into the view-type number,
 * and OnCreateViewHolder casts that number back to pick the layout and holder through the two
 * GetCollectionViewCellLayout overloads, so these overloads must agree case by case. Each holder
 * receives OnClick and the shared Controller. OnClick routes a tap to the controller method that
 * fits the item: search suggestions, movies and events, upsell tickets, or a generic detail view.
 */
namespace Pelmeto.Mitemex.Adapters
{
	using Android.Content;
	using Android.Support.V7.Widget;
	using Android.Views;
	using Pelmeto.Mitemex.BL.VO.BaseVO;
	using Pelmeto.Mitemex.RecyclerViewHolders;
	using Java.Lang;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using static Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO;

	public class Adapter_RecyclerView_BaseCollection : Adapter_RecyclerView_Base<BaseCollectionVO>
	{
		/// <summary>
		/// Stored untyped because each holder and click branch casts it to a different controller
		/// interface or class.
		/// </summary>
		public object Controller { get; private set; }

		public override AnimationDirection AnimationDirection
		{
			get
			{
				return AnimationDirection.UpFromBottom;
			}
		}

		public Adapter_RecyclerView_BaseCollection(IList<BaseCollectionVO> items, Context context, object controller)
		{
			Context = context;
			Controller = controller;
			AdapterItems = items;
			// Reads how many leading items skip the entry animation; this class's OnBindViewHolder
			// does not run any animation itself.
			itemsNotToAnimate = Context.Resources.GetInteger(Resource.Integer.items_not_animate);
		}

		public override int GetItemViewType(int position)
		{
			var item = this.AdapterItems.ElementAt(position);
			// For an int-based enum, GetHashCode returns its underlying value, so the cast back to
			// CollectionType in OnCreateViewHolder recovers the same member.
			return item.Type.GetHashCode();
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// A type that no case handles gives layout 0 here and a null holder from the overload
			// below.
			View itemView = LayoutInflater.From(parent.Context).Inflate(GetCollectionViewCellLayout((CollectionType)viewType), parent, false);
			var vh = GetCollectionViewCellLayout((CollectionType)viewType, itemView, OnClick, Controller);
			return vh;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Binding only pushes the item into the holder, with no animation, unlike the other
			// recycler adapters here.
			BaseCollectionVO item = this.AdapterItems.ElementAt(position);
			(holder as RecyclerViewHolder_Base).SetData(item);
		}

		public override int ItemCount
		{
			get
			{
				return this.AdapterItems.Count();
			}
		}

		public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
		{
			base.OnAttachedToRecyclerView(recyclerView);

		}

		public override void OnDetachedFromRecyclerView(RecyclerView recyclerView)
		{
			base.OnDetachedFromRecyclerView(recyclerView);
		}

		public override void OnViewAttachedToWindow(Java.Lang.Object holder)
		{
			base.OnViewAttachedToWindow(holder);
		}

		public override void OnViewRecycled(Java.Lang.Object holder)
		{
			base.OnViewRecycled(holder);
		}

		public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
		{
			// Actor and director cells cancel their background bitmap when they leave the window,
			// so an image still loading is not applied to a cell that is off screen.
			if (holder is RecyclerViewHolder_ActorDirector_Blur)
			{
				(holder as RecyclerViewHolder_ActorDirector_Blur).getBackgroundImage().CancelBitmap();
			}

			base.OnViewDetachedFromWindow(holder);
		}

		public override bool OnFailedToRecycleView(Java.Lang.Object holder)
		{
			return base.OnFailedToRecycleView(holder);
		}

		/// <summary>
		/// GENRES, COUNTRY and THEATER share one layout; MY_MITEMEX, MORE and BASE share another.
		/// </summary>
		public virtual int GetCollectionViewCellLayout(CollectionType type)
		{
			// A type not listed falls to the default and returns 0, which is not a valid layout
			// id.
			switch (type)
			{
				case CollectionType.MOVIE:
					return Resource.Layout.collectionview_cell;
				case CollectionType.EVENT:
					return Resource.Layout.collectionview_cell_event;
				case CollectionType.GENRES:
					return Resource.Layout.collectionview_cell_genres;
				case CollectionType.COUNTRY:
					return Resource.Layout.collectionview_cell_genres;
				case CollectionType.ACTORS_DIRECTORS:
					return Resource.Layout.collectionview_cell_actors_director;
				case CollectionType.THEATER:
					return Resource.Layout.collectionview_cell_genres;
				case CollectionType.MY_MITEMEX:
				case CollectionType.MORE:
					return Resource.Layout.collectionview_cell_my_mitemex;
				case CollectionType.SEARCH_SUGGESTION:
				    return Resource.Layout.collectionview_cell_search_suggestion;
				case CollectionType.BASE:
					return Resource.Layout.collectionview_cell_my_mitemex;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Each controller is cast with as, so a controller of the wrong type reaches the holder as
		/// null, while MY_MITEMEX, MORE, SEARCH_SUGGESTION and BASE holders get no controller at
		/// all.
		/// </summary>
		public virtual RecyclerViewHolder_Base GetCollectionViewCellLayout(CollectionType type, View itemView, Action<int> listener, object controller)
		{
			switch (type)
			{
				case CollectionType.MOVIE:
					return new RecyclerViewHolder_Movie(itemView, listener, controller as BL.Interfaces.IMovieCollectionController);
				case CollectionType.EVENT:
					return new RecyclerViewHolder_Movie_Event(itemView, listener, controller as BL.Interfaces.IMovieCollectionController);
				case CollectionType.GENRES:
					return new RecyclerViewHolder_Genres(itemView, listener, controller as BL.Controllers.FilmEventOverviewController);
				case CollectionType.COUNTRY:
					return new RecyclerViewHolder_Genres(itemView, listener, controller as BL.Controllers.FilmEventOverviewController);
				case CollectionType.ACTORS_DIRECTORS:
					return new RecyclerViewHolder_ActorDirector_Blur(itemView, listener, controller as BL.Interfaces.ILikeActorDirector);
				case CollectionType.THEATER:
					return new RecyclerViewHolder_Theaters(itemView, listener, controller as BL.Interfaces.ILikeMitemexTheater);
				case CollectionType.MY_MITEMEX:
					return new RecyclerViewHolder_MyMitemex(itemView, listener);
				case CollectionType.MORE:
					return new RecyclerViewHolder_More(itemView, listener);
				case CollectionType.SEARCH_SUGGESTION:
					return new RecyclerViewHolder_SearchSuggestion(itemView, listener);		
			    case CollectionType.BASE:
					return new RecyclerViewHolder_MyMitemex(itemView, listener);
				default:
					return null;
			}
		}

		private void OnClick(int position)
		{
			// -1 is the position RecyclerView reports for a holder with no adapter position, so
			// such taps are ignored.
			if (position != -1)
			{
				BaseCollectionVO baseItem = this.AdapterItems.ToList().ElementAt(position);
				// When Controller is null, the method returns before any branch and before the log
				// line.
				if (Controller == null) return;

				// The checks run in order: suggestion type first, then movie or event objects,
				// then upsell tickets, which deliberately do nothing, then any controller
				// implementing IGotoDetail. An item matching none of them is only logged.
				if (baseItem.Type == CollectionType.SEARCH_SUGGESTION)
				{
					(Controller as BL.Controllers.FilmEventOverviewController).SearchSuggestionClicked(baseItem.Title);
				}
				else if (baseItem is BL.VO.Movie.MovieCollectionVO || baseItem is BL.VO.Movie.EventCollectionVO)
				{
					(Controller as BL.Controllers.BaseControllers.SubFilterBaseController).GoToMovieDetail(baseItem, false);
				}
				else if (baseItem is BL.VO.Tickets.UpsellTicketCollectionVO)
				{
					// do nothing because its not clickable
				}
				else if (Controller is BL.Interfaces.IGotoDetail)
				{
					(Controller as BL.Interfaces.IGotoDetail).GoToDetail(baseItem);
				}
				// Logs the runtime type of the clicked item for every tap that gets past the
				// null-controller check.
				BzLogging.Log(baseItem.GetType(), "onclick on type");
			}
		}
	}
}
