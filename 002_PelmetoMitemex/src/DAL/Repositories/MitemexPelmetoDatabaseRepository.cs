/*
 * Base for the app's repositories, binding the shared database layer to this app's controller and
 * exposing the local database through a cast. Its one helper turns database person rows into view
 * objects, flagging each one the current user has marked as a favorite actor or director.
 */
using Pelmeto.BL.Controllers;
using Pelmeto.BL.Interfaces;
using Pelmeto.DAL;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Equality;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.DL;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    /// <summary>
    /// Base for Mitemex repositories. It links the app controller and the local database.
    /// </summary>
    public class MitemexPelmetoDatabaseRepository : BaseDatabaseRepository
    {
        /// <summary> Gets the base application controller. </summary>
        /// <value> The base application controller. </value>
        protected override BaseAppController _baseAppController => AppController.Instance;

        /// <summary> Gets the database used in Pelmeto.Mitemex. </summary>
        /// <value> The database. </value>
        protected MitemexLocalDB Database { get { return _database as MitemexLocalDB; } }

        #region other function
        protected IEnumerable<BaseActorDirectorVO> formatPeople(IEnumerable<DBPerson> people, int personType)
        {
            IList<BaseActorDirectorVO> tempPeople = new List<BaseActorDirectorVO>();
            // Null or empty input skips all work and returns an empty list, never null.
            if (people != null && people.Any() == true)
            {
                // Duplicates, as judged by DBPersonComparer, are dropped first so each person
                // yields one view object.
                people = people.Distinct(new DBPersonComparer());

                IEnumerable<BaseActorDirectorVO> userFavoritesPeople = null;

                // Only 1 selects favorite actors; every other value, such as 2 or 0, falls back to
                // favorite directors.
                switch (personType)
                {
                    case 1:
                        userFavoritesPeople = UserController.Instance.FavoriteActors;
                        break;
                    default:
                        userFavoritesPeople = UserController.Instance.FavoriteDirectors;
                        break;
                }

                foreach (DBPerson person in people)
                {
                    // A person counts as a favorite when some favorite's PersonId equals the row's
                    // Id; for example, rows with Ids 7 and 9 checked against favorites holding 9
                    // mark only the second.
                    var favItem = userFavoritesPeople.FirstOrDefault(x => x.PersonId == person.Id);
                    if (favItem != null)
                    {
                        tempPeople.Add(new BaseActorDirectorVO(person, UserController.Instance.CanStoreItemLinkedToAccount, true));
                    }
                    else
                    {
                        tempPeople.Add(new BaseActorDirectorVO(person, UserController.Instance.CanStoreItemLinkedToAccount, false));
                    }
                }
            }
            return tempPeople;
        }
        #endregion
    }
}
