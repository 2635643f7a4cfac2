/*
 * Callback contract signalled when a ripple animation ends, with no arguments.
 */
namespace Pelmeto.Mitemex.Views.Effects
{
    public interface IRippleAnimationEndedListener
    {
        void AnimationEnded();
    }
}
