/*
 * Parameterless callback contract for notifying that an animation has ended.
 */
namespace Pelmeto.Mitemex.Views
{
    public interface IAnimationListener
    {
        void OnAnimationEnded();
    }
}
