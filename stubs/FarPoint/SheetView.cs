// Stands in for FarPoint Spread for Windows Forms: a sheet (FarPoint.Win.Spread.SheetView) with its cells, rows, columns and column header.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public enum CellHorizontalAlignment
    {
        General,
        Left,
        Center,
        Right
    }

    public enum CellVerticalAlignment
    {
        General,
        Top,
        Center
    }

    public enum NonEmptyItemFlag
    {
        Data
    }

    /// <summary>What is set on one cell; unset parts fall back to the row, then the column.</summary>
    internal sealed class CellData
    {
        public object Value;
        public string Formula;
        public object Tag;
        public string Note;
        public Color BackColor;
        public Color ForeColor;
        public Font Font;
        public IBorder Border;
        public CellHorizontalAlignment HorizontalAlignment;
        public CellVerticalAlignment VerticalAlignment;
        public int TextIndent;
        public int ColumnSpan = 1;
        public int RowSpan = 1;
        public bool? Locked;
        public EditBaseCellType CellType;
    }

    /// <summary>What is set on one row or column.</summary>
    internal sealed class AxisData
    {
        public float? Size;
        public bool Visible = true;
        public bool? Locked;
        public Font Font;
        public Color BackColor;
        public Color ForeColor;
        public CellHorizontalAlignment HorizontalAlignment;
        public CellVerticalAlignment VerticalAlignment;
    }

    /// <summary>The cells of the data area or of the column header: sparse, by row and column.</summary>
    internal sealed class CellArea
    {
        internal readonly SheetView Sheet;
        internal readonly object Owner;
        internal readonly bool IsHeader;
        internal readonly Dictionary<long, CellData> Data = new Dictionary<long, CellData>();
        internal readonly Dictionary<int, AxisData> RowData = new Dictionary<int, AxisData>();
        internal readonly HashSet<long> SpanAnchors = new HashSet<long>();
        internal readonly Cells Cells;
        internal readonly Rows Rows;

        internal CellArea(SheetView sheet, object owner, bool isHeader)
        {
            Sheet = sheet;
            Owner = owner;
            IsHeader = isHeader;
            Cells = new Cells(this);
            Rows = new Rows(this);
        }

        internal static long Key(int row, int column)
        {
            return ((long)row << 32) | (uint)column;
        }

        internal static int RowOf(long key)
        {
            return (int)(key >> 32);
        }

        internal static int ColumnOf(long key)
        {
            return (int)(key & 0xffffffffL);
        }

        internal CellData Find(int row, int column)
        {
            CellData d;
            Data.TryGetValue(Key(row, column), out d);
            return d;
        }

        internal CellData Edit(int row, int column)
        {
            long key = Key(row, column);
            CellData d;
            if (!Data.TryGetValue(key, out d))
            {
                d = new CellData();
                Data[key] = d;
            }
            Sheet.Changed();
            return d;
        }

        internal AxisData FindRow(int row)
        {
            AxisData d;
            RowData.TryGetValue(row, out d);
            return d;
        }

        internal AxisData EditRow(int row)
        {
            AxisData d;
            if (!RowData.TryGetValue(row, out d))
            {
                d = new AxisData();
                RowData[row] = d;
            }
            Sheet.Changed();
            return d;
        }
    }

    /// <summary>The cells of a sheet or of its column header, by row and column.</summary>
    public sealed class Cells
    {
        internal readonly CellArea Area;

        internal Cells(CellArea area)
        {
            Area = area;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(Area, row, column); }
        }

        /// <summary>The SheetView, or the ColumnHeader, these cells belong to.</summary>
        public object Parent
        {
            get { return Area.Owner; }
        }
    }

    /// <summary>One cell; what it shows is worked out from the cell, its row and its column.</summary>
    public sealed class Cell
    {
        private readonly CellArea area;
        private readonly int row;
        private readonly int column;

        internal Cell(CellArea area, int row, int column)
        {
            this.area = area;
            this.row = row;
            this.column = column;
        }

        private CellData Data
        {
            get { return area.Find(row, column); }
        }

        private CellData Edit()
        {
            return area.Edit(row, column);
        }

        private void SetData(Action<CellData> set)
        {
            CellData d = Edit();
            set(d);
            if (!area.IsHeader)
            {
                area.Sheet.DataChanged(row, column, d);
            }
        }

        private AxisData RowData
        {
            get { return area.FindRow(row); }
        }

        private AxisData ColumnData
        {
            get { return area.IsHeader ? null : area.Sheet.FindColumn(column); }
        }

        public Cells Parent
        {
            get { return area.Cells; }
        }

        public Row Row
        {
            get { return new Row(area, row); }
        }

        public Column Column
        {
            get { return new Column(area.Sheet, column); }
        }

        public object Value
        {
            get { CellData d = Data; return d == null ? null : d.Value; }
            set { SetData(d => d.Value = value); }
        }

        /// <summary>The value as the cell's type shows it; setting it parses the text by the cell's type. A header cell shows its column's label until given a text.</summary>
        public string Text
        {
            get
            {
                if (area.IsHeader && Value == null)
                {
                    return Column.Label;
                }
                EditBaseCellType type = CellType;
                return type == null ? SheetView.FormatGeneral(Value) : type.Format(Value);
            }
            set { object parsed = area.IsHeader ? value : SheetView.ParseText(CellType, value); SetData(d => d.Value = parsed); }
        }

        /// <summary>The formula without its leading '='; empty when the cell has none.</summary>
        public string Formula
        {
            get { CellData d = Data; return d == null || d.Formula == null ? string.Empty : d.Formula; }
            set { SetData(d => d.Formula = string.IsNullOrEmpty(value) ? null : value.TrimStart('=')); }
        }

        public object Tag
        {
            get { CellData d = Data; return d == null ? null : d.Tag; }
            set { Edit().Tag = value; }
        }

        public string Note
        {
            get { CellData d = Data; return d == null ? null : d.Note; }
            set { Edit().Note = value; }
        }

        public Color BackColor
        {
            get { return BackColorOf(Data, RowData, ColumnData); }
            set { Edit().BackColor = value; }
        }

        public Color ForeColor
        {
            get { return ForeColorOf(Data, RowData, ColumnData); }
            set { Edit().ForeColor = value; }
        }

        public Font Font
        {
            get { return FontOf(Data, RowData, ColumnData); }
            set { Edit().Font = value; }
        }

        public IBorder Border
        {
            get { CellData d = Data; return d == null ? null : d.Border; }
            set { Edit().Border = value; }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return HorizontalAlignmentOf(Data, RowData, ColumnData); }
            set { Edit().HorizontalAlignment = value; }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { return VerticalAlignmentOf(Data, RowData, ColumnData); }
            set { Edit().VerticalAlignment = value; }
        }

        /// <summary>Indent of the text in pixels.</summary>
        public int TextIndent
        {
            get { CellData d = Data; return d == null ? 0 : d.TextIndent; }
            set { Edit().TextIndent = value; }
        }

        public int ColumnSpan
        {
            get { CellData d = Data; return d == null ? 1 : d.ColumnSpan; }
            set { Edit().ColumnSpan = Math.Max(1, value); UpdateSpan(); }
        }

        internal int RowSpan
        {
            get { CellData d = Data; return d == null ? 1 : d.RowSpan; }
            set { Edit().RowSpan = Math.Max(1, value); UpdateSpan(); }
        }

        /// <summary>A locked cell of a protected sheet cannot be edited.</summary>
        public bool Locked
        {
            get { return LockedOf(Data, RowData, ColumnData); }
            set { Edit().Locked = value; }
        }

        // What a cell shows: what is set on the cell, else on its row, else on its column.

        internal static Color BackColorOf(CellData d, AxisData r, AxisData c)
        {
            return d != null && !d.BackColor.IsEmpty ? d.BackColor : r != null && !r.BackColor.IsEmpty ? r.BackColor : c != null ? c.BackColor : Color.Empty;
        }

        internal static Color ForeColorOf(CellData d, AxisData r, AxisData c)
        {
            return d != null && !d.ForeColor.IsEmpty ? d.ForeColor : r != null && !r.ForeColor.IsEmpty ? r.ForeColor : c != null ? c.ForeColor : Color.Empty;
        }

        internal static Font FontOf(CellData d, AxisData r, AxisData c)
        {
            return d != null && d.Font != null ? d.Font : r != null && r.Font != null ? r.Font : c != null ? c.Font : null;
        }

        internal static CellHorizontalAlignment HorizontalAlignmentOf(CellData d, AxisData r, AxisData c)
        {
            return d != null && d.HorizontalAlignment != CellHorizontalAlignment.General ? d.HorizontalAlignment : r != null && r.HorizontalAlignment != CellHorizontalAlignment.General ? r.HorizontalAlignment : c != null ? c.HorizontalAlignment : CellHorizontalAlignment.General;
        }

        internal static CellVerticalAlignment VerticalAlignmentOf(CellData d, AxisData r, AxisData c)
        {
            return d != null && d.VerticalAlignment != CellVerticalAlignment.General ? d.VerticalAlignment : r != null && r.VerticalAlignment != CellVerticalAlignment.General ? r.VerticalAlignment : c != null ? c.VerticalAlignment : CellVerticalAlignment.General;
        }

        internal static bool LockedOf(CellData d, AxisData r, AxisData c)
        {
            return d != null && d.Locked.HasValue ? d.Locked.Value : r != null && r.Locked.HasValue ? r.Locked.Value : c != null && c.Locked.HasValue && c.Locked.Value;
        }

        public EditBaseCellType CellType
        {
            get
            {
                CellData d = Data;
                return d == null ? null : d.CellType;
            }
            set { Edit().CellType = value; }
        }

        public void ResetText()
        {
            SetData(d => d.Value = null);
        }

        public void ResetFormula()
        {
            SetData(d => d.Formula = null);
        }

        public void ResetBackColor()
        {
            Edit().BackColor = Color.Empty;
        }

        public void ResetFont()
        {
            Edit().Font = null;
        }

        public void ResetForeColor()
        {
            Edit().ForeColor = Color.Empty;
        }

        public void ResetHorizontalAlignment()
        {
            Edit().HorizontalAlignment = CellHorizontalAlignment.General;
        }

        public void ResetVerticalAlignment()
        {
            Edit().VerticalAlignment = CellVerticalAlignment.General;
        }

        private void UpdateSpan()
        {
            CellData d = Data;
            if (d.ColumnSpan > 1 || d.RowSpan > 1)
            {
                area.SpanAnchors.Add(CellArea.Key(row, column));
            }
            else
            {
                area.SpanAnchors.Remove(CellArea.Key(row, column));
            }
        }

        /// <summary>Two Cell objects are equal when they stand for the same cell.</summary>
        public override bool Equals(object obj)
        {
            Cell other = obj as Cell;
            return other != null && other.area == area && other.row == row && other.column == column;
        }

        public override int GetHashCode()
        {
            return (row * 397) ^ column;
        }
    }

    /// <summary>One row of a sheet or of its column header.</summary>
    public sealed class Row
    {
        internal const float DefaultHeight = 20;
        private readonly CellArea area;

        internal Row(CellArea area, int index)
        {
            this.area = area;
            Index = index;
        }

        public int Index { get; private set; }

        public float Height
        {
            get { AxisData d = area.FindRow(Index); return d != null && d.Size.HasValue ? d.Size.Value : DefaultHeight; }
            set { area.EditRow(Index).Size = value; }
        }

        public bool Visible
        {
            get { AxisData d = area.FindRow(Index); return d == null || d.Visible; }
            set { area.EditRow(Index).Visible = value; }
        }

        public bool Locked
        {
            get { AxisData d = area.FindRow(Index); return d != null && d.Locked.HasValue && d.Locked.Value; }
            set { area.EditRow(Index).Locked = value; }
        }

        public Font Font
        {
            get { AxisData d = area.FindRow(Index); return d == null ? null : d.Font; }
            set { area.EditRow(Index).Font = value; }
        }

        public Color BackColor
        {
            get { AxisData d = area.FindRow(Index); return d == null ? Color.Empty : d.BackColor; }
            set { area.EditRow(Index).BackColor = value; }
        }

        public Color ForeColor
        {
            get { AxisData d = area.FindRow(Index); return d == null ? Color.Empty : d.ForeColor; }
            set { area.EditRow(Index).ForeColor = value; }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { AxisData d = area.FindRow(Index); return d == null ? CellHorizontalAlignment.General : d.HorizontalAlignment; }
            set { area.EditRow(Index).HorizontalAlignment = value; }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { AxisData d = area.FindRow(Index); return d == null ? CellVerticalAlignment.General : d.VerticalAlignment; }
            set { area.EditRow(Index).VerticalAlignment = value; }
        }

        public void ResetBackColor()
        {
            area.EditRow(Index).BackColor = Color.Empty;
        }

        /// <summary>The height that shows all of the row's text, wrapped in the cells that wrap.</summary>
        public float GetPreferredHeight()
        {
            float height = 0;
            SheetView sheet = area.Sheet;
            for (int c = 0; c < sheet.ColumnCount; c++)
            {
                CellData d = area.Find(Index, c);
                if (d == null || d.Value == null)
                {
                    continue;
                }
                Cell cell = area.Cells[Index, c];
                string text = cell.Text;
                Font font = cell.Font ?? SheetView.DefaultFont;
                float width = 0;
                for (int s = 0; s < d.ColumnSpan; s++)
                {
                    width += sheet.Columns[c + s].Width;
                }
                width -= 4 + d.TextIndent;
                SizeF size = d.CellType != null && d.CellType.WordWrap && width > 0 ? SheetView.Measure.MeasureString(text, font, (int)width) : SheetView.Measure.MeasureString(text, font);
                height = Math.Max(height, size.Height / d.RowSpan);
            }
            return (float)Math.Ceiling(height) + 2;
        }
    }

    /// <summary>One column of a sheet.</summary>
    public sealed class Column
    {
        internal const float DefaultWidth = 64;
        private readonly SheetView sheet;

        internal Column(SheetView sheet, int index)
        {
            this.sheet = sheet;
            Index = index;
        }

        public int Index { get; private set; }

        /// <summary>The column's letters as formulas name it: A, B, ... Z, AA, ...</summary>
        public string Label
        {
            get { return SheetView.ColumnLabel(Index); }
        }

        public float Width
        {
            get { AxisData d = sheet.FindColumn(Index); return d != null && d.Size.HasValue ? d.Size.Value : DefaultWidth; }
            set { sheet.EditColumn(Index).Size = value; }
        }

        public bool Visible
        {
            get { AxisData d = sheet.FindColumn(Index); return d == null || d.Visible; }
            set { sheet.EditColumn(Index).Visible = value; }
        }
    }

    public sealed class Rows
    {
        private readonly CellArea area;

        internal Rows(CellArea area)
        {
            this.area = area;
        }

        public Row this[int index]
        {
            get { return new Row(area, index); }
        }

        public int Count
        {
            get { return area.IsHeader ? 1 : area.Sheet.RowCount; }
            set { area.Sheet.RowCount = value; }
        }
    }

    public sealed class Columns
    {
        private readonly SheetView sheet;

        internal Columns(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Column this[int index]
        {
            get { return new Column(sheet, index); }
        }

        public int Count
        {
            get { return sheet.ColumnCount; }
        }
    }

    /// <summary>The header above the columns: one row of cells whose text defaults to the column letters.</summary>
    public sealed class ColumnHeader
    {
        internal readonly CellArea Area;

        internal ColumnHeader(SheetView sheet)
        {
            Area = new CellArea(sheet, this, true);
        }

        public Cells Cells
        {
            get { return Area.Cells; }
        }

        public Rows Rows
        {
            get { return Area.Rows; }
        }
    }

    /// <summary>One sheet: its cells, rows, columns, header, protection, active cell and selections.</summary>
    public sealed class SheetView
    {
        internal static readonly Font DefaultFont = Control.DefaultFont;
        internal static readonly Graphics Measure = Graphics.FromImage(new Bitmap(1, 1));

        internal readonly CellArea Area;
        internal readonly Dictionary<int, AxisData> ColumnData = new Dictionary<int, AxisData>();
        internal readonly List<CellRange> Selections = new List<CellRange>();
        internal FpSpread Owner;
        internal int ActiveRowIndex;
        internal int ActiveColumnIndex;
        internal int TopRow;
        internal int LeftColumn;
        private int rowCount = 500;
        private int columnCount = 26;
        private bool counted;
        private bool visible = true;
        private int lastRow = -1;
        private int lastColumn = -1;

        public SheetView(string sheetName)
        {
            SheetName = sheetName;
            Protect = true;
            Area = new CellArea(this, this, false);
            Columns = new Columns(this);
            ColumnHeader = new ColumnHeader(this);
            PrintInfo = new PrintInfo();
        }

        public string SheetName { get; set; }

        /// <summary>A hidden sheet has no tab and is not shown.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Owner != null)
                {
                    Owner.SheetsChanged();
                }
            }
        }

        /// <summary>When set, locked cells cannot be edited.</summary>
        public bool Protect { get; set; }

        /// <summary>When set, formulas are worked out again after each edit.</summary>
        public bool AutoCalculation { get; set; }

        /// <summary>Columns at the left that stay in view when scrolling.</summary>
        public int FrozenColumnCount { get; set; }

        public PrintInfo PrintInfo { get; set; }

        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = Math.Max(0, value); Changed(); }
        }

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = Math.Max(0, value); Changed(); }
        }

        public Cells Cells
        {
            get { return Area.Cells; }
        }

        public Rows Rows
        {
            get { return Area.Rows; }
        }

        public Columns Columns { get; private set; }

        public ColumnHeader ColumnHeader { get; private set; }

        public Cell ActiveCell
        {
            get { return RowCount > 0 && ColumnCount > 0 ? Cells[ActiveRowIndex, ActiveColumnIndex] : null; }
        }

        /// <summary>Moves the active cell; with clearSelection the selection becomes that cell alone.</summary>
        public void SetActiveCell(int row, int column, bool clearSelection)
        {
            ActiveRowIndex = row;
            ActiveColumnIndex = column;
            if (clearSelection)
            {
                Selections.Clear();
                Selections.Add(new CellRange(row, column, 1, 1));
            }
            if (Owner != null)
            {
                Owner.ScrollIntoView(this, row, column);
            }
            Changed();
        }

        public CellRange[] GetSelections()
        {
            return Selections.ToArray();
        }

        /// <summary>The text of a block of cells: columns separated by tabs, rows by line breaks.</summary>
        public string GetClip(int row, int column, int rowCount, int columnCount)
        {
            StringBuilder sb = new StringBuilder();
            for (int r = row; r < row + rowCount; r++)
            {
                if (r > row)
                {
                    sb.Append("\r\n");
                }
                for (int c = column; c < column + columnCount; c++)
                {
                    if (c > column)
                    {
                        sb.Append('\t');
                    }
                    sb.Append(Cells[r, c].Text);
                }
            }
            return sb.ToString();
        }

        /// <summary>Puts text in a cell as if typed: parsed by the cell's type.</summary>
        public void SetText(int row, int column, string text)
        {
            Cells[row, column].Text = text;
        }

        public int GetLastNonEmptyRow(NonEmptyItemFlag flag)
        {
            CountNonEmpty();
            return lastRow;
        }

        public int GetLastNonEmptyColumn(NonEmptyItemFlag flag)
        {
            CountNonEmpty();
            return lastColumn;
        }

        public int NonEmptyRowCount
        {
            get { CountNonEmpty(); return lastRow + 1; }
        }

        public int NonEmptyColumnCount
        {
            get { CountNonEmpty(); return lastColumn + 1; }
        }

        private void CountNonEmpty()
        {
            if (counted)
            {
                return;
            }
            lastRow = -1;
            lastColumn = -1;
            foreach (KeyValuePair<long, CellData> item in Area.Data)
            {
                if (HasData(item.Value))
                {
                    lastRow = Math.Max(lastRow, CellArea.RowOf(item.Key));
                    lastColumn = Math.Max(lastColumn, CellArea.ColumnOf(item.Key));
                }
            }
            counted = true;
        }

        internal static bool HasData(CellData d)
        {
            return d.Formula != null || d.Value != null && !(d.Value is string && ((string)d.Value).Length == 0);
        }

        internal AxisData FindColumn(int column)
        {
            AxisData d;
            ColumnData.TryGetValue(column, out d);
            return d;
        }

        internal AxisData EditColumn(int column)
        {
            AxisData d;
            if (!ColumnData.TryGetValue(column, out d))
            {
                d = new AxisData();
                ColumnData[column] = d;
            }
            Changed();
            return d;
        }

        /// <summary>Keeps the last non-empty row and column up to date as a cell's data is set or cleared.</summary>
        internal void DataChanged(int row, int column, CellData d)
        {
            if (!counted)
            {
                return;
            }
            if (HasData(d))
            {
                lastRow = Math.Max(lastRow, row);
                lastColumn = Math.Max(lastColumn, column);
            }
            else if (row >= lastRow || column >= lastColumn)
            {
                counted = false;
            }
        }

        internal void Changed()
        {
            if (Owner != null)
            {
                Owner.SheetChanged(this);
            }
        }

        internal static string ColumnLabel(int index)
        {
            string label = string.Empty;
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
            {
                label = (char)('A' + (n - 1) % 26) + label;
            }
            return label;
        }

        internal static string FormatGeneral(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return d.TimeOfDay == TimeSpan.Zero ? d.ToString("d", CultureInfo.CurrentCulture) : d.ToString(CultureInfo.CurrentCulture);
            }
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        /// <summary>Typed text to a value: by the cell's type; with none, a number when it reads as one, else the text.</summary>
        internal static object ParseText(EditBaseCellType type, string text)
        {
            text = text ?? string.Empty;
            object value;
            if (type != null)
            {
                return type.TryParse(text, out value) ? value : text;
            }
            double d;
            if (text.Length == 0)
            {
                return null;
            }
            if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d))
            {
                return d;
            }
            return text;
        }
    }

    /// <summary>The sheets of an FpSpread, in tab order.</summary>
    public sealed class SheetViewCollection
    {
        private readonly FpSpread owner;
        private readonly List<SheetView> sheets = new List<SheetView>();

        internal SheetViewCollection(FpSpread owner)
        {
            this.owner = owner;
        }

        /// <summary>Setting adds sheets named Sheet1, Sheet2, ... or removes sheets from the end.</summary>
        public int Count
        {
            get { return sheets.Count; }
            set
            {
                while (sheets.Count > value)
                {
                    Remove(sheets[sheets.Count - 1]);
                }
                while (sheets.Count < value)
                {
                    Add(new SheetView("Sheet" + (sheets.Count + 1)));
                }
            }
        }

        public SheetView this[int index]
        {
            get { return sheets[index]; }
        }

        /// <summary>The sheet of that name, or null.</summary>
        public SheetView this[string name]
        {
            get { return Find(name); }
        }

        /// <summary>The sheet of that name (case does not matter, as in Excel), or null.</summary>
        public SheetView Find(string name)
        {
            return sheets.Find(s => string.Equals(s.SheetName, name, StringComparison.OrdinalIgnoreCase));
        }

        public void Add(SheetView sheet)
        {
            sheets.Add(sheet);
            sheet.Owner = owner;
            owner.SheetsChanged();
        }

        public void Remove(SheetView sheet)
        {
            if (sheet != null && sheets.Remove(sheet))
            {
                sheet.Owner = null;
                owner.SheetsChanged();
            }
        }

        internal int IndexOf(SheetView sheet)
        {
            return sheets.IndexOf(sheet);
        }

        internal void Clear()
        {
            foreach (SheetView sheet in sheets)
            {
                sheet.Owner = null;
            }
            sheets.Clear();
            owner.SheetsChanged();
        }
    }
}
