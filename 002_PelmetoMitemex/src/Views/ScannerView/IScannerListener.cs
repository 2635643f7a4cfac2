/*
 * Callback that receives the result of a scan as a string.
 */
namespace Pelmeto.Mitemex.Views.ScannerView
{
    public interface IScannerListener
    {
        void OnScanned(string result);
    }
}
