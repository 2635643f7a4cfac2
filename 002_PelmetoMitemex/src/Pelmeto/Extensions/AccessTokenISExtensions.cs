using static Pelmeto.Mitemex.SAL.MitemexServiceAccess;

namespace Pelmeto.Extensions
{
    /// <summary>
    /// Json (interservice) to Access token extensions.
    /// </summary>
    public static class AccessTokenISExtensions
    {
        /// <summary>
        /// Converts a Pelmeto.Mitemex.SAL.MitemexServiceAccess.AccessTokenIS instance to a Pelmeto.Mitemex.SAL.MitemexServiceAccess.AccessToken instance.
        /// </summary>
        /// <param name="accessTokenIS"> The Pelmeto.Mitemex.SAL.MitemexServiceAccess.AccessTokenIS instance to convert.</param>
        /// <returns> The resulted Pelmeto.Mitemex.SAL.MitemexServiceAccess.AccessToken instance.</returns>
        public static AccessToken ToAccessToken(this AccessTokenIS accessTokenIS)
        {
            // Copies the four token values one by one; a member added to both types must also be
            // added here to be carried over.
            AccessToken userInfo = new AccessToken()
            {
                token = accessTokenIS.token,
                id_token = accessTokenIS.id_token,
                expires_in = accessTokenIS.expires_in,
                refresh_token = accessTokenIS.refresh_token
            };
            return userInfo;
        }
    }
}
