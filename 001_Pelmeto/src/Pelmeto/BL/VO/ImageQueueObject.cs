namespace Pelmeto.BL.VO
{
	/// <summary>
	/// One image to fetch: where it comes from and the file it is saved to.
	/// </summary>
	public class ImageQueueObject
	{
		public ImageQueueObject(string originalPicture, string localPicture)
		{
			this.originalPicture = originalPicture;
			this.localPicture = localPicture;
		}

		public string originalPicture { get; set; }
		public string localPicture { get; set; }
	}

	public class DownloadBytesProgress
	{
		public DownloadBytesProgress(ImageQueueObject pictureInfo, string url, int bytesReceived, int totalBytes)
		{
			PictureInfo = pictureInfo;
			Url = url;
			BytesReceived = bytesReceived;
			TotalBytes = totalBytes;
		}

		public ImageQueueObject PictureInfo { get; private set; }
		public string Url { get; private set; }
		public int BytesReceived { get; private set; }
		public int TotalBytes { get; private set; }
	}
}
