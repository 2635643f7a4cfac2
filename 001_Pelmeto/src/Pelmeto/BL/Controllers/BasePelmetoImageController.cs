using System.Threading.Tasks;
using Pelmeto.BL.Interfaces;
using Pelmeto.BL.VO;

namespace Pelmeto.BL.Controllers
{
	/// <summary>
	/// Fetches images into the app's image folder once and serves them from there afterwards.
	/// </summary>
	public class BasePelmetoImageController
	{
		readonly ICustomFileHelper _fileHelper;
		readonly IPelmetoImageLoader _imageLoader;

		public BasePelmetoImageController(ICustomFileHelper fileHelper, IPelmetoImageLoader imageLoader)
		{
			_fileHelper = fileHelper;
			_imageLoader = imageLoader;
		}

		/// <summary>
		/// The local file of an image url: the url's last part in Mitemex/Images.
		/// </summary>
		public string LocalPath(string url)
		{
			string name = url.Substring(url.LastIndexOf('/') + 1).Split('?')[0];
			return _fileHelper.ConstructPath(url.GetHashCode().ToString("x") + "_" + name, "Mitemex/Images");
		}

		/// <summary>
		/// Returns the local file of the image, downloading it first when it is not there yet;
		/// null when the download failed.
		/// </summary>
		public async Task<string> GetImageAsync(string url)
		{
			string localPath = LocalPath(url);
			if (!_fileHelper.Exists(localPath))
			{
				_fileHelper.MakeDirectory("Mitemex/Images");
				await _imageLoader.DownloadImageAsync(new ImageQueueObject(url, localPath));
			}
			return _fileHelper.Exists(localPath) ? localPath : null;
		}
	}
}
