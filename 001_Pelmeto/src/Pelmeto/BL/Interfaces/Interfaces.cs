using System;
using System.Threading.Tasks;
using Pelmeto.BL.VO;

namespace Pelmeto.BL.Interfaces
{
	/// <summary>
	/// A row that is looked up by one key column and holds one value column.
	/// </summary>
	public interface IDatabaseObject
	{
		string tblName { get; }
		string KeyName { get; }
		string ValueName { get; }
		string Key { get; }
		string Value { get; }
	}

	public interface IDatabaseRepository
	{
		void InitializeRepository();
	}

	/// <summary>
	/// Files below the app's own data folder.
	/// </summary>
	public interface ICustomFileHelper
	{
		string ConstructPath(string fileName, string folder = "");
		bool Exists(string path);
		void Copy(string assetName, string destinationPath, string folder, string[] excludedFolders);
		void Delete(string path);
		void DeleteFolderContent(string folder);
		void MakeDirectory(string folder);
		Task SaveAsync(byte[] data, string path);
		Task<string> SaveLocalAsync(byte[] data, string folder, string fileName);
	}

	public interface ILogException
	{
		void Report(Exception ex, string addedMessage);
	}

	public interface IDispatchOnUIThread
	{
		void Invoke(Action action);
	}

	public interface IPelmetoImageLoader
	{
		Task<ImageQueueObject> DownloadImageAsync(ImageQueueObject pictureInfo, IProgress<DownloadBytesProgress> progessReporter = null, bool disableIcloudBackup = true);
	}
}
