/*
 * Provides a TopTitle that is always the empty string.
 */
namespace Pelmeto.Mitemex.BL.Controllers
{
    public class ScanPosterTicketsController
    {
        public string TopTitle { get { return ""; } }
    }
}
