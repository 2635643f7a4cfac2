/*
 * Treats two DBGenreAlternativeImage records as equal when their Id values match, ignoring every
 * other field.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.Equality
{
    public class DBGenreComparer : EqualityComparer<DBGenreAlternativeImage>
    {
        public override bool Equals(DBGenreAlternativeImage x, DBGenreAlternativeImage y)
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
        /// Returns 0 for every object, so hashed collections place all items together and let
        /// Equals on Id decide.
        /// </summary>
        public override int GetHashCode(DBGenreAlternativeImage obj)
        {
            return 0;
        }
    }
}
