/*
 * Row type for tblTutorial describing one tutorial page, identified by tutEnum and page, with a
 * title, title icon, description, icon size and indication direction. Each lowercase property maps
 * to a column of the same name, and no key column is declared.
 */
using SQLite;

namespace Pelmeto.Mitemex.DAL.DatabaseObjects
{
    [Table("tblTutorial")]
    public class TutorialItem
    {
        #region Properties

        [Column("tutEnum")]
        public int tutEnum { get; set; }

        [Column("page")]
        public int page { get; set; }

        [Column("titleIcon")]
        public string titleIcon { get; set; }

        [Column("title")]
        public string title { get; set; }

        [Column("description")]
        public string description { get; set; }

        [Column("iconSize")]
        public int iconSize { get; set; }

        [Column("indicationDirection")]
        public int indicationDirection { get; set; }

        #endregion
    }
}
