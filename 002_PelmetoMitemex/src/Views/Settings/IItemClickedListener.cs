/*
 * Callback reporting the integer position of an item that was clicked.
 */
namespace Pelmeto.Mitemex.Views.Settings
{
    public interface IItemClickedListener
    {
        void ItemClickedAt(int position);
    }
}
