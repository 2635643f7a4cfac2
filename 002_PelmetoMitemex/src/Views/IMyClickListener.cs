/*
 * Parameterless click callback; IMyClickListener_Position is the variant carrying a position.
 */
namespace Pelmeto.Mitemex.Views
{
    public interface IMyClickListener
    {
        void OnClick();
    }
}
