/*
 * Downloads one image to the local path named in an ImageQueueObject, optionally reporting byte
 * progress. The URL gets the images prefix unless it starts with http, and the bytes are fetched
 * with WebClient under a time limit. The shared static file helper then writes them to
 * localPicture. The same pictureInfo instance is returned on every path and this method sets no
 * success flag, so callers cannot tell a failed download from the return value alone.
 */
using System;
using Android.Runtime;
using Android.OS;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.BL.Interfaces;
using Pelmeto.BL.VO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.BL.SO;
using System.Net.Security;
using Pelmeto.Mitemex.Utils.Constants;
using SQLite;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.SL
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class PelmetoImageService : IPelmetoImageLoader
    {
        private static ICustomFileHelper _fileHandler = new Pelmeto.Mitemex.Utils.FileHelper();

        public PelmetoImageService()
        {
        }

        public async Task<ImageQueueObject> DownloadImageAsync(ImageQueueObject pictureInfo, IProgress<DownloadBytesProgress> progessReporter = null, bool disableIcloudBackup = true)
        {
            string urlToDownload = "";

            urlToDownload = pictureInfo.originalPicture;

            if (!urlToDownload.StartsWith("http"))
            {
                urlToDownload = GeneralConstants.ImagesPrefix + urlToDownload;
            }

            WebClient client = new WebClient();

            try
            {
                Uri uriToDownload = new Uri(urlToDownload);
                byte[] b = null;

                if (progessReporter != null)
                {
                    // The handler is attached only when a reporter is given; each progress event
                    // reports received and total bytes cast from long to int.
                    client.DownloadProgressChanged += (sender, e) =>
                    {
                        DownloadBytesProgress res = new DownloadBytesProgress(pictureInfo,
                            urlToDownload,
                            (int)e.BytesReceived,
                            (int)e.TotalBytesToReceive);
                        progessReporter.Report(res);
                    };
                }

                try
                {
                    b = await client.DownloadDataTaskAsync(uriToDownload).WithTimeout(200000);
                }
                catch (OperationCanceledException)
                {
                    // A timeout or cancellation returns at once without writing any file.
                    return pictureInfo;
                }
                catch (Exception ex)
                {
                    client.CancelAsync();
                    if (ex.InnerException != null)
                    {
                        BzLogging.Log(ex.InnerException);
                        BzLogging.Log(urlToDownload);
                    }

                    return pictureInfo;
                }

                // The bytes go to localPicture through the static helper shared by all instances.
                await _fileHandler.SaveAsync(b, pictureInfo.localPicture);
                client.Dispose();

                return pictureInfo;
            }
            catch (Exception ex)
            {
                // Malformed URLs and save errors land here and are logged before returning.
                BzLogging.SendException(ex, "ERROR LOADING IMAGE");
                return pictureInfo;
            }
        }
    }
}
