/*
 * Loads the user-adjustable settings for the current language and country and keeps either the
 * notification-only view or the general view. It writes the user's choices back as system values.
 * Callers construct it, optionally in notification mode, subscribe to SettingsLoadedEvent, then
 * call ChangeListSetting or ChangeBoolSetting. A list change to country or language can log the
 * user out, restart the app and reset URLs. ClearImageCache deletes cached images on a pool thread
 * and reports completion through ImageCacheClearedEvent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Settings;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.Utils;
using static System.BzLogging;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class AppSettingsController : BaseDetailController
    {
        #region --- Delegated Events ---

        /// <summary>
        /// Receives the filtered list each time it is published, both after loading and after a
        /// list setting change.
        /// </summary>
        public delegate void SettingsLoadedDelegate(ICollection<SettingsGroupVO> settingsList);
        public delegate void ImageCacheClearedDelegate();

        #endregion

        #region --- Properties ---
        /// <summary>
        /// Fixed at construction; it chooses which part of the settings LoadDetailledInfo keeps and
        /// which title TopTitle shows.
        /// </summary>
        public bool OnlyNotifications { get; private set; }

        public ICollection<SettingsGroupVO> SettingsList { get; private set; }

        public override IEnumerable<BaseMediaVO> MediaList => null;

        /// <summary>
        /// Both branches read a copy text and upper-case it, so the title follows the current
        /// language.
        /// </summary>
        public override string TopTitle => OnlyNotifications ? _appController.GetCopy("NOTIFICATION_SETTINGS_TITLE").ToUpper() : _appController.GetCopy("APPLIATION_SETTINGS_TITLE").ToUpper();

        #endregion

        #region --- Variables ---

        public event ImageCacheClearedDelegate ImageCacheClearedEvent;
        public event SettingsLoadedDelegate SettingsLoadedEvent;
        #endregion

        public AppSettingsController()
        {
            // Runs inside the constructor, before any handler can subscribe, so this first load
            // never raises SettingsLoadedEvent; read SettingsList directly afterwards.
            LoadDetailledInfo();
        }

        public AppSettingsController(bool isOnlyNotifications)
        {
            // Must be set before loading, since the filter in LoadDetailledInfo reads it.
            OnlyNotifications = isOnlyNotifications;
            LoadDetailledInfo();
        }

        public override void LoadDetailledInfo(object baseObject = null)
        {
			// Fetches the full list on every call and then narrows it: settings with ParentId 3 go
			// to the notification view and all others to the general view, so the two views never
			// overlap.
			SettingsList = _generalRepository.GetAllAdjustableSettings(_appController.Language, _appController.Country).ToList();
			if (OnlyNotifications)
			{
				SettingsList = SettingsList.Where(x => x.ParentId == 3).ToList();
			}
			else
			{
				SettingsList = SettingsList.Where(x => x.ParentId != 3).ToList();
			}

			if (SettingsLoadedEvent != null) {
                SettingsLoadedEvent(SettingsList);
            }
        }

        /// <summary>
        /// Clears the image cache in a background thread.
        /// </summary>
        public void ClearImageCache()
        {
            // The delete and the completion event both run on a thread-pool worker, so the method
            // returns before deletion finishes and ImageCacheClearedEvent handlers run off the
            // caller's thread.
            ThreadPool.QueueUserWorkItem(delegate(object w) {
                var fileHelper = new FileHelper();
                fileHelper.DeleteFolderContent("Mitemex/Images");
                if (ImageCacheClearedEvent != null)
                {
                    ImageCacheClearedEvent();
                }
            });
        }

        /// <summary>
        /// Change the setting for a certain setting.
        /// Can trigger an app restart when country or language changes.
        /// </summary>
        /// <param name="setting">Setting.</param>
        /// <param name="selectedValue">Selected value.</param>
        public void ChangeListSetting(BaseSettingVO setting, string selectedValue)
        {
            if (setting.Type == SettingsTypeEnum.LIST)
            {
                // Without a connection nothing is saved and only the no-internet popup is shown,
                // yet the event at the end still republishes the unchanged list.
                if (_appController.InternetStatus)
                {
                    var listSetting = setting as ListSettingVO;
                    // The value is stored as a one-based position in SettingsItems: with items A,
                    // B, C, choosing B saves 2, and a value not in the list gives IndexOf -1 and
                    // so 0.
                    listSetting.SelectedValue = selectedValue;

                    // Convert string to index value
                    int indexValue = listSetting.SettingsItems.ToList().IndexOf(selectedValue) + 1;

                    // Setting country or language value could require special actions
                    bool changeLngCat = false;
                    // A country change logs the user out only when the app controller reports that
                    // this index requires a language and country change; otherwise the value is
                    // just saved.
                    if (setting.SettingsKey == "AppCountry")
                    {
                        if (_appController.MustChangeLanguageAndCountry(indexValue.ToString()))
                        {
                            _userController.Logout(true);
                            changeLngCat = true;
                        }
                    }
                    else if (setting.SettingsKey == "AppLanguage")
                    {
                        // CheckIndexFromSettings may rewrite indexValue through its out parameter,
                        // so the saved value can differ from the position computed above.
                        changeLngCat =
                            _appController.Language.CheckIndexFromSettings(_appController.Country, indexValue, out indexValue);
                    }

                    // Saved before the restart and URL reset below, which run only when
                    // changeLngCat is true.
                    _appController.SaveSystemValue(setting.SettingsKey, indexValue.ToString());

                    if (changeLngCat)
                    {
                        AppController.Instance.InvokeAppRestart();
                    }

                    // Both branches clear the stored Wikitude timestamp and reset URLs with all
                    // four flags set; only the language branch also does a base logout, whereas
                    // the country path logged out earlier.
                    if (setting.SettingsKey == "AppCountry" && changeLngCat)
                    {
                        _appController.SaveSystemValue("WikitudeUpdatedTimestamp", null);
                        _appController.ResetUrls(true, true, true, true);
                    }
                    else if (setting.SettingsKey == "AppLanguage" && changeLngCat)
                    {
                        _appController.SaveSystemValue("WikitudeUpdatedTimestamp", null);
                        _userController.BaseLogout();
                        _appController.ResetUrls(true, true, true, true);
                    }
                }
                else
                {
                    _appController.DisplayNoInternetPopup();
                }
            }

            // Fires on every call, including for non-list settings and in the offline case.
            if (SettingsLoadedEvent != null)
            {
                SettingsLoadedEvent(SettingsList);
            }
        }

		/// <summary>
		/// Changes Setting with bool as it only has two setting
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="val"></param>
	    public void ChangeBoolSetting(BaseSettingVO setting, bool val)
		{
			// A bool setting is saved as "1" or "0" and returns without raising
			// SettingsLoadedEvent; only a setting of another type reaches the event below, and
			// nothing is saved for it.
			if (setting.Type == SettingsTypeEnum.BOOL)
			{
				_appController.SaveSystemValue(setting.SettingsKey, val ? "1" : "0");
				return;
			}

			if (SettingsLoadedEvent != null)
			{
				SettingsLoadedEvent(SettingsList);
			}
		}
    }
}
