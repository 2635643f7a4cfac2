using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO;
using System.Collections.Generic;
using System;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.DAL.Repositories;

namespace Pelmeto.Mitemex.BL.Controllers.BaseControllers
{
	/// <summary>
	/// Base detail controller for a detail controller
	/// </summary>
	public abstract class BaseDetailController : IDisposable
	{
		/// <summary>
		/// Gets the list containing all media to be put in the carousel at the top of the detail screen
		/// </summary>
		/// <value>The media list.</value>
		public abstract IEnumerable<BaseMediaVO> MediaList
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is updating.
		/// </summary>
		/// <value><c>true</c> if this instance is updating; otherwise, <c>false</c>.</value>
		public virtual bool IsUpdating
		{
			get;
			protected set;
		}

		/// <summary>
		/// Gets the top title to be put on top of a detail screen
		/// </summary>
		/// <value>The top title.</value>
		public abstract string TopTitle
		{
			get;
		}

		/// <summary>
		/// Gets the tB arbutton list for Tabbed detail controllers.
		/// </summary>
		/// <value>The tabbar button list.</value>
		public virtual IList<TabBarButtonVO> TabBarButtonList
		{
			get
			{
				return new List<TabBarButtonVO>();
			}
		}

		protected AppController _appController;

		/// <summary>
		/// The **protected** mitemex service access controller to manage the service accesses
		/// </summary>
		protected MitemexServiceAccess _mitemexServiceAccess;

		protected UserController _userController;
		protected GeneralRepository _generalRepository;
		protected bool canUpdateData = true;

		public delegate void ShowMediaFullScreenDelegate(BaseMediaVO media);

		public event ShowMediaFullScreenDelegate ShowMediaFullScreenEvent;

		/// <summary>
		/// Subscribes to the shared user settings event; Dispose must run to remove this
		/// subscription.
		/// </summary>
		public BaseDetailController()
		{
			_appController = AppController.Instance;
			_mitemexServiceAccess = MitemexServiceAccess.Instance;

			_userController = UserController.Instance;
			_generalRepository = new GeneralRepository();

			// The handler here does nothing; subclasses override it to react to changed settings.
			_userController.UserSettingsUpdatedEvent += userSettingsUpdatedHandler;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
		protected virtual bool IsDisposed
		{
			get;
			private set;
		}

		/// <summary>
		/// Loads the detailled movie info.
		/// </summary>
		/// <param name="baseObject">Object to load.</param>
		public abstract void LoadDetailledInfo(object baseObject);

		/// <summary>
		/// Releases all resource used by the <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/> object.
		/// </summary>
		/// <remarks>Call <see cref="Dispose"/> when you are finished using the
		/// <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/>. The
		/// <see cref="Dispose"/> method leaves the <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/> in an unusable state. After
		/// calling <see cref="Dispose"/>, you must release all references to the
		/// <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/> so the garbage collector can reclaim the memory that the
		/// <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/> was occupying.</remarks>
		public virtual void Dispose()
		{
			// Unsubscribes first, then blocks further data updates through canUpdateData, and
			// marks the instance as disposed.
			if (_userController != null)
			{
				_userController.UserSettingsUpdatedEvent -= userSettingsUpdatedHandler;
			}
			canUpdateData = false;
			IsDisposed = true;
		}

		public virtual void ShowMediaFullScreen(BaseMediaVO media)
		{
			// The event is raised on the UI thread; with no subscriber the call does nothing.
			_appController.UIThreadDispatcher.Invoke(() => {
				if (ShowMediaFullScreenEvent != null) {
					ShowMediaFullScreenEvent.Invoke (media);
			
				}
			});
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseDetailController"/>.</returns>
		public override string ToString()
		{
			// Reads the abstract MediaList and TopTitle, so it depends on the subclass returning
			// values at this point.
			return string.Format("[BaseDetailController: IsUpdating={0}, MediaList={1}, TopTitle={2}]", IsUpdating, MediaList, TopTitle);
		}

		protected virtual void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
		{

		}
	}
}
