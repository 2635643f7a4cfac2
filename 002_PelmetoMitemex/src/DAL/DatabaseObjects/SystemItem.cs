/*
 * Key/value row for tblSystem, with the columns systemKey and systemValue. The constructors build
 * an empty row, a key-only row whose Value stays null, or a full pair. tblName, KeyName and
 * ValueName report those same names to IDatabaseObject users. No primary key or unique constraint
 * is declared on Key in this type.
 */
using SQLite;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.Mitemex.DAL.DatabaseObjects
{
    [Table("tblSystem")]
    public class SystemItem : IDatabaseObject
    {
        #region Constructors

        public SystemItem()
        {
        }

        public SystemItem(string key)
        {
            Key = key;
        }

        public SystemItem(string key, string value)
        {
            Key = key;
            Value = value;
        }
        #endregion

        public string tblName => "tblSystem";
        public string KeyName => "systemKey";
        public string ValueName => "systemValue";

        #region Properties

        [Column("systemKey")]
        public string Key { get; set; }

        [Column("systemValue")]
        public string Value { get; set; }

        #endregion
    }
}
