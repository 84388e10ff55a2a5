// Stands in for FarPoint Spread for Windows Forms: the grid control (FarPoint.Win.Spread.FpSpread), drawn on a plain Control with the scroll bars, text box and combo box that Mono has, and its key maps.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Excel;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;

namespace FarPoint.Win.Spread
{
    public enum InputMapMode
    {
        /// <summary>Keys pressed while a cell's editor, inside the grid, has the focus.</summary>
        WhenAncestorOfFocused
    }

    /// <summary>A key with its modifier keys.</summary>
    public sealed class Keystroke
    {
        internal readonly Keys KeyData;

        public Keystroke(Keys keyCode, Keys modifiers)
        {
            KeyData = keyCode | modifiers;
        }
    }

    /// <summary>Keystrokes and the actions they run.</summary>
    public sealed class InputMap
    {
        private readonly Dictionary<Keys, object> map = new Dictionary<Keys, object>();

        internal InputMap()
        {
        }

        public void Put(Keystroke keystroke, object action)
        {
            map[keystroke.KeyData] = action;
        }

        internal SpreadAction Get(Keys keyData)
        {
            object action;
            map.TryGetValue(keyData, out action);
            return action as SpreadAction;
        }
    }

    internal sealed class SpreadAction
    {
        internal readonly Action<FpSpread> Perform;

        internal SpreadAction(Action<FpSpread> perform)
        {
            Perform = perform;
        }
    }

    /// <summary>The actions a keystroke can be mapped to.</summary>
    public static class SpreadActions
    {
        public static readonly object MoveToPreviousSheet = new SpreadAction(s => s.MoveToSheet(-1));
        public static readonly object MoveToNextSheet = new SpreadAction(s => s.MoveToSheet(1));
        public static readonly object SelectSheet = new SpreadAction(s => s.SelectWholeSheet());
    }

    /// <summary>The grid: the active sheet's cells under a column header and beside row numbers, with sheet tabs below.</summary>
    public class FpSpread : Control
    {
        private const int TabStripHeight = 22;
        private const float RowHeaderWidth = 40;

        private readonly SheetViewCollection sheets;
        private readonly HScrollBar hScroll = new HScrollBar();
        private readonly VScrollBar vScroll = new VScrollBar();
        private readonly TextBox textEditor = new TextBox();
        private readonly ComboBox comboEditor = new ComboBox();
        private readonly InputMap editorMap = new InputMap();
        private readonly List<KeyValuePair<Rectangle, SheetView>> tabs = new List<KeyValuePair<Rectangle, SheetView>>();
        private readonly Dictionary<Font, Font> zoomedFonts = new Dictionary<Font, Font>();
        private SheetView activeSheet;
        private PendingEdit edit;
        private Control editor;
        private float zoom = 1f;
        private bool selecting;
        private bool dragPending;
        private Point dragStart;
        private int extendRow;
        private int extendColumn;
        private bool scrollDirty = true;

        public FpSpread()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            sheets = new SheetViewCollection(this);
            TabStripInsertTab = true;
            hScroll.Scroll += OnScrollBar;
            vScroll.Scroll += OnScrollBar;
            textEditor.Visible = false;
            textEditor.BorderStyle = BorderStyle.None;
            comboEditor.Visible = false;
            comboEditor.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (Control c in new Control[] { textEditor, comboEditor })
            {
                c.KeyDown += OnEditorKeyDown;
                c.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode == Keys.Tab;
                c.LostFocus += (s, e) => StopEdit(true);
            }
            textEditor.TextChanged += OnEditorTextChanged;
            comboEditor.SelectedIndexChanged += OnEditorTextChanged;
            Controls.AddRange(new Control[] { hScroll, vScroll, textEditor, comboEditor });
        }

        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<EnterCellEventArgs> EnterCell;
        public event EventHandler<ChangeEventArgs> Change;
        public event EventHandler<EditorNotifyEventArgs> EditChange;
        public event EventHandler<HyperLinkClickedEventArgs> HyperLinkClicked;
        public event EventHandler<ErrorEventArgs> Error;

        public SheetViewCollection Sheets
        {
            get { return sheets; }
        }

        /// <summary>The sheet shown; null when there are no sheets.</summary>
        public SheetView ActiveSheet
        {
            get { return activeSheet; }
            internal set
            {
                StopEdit(true);
                activeSheet = value;
                scrollDirty = true;
                Invalidate();
            }
        }

        /// <summary>When set, typing into a cell replaces its text; otherwise it is added at the end.</summary>
        public bool EditModeReplace { get; set; }

        /// <summary>When set, text too long for its cell is drawn on over empty cells to its right.</summary>
        public bool AllowCellOverflow { get; set; }

        /// <summary>When set, dragging a selected block hands its text on as a drag and drop of text.</summary>
        public bool AllowDragDrop { get; set; }

        /// <summary>When set, the tab strip ends with a tab that adds a sheet.</summary>
        public bool TabStripInsertTab { get; set; }

        /// <summary>True while a cell is being edited.</summary>
        public bool EditMode
        {
            get { return edit != null; }
        }

        public float ZoomFactor
        {
            get { return zoom; }
            set
            {
                StopEdit(true);
                zoom = value;
                foreach (Font f in zoomedFonts.Values)
                {
                    f.Dispose();
                }
                zoomedFonts.Clear();
                scrollDirty = true;
                Invalidate();
            }
        }

        /// <summary>The keys mapped to actions while a cell is being edited; without an edit the grid itself moves between cells and sheets.</summary>
        public InputMap GetInputMap(InputMapMode mode)
        {
            return editorMap;
        }

        /// <summary>The cell at a point of the control: Row -1 over the column header, Column -1 over the row header, both -1 elsewhere.</summary>
        public CellRange GetCellFromPixel(int rowViewportIndex, int columnViewportIndex, int x, int y)
        {
            int row, column;
            switch (HitTest(new Point(x, y), out row, out column))
            {
                case Hit.Cell:
                    return new CellRange(row, column, 1, 1);
                case Hit.ColumnHeader:
                    return new CellRange(-1, column, 1, 1);
                case Hit.RowHeader:
                    return new CellRange(row, -1, 1, 1);
                default:
                    return new CellRange(-1, -1, 1, 1);
            }
        }

        public void OpenExcel(string fileName)
        {
            OpenExcel(fileName, ExcelOpenFlags.NoFlagsSet, new ExcelWarningList());
        }

        public void OpenExcel(string fileName, ExcelOpenFlags flags)
        {
            OpenExcel(fileName, flags, new ExcelWarningList());
        }

        /// <summary>Replaces the sheets with those of an .xls or .xlsx file; what could not be read is added to warnings.</summary>
        public void OpenExcel(string fileName, ExcelOpenFlags flags, ExcelWarningList warnings)
        {
            StopEdit(false);
            ExcelFile.Open(this, fileName, warnings);
        }

        public void SaveExcel(string fileName)
        {
            SaveExcel(fileName, ExcelSaveFlags.NoFlagsSet);
        }

        /// <summary>Writes the sheets to an .xls file, or to an .xlsx file with UseOOXMLFormat.</summary>
        public void SaveExcel(string fileName, ExcelSaveFlags flags)
        {
            StopEdit(true);
            ExcelFile.Save(this, fileName, (flags & ExcelSaveFlags.UseOOXMLFormat) != 0);
        }

        /// <summary>Prints a sheet as its PrintInfo says: to a PDF file, or to a printer.</summary>
        public void PrintSheet(SheetView sheet)
        {
            StopEdit(true);
            SheetPrinter.Print(this, sheet);
        }

        internal void SheetsChanged()
        {
            if (activeSheet == null || sheets.IndexOf(activeSheet) < 0 || !activeSheet.Visible)
            {
                activeSheet = null;
                for (int i = 0; i < sheets.Count && activeSheet == null; i++)
                {
                    if (sheets[i].Visible)
                    {
                        activeSheet = sheets[i];
                    }
                }
            }
            scrollDirty = true;
            Invalidate();
        }

        internal void SheetChanged(SheetView sheet)
        {
            if (sheet == activeSheet)
            {
                scrollDirty = true;
                Invalidate();
            }
        }

        internal void MoveToSheet(int step)
        {
            int i = sheets.IndexOf(activeSheet);
            for (int n = i + step; n >= 0 && n < sheets.Count; n += step)
            {
                if (sheets[n].Visible)
                {
                    ActiveSheet = sheets[n];
                    return;
                }
            }
        }

        internal void SelectWholeSheet()
        {
            SheetView s = activeSheet;
            if (s != null)
            {
                s.Selections.Clear();
                s.Selections.Add(new CellRange(0, 0, s.RowCount, s.ColumnCount));
                Invalidate();
            }
        }

        internal Font Zoomed(Font font)
        {
            font = font ?? Font;
            if (zoom == 1f)
            {
                return font;
            }
            Font f;
            if (!zoomedFonts.TryGetValue(font, out f))
            {
                f = new Font(font.FontFamily, Math.Max(1f, font.Size * zoom), font.Style, font.Unit);
                zoomedFonts[font] = f;
            }
            return f;
        }

        #region Layout

        private int HeaderHeight
        {
            get { return activeSheet == null ? 0 : (int)(activeSheet.ColumnHeader.Rows[0].Height * zoom); }
        }

        private int HeaderWidth
        {
            get { return (int)(RowHeaderWidth * zoom); }
        }

        private Rectangle GridBounds
        {
            get { return new Rectangle(0, 0, Math.Max(0, ClientSize.Width - vScroll.Width), Math.Max(0, ClientSize.Height - TabStripHeight - hScroll.Height)); }
        }

        /// <summary>The columns in view: index, left and width; the frozen ones first, then those from the scroll position.</summary>
        private List<int[]> ColumnLayout(SheetView s)
        {
            List<int[]> list = new List<int[]>();
            int x = HeaderWidth, right = GridBounds.Right;
            int frozen = Math.Min(s.FrozenColumnCount, s.ColumnCount);
            for (int c = frozen > 0 ? 0 : s.LeftColumn; c < s.ColumnCount && x < right; c = c + 1 < frozen ? c + 1 : Math.Max(c + 1, s.LeftColumn))
            {
                Column column = s.Columns[c];
                int w = column.Visible ? (int)(column.Width * zoom) : 0;
                if (w > 0)
                {
                    list.Add(new int[] { c, x, w });
                    x += w;
                }
            }
            return list;
        }

        /// <summary>The rows in view: index, top and height.</summary>
        private List<int[]> RowLayout(SheetView s)
        {
            List<int[]> list = new List<int[]>();
            int y = HeaderHeight, bottom = GridBounds.Bottom;
            for (int r = s.TopRow; r < s.RowCount && y < bottom; r++)
            {
                Row row = s.Rows[r];
                int h = row.Visible ? (int)(row.Height * zoom) : 0;
                if (h > 0)
                {
                    list.Add(new int[] { r, y, h });
                    y += h;
                }
            }
            return list;
        }

        private static int[] Find(List<int[]> layout, int index)
        {
            foreach (int[] item in layout)
            {
                if (item[0] == index)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>The span whose first cell is at key's row and column, or the cell alone.</summary>
        private static CellRange SpanAt(SheetView s, int row, int column)
        {
            foreach (long key in s.Area.SpanAnchors)
            {
                CellData d = s.Area.Data[key];
                CellRange range = new CellRange(CellArea.RowOf(key), CellArea.ColumnOf(key), d.RowSpan, d.ColumnSpan);
                if (range.Contains(row, column))
                {
                    return range;
                }
            }
            return new CellRange(row, column, 1, 1);
        }

        /// <summary>The part of a block of cells that is in view, or an empty rectangle.</summary>
        private static Rectangle BlockBounds(List<int[]> rows, List<int[]> columns, CellRange range)
        {
            Rectangle rect = Rectangle.Empty;
            foreach (int[] r in rows)
            {
                foreach (int[] c in columns)
                {
                    if (range.Contains(r[0], c[0]))
                    {
                        Rectangle cell = new Rectangle(c[1], r[1], c[2], r[2]);
                        rect = rect.IsEmpty ? cell : Rectangle.Union(rect, cell);
                    }
                }
            }
            return rect;
        }

        private enum Hit
        {
            None,
            Cell,
            ColumnHeader,
            RowHeader,
            Tab
        }

        private Hit HitTest(Point p, out int row, out int column)
        {
            row = -1;
            column = -1;
            SheetView s = activeSheet;
            if (s == null || !GridBounds.Contains(p))
            {
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].Key.Contains(p))
                    {
                        row = i;
                        return Hit.Tab;
                    }
                }
                return Hit.None;
            }
            foreach (int[] c in ColumnLayout(s))
            {
                if (p.X >= c[1] && p.X < c[1] + c[2])
                {
                    column = c[0];
                }
            }
            if (p.Y < HeaderHeight)
            {
                return column >= 0 ? Hit.ColumnHeader : Hit.None;
            }
            foreach (int[] r in RowLayout(s))
            {
                if (p.Y >= r[1] && p.Y < r[1] + r[2])
                {
                    row = r[0];
                }
            }
            if (row < 0)
            {
                return Hit.None;
            }
            if (p.X < HeaderWidth)
            {
                return Hit.RowHeader;
            }
            if (column < 0)
            {
                return Hit.None;
            }
            CellRange span = SpanAt(s, row, column);
            row = span.Row;
            column = span.Column;
            return Hit.Cell;
        }

        internal void ScrollIntoView(SheetView s, int row, int column)
        {
            if (s != activeSheet || !IsHandleCreated)
            {
                return;
            }
            if (row < s.TopRow)
            {
                s.TopRow = row;
            }
            else
            {
                while (s.TopRow < row && Find(RowLayout(s), row) == null)
                {
                    s.TopRow++;
                }
            }
            if (column >= s.FrozenColumnCount)
            {
                if (column < s.LeftColumn)
                {
                    s.LeftColumn = column;
                }
                else
                {
                    while (s.LeftColumn < column && Find(ColumnLayout(s), column) == null)
                    {
                        s.LeftColumn++;
                    }
                }
            }
            scrollDirty = true;
            Invalidate();
        }

        private void UpdateScrollBars()
        {
            Rectangle grid = GridBounds;
            vScroll.SetBounds(grid.Right, 0, vScroll.Width, grid.Height);
            hScroll.SetBounds(0, grid.Bottom, grid.Width, hScroll.Height);
            SheetView s = activeSheet;
            if (s == null)
            {
                vScroll.Enabled = hScroll.Enabled = false;
                return;
            }
            int frozen = Math.Min(s.FrozenColumnCount, s.ColumnCount);
            s.TopRow = Math.Max(0, Math.Min(s.TopRow, s.RowCount - 1));
            s.LeftColumn = Math.Max(frozen, Math.Min(s.LeftColumn, s.ColumnCount - 1));
            vScroll.Enabled = s.RowCount > 1;
            vScroll.Maximum = Math.Max(0, s.RowCount - 1);
            vScroll.LargeChange = Math.Max(1, RowLayout(s).Count - 1);
            vScroll.Value = Math.Max(0, Math.Min(s.TopRow, vScroll.Maximum));
            hScroll.Enabled = s.ColumnCount - frozen > 1;
            hScroll.Minimum = 0;
            hScroll.Maximum = Math.Max(frozen, s.ColumnCount - 1);
            hScroll.LargeChange = Math.Max(1, ColumnLayout(s).Count - frozen - 1);
            hScroll.Minimum = frozen;
            hScroll.Value = Math.Max(frozen, Math.Min(s.LeftColumn, hScroll.Maximum));
        }

        private void OnScrollBar(object sender, ScrollEventArgs e)
        {
            if (activeSheet == null)
            {
                return;
            }
            StopEdit(true);
            if (sender == vScroll)
            {
                activeSheet.TopRow = e.NewValue;
            }
            else
            {
                activeSheet.LeftColumn = e.NewValue;
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            scrollDirty = true;
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (scrollDirty)
            {
                scrollDirty = false;
                UpdateScrollBars();
            }
            PaintTabs(g);
            SheetView s = activeSheet;
            if (s == null)
            {
                return;
            }
            Rectangle grid = GridBounds;
            g.SetClip(grid);
            List<int[]> rows = RowLayout(s), columns = ColumnLayout(s);
            HashSet<long> covered = new HashSet<long>();
            foreach (long key in s.Area.SpanAnchors)
            {
                CellData d = s.Area.Data[key];
                CellRange span = new CellRange(CellArea.RowOf(key), CellArea.ColumnOf(key), d.RowSpan, d.ColumnSpan);
                Rectangle rect = BlockBounds(rows, columns, span);
                if (rect.IsEmpty)
                {
                    continue;
                }
                for (int r = span.Row; r < span.Row + span.RowCount; r++)
                {
                    for (int c = span.Column; c < span.Column + span.ColumnCount; c++)
                    {
                        covered.Add(CellArea.Key(r, c));
                    }
                }
                PaintCell(g, s, span.Row, span.Column, rect, rect);
            }
            foreach (int[] r in rows)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    int[] c = columns[i];
                    if (covered.Contains(CellArea.Key(r[0], c[0])))
                    {
                        continue;
                    }
                    Rectangle rect = new Rectangle(c[1], r[1], c[2], r[2]);
                    Rectangle textRect = rect;
                    if (AllowCellOverflow)
                    {
                        textRect = OverflowBounds(g, s, r[0], columns, i, rect, covered);
                    }
                    PaintCell(g, s, r[0], c[0], rect, textRect);
                }
            }
            PaintSelection(g, s, rows, columns);
            PaintHeaders(g, s, rows, columns);
            g.ResetClip();
        }

        private Rectangle OverflowBounds(Graphics g, SheetView s, int row, List<int[]> columns, int i, Rectangle rect, HashSet<long> covered)
        {
            Cell cell = s.Cells[row, columns[i][0]];
            if (cell.Value == null || cell.Value is IConvertible && !(cell.Value is string) || cell.CellType != null && cell.CellType.WordWrap
                || cell.HorizontalAlignment != CellHorizontalAlignment.General && cell.HorizontalAlignment != CellHorizontalAlignment.Left)
            {
                return rect;
            }
            float needed = g.MeasureString(cell.Text, Zoomed(cell.Font)).Width + cell.TextIndent * zoom + 4;
            for (int n = i + 1; n < columns.Count && rect.Width < needed; n++)
            {
                CellData next = s.Area.Find(row, columns[n][0]);
                if (next != null && SheetView.HasData(next) || covered.Contains(CellArea.Key(row, columns[n][0])))
                {
                    break;
                }
                rect.Width += columns[n][2];
            }
            return rect;
        }

        private void PaintCell(Graphics g, SheetView s, int row, int column, Rectangle rect, Rectangle textRect)
        {
            Cell cell = s.Cells[row, column];
            Color back = cell.BackColor;
            if (!back.IsEmpty)
            {
                using (SolidBrush b = new SolidBrush(back))
                {
                    g.FillRectangle(b, rect);
                }
            }
            using (Pen grid = new Pen(Color.FromArgb(208, 215, 229)))
            {
                g.DrawLine(grid, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(grid, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            }
            LineBorder border = cell.Border as LineBorder;
            if (border != null)
            {
                using (Pen pen = new Pen(border.Color, Math.Max(1, border.Thickness * zoom)))
                {
                    float half = pen.Width / 2;
                    if (border.Left) g.DrawLine(pen, rect.Left + half, rect.Top, rect.Left + half, rect.Bottom);
                    if (border.Top) g.DrawLine(pen, rect.Left, rect.Top + half, rect.Right, rect.Top + half);
                    if (border.Right) g.DrawLine(pen, rect.Right - half, rect.Top, rect.Right - half, rect.Bottom);
                    if (border.Bottom) g.DrawLine(pen, rect.Left, rect.Bottom - half, rect.Right, rect.Bottom - half);
                }
            }
            string text = cell.Text;
            if (text.Length == 0)
            {
                return;
            }
            HyperLinkCellType link = cell.CellType as HyperLinkCellType;
            Font font = Zoomed(cell.Font);
            if (link != null)
            {
                font = new Font(font, font.Style | FontStyle.Underline);
            }
            Color fore = link != null ? Color.Blue : cell.ForeColor.IsEmpty ? ForeColor : cell.ForeColor;
            using (StringFormat format = CellFormat(cell))
            using (SolidBrush brush = new SolidBrush(fore))
            {
                int indent = (int)(cell.TextIndent * zoom);
                RectangleF area = new RectangleF(textRect.X + 2 + (format.Alignment == StringAlignment.Near ? indent : 0), textRect.Y + 1, textRect.Width - 4 - indent, textRect.Height - 2);
                if (area.Width > 0 && area.Height > 0)
                {
                    g.DrawString(text, font, brush, area, format);
                }
            }
            if (link != null)
            {
                font.Dispose();
            }
        }

        /// <summary>Where a cell's text goes: General puts numbers and dates at the right and text at the left.</summary>
        internal static StringFormat CellFormat(Cell cell)
        {
            StringFormat format = new StringFormat();
            switch (cell.HorizontalAlignment)
            {
                case CellHorizontalAlignment.Left:
                    format.Alignment = StringAlignment.Near;
                    break;
                case CellHorizontalAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
                case CellHorizontalAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    break;
                default:
                    object v = cell.Value;
                    format.Alignment = v is string || v is bool || v == null ? StringAlignment.Near : StringAlignment.Far;
                    break;
            }
            format.LineAlignment = cell.VerticalAlignment == CellVerticalAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
            if (cell.CellType == null || !cell.CellType.WordWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            format.Trimming = StringTrimming.None;
            return format;
        }

        private void PaintSelection(Graphics g, SheetView s, List<int[]> rows, List<int[]> columns)
        {
            using (SolidBrush tint = new SolidBrush(Color.FromArgb(50, SystemColors.Highlight)))
            {
                foreach (CellRange range in s.Selections)
                {
                    if (range.RowCount == 1 && range.ColumnCount == 1)
                    {
                        continue;
                    }
                    Rectangle rect = BlockBounds(rows, columns, range);
                    if (!rect.IsEmpty)
                    {
                        g.FillRectangle(tint, rect);
                    }
                }
            }
            if (Focused || edit != null)
            {
                Rectangle active = BlockBounds(rows, columns, SpanAt(s, s.ActiveRowIndex, s.ActiveColumnIndex));
                if (!active.IsEmpty)
                {
                    using (Pen pen = new Pen(SystemColors.Highlight, 2))
                    {
                        g.DrawRectangle(pen, active.X + 1, active.Y + 1, active.Width - 2, active.Height - 2);
                    }
                }
            }
        }

        private void PaintHeaders(Graphics g, SheetView s, List<int[]> rows, List<int[]> columns)
        {
            int hh = HeaderHeight, hw = HeaderWidth;
            using (Pen line = new Pen(SystemColors.ControlDark))
            using (SolidBrush control = new SolidBrush(SystemColors.Control))
            using (SolidBrush text = new SolidBrush(SystemColors.ControlText))
            using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            {
                g.FillRectangle(control, 0, 0, hw, hh);
                g.DrawRectangle(line, 0, 0, hw - 1, hh - 1);
                foreach (int[] c in columns)
                {
                    Rectangle rect = new Rectangle(c[1], 0, c[2], hh);
                    Cell cell = s.ColumnHeader.Cells[0, c[0]];
                    Color back = cell.BackColor;
                    if (back.IsEmpty)
                    {
                        g.FillRectangle(control, rect);
                    }
                    else
                    {
                        using (SolidBrush b = new SolidBrush(back))
                        {
                            g.FillRectangle(b, rect);
                        }
                    }
                    g.DrawRectangle(line, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    using (StringFormat format = cell.HorizontalAlignment == CellHorizontalAlignment.General && cell.VerticalAlignment == CellVerticalAlignment.General ? (StringFormat)center.Clone() : CellFormat(cell))
                    using (SolidBrush fore = new SolidBrush(cell.ForeColor.IsEmpty ? SystemColors.ControlText : cell.ForeColor))
                    {
                        g.DrawString(cell.Text, Zoomed(cell.Font), fore, new RectangleF(rect.X + 2, rect.Y, rect.Width - 4, rect.Height), format);
                    }
                }
                foreach (int[] r in rows)
                {
                    Rectangle rect = new Rectangle(0, r[1], hw, r[2]);
                    g.FillRectangle(control, rect);
                    g.DrawRectangle(line, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    g.DrawString((r[0] + 1).ToString(), Zoomed(null), text, rect, center);
                }
            }
        }

        private void PaintTabs(Graphics g)
        {
            tabs.Clear();
            int top = ClientSize.Height - TabStripHeight;
            g.FillRectangle(SystemBrushes.Control, 0, top, ClientSize.Width, TabStripHeight);
            int x = 4;
            List<SheetView> shown = new List<SheetView>();
            for (int i = 0; i < sheets.Count; i++)
            {
                if (sheets[i].Visible)
                {
                    shown.Add(sheets[i]);
                }
            }
            if (TabStripInsertTab)
            {
                shown.Add(null);
            }
            foreach (SheetView sheet in shown)
            {
                string name = sheet == null ? "+" : sheet.SheetName;
                int w = (int)g.MeasureString(name, Font).Width + 16;
                Rectangle rect = new Rectangle(x, top, w, TabStripHeight - 3);
                g.FillRectangle(sheet != null && sheet == activeSheet ? SystemBrushes.Window : SystemBrushes.ControlLight, rect);
                g.DrawRectangle(SystemPens.ControlDark, rect);
                using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    g.DrawString(name, Font, SystemBrushes.ControlText, rect, center);
                }
                tabs.Add(new KeyValuePair<Rectangle, SheetView>(rect, sheet));
                x += w + 1;
            }
        }

        #endregion

        #region Mouse and keys

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            StopEdit(true);
            int row, column;
            Hit hit = HitTest(e.Location, out row, out column);
            SheetView s = activeSheet;
            if (hit == Hit.Tab)
            {
                SheetView sheet = tabs[row].Value;
                if (sheet == null)
                {
                    sheet = new SheetView("Sheet" + (sheets.Count + 1));
                    sheets.Add(sheet);
                }
                ActiveSheet = sheet;
                return;
            }
            if (hit == Hit.ColumnHeader)
            {
                RaiseCellClick(new CellClickEventArgs(e.Button, true, 0, column));
                if (e.Button == MouseButtons.Left)
                {
                    MoveActiveCell(s.TopRow, column);
                    s.Selections.Clear();
                    s.Selections.Add(new CellRange(0, column, s.RowCount, 1));
                }
                return;
            }
            if (hit == Hit.RowHeader && e.Button == MouseButtons.Left)
            {
                MoveActiveCell(row, s.LeftColumn);
                s.Selections.Clear();
                s.Selections.Add(new CellRange(row, 0, 1, s.ColumnCount));
                return;
            }
            if (hit != Hit.Cell)
            {
                return;
            }
            RaiseCellClick(new CellClickEventArgs(e.Button, false, row, column));
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (AllowDragDrop && s.Selections.Exists(r => r.Contains(row, column)))
            {
                dragPending = true;
                dragStart = e.Location;
                return;
            }
            if ((ModifierKeys & Keys.Shift) != 0)
            {
                ExtendSelection(row, column);
            }
            else
            {
                if ((ModifierKeys & Keys.Control) == 0)
                {
                    s.Selections.Clear();
                }
                MoveActiveCell(row, column);
                s.Selections.Add(new CellRange(row, column, 1, 1));
                extendRow = row;
                extendColumn = column;
            }
            selecting = true;
            if (s.Cells[row, column].CellType is HyperLinkCellType && HyperLinkClicked != null)
            {
                HyperLinkClicked(this, new HyperLinkClickedEventArgs());
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragPending && (Math.Abs(e.X - dragStart.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - dragStart.Y) > SystemInformation.DragSize.Height))
            {
                dragPending = false;
                CellRange range = activeSheet.Selections[activeSheet.Selections.Count - 1];
                DoDragDrop(activeSheet.GetClip(range.Row, range.Column, range.RowCount, range.ColumnCount), DragDropEffects.Copy);
                return;
            }
            int row, column;
            if (selecting && HitTest(e.Location, out row, out column) == Hit.Cell)
            {
                ExtendSelection(row, column);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            selecting = false;
            dragPending = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row, column;
            if (e.Button == MouseButtons.Left && HitTest(e.Location, out row, out column) == Hit.Cell)
            {
                StartEdit(null);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (activeSheet != null)
            {
                StopEdit(true);
                activeSheet.TopRow = Math.Max(0, Math.Min(activeSheet.RowCount - 1, activeSheet.TopRow - e.Delta / 40));
                scrollDirty = true;
                Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Tab:
                case Keys.Enter:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            SheetView s = activeSheet;
            if (e.Handled || s == null)
            {
                return;
            }
            bool shift = e.Shift;
            int page = Math.Max(1, RowLayout(s).Count - 1);
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                    if (e.Control)
                    {
                        MoveToSheet(e.KeyCode == Keys.PageUp ? -1 : 1);
                    }
                    else
                    {
                        MoveBy(e.KeyCode == Keys.PageUp ? -page : page, 0, shift);
                    }
                    break;
                case Keys.Up: MoveBy(-1, 0, shift); break;
                case Keys.Down: MoveBy(1, 0, shift); break;
                case Keys.Left: MoveBy(0, -1, shift); break;
                case Keys.Right: MoveBy(0, 1, shift); break;
                case Keys.Enter: MoveBy(shift ? -1 : 1, 0, false); break;
                case Keys.Tab: MoveBy(0, shift ? -1 : 1, false); break;
                case Keys.Home:
                    MoveActiveCell(e.Control ? 0 : s.ActiveRowIndex, 0);
                    break;
                case Keys.F2:
                    StartEdit(null);
                    break;
                case Keys.A:
                    if (e.Control)
                    {
                        SelectWholeSheet();
                        break;
                    }
                    e.Handled = false;
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && edit == null && !char.IsControl(e.KeyChar) && activeSheet != null)
            {
                Cell cell = activeSheet.ActiveCell;
                StartEdit(EditModeReplace || cell == null ? e.KeyChar.ToString() : cell.Text + e.KeyChar);
                e.Handled = true;
            }
        }

        /// <summary>Moves the active cell by rows and columns, skipping hidden ones; with extend, grows the selection instead.</summary>
        private void MoveBy(int rows, int columns, bool extend)
        {
            SheetView s = activeSheet;
            int row = extend ? extendRow : s.ActiveRowIndex, column = extend ? extendColumn : s.ActiveColumnIndex;
            if (rows != 0 || columns != 0)
            {
                CellRange span = SpanAt(s, row, column);
                if (rows > 0) row = span.Row + span.RowCount - 1;
                if (columns > 0) column = span.Column + span.ColumnCount - 1;
            }
            row = Step(row, rows, s.RowCount, r => s.Rows[r].Visible);
            column = Step(column, columns, s.ColumnCount, c => s.Columns[c].Visible);
            if (extend)
            {
                ExtendSelection(row, column);
                ScrollIntoView(s, row, column);
            }
            else
            {
                MoveActiveCell(row, column);
                s.Selections.Clear();
                s.Selections.Add(new CellRange(row, column, 1, 1));
            }
        }

        private static int Step(int from, int by, int count, Predicate<int> visible)
        {
            int to = from;
            int dir = Math.Sign(by);
            for (int n = Math.Abs(by), i = from + dir; n > 0 && i >= 0 && i < count; i += dir)
            {
                if (visible(i))
                {
                    to = i;
                    n--;
                }
            }
            return to;
        }

        private void MoveActiveCell(int row, int column)
        {
            SheetView s = activeSheet;
            bool moved = row != s.ActiveRowIndex || column != s.ActiveColumnIndex;
            s.SetActiveCell(row, column, false);
            extendRow = row;
            extendColumn = column;
            if (moved && EnterCell != null)
            {
                EnterCell(this, new EnterCellEventArgs());
            }
        }

        private void ExtendSelection(int row, int column)
        {
            SheetView s = activeSheet;
            extendRow = row;
            extendColumn = column;
            if (s.Selections.Count > 0)
            {
                s.Selections.RemoveAt(s.Selections.Count - 1);
            }
            int r0 = Math.Min(row, s.ActiveRowIndex), c0 = Math.Min(column, s.ActiveColumnIndex);
            s.Selections.Add(new CellRange(r0, c0, Math.Abs(row - s.ActiveRowIndex) + 1, Math.Abs(column - s.ActiveColumnIndex) + 1));
            Invalidate();
        }

        private void RaiseCellClick(CellClickEventArgs e)
        {
            if (CellClick != null)
            {
                CellClick(this, e);
            }
        }

        #endregion

        #region Editing

        /// <summary>Opens the editor on the active cell, holding text, or the cell's own text when text is null.</summary>
        private void StartEdit(string text)
        {
            SheetView s = activeSheet;
            Cell cell = s == null ? null : s.ActiveCell;
            if (cell == null || edit != null || s.Protect && cell.Locked)
            {
                return;
            }
            int row = s.ActiveRowIndex, column = s.ActiveColumnIndex;
            ScrollIntoView(s, row, column);
            Rectangle rect = BlockBounds(RowLayout(s), ColumnLayout(s), SpanAt(s, row, column));
            if (rect.IsEmpty)
            {
                return;
            }
            edit = new PendingEdit(s, row, column);
            ComboBoxCellType combo = cell.CellType as ComboBoxCellType;
            if (combo != null)
            {
                comboEditor.Items.Clear();
                comboEditor.Items.AddRange(combo.Items);
                string current = text ?? cell.Text;
                int index = comboEditor.FindStringExact(current);
                comboEditor.SelectedIndex = index >= 0 ? index : comboEditor.FindString(current);
                editor = comboEditor;
            }
            else
            {
                textEditor.Multiline = cell.CellType != null && cell.CellType.WordWrap;
                textEditor.Font = Zoomed(cell.Font);
                textEditor.Text = text ?? cell.Text;
                textEditor.SelectionStart = textEditor.Text.Length;
                editor = textEditor;
            }
            editor.Bounds = Rectangle.Inflate(rect, -2, -2);
            editor.Visible = true;
            editor.Focus();
            Invalidate();
        }

        /// <summary>Closes the editor; with commit, the text becomes the cell's value by the cell's type and Change is raised.</summary>
        private void StopEdit(bool commit)
        {
            if (edit == null)
            {
                return;
            }
            PendingEdit done = edit;
            Control shown = editor;
            edit = null;
            editor = null;
            string text = shown == comboEditor ? (comboEditor.SelectedItem as string ?? string.Empty) : textEditor.Text;
            shown.Visible = false;
            if (shown.ContainsFocus)
            {
                Focus();
            }
            Invalidate();
            if (!commit || text == done.OriginalText)
            {
                return;
            }
            Cell cell = done.Sheet.Cells[done.Row, done.Column];
            object value;
            if (cell.CellType != null && !cell.CellType.TryParse(text, out value))
            {
                if (Error != null)
                {
                    Error(this, new ErrorEventArgs());
                }
                return;
            }
            cell.Formula = null;
            cell.Value = SheetView.ParseText(cell.CellType, text);
            if (Change != null)
            {
                Change(this, new ChangeEventArgs(done.Row, done.Column));
            }
            if (done.Sheet.AutoCalculation)
            {
                ExcelFile.Recalculate(this);
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            SpreadAction action = editorMap.Get(e.KeyData);
            if (action != null)
            {
                StopEdit(true);
                action.Perform(this);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                StopEdit(false);
            }
            else if (e.KeyCode == Keys.Enter && !(sender == textEditor && textEditor.Multiline && e.Alt))
            {
                StopEdit(true);
                MoveBy(e.Shift ? -1 : 1, 0, false);
            }
            else if (e.KeyCode == Keys.Tab)
            {
                StopEdit(true);
                MoveBy(0, e.Shift ? -1 : 1, false);
            }
            else
            {
                return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            if (edit != null && EditChange != null)
            {
                EditChange(this, new EditorNotifyEventArgs());
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Font f in zoomedFonts.Values)
                {
                    f.Dispose();
                }
                zoomedFonts.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
