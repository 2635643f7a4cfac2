using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Controllers.BaseControllers
{
	public abstract class BaseMymitemexLinkController : BaseDetailController, IGotoDetail
	{
		/// <summary>
		/// Gets the enumerable of MyMitemexProfileEnums used. This will be used to generate the MyProfileOptionsList
		/// </summary>
		public abstract IEnumerable<MyMitemexProfileEnum> EnumList { get; }

		public override IEnumerable<BaseMediaVO> MediaList => null;

		public delegate void GoToDetailDelegate(BaseDetailController controller);
		public delegate void GoToUrlDelegate(string url);

		public event GoToUrlDelegate GoToUrlEvent;
		public event GoToDetailDelegate GoToPreferencesEvent;
		public event GoToDetailDelegate GoToSettingsEvent;

		/// <summary>
		/// Builds the options list during construction, so EnumList and the repository must already
		/// work before any subclass constructor body runs.
		/// </summary>
		public BaseMymitemexLinkController() : base()
		{
			LoadDetailledInfo(null);
		}

		/// <summary>
		/// Gets the top title
		/// </summary>
		/// <value>The top title.</value>
		public abstract string Title {
			get;
		}

		/// <summary>
		/// Gets the logged in email. Returns empty string if not logged in.
		/// </summary>
		/// <value>The logged in email.</value>
		public abstract string LoggedInEmail
		{
			get;
		}

		/// <summary>
		/// Gets the MyProfileOptionsList which is the list of profile items (enum option, label, url)
		/// </summary>
		/// <value>The list.</value>
		public IList<BaseCollectionVO> MyProfileOptionsList
		{
			get;
			protected set;
		}

        /// <summary>
        /// Indicates if the Banner with the LoggedIn information should be shown
        /// </summary>
        /// <value><c>true</c> if show logged in banner; otherwise, <c>false</c>.</value>
        public virtual bool ShowLoggedInBanner
        {
            get
            {
                return _userController.IsLoggedIn;
            }
        }
        
        /// <summary>
        /// Loads the detailled information for the View
        /// </summary>
        /// <param name="baseObject">Base object.</param>
        public override void LoadDetailledInfo(object baseObject)
		{
			// Replaces the list on every call instead of appending to it.
			MyProfileOptionsList = new List<BaseCollectionVO>();

			int indexCounter = 0;
			foreach (MyMitemexProfileEnum enumVal in EnumList)
			{
				string url = "";
				// Enum values without a case, such as preferences or notifications, get an empty
				// url and are handled in GoToDetail instead.
				switch (enumVal)
				{
				case MyMitemexProfileEnum.CHANGE_EMAIL:
					url = getUrl("change_email");
					break;
				case MyMitemexProfileEnum.CHANGE_PERSONAL:
					url = getUrl("my_mitemex");
					break;
				case MyMitemexProfileEnum.CHANGE_PASSWORD:
					url = getUrl("change_password");
					break;
				case MyMitemexProfileEnum.GO_TO_USE_TERMS:
					url = getUrl("terms");
					break;
				case MyMitemexProfileEnum.GO_TO_PRIVACY_POLICY:
					url = getUrl("privacy");
					break;
				case MyMitemexProfileEnum.GO_TO_SALESTERMS:
					url = getUrl("sales");
					break;
				}

				// CHANGE_PREFERENCES is left out of the list even when EnumList contains it.
				if (enumVal != MyMitemexProfileEnum.CHANGE_PREFERENCES)
				{
					// The label is looked up under the copy key "KINE_" followed by the enum name,
					// so renaming an enum member changes its key.
					MyProfileOptionsList.Add(new MyMitemexProfileItemVO(indexCounter++, _appController.GetCopy("KINE_" + enumVal.ToString()), enumVal, url));
				}
			}
		}

		/// <summary>
		/// Called when user clicked on an item of the tableview anywhere
		/// </summary>
		/// <param name="item">Item.</param>
		public void GoToDetail(BaseCollectionVO item)
		{
			// Relies on enum order: values from CHANGE_PREFERENCES upwards open in-app screens,
			// and lower values open their url. An item that is not a MyMitemexProfileItemVO
			// throws here.
			if ((int)(item as MyMitemexProfileItemVO).EnumVal >= (int)MyMitemexProfileEnum.CHANGE_PREFERENCES)
			{
				if ((item as MyMitemexProfileItemVO).EnumVal == MyMitemexProfileEnum.CHANGE_PREFERENCES)
				{
					if (GoToPreferencesEvent != null)
					{
						GoToPreferencesEvent.Invoke(new PreferencesDetailController());
					}
				}
				else if ((item as MyMitemexProfileItemVO).EnumVal == MyMitemexProfileEnum.CHANGE_NOTIFICATIONS)
				{
					if (GoToSettingsEvent != null)
					{
						GoToSettingsEvent.Invoke(new AppSettingsController(isOnlyNotifications:true));
					}
				}
			}
			else
			{
				// Go to WebView
				if (GoToUrlEvent != null) {
					GoToUrlEvent.Invoke ((item as MyMitemexProfileItemVO).Url);
				}
			}
		}

		private string getUrl(string constant)
		{
			// The repository path is appended to the base url before the UTM tags are added.
			return _appController.AddUtmTags (_appController.BaseUrl + _generalRepository.GetUrl(constant));
		}
	}
}
