/*
 * Callback contract with one method, CheckIfEmpty, taking and returning nothing.
 */
namespace Pelmeto.Mitemex.Observers
{
    public interface IBaseAdapterDataObserverListener
    {
        void CheckIfEmpty();
    }
}
