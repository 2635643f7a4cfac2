/*
 * Click callback carrying an integer position, unlike the parameterless IMyClickListener.
 */
namespace Pelmeto.Mitemex.Views.Dialog
{
    public interface IMyClickListener_Position
    {
        void OnClick(int position);
    }
}
