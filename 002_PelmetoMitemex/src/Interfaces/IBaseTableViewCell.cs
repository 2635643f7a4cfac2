/*
 * Cell contract: a background color, SetData with an untyped object, the cell's row and section,
 * and the next cell's type string.
 */
using Android.Graphics;

namespace Pelmeto.Mitemex.Interfaces
{
    public interface IBaseTableViewCell
    {
        Color BackgroundColor { get; set; }

        void SetData(object data);
        void CellPosition(int row, int section);
        void NextCellType(string type);
    }
}
