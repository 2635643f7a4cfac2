using Pelmeto.Mitemex.BL.VO;
using System;

namespace Pelmeto.Extensions
{
    /// <summary>
    /// Json (interservice) to user information extensions.
    /// </summary>
    public static class UserInfoISExtensions
    {
        /// <summary>
        /// Converts a Pelmeto.Mitemex.BL.VO.UserInfoIS instance to a Pelmeto.Mitemex.BL.VO.UserVO instance.
        /// </summary>
        /// <param name="userInfoIS"> The Pelmeto.Mitemex.BL.VO.UserInfoIS instance to convert.</param>
        /// <returns> The resulted Pelmeto.Mitemex.BL.VO.UserVO instance.</returns>
        public static UserVO ToUserVO(this UserInfoIS userInfoIS)
        {
            // Every call makes a new random Uid, so converting the same user twice gives different
            // Uids. The whole Name goes to the first-name slot, and a null Theatre becomes "".
            UserVO userVO = new UserVO(Guid.NewGuid().ToString(), string.Empty, userInfoIS.Name, string.Empty, userInfoIS.Email, userInfoIS.Theatre ?? string.Empty);
            return userVO;
        }
    }
}
