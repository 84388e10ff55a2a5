// Stands in for FarPoint Spread for Windows Forms: Excel files (FarPoint.Excel), read and written through NPOI: .xls by HSSF, .xlsx by XSSF.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FarPoint.Excel;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.XSSF.UserModel.Extensions;
using NpoiCellType = NPOI.SS.UserModel.CellType;
using NpoiHorizontal = NPOI.SS.UserModel.HorizontalAlignment;
using NpoiVertical = NPOI.SS.UserModel.VerticalAlignment;

namespace FarPoint.Excel
{
    /// <summary>How to open a file; the reader always reads values, formulas, notes, styles, spans and hidden sheets, rows and columns.</summary>
    [Flags]
    public enum ExcelOpenFlags
    {
        NoFlagsSet = 0
    }

    /// <summary>How to save: as .xls unless UseOOXMLFormat asks for .xlsx.</summary>
    [Flags]
    public enum ExcelSaveFlags
    {
        NoFlagsSet = 0,
        UseOOXMLFormat = 1
    }

    /// <summary>What OpenExcel could not take over from the file, one line each.</summary>
    public sealed class ExcelWarningList : List<string>
    {
    }
}

namespace FarPoint.Win.Spread
{
    /// <summary>Moves sheets between an FpSpread and an NPOI workbook.</summary>
    internal static class ExcelFile
    {
        private const float PointsPerPixel = 0.75f;
        private const int IndentPixels = 10;

        #region Reading

        internal static void Open(FpSpread spread, string fileName, ExcelWarningList warnings)
        {
            IWorkbook wb;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                wb = WorkbookFactory.Create(stream);
            }
            StyleReader styles = new StyleReader(wb);
            List<SheetView> read = new List<SheetView>();
            for (int i = 0; i < wb.NumberOfSheets; i++)
            {
                SheetView sv = ReadSheet(wb.GetSheetAt(i), styles, warnings);
                sv.Visible = !wb.IsSheetHidden(i) && !wb.IsSheetVeryHidden(i);
                read.Add(sv);
            }
            spread.Sheets.Clear();
            foreach (SheetView sv in read)
            {
                spread.Sheets.Add(sv);
            }
            int active = wb.ActiveSheetIndex;
            if (active >= 0 && active < read.Count && read[active].Visible)
            {
                spread.ActiveSheet = read[active];
            }
        }

        private static SheetView ReadSheet(ISheet sheet, StyleReader styles, ExcelWarningList warnings)
        {
            SheetView sv = new SheetView(sheet.SheetName);
            sv.Protect = sheet.Protect;
            int lastColumn = -1;
            for (int r = Math.Max(0, sheet.FirstRowNum); r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                if (row.ZeroHeight)
                {
                    sv.Rows[r].Visible = false;
                }
                if (row.Height != sheet.DefaultRowHeight)
                {
                    sv.Rows[r].Height = (float)Math.Round(row.HeightInPoints / PointsPerPixel);
                }
                if (row.RowStyle != null)
                {
                    styles.Get(row.RowStyle).ApplyTo(sv.Area.EditRow(r));
                }
                foreach (ICell cell in row)
                {
                    lastColumn = Math.Max(lastColumn, cell.ColumnIndex);
                    ReadCell(sv, cell, styles, warnings);
                }
            }
            double defaultWidth = sheet.DefaultColumnWidth * 256;
            for (int c = 0; c <= Math.Max(lastColumn, 255); c++)
            {
                double width = sheet.GetColumnWidth(c);
                if (width != defaultWidth)
                {
                    sv.Columns[c].Width = (float)Math.Round(width / 256.0 * 7 + 5);
                    lastColumn = Math.Max(lastColumn, c);
                }
                if (sheet.IsColumnHidden(c))
                {
                    sv.Columns[c].Visible = false;
                    lastColumn = Math.Max(lastColumn, c);
                }
            }
            if (sv.Protect)
            {
                // Excel locks a cell that has no format of its own unless its column's format unlocks it.
                for (int c = 0; c <= Math.Max(lastColumn, 0); c++)
                {
                    ICellStyle style = sheet.GetColumnStyle(c);
                    sv.EditColumn(c).Locked = style == null || style.IsLocked;
                }
            }
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress m = sheet.GetMergedRegion(i);
                Cell anchor = sv.Cells[m.FirstRow, m.FirstColumn];
                anchor.RowSpan = m.LastRow - m.FirstRow + 1;
                anchor.ColumnSpan = m.LastColumn - m.FirstColumn + 1;
            }
            // Spread keeps the rows and columns of the file's format past the used ones; it truncates them only when asked.
            sv.RowCount = sheet.Workbook.SpreadsheetVersion.MaxRows;
            sv.ColumnCount = sheet.Workbook.SpreadsheetVersion.MaxColumns;
            return sv;
        }

        private static void ReadCell(SheetView sv, ICell cell, StyleReader styles, ExcelWarningList warnings)
        {
            CellData d = sv.Area.Edit(cell.RowIndex, cell.ColumnIndex);
            NpoiCellType type = cell.CellType;
            if (type == NpoiCellType.Formula)
            {
                try
                {
                    d.Formula = cell.CellFormula;
                }
                catch (Exception ex)
                {
                    warnings.Add(Address(sv, cell) + ": formula not read (" + ex.Message + ")");
                }
                type = cell.CachedFormulaResultType;
            }
            switch (type)
            {
                case NpoiCellType.Numeric:
                    d.Value = DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                    break;
                case NpoiCellType.String:
                    d.Value = cell.StringCellValue;
                    break;
                case NpoiCellType.Boolean:
                    d.Value = cell.BooleanCellValue;
                    break;
                case NpoiCellType.Error:
                    warnings.Add(Address(sv, cell) + ": error value " + FormulaError.ForInt(cell.ErrorCellValue).String);
                    break;
            }
            IComment comment = cell.CellComment;
            if (comment != null && comment.String != null)
            {
                d.Note = comment.String.String;
            }
            styles.Get(cell.CellStyle).ApplyTo(d);
        }

        private static string Address(SheetView sv, ICell cell)
        {
            return sv.SheetName + "!" + SheetView.ColumnLabel(cell.ColumnIndex) + (cell.RowIndex + 1);
        }

        /// <summary>A file's cell format as the sheet model holds it.</summary>
        private sealed class StyleInfo
        {
            public Color BackColor;
            public Color ForeColor;
            public Font Font;
            public CellHorizontalAlignment HorizontalAlignment;
            public CellVerticalAlignment VerticalAlignment;
            public int TextIndent;
            public bool WordWrap;
            public bool Text;
            public bool Locked;
            public IBorder Border;

            public void ApplyTo(CellData d)
            {
                d.BackColor = BackColor;
                d.ForeColor = ForeColor;
                d.Font = Font;
                d.HorizontalAlignment = HorizontalAlignment;
                d.VerticalAlignment = VerticalAlignment;
                d.TextIndent = TextIndent;
                d.Locked = Locked;
                d.Border = Border;
                // A cell of the Text format ("@") is a text cell: what is typed into it stays text.
                if (WordWrap || Text)
                {
                    d.CellType = new EditBaseCellType { WordWrap = WordWrap };
                }
            }

            public void ApplyTo(AxisData a)
            {
                a.BackColor = BackColor;
                a.ForeColor = ForeColor;
                a.Font = Font;
                a.HorizontalAlignment = HorizontalAlignment;
                a.VerticalAlignment = VerticalAlignment;
                a.Locked = Locked;
            }
        }

        private sealed class StyleReader
        {
            private readonly IWorkbook wb;
            private readonly IFont defaultFont;
            private readonly Dictionary<short, StyleInfo> read = new Dictionary<short, StyleInfo>();

            public StyleReader(IWorkbook wb)
            {
                this.wb = wb;
                defaultFont = wb.GetFontAt(0);
            }

            public StyleInfo Get(ICellStyle st)
            {
                StyleInfo info;
                if (read.TryGetValue(st.Index, out info))
                {
                    return info;
                }
                info = new StyleInfo();
                FillPattern pattern;
                try
                {
                    pattern = st.FillPattern;
                }
                catch (InvalidOperationException)
                {
                    // A bare <patternFill/> of an .xlsx (valid OOXML) has no pattern, which NPOI does not read: no fill.
                    pattern = FillPattern.NoFill;
                }
                if (pattern == FillPattern.SolidForeground)
                {
                    info.BackColor = ToColor(st.FillForegroundColorColor);
                }
                IFont f = st.GetFont(wb);
                info.ForeColor = FontColor(f);
                if (f.FontName != defaultFont.FontName || f.FontHeightInPoints != defaultFont.FontHeightInPoints || f.IsBold != defaultFont.IsBold || f.IsItalic || f.Underline != FontUnderlineType.None)
                {
                    FontStyle style = (f.IsBold ? FontStyle.Bold : 0) | (f.IsItalic ? FontStyle.Italic : 0) | (f.Underline != FontUnderlineType.None ? FontStyle.Underline : 0);
                    info.Font = new Font(f.FontName, (float)f.FontHeightInPoints, style);
                }
                switch (st.Alignment)
                {
                    case NpoiHorizontal.Left:
                        info.HorizontalAlignment = CellHorizontalAlignment.Left;
                        break;
                    case NpoiHorizontal.Center:
                    case NpoiHorizontal.CenterSelection:
                        info.HorizontalAlignment = CellHorizontalAlignment.Center;
                        break;
                    case NpoiHorizontal.Right:
                        info.HorizontalAlignment = CellHorizontalAlignment.Right;
                        break;
                }
                info.VerticalAlignment = st.VerticalAlignment == NpoiVertical.Top ? CellVerticalAlignment.Top : st.VerticalAlignment == NpoiVertical.Center ? CellVerticalAlignment.Center : CellVerticalAlignment.General;
                info.TextIndent = st.Indention * IndentPixels;
                info.WordWrap = st.WrapText;
                info.Text = st.GetDataFormatString() == "@";
                info.Locked = st.IsLocked;
                info.Border = ReadBorder(st);
                read[st.Index] = info;
                return info;
            }

            private IBorder ReadBorder(ICellStyle st)
            {
                BorderStyle[] sides = { st.BorderLeft, st.BorderTop, st.BorderRight, st.BorderBottom };
                short[] colors = { st.LeftBorderColor, st.TopBorderColor, st.RightBorderColor, st.BottomBorderColor };
                BorderSide[] names = { BorderSide.LEFT, BorderSide.TOP, BorderSide.RIGHT, BorderSide.BOTTOM };
                for (int i = 0; i < 4; i++)
                {
                    if (sides[i] != BorderStyle.None)
                    {
                        XSSFCellStyle x = st as XSSFCellStyle;
                        Color color = x != null ? ToColor(x.GetBorderColor(names[i])) : PaletteColor(colors[i]);
                        int thickness = sides[i] == BorderStyle.Thick || sides[i] == BorderStyle.Double ? 3 : sides[i] == BorderStyle.Medium || sides[i] == BorderStyle.MediumDashed || sides[i] == BorderStyle.MediumDashDot || sides[i] == BorderStyle.MediumDashDotDot ? 2 : 1;
                        return new LineBorder(color.IsEmpty ? Color.Black : color, thickness, sides[0] != BorderStyle.None, sides[1] != BorderStyle.None, sides[2] != BorderStyle.None, sides[3] != BorderStyle.None);
                    }
                }
                return null;
            }

            private Color FontColor(IFont f)
            {
                XSSFFont x = f as XSSFFont;
                Color c = x != null ? ToColor(x.GetXSSFColor()) : f.Color == short.MaxValue ? Color.Empty : PaletteColor(f.Color);
                return c.ToArgb() == Color.Black.ToArgb() ? Color.Empty : c;
            }

            private Color PaletteColor(short index)
            {
                HSSFWorkbook h = wb as HSSFWorkbook;
                return h == null ? Color.Empty : ToColor(h.GetCustomPalette().GetColor(index));
            }

            private static Color ToColor(IColor color)
            {
                byte[] rgb = color == null ? null : color.RGB;
                if (rgb == null || rgb.Length < 3)
                {
                    return Color.Empty;
                }
                int o = rgb.Length - 3;
                return Color.FromArgb(rgb[o], rgb[o + 1], rgb[o + 2]);
            }
        }

        #endregion

        #region Writing

        internal static void Save(FpSpread spread, string fileName, bool ooxml)
        {
            IWorkbook wb = ooxml ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            IFormulaEvaluator evaluator = wb.GetCreationHelper().CreateFormulaEvaluator();
            foreach (PendingFormula f in Write(spread, wb, true))
            {
                try
                {
                    evaluator.EvaluateFormulaCell(f.Target);
                }
                catch (Exception)
                {
                    // NPOI cannot work this formula out; Excel does when it opens the file.
                }
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                wb.Write(stream);
            }
        }

        /// <summary>Works out the formulas of all sheets again, through an NPOI workbook made of the sheets' values and formulas.</summary>
        internal static void Recalculate(FpSpread spread)
        {
            IWorkbook wb = new XSSFWorkbook();
            IFormulaEvaluator evaluator = wb.GetCreationHelper().CreateFormulaEvaluator();
            foreach (PendingFormula f in Write(spread, wb, false))
            {
                try
                {
                    CellValue v = evaluator.Evaluate(f.Target);
                    CellData d = f.Sheet.Area.Find(f.Row, f.Column);
                    d.Value = v.CellType == NpoiCellType.Numeric ? v.NumberValue : v.CellType == NpoiCellType.String ? v.StringValue : v.CellType == NpoiCellType.Boolean ? (object)v.BooleanValue : null;
                }
                catch (Exception)
                {
                    // A formula NPOI cannot work out keeps its last value.
                }
            }
            spread.Invalidate();
        }

        private sealed class PendingFormula
        {
            public SheetView Sheet;
            public int Row;
            public int Column;
            public ICell Target;
            public string Formula;
        }

        /// <summary>Writes every sheet; full adds formats, notes, spans, lists, hidden parts and protection. Returns the cells whose formulas NPOI took.</summary>
        private static List<PendingFormula> Write(FpSpread spread, IWorkbook wb, bool full)
        {
            StyleWriter styles = new StyleWriter(wb);
            int maxRows = wb.SpreadsheetVersion.MaxRows, maxColumns = wb.SpreadsheetVersion.MaxColumns;
            List<PendingFormula> formulas = new List<PendingFormula>();
            int active = -1;
            for (int i = 0; i < spread.Sheets.Count; i++)
            {
                SheetView sv = spread.Sheets[i];
                ISheet sheet = wb.CreateSheet(sv.SheetName);
                if (full)
                {
                    if (!sv.Visible)
                    {
                        wb.SetSheetHidden(i, SheetState.Hidden);
                    }
                    else if (active < 0 || sv == spread.ActiveSheet)
                    {
                        active = i;
                    }
                    WriteLayout(sv, sheet, styles, maxRows, maxColumns);
                }
                WriteCells(sv, sheet, full ? styles : null, maxRows, maxColumns, formulas);
                if (full && sv.Protect)
                {
                    sheet.ProtectSheet(string.Empty);
                }
            }
            if (active >= 0)
            {
                for (int i = 0; i < wb.NumberOfSheets; i++)
                {
                    wb.GetSheetAt(i).IsSelected = i == active;
                }
                wb.SetActiveSheet(active);
            }
            List<PendingFormula> taken = new List<PendingFormula>();
            foreach (PendingFormula f in formulas)
            {
                try
                {
                    f.Target.SetCellFormula(f.Formula);
                    f.Target.Sheet.ForceFormulaRecalculation = true;
                    taken.Add(f);
                }
                catch (Exception)
                {
                    // NPOI cannot parse the formula: the cell keeps its value.
                }
            }
            return taken;
        }

        private static void WriteLayout(SheetView sv, ISheet sheet, StyleWriter styles, int maxRows, int maxColumns)
        {
            foreach (KeyValuePair<int, AxisData> column in sv.ColumnData)
            {
                if (column.Key >= maxColumns)
                {
                    continue;
                }
                if (column.Value.Size.HasValue)
                {
                    sheet.SetColumnWidth(column.Key, (int)Math.Round(Math.Max(0, column.Value.Size.Value - 5) / 7 * 256));
                }
                if (!column.Value.Visible)
                {
                    sheet.SetColumnHidden(column.Key, true);
                }
            }
            if (sv.Protect)
            {
                // Cells are unlocked unless set locked; Excel's are locked unless their format says otherwise.
                for (int c = 0; c < Math.Min(sv.ColumnCount, maxColumns); c++)
                {
                    AxisData a = sv.FindColumn(c);
                    sheet.SetDefaultColumnStyle(c, styles.Get(new StyleKey { Locked = a != null && a.Locked.HasValue && a.Locked.Value }));
                }
            }
            foreach (KeyValuePair<int, AxisData> item in sv.Area.RowData)
            {
                if (item.Key >= maxRows)
                {
                    continue;
                }
                AxisData a = item.Value;
                IRow row = sheet.GetRow(item.Key) ?? sheet.CreateRow(item.Key);
                if (a.Size.HasValue)
                {
                    row.HeightInPoints = a.Size.Value * PointsPerPixel;
                }
                if (!a.Visible)
                {
                    row.ZeroHeight = true;
                }
                if (a.Locked.HasValue || !a.BackColor.IsEmpty || !a.ForeColor.IsEmpty || a.Font != null || a.HorizontalAlignment != CellHorizontalAlignment.General || a.VerticalAlignment != CellVerticalAlignment.General)
                {
                    row.RowStyle = styles.Get(new StyleKey { BackColor = a.BackColor, ForeColor = a.ForeColor, Font = a.Font, HorizontalAlignment = a.HorizontalAlignment, VerticalAlignment = a.VerticalAlignment, Locked = a.Locked.HasValue && a.Locked.Value });
                }
            }
        }

        private static void WriteCells(SheetView sv, ISheet sheet, StyleWriter styles, int maxRows, int maxColumns, List<PendingFormula> formulas)
        {
            HashSet<long> merged = new HashSet<long>();
            Dictionary<string, CellRangeAddressList> lists = new Dictionary<string, CellRangeAddressList>();
            IDrawing drawing = null;
            ICreationHelper creation = sheet.Workbook.GetCreationHelper();
            foreach (KeyValuePair<long, CellData> item in sv.Area.Data)
            {
                int r = CellArea.RowOf(item.Key), c = CellArea.ColumnOf(item.Key);
                if (r >= maxRows || c >= maxColumns)
                {
                    continue;
                }
                CellData d = item.Value;
                IRow row = sheet.GetRow(r) ?? sheet.CreateRow(r);
                ICell cell = row.GetCell(c) ?? row.CreateCell(c);
                SetValue(cell, d.Value);
                if (d.Formula != null)
                {
                    formulas.Add(new PendingFormula { Sheet = sv, Row = r, Column = c, Target = cell, Formula = d.Formula });
                }
                if (styles == null)
                {
                    continue;
                }
                cell.CellStyle = styles.Get(StyleKey.Of(d, sv.Area.FindRow(r), sv.FindColumn(c)));
                if (!string.IsNullOrEmpty(d.Note))
                {
                    drawing = drawing ?? sheet.CreateDrawingPatriarch();
                    IClientAnchor anchor = creation.CreateClientAnchor();
                    anchor.Col1 = c + 1;
                    anchor.Row1 = r;
                    anchor.Col2 = c + 4;
                    anchor.Row2 = r + 4;
                    IComment comment = drawing.CreateCellComment(anchor);
                    comment.String = creation.CreateRichTextString(d.Note);
                    cell.CellComment = comment;
                }
                if (d.ColumnSpan > 1 || d.RowSpan > 1)
                {
                    Merge(sheet, merged, new CellRangeAddress(r, Math.Min(r + d.RowSpan, maxRows) - 1, c, Math.Min(c + d.ColumnSpan, maxColumns) - 1));
                }
                ComboBoxCellType combo = d.CellType as ComboBoxCellType;
                if (combo != null && combo.Items != null && combo.Items.Length > 0)
                {
                    string key = string.Join("\n", combo.Items);
                    if (!lists.ContainsKey(key))
                    {
                        lists[key] = new CellRangeAddressList();
                    }
                    lists[key].AddCellRangeAddress(r, c, r, c);
                }
            }
            foreach (KeyValuePair<string, CellRangeAddressList> list in lists)
            {
                string[] items = list.Key.Split('\n');
                if (string.Join(",", items).Length > 255)
                {
                    continue;
                }
                IDataValidationHelper validations = sheet.GetDataValidationHelper();
                sheet.AddValidationData(validations.CreateValidation(validations.CreateExplicitListConstraint(items), list.Value));
            }
        }

        /// <summary>Merges a span unless it overlaps one already merged.</summary>
        private static void Merge(ISheet sheet, HashSet<long> merged, CellRangeAddress region)
        {
            if (region.NumberOfCells < 2)
            {
                return;
            }
            for (int r = region.FirstRow; r <= region.LastRow; r++)
            {
                for (int c = region.FirstColumn; c <= region.LastColumn; c++)
                {
                    if (merged.Contains(CellArea.Key(r, c)))
                    {
                        return;
                    }
                }
            }
            for (int r = region.FirstRow; r <= region.LastRow; r++)
            {
                for (int c = region.FirstColumn; c <= region.LastColumn; c++)
                {
                    merged.Add(CellArea.Key(r, c));
                }
            }
            sheet.AddMergedRegionUnsafe(region);
        }

        private static void SetValue(ICell cell, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value is string)
            {
                cell.SetCellValue((string)value);
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
            }
            else if (value is IConvertible && !(value is char))
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        /// <summary>A cell format to write; equal keys share one workbook style.</summary>
        private sealed class StyleKey
        {
            public Color BackColor;
            public Color ForeColor;
            public Font Font;
            public CellHorizontalAlignment HorizontalAlignment;
            public CellVerticalAlignment VerticalAlignment;
            public int TextIndent;
            public bool WordWrap;
            public bool Locked;
            public LineBorder Border;
            public string Format;

            public static StyleKey Of(CellData d, AxisData r, AxisData c)
            {
                StyleKey k = new StyleKey { BackColor = Cell.BackColorOf(d, r, c), ForeColor = Cell.ForeColorOf(d, r, c), Font = Cell.FontOf(d, r, c), HorizontalAlignment = Cell.HorizontalAlignmentOf(d, r, c), VerticalAlignment = Cell.VerticalAlignmentOf(d, r, c), TextIndent = d.TextIndent, Locked = Cell.LockedOf(d, r, c), Border = d.Border as LineBorder };
                k.WordWrap = d.CellType != null && d.CellType.WordWrap;
                if (d.CellType is NumberCellType)
                {
                    k.Format = ((NumberCellType)d.CellType).NumberFormat;
                }
                else if (d.CellType is DateTimeCellType)
                {
                    k.Format = ((DateTimeCellType)d.CellType).Pattern.Replace('M', 'm').Replace("tt", "AM/PM");
                }
                else if (d.Value is DateTime)
                {
                    k.Format = "m/d/yy";
                }
                return k;
            }

            public string Id(string fontId)
            {
                return string.Join("|", BackColor.ToArgb(), ForeColor.ToArgb(), fontId, (int)HorizontalAlignment, (int)VerticalAlignment, TextIndent, WordWrap ? 1 : 0, Locked ? 1 : 0,
                    Border == null ? string.Empty : Border.Color.ToArgb() + "/" + Border.Thickness + "/" + (Border.Left ? 1 : 0) + (Border.Top ? 2 : 0) + (Border.Right ? 4 : 0) + (Border.Bottom ? 8 : 0), Format);
            }
        }

        private sealed class StyleWriter
        {
            private readonly IWorkbook wb;
            private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            private readonly Dictionary<string, IFont> fonts = new Dictionary<string, IFont>();
            private readonly Dictionary<int, short> colors = new Dictionary<int, short>();
            private readonly HashSet<short> usedColors = new HashSet<short>();
            private readonly Dictionary<Font, string> fontIds = new Dictionary<Font, string>(new SameFont());

            public StyleWriter(IWorkbook wb)
            {
                this.wb = wb;
            }

            public ICellStyle Get(StyleKey k)
            {
                string id = k.Id(FontId(k.Font));
                ICellStyle st;
                if (styles.TryGetValue(id, out st))
                {
                    return st;
                }
                st = wb.CreateCellStyle();
                if (!k.BackColor.IsEmpty)
                {
                    st.FillPattern = FillPattern.SolidForeground;
                    if (st is XSSFCellStyle)
                    {
                        ((XSSFCellStyle)st).SetFillForegroundColor(Xssf(k.BackColor));
                    }
                    else
                    {
                        st.FillForegroundColor = PaletteIndex(k.BackColor);
                    }
                }
                if (k.Font != null || !k.ForeColor.IsEmpty)
                {
                    st.SetFont(GetFont(k.Font, k.ForeColor));
                }
                st.Alignment = k.HorizontalAlignment == CellHorizontalAlignment.Left ? NpoiHorizontal.Left : k.HorizontalAlignment == CellHorizontalAlignment.Center ? NpoiHorizontal.Center : k.HorizontalAlignment == CellHorizontalAlignment.Right ? NpoiHorizontal.Right : NpoiHorizontal.General;
                st.VerticalAlignment = k.VerticalAlignment == CellVerticalAlignment.Top ? NpoiVertical.Top : k.VerticalAlignment == CellVerticalAlignment.Center ? NpoiVertical.Center : NpoiVertical.Bottom;
                st.Indention = (short)Math.Min(15, (int)Math.Round((double)k.TextIndent / IndentPixels));
                st.WrapText = k.WordWrap;
                st.IsLocked = k.Locked;
                if (k.Border != null)
                {
                    BorderStyle line = k.Border.Thickness >= 3 ? BorderStyle.Thick : k.Border.Thickness == 2 ? BorderStyle.Medium : BorderStyle.Thin;
                    bool[] sides = { k.Border.Left, k.Border.Top, k.Border.Right, k.Border.Bottom };
                    BorderSide[] names = { BorderSide.LEFT, BorderSide.TOP, BorderSide.RIGHT, BorderSide.BOTTOM };
                    for (int i = 0; i < 4; i++)
                    {
                        if (!sides[i])
                        {
                            continue;
                        }
                        XSSFCellStyle x = st as XSSFCellStyle;
                        short index = x == null ? PaletteIndex(k.Border.Color) : (short)0;
                        switch (i)
                        {
                            case 0: st.BorderLeft = line; st.LeftBorderColor = index; break;
                            case 1: st.BorderTop = line; st.TopBorderColor = index; break;
                            case 2: st.BorderRight = line; st.RightBorderColor = index; break;
                            default: st.BorderBottom = line; st.BottomBorderColor = index; break;
                        }
                        if (x != null)
                        {
                            x.SetBorderColor(names[i], Xssf(k.Border.Color));
                        }
                    }
                }
                if (k.Format != null)
                {
                    st.DataFormat = wb.CreateDataFormat().GetFormat(k.Format);
                }
                styles[id] = st;
                return st;
            }

            /// <summary>Name, size and style of a font, worked out once for each Font object: reading a font's name is slow.</summary>
            private string FontId(Font font)
            {
                string id;
                if (font == null)
                {
                    return string.Empty;
                }
                if (!fontIds.TryGetValue(font, out id))
                {
                    id = font.Name + "/" + font.SizeInPoints + "/" + font.Style;
                    fontIds[font] = id;
                }
                return id;
            }

            private sealed class SameFont : IEqualityComparer<Font>
            {
                public bool Equals(Font a, Font b)
                {
                    return ReferenceEquals(a, b);
                }

                public int GetHashCode(Font font)
                {
                    return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(font);
                }
            }

            private IFont GetFont(Font font, Color fore)
            {
                string id = FontId(font) + "|" + fore.ToArgb();
                IFont f;
                if (fonts.TryGetValue(id, out f))
                {
                    return f;
                }
                IFont standard = wb.GetFontAt(0);
                f = wb.CreateFont();
                f.FontName = font == null ? standard.FontName : font.Name;
                f.FontHeightInPoints = font == null ? standard.FontHeightInPoints : font.SizeInPoints;
                f.IsBold = font != null && font.Bold;
                f.IsItalic = font != null && font.Italic;
                f.Underline = font != null && font.Underline ? FontUnderlineType.Single : FontUnderlineType.None;
                if (!fore.IsEmpty)
                {
                    if (f is XSSFFont)
                    {
                        ((XSSFFont)f).SetColor(Xssf(fore));
                    }
                    else
                    {
                        f.Color = PaletteIndex(fore);
                    }
                }
                fonts[id] = f;
                return f;
            }

            private static XSSFColor Xssf(Color c)
            {
                return new XSSFColor(new byte[] { c.R, c.G, c.B });
            }

            /// <summary>An .xls palette entry for a colour: one that matches, else a free entry set to it, else the nearest.</summary>
            private short PaletteIndex(Color c)
            {
                short index;
                if (colors.TryGetValue(c.ToArgb(), out index))
                {
                    return index;
                }
                HSSFPalette palette = ((HSSFWorkbook)wb).GetCustomPalette();
                HSSFColor found = palette.FindColor(c.R, c.G, c.B);
                if (found != null)
                {
                    index = found.Indexed;
                }
                else
                {
                    index = 0;
                    for (short i = 0x3F; i > 0x09 && index == 0; i--)
                    {
                        if (!usedColors.Contains(i))
                        {
                            index = i;
                        }
                    }
                    if (index != 0)
                    {
                        palette.SetColorAtIndex(index, c.R, c.G, c.B);
                    }
                    else
                    {
                        index = palette.FindSimilarColor(c.R, c.G, c.B).Indexed;
                    }
                }
                usedColors.Add(index);
                colors[c.ToArgb()] = index;
                return index;
            }
        }

        #endregion
    }
}
