/*
 * Build configurations: debug, beta and release, numbered 0 to 2.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum ProjectConfigurationEnum
    {
        DEBUG,
        BETA,
        RELEASE
    }
}
