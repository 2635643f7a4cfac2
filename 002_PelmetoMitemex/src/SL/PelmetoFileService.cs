/*
 * Downloads a file into app storage and reports the outcome through the same FileObjectVO it was
 * given. Relative URLs get the images prefix, and the bytes are fetched with WebClient under a
 * time limit. The target folder is then created and the bytes are saved under Folder/Name.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Pelmeto.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.File;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.SL
{
    /// <summary>
    /// Preserve(AllMembers) keeps every member from being stripped by the Xamarin linker.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class PelmetoFileService
    {
        private static ICustomFileHelper _fileHandler = new Pelmeto.Mitemex.Utils.FileHelper();
        
        public PelmetoFileService()
        {
        }

        public async Task<FileObjectVO> DownloadFileAsync(FileObjectVO file, bool deleteIfExists = false)
        {
            string urlToDownload = "";
            urlToDownload = file.BaseUrl;

            // Any URL starting with http, including https, is used as given; a value like
            // posters/a.jpg gets GeneralConstants.ImagesPrefix in front.
            if (!urlToDownload.StartsWith("http"))
            {
                urlToDownload = GeneralConstants.ImagesPrefix + urlToDownload;
            }

            WebClient client = new WebClient();

            try
            {
                Uri uriToDownload = new Uri(urlToDownload);
                byte[] b = null;

                try
                {
                    b = await client.DownloadDataTaskAsync(uriToDownload).WithTimeout(200000);
                }
                catch (OperationCanceledException)
                {
                    // Timeouts and cancellations end here with DownloadSucces false and nothing
                    // written.
                    file.DownloadSucces = false;
                    return file;
                }
                catch (Exception ex)
                {
                    client.CancelAsync();
                    // Only failures with an inner exception are logged, together with the URL.
                    if (ex.InnerException != null)
                    {
                        BzLogging.Log(ex.InnerException);
                        BzLogging.Log(urlToDownload);
                    }

                    file.DownloadSucces = false;
                    return file;
                }

                FileHelper fileHandler = new FileHelper();
                string fileLocation = fileHandler.ConstructPath(file.Folder) + "/" + file.Name;

                if (deleteIfExists)
                {
                    if (fileHandler.Exists(fileLocation))
                    {
                        fileHandler.Delete(fileLocation);
                    }
                }

                fileHandler.MakeDirectory(file.Folder);

                // An empty download is logged but not saved, yet DownloadSucces is still set true
                // and Path keeps its previous value.
                if (b.Length == 0)
                {
                    BzLogging.Log("Downloaded file is empty!");
                }
                else
                {
                    file.Path = await fileHandler.SaveLocalAsync(b, file.Folder, file.Name);
                }

                client.Dispose();

                file.DownloadSucces = true;
                return file;
            }
            catch (Exception ex)
            {
                // Failures outside the download itself, such as a malformed URL or a save error,
                // are logged and leave DownloadSucces as it was.
                BzLogging.SendException(ex, "ERROR LOADING FILE");
                return file;
            }
        }
    }
}
