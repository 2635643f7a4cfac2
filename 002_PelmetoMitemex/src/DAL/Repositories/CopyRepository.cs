/*
 * Stores copy text in the local database: GetCopy reads one entry by key, and
 * InsertOrUpdateAllCopy writes a batch of settings as copy entries.
 */
using System;
using System.Collections.Generic;
using Pelmeto.BL.Interfaces;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.BL.VO;
using Android.Runtime;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    /// <summary>
    /// Copy repository class
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class CopyRepository : MitemexPelmetoDatabaseRepository
    {
        #region GetCopy

        public string GetCopy(string key)
        {
            CopyItem copy = Database.GetItem<CopyItem>(new CopyItem(key));
            string value = "";
            if (copy != null)
            {
                value = copy.Value;
            }

            // A missing row and an empty stored value end alike: the key is logged and an empty
            // string is returned, so the result is never null.
            if (string.IsNullOrEmpty(value))
            {
                key.Log("COPY NOT EXISTING");
                return "";
            }
            return value;
        }

        #endregion

        #region SaveAll

        public void InsertOrUpdateAllCopy(IList<SettingVO> copyItems)
        {
            // All writes share one transaction; an empty list begins and commits with nothing
            // written.
            Database.BeginTransaction();
            foreach (var item in copyItems)
            {
                Database.InsertOrReplaceItem(new CopyItem(item));
            }

            Database.CommitTransaction();
        }
        #endregion
    }
}
