// Stands in for FarPoint Spread for Windows Forms: cell ranges (FarPoint.Win.Spread.Model) and the edit in progress (FarPoint.Win.Spread.UndoRedo).
namespace FarPoint.Win.Spread.Model
{
    /// <summary>A block of cells: first row and column and how many of each.</summary>
    public sealed class CellRange
    {
        public readonly int Row;
        public readonly int Column;
        public readonly int RowCount;
        public readonly int ColumnCount;

        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        internal bool Contains(int row, int column)
        {
            return row >= Row && row < Row + RowCount && column >= Column && column < Column + ColumnCount;
        }
    }
}

namespace FarPoint.Win.Spread.UndoRedo
{
    /// <summary>The cell being edited and its text when the edit began: committing unchanged text changes nothing.</summary>
    internal sealed class PendingEdit
    {
        internal readonly SheetView Sheet;
        internal readonly int Row;
        internal readonly int Column;
        internal readonly string OriginalText;

        internal PendingEdit(SheetView sheet, int row, int column)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
            OriginalText = sheet.Cells[row, column].Text;
        }
    }
}
