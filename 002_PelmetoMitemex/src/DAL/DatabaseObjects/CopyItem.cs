/*
 * Row type for tblCopy, keyed by copyKey, that inherits its other columns and its SettingVO
 * mapping from BaseSystemItem. The tblName, KeyName and ValueName properties report the table and
 * column names to IDatabaseObject users, with the value column fixed to copyValue_nl. The Preserve
 * attribute keeps every member from being linked away in Android builds.
 */
using Android.Runtime;
using Pelmeto.Mitemex.BL.VO;
using SQLite;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.Mitemex.DAL.DatabaseObjects
{
    [Android.Runtime.Preserve(AllMembers = true)]
    [Table("tblCopy")]
    public class CopyItem : BaseSystemItem, IDatabaseObject
    {
        #region Properties

        [Unique]
        [Column("copyKey")]
        [PrimaryKey]
        public string Key { get; set; }

        public string tblName => "tblCopy";

        public string KeyName => "copyKey";

        public string ValueName => "copyValue_nl";

        #endregion

        #region Constructors

        public CopyItem()
        {
        }

        public CopyItem(string key)
        {
            Key = key;
        }

        public CopyItem(SettingVO copyVO)
            : base(copyVO)
        {
            // The base constructor maps the rest of the setting first; only the key is set here.
            Key = copyVO.Key;
        }

        #endregion
    }

}
