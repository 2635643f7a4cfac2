/*
 * Callback for a tap on a dialog item, giving the item and its position.
 */
namespace Pelmeto.Mitemex.Fragments
{
    public interface IDialogListener<T>
    {
        void DialogItemClicked(T item, int position);
    }
}
