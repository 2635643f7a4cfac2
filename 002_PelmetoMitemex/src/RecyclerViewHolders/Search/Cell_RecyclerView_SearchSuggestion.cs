/*
 * Binds a search history row. It casts the bound object to SearchHistoryVO and shows its title,
 * and a tap reports the adapter position to the listener. SetData does not call base.SetData, so
 * the base binding is skipped for this row.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.RecyclerViewHolders;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders.Search
{
	[Activity(Label = "Cell_RecyclerView_SearchSuggestion")]
	public class Cell_RecyclerView_SearchSuggestion : RecyclerViewHolder_Base
    {
        [InjectView(Resource.Id.Cell_Search_Suggestion_Text)]
        TextView _suggestionText;

        public Cell_RecyclerView_SearchSuggestion(Android.Views.View itemView, System.Action<int> listener) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) =>
            {
                listener(AdapterPosition);
            };
        }

        public override void SetData(object data)
        {
            // Objects of any other type throw InvalidCastException.
            SearchHistoryVO holder = (SearchHistoryVO)data;

            _suggestionText.Text = holder.Title;
        }
    }
}
