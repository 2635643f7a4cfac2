/*
 * States a marker download reports: started, success, failure, null markers or already up to date.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum WikitudeDownloadState
    {
        STARTED,
        SUCCESS,
        FAILURE,
        MARKERS_NULL,
        ALREADY_UP_TO_DATE
    }
}
