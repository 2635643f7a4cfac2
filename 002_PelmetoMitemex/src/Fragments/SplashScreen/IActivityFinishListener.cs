/*
 * Callback that asks the listener to finish its activity.
 */
namespace Pelmeto.Mitemex.Fragments.SplashScreen
{
    public interface IActivityFinishListener
    {
        void FinishActivity();
    }
}
