/*
 * Callback that receives each changed URL for processing.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IProcessUrl
    {
        void ProcessUrlChange(string url);
    }
}
