/*
 * Replaces the stored people with a given collection: SavePeople empties the person table, then
 * inserts each item through SavePerson inside one transaction that it commits at the end.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    public class PeopleRepository : MitemexPelmetoDatabaseRepository
    {
        public void SavePeople(IEnumerable<BaseActorDirectorVO> people)
        {
            // A null or empty collection returns at once, leaving the existing rows in place.
            if (people != null && people.Any())
            {
                Database.ClearTableContents<DBPerson>();
                Database.BeginTransaction();

                foreach (BaseActorDirectorVO p in people)
                {
                    SavePerson(p);
                }

                Database.CommitTransaction();
            }
        }

        public void SavePerson(BaseActorDirectorVO person)
        {
            Database.InsertDefaultObject(new DBPerson(person));
        }
    }
}
