using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Extensions
{
    /// <summary>
    /// DBUser extensions.
    /// </summary>
    public static class DBUserExtensions
    {
        /// <summary>
        /// Converts a Pelmeto.Mitemex.DAL.DatabaseObjects.DBUserInfo instance to a Pelmeto.Mitemex.BL.VO.UserVO instance.
        /// </summary>
        /// <param name="dBUser"> The Pelmeto.Mitemex.DAL.DatabaseObjects.DBUserInfo instance to convert.</param>
        /// <returns> The resulted Pelmeto.Mitemex.BL.VO.UserVO instance.</returns>
        public static UserVO ToUserVO(this DBUserInfo dBUser)
        {
            // A null record gives a null result instead of an exception.
            if (dBUser == null)
            {
                return null;
            }

            // The constructor arguments go in the order Uid, Sid, FirstName, LastName, Email,
            // TheaterId.
            UserVO userInfo = new UserVO(dBUser.Uid, dBUser.Sid, dBUser.FirstName, dBUser.LastName ,dBUser.Email, dBUser.TheaterId);
            return userInfo;
        }
    }
}
