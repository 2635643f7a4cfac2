/*
 * FragmentPagerAdapter that shows a card or ticket fragment for each entry in its list. SetData
 * swaps in a copy of the new list and raises a version counter that GetItemId folds into every id.
 * Because of this, fragments made before the change are not reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex.Fragments_MyMitemex.Cards;
using Pelmeto.Mitemex.Fragments.Tickets;

namespace Pelmeto.Mitemex.Adapters
{
    public class Adapter_ViewPager_TicketCard : FragmentPagerAdapter
    {
        public Context Context { get; set; }
        public IList<BaseMyTicketCardVO> TicketCards { get; set; }
        public IList<Fragment_MyMitemex_Card_Base> CardFragments { get; set; }

        private long _dataVersion;

        public Adapter_ViewPager_TicketCard(FragmentManager fm, Context context, ICollection<BaseMyTicketCardVO> ticketCards) : base(fm)
        {
            Context = context;
            CardFragments = new List<Fragment_MyMitemex_Card_Base>();
            TicketCards = ticketCards.ToList();
        }

        public void SetData(ICollection<BaseMyTicketCardVO> list)
        {
            TicketCards = list.ToList();
            _dataVersion++;
            NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            // The version fills the high 32 bits and the position the low 32. Example: version 1
            // at position 2 gives 4294967298, which differs from the id 2 it had at version 0.
            return (_dataVersion << 32) | (uint)position;
        }

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            // PositionNone makes the pager drop and rebuild every page on NotifyDataSetChanged.
            return PositionNone;
        }

        public override Fragment GetItem(int position)
        {
            var item = TicketCards[position];

            if (item is MyMitemexCardVO)
            {
                return new Fragment_MyMitemexCard(item);
            }
            else if (item is MyMitemexTicketVO)
            {
                return new Fragment_TicketCard(item);
            }

            // Any other card type gives no fragment.
            return null;
        }

        public override IParcelable SaveState()
        {
            return null;
        }

        public override int Count => TicketCards.Count;

        public override void FinishUpdate(ViewGroup container)
        {
            // Exceptions raised while the base class finishes the update are logged and swallowed.
            try
            {
                base.FinishUpdate(container);
            }
            catch (System.Exception e)
            {
                System.BzLogging.SendException(e, "");
            }
        }
    }
}
