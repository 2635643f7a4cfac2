/*
 * Binds a search suggestion row by showing the title from baseObject in the thin Mitemex typeface.
 * A tap reports the adapter position to the listener.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_SearchSuggestion : RecyclerViewHolder_Base
    {
        [InjectView(Resource.Id.Cell_Search_Suggestion_Text)]
        public TextView Title
        {
            get;
            set;
        }

        public RecyclerViewHolder_SearchSuggestion(View itemView, Action<int> listener) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            itemView.Click += (sender, e) =>
            {
                listener(AdapterPosition);
            };

            Title.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_THIN, TypefaceStyle.Normal);
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // base.SetData runs first. A null baseObject makes this line throw.
            Title.Text = baseObject.Title;
        }

        public override void OnClick(View v)
        {
            // Only delegates to the base handler and adds no behaviour.
            base.OnClick(v);
        }
    }
}
