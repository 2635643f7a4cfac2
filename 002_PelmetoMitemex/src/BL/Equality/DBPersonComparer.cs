/*
 * Treats two DBPerson records as equal when their Id values match, whatever their other fields
 * hold.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.Equality
{
    public class DBPersonComparer : EqualityComparer<DBPerson>
    {
        public override bool Equals(DBPerson x, DBPerson y)
        {
            if (x.Id == y.Id)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every object hashes to 0, so hashed collections compare all items through Equals on Id.
        /// </summary>
        public override int GetHashCode(DBPerson obj)
        {
            return 0;
        }
    }
}
