/*
 * Same method signature as ITabbarItemListener, but a separate interface type.
 */
using Android.Views;
using Pelmeto.Mitemex.Views;
using Android.Graphics;

namespace Pelmeto.Mitemex.Tabbar
{
    public interface ITabbarListener
    {
        void TabbarItemClicked(int sequenceNumber);
    }
}
