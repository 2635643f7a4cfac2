/*
 * Declares one callback, ForcedUpdate; Activity_Main answers it by finishing itself.
 */
namespace Pelmeto.Mitemex.Activities.Activities.Interfaces
{
    public interface IForcedUpdateListener
    {
        void ForcedUpdate();
    }
}
