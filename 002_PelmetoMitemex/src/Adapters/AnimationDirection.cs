/*
 * Four directions from which an animated element enters the screen.
 */
namespace Pelmeto.Mitemex.Adapters
{
    public enum AnimationDirection
    {
        UpFromBottom,
        DownFromTop,
        InFromLeft,
        InFromRight
    }
}
