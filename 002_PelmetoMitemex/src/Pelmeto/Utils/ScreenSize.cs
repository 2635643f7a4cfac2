/*
 * Two screen-size categories with explicit integer values instead of the default 0 and 1.
 */
namespace Pelmeto.Utils
{
    public enum ScreenSize { SMALL = 550, NORMAL = 551 };
}
