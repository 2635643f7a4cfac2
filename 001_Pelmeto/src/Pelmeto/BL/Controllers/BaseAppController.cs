using System;
using System.Collections.Generic;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.BL.Controllers
{
	public delegate void AllSyncedDelegate();

	/// <summary>
	/// The app controller's framework part: the platform services it is started with, the local
	/// database, system values, copy and the sync state.
	/// </summary>
	public abstract class BaseAppController
	{
		protected string _phoneID;
		protected Dictionary<string, string> _copyDictionary = new Dictionary<string, string>();
		protected BasePelmetoImageController imageController;

		public bool IsSynced { get; protected set; }
		public IDispatchOnUIThread UIThreadDispatcher { get; private set; }
		public IDeviceInformation DeviceInformation { get; private set; }
		public IAccountManager AccountManager { get; private set; }
		public ICustomFileHelper FileHelper { get; private set; }
		public BasePelmetoImageController ImageController { get { return imageController; } }

		public abstract string PhoneID { get; }
		protected virtual bool EnableDebugLog { get { return false; } }
		protected virtual bool UsesDatabase { get { return false; } }
		public abstract Pelmeto.DL.BasePelmetoDatabase Database { get; }
		public abstract event AllSyncedDelegate AllSyncedEvent;

		public abstract string GetSystemValue(string key);
		public abstract void SaveSystemValue(string key, string value);
		public abstract string GetCopy(string key);

		/// <summary>
		/// Keeps the platform services and, when the app uses a database, hands it to the
		/// repositories through BaseDatabaseController. Returns false when the database can't be
		/// opened.
		/// </summary>
		public virtual bool InitializeApp(IDeviceInformation deviceInformation, IDispatchOnUIThread dispatcher, IAccountManager accountManager, ICustomFileHelper fileHelper)
		{
			DeviceInformation = deviceInformation;
			UIThreadDispatcher = dispatcher;
			AccountManager = accountManager;
			FileHelper = fileHelper;
			BzLogging.IsDebug = EnableDebugLog;
			IsSynced = false;
			if (!UsesDatabase)
				return true;
			try
			{
				BaseDatabaseController.Instance.SetDatabase(Database);
				return true;
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "InitializeApp: database");
				return false;
			}
		}
	}
}
