/*
 * Generic RecyclerView adapter that shows items of any type T in detail_preference_cell rows. Each
 * row is bound by RecyclerViewHolder_DetailPreferenceHolder, which gets the controller and the
 * current PreferenceType. One constructor sets the preference type, and the other leaves it at its
 * default. Rows from index 6 onward slide in from the left, and taps are only logged.
 */
namespace Pelmeto.Mitemex.Adapters
{
	using Android.Content;
	using Android.Support.V7.Widget;
	using Android.Views;
	using BL.Controllers.BaseControllers;
	using RecyclerViewHolders;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Mitemex.Adapters;
	using Pelmeto.Mitemex.BL.Enum;

	public class Adapter_RecyclerView_Preferences<T> : Adapter_RecyclerView_Base<T>
	{
		/// <summary>
		/// Untyped so that the holder can decide how to use whichever controller is passed in.
		/// </summary>
		public object Controller { get; set; }

		public IEnumerable<T> Items { get; private set; }

		public override AnimationDirection AnimationDirection
		{
			get
			{
				return AnimationDirection.InFromLeft;
				
			}
		}

		/// <summary>
		/// When the constructor without a type is used, this stays at the enum's default value of 0
		/// unless it is set later.
		/// </summary>
		public MyMitemexPreferenceTypeEnum PreferenceType { get; set; }

		public Adapter_RecyclerView_Preferences(IEnumerable<T> items, Context context, object controller, MyMitemexPreferenceTypeEnum type)
		{
			this.PreferenceType = type;
			this.Controller = controller;
			this.SetData(items, TAG_PICASSO: "PTAG_DIRECTORACTOR");
		}

		public Adapter_RecyclerView_Preferences(IEnumerable<T> items, Context context, object controller)
		{
			this.Controller = controller;
			this.SetData(items, TAG_PICASSO: "PTAG_DIRECTORACTOR");
		}

		public override void SetData(IEnumerable<T> items, string TAG_PICASSO)
		{
			try
			{
				this.Items = items;
				NotifyDataSetChanged();
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.detail_preference_cell, parent, false);
			var vh = new RecyclerViewHolder_DetailPreferenceHolder(itemView, OnClick, Controller);
			return vh;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var viewHolder = holder as RecyclerViewHolder_DetailPreferenceHolder;
			// The type is pushed into the holder before SetData, so the holder can read it while
			// binding the item.
			viewHolder.PreferenceType = this.PreferenceType;
			// Items are passed to the holder as plain objects, so the holder has to work out what
			// the item is.
			object item = this.Items.ElementAt(position);
			viewHolder.SetData(item);

			// Positions 6 and above animate; the first six rows appear without animation.
			if (position > 5)
			{
				this.RunAnimation(holder, position, duration: defaultItemAnimationDuration, animationDirection: this.AnimationDirection);
			}
		}

		public override int ItemCount
		{
			get
			{
				return this.Items.Count();
			}
		}

		private void OnClick(int position)
		{
			// A click only logs the position.
			BzLogging.Log(string.Format("LOG: {0} position in Adapter_RecyclerView_DirectorsActors clicked", position));
		}
	}
}
