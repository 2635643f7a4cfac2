/*
 * Supplies the profile screen's text and option list to the shared link-controller base: a
 * localized upper-case top title, the signed-in user's name and e-mail, and a fixed set of five
 * change options. Name and e-mail become empty strings when the user controller returns null or
 * empty, so the view never gets null from them.
 */
using System.Collections.Generic;
using Android.Content;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class MyProfileDetailController : BaseMymitemexLinkController
    {
        #region Constructor

        public MyProfileDetailController()
        {

        }
        #endregion

        #region Inherited Properties

        public override string TopTitle => _appController.GetCopy("MY_KINE_MY_PROFILE").ToUpper();

        public override string Title
        {
             get
            {
                // A null name and an empty name both give an empty title.
                string userName = _userController.UserName;
                if(!string.IsNullOrEmpty(userName))
                {
                    return userName;
                }

                return "";
            }
        }

        public override string LoggedInEmail
        {
             get
            {
                string userEmail = _userController.UserEmail;
                if (!string.IsNullOrEmpty(userEmail))
                {
                    return userEmail;
                }

                return "";
            }
        }

        public override IEnumerable<MyMitemexProfileEnum> EnumList
        {
            get
            {
                // The view gets the options in this order, and a new list is built on every read.
                return new List<MyMitemexProfileEnum>
                {
                    MyMitemexProfileEnum.CHANGE_EMAIL,
                    MyMitemexProfileEnum.CHANGE_PERSONAL,
                    MyMitemexProfileEnum.CHANGE_PASSWORD,
                    MyMitemexProfileEnum.CHANGE_NOTIFICATIONS,
                    MyMitemexProfileEnum.CHANGE_PREFERENCES
                };
            }
        }
        #endregion
    }
}
