/*
 * Scroll states: the direction up or down, or whether any scrolling happened.
 */
namespace Pelmeto.Mitemex.Views.ScrollViews_Custom
{
    public enum EScrolled
    {
        UP,
        DOWN,
        NOTSCROLLED,
        SCROLLED
    }
}
