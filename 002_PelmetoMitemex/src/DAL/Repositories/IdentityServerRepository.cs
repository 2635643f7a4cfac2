/*
 * Singleton repository for the access token the identity server code stores. StoreAccessToken
 * empties the AccessToken table before inserting, so only the newest token stays stored. ClearData
 * hands removal to the database's ClearAccessTokenDB. The eagerly built static field gives every
 * caller the same instance.
 */
using static Pelmeto.Mitemex.SAL.MitemexServiceAccess;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    /// <summary>
    /// This repository will handle all calls to the database that the identity server needs
    /// </summary>
    public class IdentityServerRepository : MitemexPelmetoDatabaseRepository
    {
        #region Singleton

        private static readonly IdentityServerRepository _instance = new IdentityServerRepository();

        private IdentityServerRepository()
        {
        }

        public static IdentityServerRepository Instance => _instance;

        #endregion

        public void StoreAccessToken(AccessToken accessToken)
        {
            // Clearing first keeps a single token row; skipping this step would let older tokens
            // pile up next to the new one.
            Database.ClearTableContents<AccessToken>();
            Database.InsertDefaultObject(accessToken);
        }

        public void ClearData()
        {
            Database.ClearAccessTokenDB();
        }
    }
}
