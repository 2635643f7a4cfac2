using Pelmeto.Mitemex.BL.VO.BaseVO;
using System.Collections.Generic;
using System;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Controllers.BaseControllers
{
    /// <summary>
    /// Base overview controller.
    /// </summary>
	public abstract class BaseOverviewController : IDisposable, IGotoDetail
    {
		protected AppController _appController;
		protected UserController _userController;
		protected GeneralRepository pe;

		/// <summary>
		/// Delegate to detail method signature
		/// </summary>
		public delegate void GoToDetailDelegate(BaseDetailController controller);

		/// <summary>
		/// Delegate to DataCollectionCollectedEvent signature
		/// </summary>
		public delegate void DataCollectionCollectedDelegate(IEnumerable<BaseCollectionVO> dataList);

		/// <summary>
		/// Occurs when user destinated to detail view.
		/// </summary>
		public event GoToDetailDelegate GoToDetailEvent;

		/// <summary>
		/// Occurs when data collection collected.
		/// </summary>
		public event DataCollectionCollectedDelegate DataCollectionCollectedEvent;

        /// <summary>
        /// Constructors initialising the user controller & appcontroller and user settings event
        /// </summary>
        public BaseOverviewController()
        {
			_appController = AppController.Instance;
			_userController = UserController.Instance;
            // Each overview controller opens its own repository, and Dispose leaves it open.
            pe = new GeneralRepository();
            // Subscribes to the shared user controller's settings event; Dispose removes the
            // subscription.
            _userController.UserSettingsUpdatedEvent += userSettingsUpdatedHandler;
        }

        /// <summary>
        /// Basecollection list property
        /// </summary>
		public virtual IEnumerable<BaseCollectionVO> BaseCollectionList
		{
            get; protected set;
        }

        /// <summary>
        /// Checks if the controller must reload before going to the Overview
        /// </summary>
        /// <value><c>true</c> if the controller has to reload before going to the Overview; otherwise, <c>false</c>.</value>
        public virtual bool MustReloadOnSight
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the top title.
        /// </summary>
        /// <value>The top title.</value>
        public abstract string TopTitle {
            get;
        }

        /// <summary>
        /// Releases all resource used by the <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseOverviewController"/> object.
        /// </summary>
        /// <remarks>Call <see cref="Dispose"/> when you are finished using the
        /// <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseOverviewController"/>. The
        /// <see cref="Dispose"/> method leaves the <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseOverviewController"/> in an unusable state. After
        /// calling <see cref="Dispose"/>, you must release all references to the
        /// <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseOverviewController"/> so the garbage collector can reclaim the memory that the
        /// <see cref="Pelmeto.Mitemex.BL.Controllers.BaseControllers.BaseOverviewController"/> was occupying.</remarks>
        public virtual void Dispose()
        {
            BaseCollectionList = null;
            _userController.UserSettingsUpdatedEvent -= userSettingsUpdatedHandler;
        }

        /// <summary>
        /// Collects all data.
        /// </summary>
        protected virtual void collectAllData()
		{
            BzLogging.Log("hierzo", "DEBUG", false, false);

			// MustReloadOnSight is cleared only when a listener actually receives the data; with
			// no listener the reload stays pending.
			_appController.UIThreadDispatcher.Invoke(() => 
				{
					if (DataCollectionCollectedEvent != null)
					{
                        MustReloadOnSight = false;
                        DataCollectionCollectedEvent.Invoke(BaseCollectionList);
					}
				});
		}

		protected virtual void onDetailControllerCreated(BaseDetailController controller)
		{
			_appController.UIThreadDispatcher.Invoke(() => 
				{
					if (GoToDetailEvent != null)
					{
						GoToDetailEvent.Invoke(controller);
					}
				});
		}

        /// <summary>
        /// Users the settings updated handler.
        /// </summary>
        /// <param name="subfilterEnumVal">Subfilter enum value.</param>
        protected virtual void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
        {
            // Set before collecting, so the flag stays true unless a listener receives the new
            // data.
            MustReloadOnSight = true;

            // If the user has logged in or out, we should reload all items in all collections.
            collectAllData();
        }

        /// <summary>
        /// Tapped on the row method for the overview tableview.
        /// </summary>
        /// <param name="item">Item.</param>
        public abstract void GoToDetail(BaseCollectionVO item);
	}
}
