// Stands in for FarPoint Spread for Windows Forms: printing a sheet (FarPoint.Win.Spread.PrintInfo, FpSpread.PrintSheet), to a PDF file it writes itself or to a printer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public enum PrintHeader
    {
        Show,
        Hide
    }

    /// <summary>How a sheet is printed.</summary>
    public sealed class PrintInfo
    {
        public PrintHeader ShowRowHeader { get; set; }
        public PrintHeader ShowColumnHeader { get; set; }
        public bool ShowGrid { get; set; } = true;
        /// <summary>Shading under the header cells.</summary>
        public bool ShowShadows { get; set; } = true;
        /// <summary>A frame around the printed cells.</summary>
        public bool ShowBorder { get; set; } = true;
        /// <summary>Print into the PDF file PdfFileName instead of to a printer.</summary>
        public bool PrintToPdf { get; set; }
        public bool ShowPrintDialog { get; set; }
        public string PdfFileName { get; set; } = string.Empty;
    }

    /// <summary>Lays a sheet out on letter-size pages in points and draws the pages into a PDF or on a printer.</summary>
    internal static class SheetPrinter
    {
        private const float PageWidth = 612, PageHeight = 792, Margin = 36, Scale = 0.75f;

        private sealed class Item
        {
            public RectangleF Box;
            public Color Fill = Color.Empty;
            public Color Line = Color.Empty;
            public float LineWidth;
            public bool[] Sides;
            public string Text;
            public Font Font;
            public Color Fore;
            public StringAlignment Alignment;
        }

        internal static void Print(FpSpread spread, SheetView sheet)
        {
            PrintInfo info = sheet.PrintInfo ?? new PrintInfo();
            List<List<Item>> pages = Layout(spread, sheet, info);
            if (info.PrintToPdf)
            {
                WritePdf(pages, info.PdfFileName);
                return;
            }
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = sheet.SheetName;
                int next = 0;
                document.PrintPage += (s, e) =>
                {
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    DrawPage(e.Graphics, pages[next++]);
                    e.HasMorePages = next < pages.Count;
                };
                if (info.ShowPrintDialog)
                {
                    using (PrintDialog dialog = new PrintDialog { Document = document })
                    {
                        if (dialog.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
                document.Print();
            }
        }

        /// <summary>Pages across then down; each column and row of the sheet keeps its width and height at 96 pixels to the inch.</summary>
        private static List<List<Item>> Layout(FpSpread spread, SheetView sheet, PrintInfo info)
        {
            int lastRow = sheet.GetLastNonEmptyRow(NonEmptyItemFlag.Data), lastColumn = sheet.GetLastNonEmptyColumn(NonEmptyItemFlag.Data);
            float headerWidth = info.ShowRowHeader == PrintHeader.Show ? 40 * Scale : 0, headerHeight = info.ShowColumnHeader == PrintHeader.Show ? Row.DefaultHeight * Scale : 0;
            List<List<int>> columnPages = Split(lastColumn, c => sheet.Columns[c].Visible ? sheet.Columns[c].Width * Scale : 0, PageWidth - 2 * Margin - headerWidth);
            List<List<int>> rowPages = Split(lastRow, r => sheet.Rows[r].Visible ? sheet.Rows[r].Height * Scale : 0, PageHeight - 2 * Margin - headerHeight);
            List<List<Item>> pages = new List<List<Item>>();
            foreach (List<int> rows in rowPages)
            {
                foreach (List<int> columns in columnPages)
                {
                    List<Item> page = new List<Item>();
                    Dictionary<int, float> xs = new Dictionary<int, float>(), ys = new Dictionary<int, float>();
                    float x = Margin + headerWidth, y = Margin + headerHeight;
                    foreach (int c in columns)
                    {
                        xs[c] = x;
                        x += sheet.Columns[c].Width * Scale;
                    }
                    foreach (int r in rows)
                    {
                        ys[r] = y;
                        y += sheet.Rows[r].Height * Scale;
                    }
                    Color shade = info.ShowShadows ? Color.FromArgb(230, 230, 230) : Color.Empty;
                    if (headerHeight > 0)
                    {
                        foreach (int c in columns)
                        {
                            page.Add(new Item { Box = new RectangleF(xs[c], Margin, sheet.Columns[c].Width * Scale, headerHeight), Fill = shade, Line = Color.Gray, LineWidth = 0.5f, Text = sheet.ColumnHeader.Cells[0, c].Text, Font = spread.Font, Fore = Color.Black, Alignment = StringAlignment.Center });
                        }
                    }
                    if (headerWidth > 0)
                    {
                        foreach (int r in rows)
                        {
                            page.Add(new Item { Box = new RectangleF(Margin, ys[r], headerWidth, sheet.Rows[r].Height * Scale), Fill = shade, Line = Color.Gray, LineWidth = 0.5f, Text = (r + 1).ToString(), Font = spread.Font, Fore = Color.Black, Alignment = StringAlignment.Center });
                        }
                    }
                    foreach (int r in rows)
                    {
                        foreach (int c in columns)
                        {
                            AddCell(page, sheet, r, c, xs, ys, columns, rows, info, spread.Font);
                        }
                    }
                    if (info.ShowBorder && columns.Count > 0 && rows.Count > 0)
                    {
                        page.Add(new Item { Box = new RectangleF(Margin + headerWidth, Margin + headerHeight, x - Margin - headerWidth, y - Margin - headerHeight), Line = Color.Black, LineWidth = 1 });
                    }
                    pages.Add(page);
                }
            }
            if (pages.Count == 0)
            {
                pages.Add(new List<Item>());
            }
            return pages;
        }

        private static void AddCell(List<Item> page, SheetView sheet, int r, int c, Dictionary<int, float> xs, Dictionary<int, float> ys, List<int> columns, List<int> rows, PrintInfo info, Font font)
        {
            CellData d = sheet.Area.Find(r, c);
            float w = 0, h = 0;
            for (int i = c; i < c + (d == null ? 1 : d.ColumnSpan); i++)
            {
                w += columns.Contains(i) ? sheet.Columns[i].Width * Scale : 0;
            }
            for (int i = r; i < r + (d == null ? 1 : d.RowSpan); i++)
            {
                h += rows.Contains(i) ? sheet.Rows[i].Height * Scale : 0;
            }
            foreach (long key in sheet.Area.SpanAnchors)
            {
                CellData a = sheet.Area.Data[key];
                int ar = CellArea.RowOf(key), ac = CellArea.ColumnOf(key);
                if ((ar != r || ac != c) && r >= ar && r < ar + a.RowSpan && c >= ac && c < ac + a.ColumnSpan)
                {
                    return;
                }
            }
            Cell cell = sheet.Cells[r, c];
            Item item = new Item { Box = new RectangleF(xs[c], ys[r], w, h), Fill = cell.BackColor, Text = cell.Text, Font = cell.Font ?? font, Fore = cell.ForeColor.IsEmpty ? Color.Black : cell.ForeColor };
            using (StringFormat format = FpSpread.CellFormat(cell))
            {
                item.Alignment = format.Alignment;
            }
            if (info.ShowGrid)
            {
                item.Line = Color.LightGray;
                item.LineWidth = 0.5f;
            }
            page.Add(item);
            LineBorder border = cell.Border as LineBorder;
            if (border != null)
            {
                page.Add(new Item { Box = item.Box, Line = border.Color, LineWidth = border.Thickness * Scale, Sides = new bool[] { border.Left, border.Top, border.Right, border.Bottom } });
            }
        }

        /// <summary>Groups indexes 0..last into runs that fit in length.</summary>
        private static List<List<int>> Split(int last, Func<int, float> size, float length)
        {
            List<List<int>> runs = new List<List<int>>();
            List<int> run = new List<int>();
            float used = 0;
            for (int i = 0; i <= last; i++)
            {
                float s = size(i);
                if (s <= 0)
                {
                    continue;
                }
                if (run.Count > 0 && used + s > length)
                {
                    runs.Add(run);
                    run = new List<int>();
                    used = 0;
                }
                run.Add(i);
                used += s;
            }
            if (run.Count > 0)
            {
                runs.Add(run);
            }
            return runs;
        }

        private static void DrawPage(Graphics g, List<Item> page)
        {
            foreach (Item item in page)
            {
                if (!item.Fill.IsEmpty)
                {
                    using (SolidBrush b = new SolidBrush(item.Fill))
                    {
                        g.FillRectangle(b, item.Box);
                    }
                }
                if (!item.Line.IsEmpty)
                {
                    using (Pen p = new Pen(item.Line, item.LineWidth))
                    {
                        RectangleF b = item.Box;
                        bool[] s = item.Sides ?? new bool[] { true, true, true, true };
                        if (s[0]) g.DrawLine(p, b.Left, b.Top, b.Left, b.Bottom);
                        if (s[1]) g.DrawLine(p, b.Left, b.Top, b.Right, b.Top);
                        if (s[2]) g.DrawLine(p, b.Right, b.Top, b.Right, b.Bottom);
                        if (s[3]) g.DrawLine(p, b.Left, b.Bottom, b.Right, b.Bottom);
                    }
                }
                if (!string.IsNullOrEmpty(item.Text))
                {
                    using (SolidBrush b = new SolidBrush(item.Fore))
                    using (StringFormat f = new StringFormat { Alignment = item.Alignment, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
                    {
                        g.DrawString(item.Text, item.Font, b, RectangleF.Inflate(item.Box, -2, 0), f);
                    }
                }
            }
        }

        /// <summary>Writes the pages as a PDF: Helvetica text, filled and stroked lines, one content stream a page.</summary>
        private static void WritePdf(List<List<Item>> pages, string fileName)
        {
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(null);
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            List<string> kids = new List<string>();
            Encoding latin1 = Encoding.GetEncoding(28591);
            foreach (List<Item> page in pages)
            {
                string content = PageContent(page);
                objects.Add("<< /Length " + latin1.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
                int contentId = objects.Count;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + contentId + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                List<long> offsets = new List<long>();
                Write(stream, latin1, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Write(stream, latin1, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                StringBuilder sb = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    sb.Append(offset.ToString("D10")).Append(" 00000 n \n");
                }
                sb.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                Write(stream, latin1, sb.ToString());
            }
        }

        private static void Write(Stream stream, Encoding encoding, string text)
        {
            byte[] bytes = encoding.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string PageContent(List<Item> page)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Item item in page)
            {
                RectangleF b = item.Box;
                float bottom = PageHeight - b.Bottom;
                if (!item.Fill.IsEmpty)
                {
                    sb.Append(Rgb(item.Fill)).Append(" rg ").Append(N(b.Left)).Append(' ').Append(N(bottom)).Append(' ').Append(N(b.Width)).Append(' ').Append(N(b.Height)).Append(" re f\n");
                }
                if (!item.Line.IsEmpty)
                {
                    bool[] s = item.Sides ?? new bool[] { true, true, true, true };
                    float top = PageHeight - b.Top;
                    sb.Append(Rgb(item.Line)).Append(" RG ").Append(N(item.LineWidth)).Append(" w\n");
                    if (s[0]) sb.Append(Line(b.Left, top, b.Left, bottom));
                    if (s[1]) sb.Append(Line(b.Left, top, b.Right, top));
                    if (s[2]) sb.Append(Line(b.Right, top, b.Right, bottom));
                    if (s[3]) sb.Append(Line(b.Left, bottom, b.Right, bottom));
                }
                if (!string.IsNullOrEmpty(item.Text))
                {
                    float size = item.Font.SizeInPoints;
                    string text = item.Text.Replace("\r", string.Empty).Replace('\n', ' ');
                    float width = SheetView.Measure.MeasureString(text, item.Font).Width * 72f / SheetView.Measure.DpiX;
                    float x = item.Alignment == StringAlignment.Far ? b.Right - 2 - width : item.Alignment == StringAlignment.Center ? b.Left + (b.Width - width) / 2 : b.Left + 2;
                    float y = bottom + (b.Height - size) / 2 + size * 0.22f;
                    sb.Append("q ").Append(N(b.Left)).Append(' ').Append(N(bottom)).Append(' ').Append(N(b.Width)).Append(' ').Append(N(b.Height)).Append(" re W n ");
                    sb.Append("BT /").Append(item.Font.Bold ? "F2 " : "F1 ").Append(N(size)).Append(" Tf ").Append(Rgb(item.Fore)).Append(" rg ");
                    sb.Append(N(x)).Append(' ').Append(N(y)).Append(" Td (").Append(Escape(text)).Append(") Tj ET Q\n");
                }
            }
            return sb.ToString();
        }

        private static string Line(float x1, float y1, float x2, float y2)
        {
            return N(x1) + " " + N(y1) + " m " + N(x2) + " " + N(y2) + " l S\n";
        }

        private static string Rgb(Color c)
        {
            return N(c.R / 255f) + " " + N(c.G / 255f) + " " + N(c.B / 255f);
        }

        private static string N(float v)
        {
            return v.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                char c = ch > 255 ? '?' : ch;
                if (c == '(' || c == ')' || c == '\\')
                {
                    sb.Append('\\');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
