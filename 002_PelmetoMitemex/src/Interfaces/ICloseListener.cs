/*
 * Callback contract for closing the fragment matching a given tag string.
 */
namespace Pelmeto.Mitemex.Interfaces
{
    public interface ICloseListener
    {
        void CloseFragmentWithTag(string tag);
    }
}
