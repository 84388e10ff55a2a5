// Stands in for FarPoint Spread for Windows Forms: the data of the events FpSpread raises (FarPoint.Win.Spread).
using System;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    /// <summary>A click on a cell or on a column header cell.</summary>
    public sealed class CellClickEventArgs : EventArgs
    {
        public readonly MouseButtons Button;
        public readonly bool ColumnHeader;
        public readonly int Row;
        public readonly int Column;

        internal CellClickEventArgs(MouseButtons button, bool columnHeader, int row, int column)
        {
            Button = button;
            ColumnHeader = columnHeader;
            Row = row;
            Column = column;
        }
    }

    /// <summary>The active cell moved to another cell.</summary>
    public sealed class EnterCellEventArgs : EventArgs
    {
    }

    /// <summary>An edit of a cell was committed.</summary>
    public sealed class ChangeEventArgs : EventArgs
    {
        public readonly int Row;
        public readonly int Column;

        internal ChangeEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }
    }

    /// <summary>The text in a cell's editor changed.</summary>
    public sealed class EditorNotifyEventArgs : EventArgs
    {
    }

    /// <summary>A hyperlink cell was clicked.</summary>
    public sealed class HyperLinkClickedEventArgs : EventArgs
    {
    }

    /// <summary>Typed text was refused by the cell's type and the edit was dropped.</summary>
    public sealed class ErrorEventArgs : EventArgs
    {
    }
}
