/*
 * Callback contract reporting a clicked tab bar item by its sequence number.
 */
using Android.Views;
using Pelmeto.Mitemex.Views;
using Android.Graphics;

namespace Pelmeto.Mitemex.Tabbar
{
    public interface ITabbarItemListener
    {
        void TabbarItemClicked(int sequenceNumber);
    }
}
