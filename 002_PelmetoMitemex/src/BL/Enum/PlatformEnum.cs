/*
 * The two mobile platforms, iOS as 0 and Android as 1.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum PlatformEnum
    {
        iOS,
        ANDROID
    }
}
