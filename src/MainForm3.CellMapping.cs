/*
 * Keeps spreadsheet cells and the rows of DataSource in step. A mapped cell's Tag holds a
 * Hashtable with its saved style, its period, the value FindRow matches, and its precision, unit
 * and scale entries. Each DataSource row carries per-period columns, named by a base name plus the
 * period text. Tree selections are bound to a cell through AssignCellField, and property-grid
 * edits reach MoveMappingToCell, ApplyPrecision, ApplyScale or ApplyUnit through
 * OnPropertyValueChanged. Each of these finds its row with FindRow and edits it between BeginEdit
 * and EndEdit. Range marking tags cells with a shared GUID and logs the range in ExtraLabels, and
 * clearing the range removes both.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class MainForm3 : RadForm
{
    /// <summary>
    /// マッピングを別の期間へ移す
    /// </summary>
    private void MoveMappingToCell(string newPeriod, Cell cell)
    {
        // Only cells carrying a Hashtable tag are handled. The per-period column check also means
        // a tag whose period has no matching column in DataSource is ignored.
        Hashtable cellInfo = cell.Tag as Hashtable;
        if (cellInfo != null && DataSource.Columns.Contains(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)])))
        {
            string oldPeriod = ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)]);
            // The filter compares the per-period column for the old period with the value stored
            // in the tag, and FindRow returns only the first match.
            DataRow row = FindRow(DataSource, string.Concat(new string[] {
                StringResolver.ResolveString(-1195702586),
                oldPeriod,
                StringResolver.ResolveString(-1195688575),
                ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195688124)]),
                StringResolver.ResolveString(-1195674986) }));
            if (row != null)
            {
                row.BeginEdit();
                // When the period is unchanged, the row is only opened and closed and no column is
                // written.
                if (oldPeriod != newPeriod)
                {
                    // The value and its flag are copied into the new-period columns before the old
                    // ones are cleared further down.
                    row[StringResolver.ResolveString(-1195702538) + newPeriod] = row[StringResolver.ResolveString(-1195702538) + oldPeriod];
                    row[StringResolver.ResolveString(-1195702602) + newPeriod] = true;
                    // The cell that already holds the new period is looked up before the reference
                    // column is overwritten on the next lines. Looking it up afterwards would
                    // return the cell being moved instead of the one it displaces.
                    Cell previousCell = FindCellByKey(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702636) + newPeriod]));
                    if ((object)previousCell != null)
                    {
                        Hashtable previousInfo = previousCell.Tag as Hashtable;
                        if (previousInfo != null)
                        {
                            // The displaced cell gets its captured style back and loses its tag,
                            // so it no longer counts as mapped.
                            CellStyle.Apply(previousCell, previousInfo[StringResolver.ResolveString(-1195703251)] as CellStyle);
                        }
                        previousCell.Tag = null;
                    }
                    row[StringResolver.ResolveString(-1195702636) + newPeriod] = row[StringResolver.ResolveString(-1195702636) + oldPeriod];
                    row[StringResolver.ResolveString(-1195702646) + newPeriod] = row[StringResolver.ResolveString(-1195702646) + oldPeriod];
                    row[StringResolver.ResolveString(-1195702655) + newPeriod] = row[StringResolver.ResolveString(-1195702655) + oldPeriod];
                    // The tag's match value is re-read from the row's new-period column, so later
                    // FindRow calls on this cell search under the new period.
                    cellInfo[StringResolver.ResolveString(-1195688124)] = ValueConverter.ToText(row[StringResolver.ResolveString(-1195702586) + newPeriod]);
                    cellInfo[StringResolver.ResolveString(-1195683505)] = newPeriod;
                    // The old-period columns are reset to DBNull and false, which leaves the data
                    // only under the new period.
                    row[StringResolver.ResolveString(-1195702538) + oldPeriod] = DBNull.Value;
                    row[StringResolver.ResolveString(-1195702602) + oldPeriod] = false;
                    row[StringResolver.ResolveString(-1195702636) + oldPeriod] = DBNull.Value;
                    row[StringResolver.ResolveString(-1195702646) + oldPeriod] = DBNull.Value;
                    row[StringResolver.ResolveString(-1195702655) + oldPeriod] = DBNull.Value;
                    // The recalculation is passed an empty period string here, unlike the
                    // period-specific calls in the other methods.
                    RecalculateRow(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]), DataSource, string.Empty);
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// 精度を設定する
    /// </summary>
    private void ApplyPrecision(string precision, Cell cell)
    {
        Hashtable cellInfo = cell.Tag as Hashtable;
        if (cellInfo != null && DataSource.Columns.Contains(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)])))
        {
            string period = ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)]);
            DataRow row = FindRow(DataSource, string.Concat(new string[] {
                StringResolver.ResolveString(-1195702586),
                period,
                StringResolver.ResolveString(-1195688575),
                ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195688124)]),
                StringResolver.ResolveString(-1195674986) }));
            if (row != null)
            {
                row.BeginEdit();
                string type = ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]);
                // Precision is kept only for numeric element types. For any other type, both the
                // tag and the row are set to DBNull, so a stale precision cannot survive a type
                // that does not use it.
                if (TaxonomyLoader.IsNumericType(type))
                {
                    cellInfo[StringResolver.ResolveString(-1195686870)] = precision;
                    row[StringResolver.ResolveString(-1195686870)] = precision;
                }
                else
                {
                    cellInfo[StringResolver.ResolveString(-1195686870)] = DBNull.Value;
                    row[StringResolver.ResolveString(-1195686870)] = DBNull.Value;
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// 乗数を設定する
    /// </summary>
    private void ApplyScale(string scale, Cell cell)
    {
        Hashtable cellInfo = cell.Tag as Hashtable;
        if (cellInfo != null && DataSource.Columns.Contains(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)])))
        {
            string period = ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)]);
            DataRow row = FindRow(DataSource, string.Concat(new string[] {
                StringResolver.ResolveString(-1195702586),
                period,
                StringResolver.ResolveString(-1195688575),
                ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195688124)]),
                StringResolver.ResolveString(-1195674986) }));
            if (row != null)
            {
                row.BeginEdit();
                string type = ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]);
                if (TaxonomyLoader.IsNumericType(type))
                {
                    // The stored value is always computed from the cell's displayed value, not
                    // from the previous stored value, so scales do not compound. For example, a
                    // cell showing 1234 with scale 1000 stores 1234000, and applying scale 1
                    // afterwards stores 1234 again.
                    row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToDecimal(cell.Value) * ValueConverter.ToDecimal(scale);
                    RecalculateRow(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]), DataSource, period);
                    // The scale is written to the tag only after the recalculation. A non-numeric
                    // type leaves the value, the tag and the calculations unchanged.
                    cellInfo[StringResolver.ResolveString(-1195702782)] = scale;
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// 単位を設定する
    /// </summary>
    private void ApplyUnit(string unit, Cell cell)
    {
        Hashtable cellInfo = cell.Tag as Hashtable;
        if (cellInfo != null && DataSource.Columns.Contains(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)])))
        {
            string period = ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195683505)]);
            DataRow row = FindRow(DataSource, string.Concat(new string[] {
                StringResolver.ResolveString(-1195702586),
                period,
                StringResolver.ResolveString(-1195688575),
                ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195688124)]),
                StringResolver.ResolveString(-1195674986) }));
            if (row != null)
            {
                row.BeginEdit();
                string type = ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]);
                if (TaxonomyLoader.IsNumericType(type))
                {
                    // For numeric types the chosen unit is translated by Owner.MapTypeName before
                    // storage, and the same result goes to both the tag and the row. Other types
                    // get an empty string in both.
                    string mappedUnit = Owner.MapTypeName(type, unit);
                    cellInfo[StringResolver.ResolveString(-1195686861)] = mappedUnit;
                    row[StringResolver.ResolveString(-1195686861)] = mappedUnit;
                }
                else
                {
                    cellInfo[StringResolver.ResolveString(-1195686861)] = string.Empty;
                    row[StringResolver.ResolveString(-1195686861)] = string.Empty;
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// ツリーで選択中の要素をセルに割り当てる
    /// </summary>
    private void AssignTreeNodeToCell(Cell cell, string period)
    {
        // The method works on whatever node NavigationTree currently has selected.
        RadTreeNode node = NavigationTree.SelectedNode;
        // The row is located by the first four segments of the node name plus the node's Tag text.
        DataRow row = FindRow(DataSource, string.Concat(new string[] {
            StringResolver.ResolveString(-1195675039),
            GetNodeSegment0(node.Name),
            StringResolver.ResolveString(-1195674350),
            GetNodeSegment1(node.Name),
            StringResolver.ResolveString(-1195689350),
            GetNodeSegment2(node.Name),
            StringResolver.ResolveString(-1195689390),
            GetNodeSegment3(node.Name),
            StringResolver.ResolveString(-1195689418),
            ValueConverter.ToText(node.Tag),
            StringResolver.ResolveString(-1195674986) }));
        HighlightNode(node, true);
        // Passing -1 for both positions stores 0 in the row's position columns, because
        // AssignCellField adds 1. The empty reference leaves the tag's match value as it is and
        // writes an empty reference.
        AssignCellField(row, cell, -1, -1, string.Empty, period);
    }

    /// <summary>
    /// 選択範囲に印を付ける
    /// </summary>
    private void MarkCellRange(Cell cell)
    {
        // The work covers the whole selection that contains the cell, or just the cell itself when
        // no selection contains it.
        CellRange range = GetSelectionContaining(cell);
        // One GUID is shared by every cell marked in this call, so ClearCellRange can later find
        // the ExtraLabels row for the whole group.
        string mappingId = Guid.NewGuid().ToString();
        bool marked = false;
        for (int rowIndex = range.Row; rowIndex < range.Row + range.RowCount; rowIndex++)
        {
            for (int columnIndex = range.Column; columnIndex < range.Column + range.ColumnCount; columnIndex++)
            {
                Cell target = spreadSheet.ActiveSheet.Cells[rowIndex, columnIndex];
                if ((object)target != null)
                {
                    Hashtable info = target.Tag as Hashtable;
                    // Cells that already carry a tag are skipped, so marking never overwrites an
                    // existing mapping or its saved style.
                    if (info == null)
                    {
                        info = new Hashtable();
                        // The current style is captured before the background is changed, so
                        // clearing can restore the cell's original look.
                        info[StringResolver.ResolveString(-1195703251)] = CellStyle.Capture(target);
                        info[StringResolver.ResolveString(-1195703267)] = StringResolver.ResolveString(-1195686750);
                        info[StringResolver.ResolveString(-1195688568)] = mappingId;
                        target.Tag = info;
                        target.BackColor = Color.FromArgb(255, 255, 128);
                        marked = true;
                    }
                }
            }
        }
        // A mapping row is added only if at least one cell was newly marked. It stores the clip
        // text of the entire range, including cells that were skipped.
        if (marked)
        {
            AddMappingRow(mappingId, spreadSheet.ActiveSheet.GetClip(range.Row, range.Column, range.RowCount, range.ColumnCount));
        }
    }

    /// <summary>
    /// 選択範囲の印を解除する
    /// </summary>
    private void ClearCellRange(Cell cell)
    {
        CellRange range = GetSelectionContaining(cell);
        // The id list starts from a fixed prefix. Each mapping id found in a tag is appended once,
        // and the containment check keeps duplicates out when many cells share one GUID.
        string ids = StringResolver.ResolveString(-1195681293);
        for (int rowIndex = range.Row; rowIndex < range.Row + range.RowCount; rowIndex++)
        {
            for (int columnIndex = range.Column; columnIndex < range.Column + range.ColumnCount; columnIndex++)
            {
                Cell target = spreadSheet.ActiveSheet.Cells[rowIndex, columnIndex];
                if ((object)target != null)
                {
                    Hashtable info = target.Tag as Hashtable;
                    if (info != null)
                    {
                        if (!ids.Contains(StringResolver.ResolveString(-1195695493) + ValueConverter.ToText(info[StringResolver.ResolveString(-1195688568)]) + StringResolver.ResolveString(-1195695518)))
                        {
                            ids = ids + StringResolver.ResolveString(-1195674986) + ValueConverter.ToText(info[StringResolver.ResolveString(-1195688568)]) + StringResolver.ResolveString(-1195695518);
                        }
                        // Every tagged cell in the range is restored to its captured style and
                        // untagged, whatever kind of mapping it held.
                        CellStyle.Apply(target, info[StringResolver.ResolveString(-1195703251)] as CellStyle);
                        target.Tag = null;
                    }
                }
            }
        }
        // Leading and trailing commas and spaces are trimmed so an empty result can be detected.
        // No ExtraLabels rows are touched when no tagged cell was found.
        ids = ids.Trim(new char[] { ',', ' ' });
        if (ids != string.Empty)
        {
            foreach (DataRow row in ExtraLabels.Select(StringResolver.ResolveString(-1195695531) + SqlEscaper.Escape(ids) + StringResolver.ResolveString(-1195674766)))
            {
                row.Delete();
            }
            // AcceptChanges removes the rows marked deleted from the table, so they do not remain
            // in a deleted state.
            ExtraLabels.AcceptChanges();
        }
    }

    /// <summary>
    /// セルに項目を割り当てる
    /// </summary>
    private void AssignCellField(DataRow row, Cell cell, int rowIndex, int columnIndex, string reference, string period)
    {
        Hashtable cellInfo = cell.Tag as Hashtable;
        // The row's reference column for this period names the cell that currently holds the
        // mapping, if there is one.
        Cell previousCell = FindCellByKey(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702636) + period]));
        // A different cell holding the same row and period is unmapped first: its style and tag
        // are removed, and its stored value and flag are cleared before recalculation.
        if ((object)previousCell != null && !((object)previousCell).Equals(cell))
        {
            Hashtable previousInfo = previousCell.Tag as Hashtable;
            if (previousInfo != null && DataSource.Columns.Contains(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(previousInfo[StringResolver.ResolveString(-1195683505)])))
            {
                CellStyle.Apply(previousCell, previousInfo[StringResolver.ResolveString(-1195703251)] as CellStyle);
                DataRow previousRow = FindRow(DataSource, string.Concat(new string[] {
                    StringResolver.ResolveString(-1195702586),
                    ValueConverter.ToText(previousInfo[StringResolver.ResolveString(-1195683505)]),
                    StringResolver.ResolveString(-1195688575),
                    ValueConverter.ToText(previousInfo[StringResolver.ResolveString(-1195688124)]),
                    StringResolver.ResolveString(-1195674986) }));
                previousCell.Tag = null;
                if (previousRow != null)
                {
                    previousRow.BeginEdit();
                    previousRow[StringResolver.ResolveString(-1195702538) + ValueConverter.ToText(previousInfo[StringResolver.ResolveString(-1195683505)])] = DBNull.Value;
                    previousRow[StringResolver.ResolveString(-1195702602) + ValueConverter.ToText(previousInfo[StringResolver.ResolveString(-1195683505)])] = false;
                    previousRow.EndEdit();
                    RecalculateRow(ValueConverter.ToInteger(previousRow[StringResolver.ResolveString(-1195682983)]), DataSource, ValueConverter.ToText(previousInfo[StringResolver.ResolveString(-1195683505)]));
                }
            }
        }
        // The tag's match value is refreshed only when a reference is supplied.
        if (reference != string.Empty)
        {
            cellInfo[StringResolver.ResolveString(-1195688124)] = ValueConverter.ToText(row[StringResolver.ResolveString(-1195702586) + period]);
        }
        row.BeginEdit();
        row[StringResolver.ResolveString(-1195702636) + period] = reference;
        // Positions are stored 1-based. A row index of 4 is written as 5, and the -1 passed from
        // AssignTreeNodeToCell becomes 0.
        row[StringResolver.ResolveString(-1195702655) + period] = rowIndex + 1;
        row[StringResolver.ResolveString(-1195702646) + period] = columnIndex + 1;
        row[StringResolver.ResolveString(-1195702602) + period] = true;
        // A DBNull precision in the tag stays DBNull in the row. Any other value is stored as an
        // integer.
        if (cellInfo[StringResolver.ResolveString(-1195686870)] == (object)DBNull.Value)
        {
            row[StringResolver.ResolveString(-1195686870)] = DBNull.Value;
        }
        else
        {
            row[StringResolver.ResolveString(-1195686870)] = ValueConverter.ToInteger(cellInfo[StringResolver.ResolveString(-1195686870)]);
        }
        row[StringResolver.ResolveString(-1195686861)] = ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195686861)]);
        // Both the numeric and the text value columns are reset first, so an empty cell leaves the
        // period with no value at all.
        row[StringResolver.ResolveString(-1195702538) + period] = DBNull.Value;
        row[StringResolver.ResolveString(-1195702569) + period] = DBNull.Value;
        if (!ValueConverter.IsEmpty(cell.Value))
        {
            // Token-typed elements keep the raw cell text in the text column. All other types go
            // through FormatValue, using the tag's scale and the element name taken from the tag.
            if (TaxonomyLoader.IsTokenType(ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)])))
            {
                row[StringResolver.ResolveString(-1195702569) + period] = ValueConverter.ToText(cell.Value);
            }
            else
            {
                row[StringResolver.ResolveString(-1195702538) + period] = FormatValue(cell.Value,
                    ValueConverter.ToDouble(cellInfo[StringResolver.ResolveString(-1195702782)]),
                    ValueConverter.ToText(cellInfo[StringResolver.ResolveString(-1195686680)]));
            }
        }
        row.EndEdit();
        // The recalculation runs after EndEdit, so it sees the committed values.
        RecalculateRow(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]), DataSource, period);
    }

    /// <summary>
    /// マッピング行を追加する
    /// </summary>
    private void AddMappingRow(string mappingId, string clip)
    {
        // A new ExtraLabels row receives the mapping id in two columns, a 0 in its first column,
        // the current user and the clip text of the marked range.
        DataRow row = ExtraLabels.NewRow();
        row[StringResolver.ResolveString(-1195695539)] = 0;
        row[StringResolver.ResolveString(-1195695556)] = mappingId;
        row[StringResolver.ResolveString(-1195703206)] = mappingId;
        row[StringResolver.ResolveString(-1195695575)] = CurrentUser;
        row[StringResolver.ResolveString(-1195686750)] = clip;
        ExtraLabels.Rows.Add(row);
    }

    /// <summary>
    /// Runs a DataTable.Select filter and returns the first matching row, or null when nothing
    /// matches. Callers must therefore build filters that identify a single row.
    /// </summary>
    private DataRow FindRow(DataTable table, string filter)
    {
        DataRow[] rows = table.Select(filter);
        if (rows != null && rows.Length > 0)
        {
            return rows[0];
        }
        return null;
    }

    /// <summary>
    /// Adds the control's Top and Left to those of each parent, recursively. A parent's accumulated
    /// coordinate is added only when it is positive. For example, a control at (10,5) whose parent
    /// works out to (100,-3) gives (110,5).
    /// </summary>
    private Point GetAbsoluteLocation(System.Windows.Forms.Control control)
    {
        int top = control.Top;
        int left = control.Left;
        if (control.Parent != null)
        {
            Point parentLocation = GetAbsoluteLocation(control.Parent);
            if (parentLocation.Y > 0)
            {
                top += parentLocation.Y;
            }
            if (parentLocation.X > 0)
            {
                left += parentLocation.X;
            }
        }
        return new Point(left, top);
    }

    private Cell GetCellUnderCursor()
    {
        // The cursor position is in screen coordinates and is made relative to the spreadsheet's
        // accumulated location before the hit test.
        Point origin = GetAbsoluteLocation(spreadSheet);
        Point cursor = System.Windows.Forms.Cursor.Position;
        // A further 25 pixels are subtracted from Y before the lookup, and the first two arguments
        // select viewport 0,0.
        CellRange range = spreadSheet.GetCellFromPixel(0, 0, cursor.X - origin.X, cursor.Y - origin.Y - 25);
        // A miss comes back as a row or column of -1, and the method then returns null.
        if ((object)range != null && range.Row > -1 && range.Column > -1)
        {
            return spreadSheet.ActiveSheet.Cells[range.Row, range.Column];
        }
        return null;
    }

    /// <summary>
    /// Returns the first selection whose inclusive bounds contain the cell. For example, Row 2 with
    /// RowCount 3 covers rows 2 to 4. When no selection contains the cell, a 1x1 range on the cell
    /// is returned.
    /// </summary>
    private CellRange GetSelectionContaining(Cell cell)
    {
        CellRange[] selections = spreadSheet.ActiveSheet.GetSelections();
        for (int i = 0; i < selections.Length; i++)
        {
            if (selections[i].Column <= cell.Column.Index
             && selections[i].Column + selections[i].ColumnCount - 1 >= cell.Column.Index
             && selections[i].Row <= cell.Row.Index
             && selections[i].Row + selections[i].RowCount - 1 >= cell.Row.Index)
            {
                return selections[i];
            }
        }
        return new CellRange(cell.Row.Index, cell.Column.Index, 1, 1);
    }

    /// <summary>
    /// Builds the key from the sheet name plus 1-based row and column numbers, so the cell at index
    /// (0,0) is written with 1 and 1.
    /// </summary>
    private string BuildCellKey(Cell cell, string sheetName)
    {
        return string.Concat(new object[] {
            sheetName,
            StringResolver.ResolveString(-1195695590),
            cell.Row.Index + 1,
            StringResolver.ResolveString(-1195685515),
            cell.Column.Index + 1 });
    }

    /// <summary>
    /// Parses a key back into a cell on the named sheet. It returns null for a key with no
    /// sheet-name separator, for an unknown sheet, or for a row or column number below 1.
    /// </summary>
    private Cell FindCellByKey(string key)
    {
        string sheetName = GetSheetName(key);
        if (ValueConverter.IsEmpty(sheetName))
        {
            return null;
        }
        SheetView sheet = spreadSheet.Sheets.Find(sheetName);
        if ((object)sheet != null)
        {
            // After the sheet prefix and one further token are removed, the remainder is split at
            // the first row/column separator. A remainder holding 3 and 5 gives zero-based indices
            // 2 and 4.
            key = key.Replace(sheetName + StringResolver.ResolveString(-1195695603), string.Empty).Replace(StringResolver.ResolveString(-1195695371), string.Empty);
            int rowIndex = ValueConverter.ToInteger(key.Substring(0, key.IndexOf(StringResolver.ResolveString(-1195685515)))) - 1;
            key = key.Substring(key.IndexOf(StringResolver.ResolveString(-1195685515)) + 1);
            int columnIndex = ValueConverter.ToInteger(key) - 1;
            if (rowIndex >= 0 && columnIndex >= 0)
            {
                return sheet.Cells[rowIndex, columnIndex];
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Row and column are taken as 1-based, matching the stored positions. An unknown sheet yields
    /// an empty string.
    /// </summary>
    private string GetCellText(string key, int row, int column)
    {
        string sheetName = GetSheetName(key);
        SheetView sheet = spreadSheet.Sheets.Find(sheetName);
        if ((object)sheet != null)
        {
            Cell cell = sheet.Cells[row - 1, column - 1];
            if ((object)cell != null)
            {
                return ValueConverter.ToText(cell.Value);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the text before the first sheet separator, or an empty string when the key has none,
    /// which FindCellByKey treats as "no cell".
    /// </summary>
    private string GetSheetName(string key)
    {
        string sheetName = key;
        if (sheetName.Contains(StringResolver.ResolveString(-1195695603)))
        {
            sheetName = sheetName.Substring(0, sheetName.IndexOf(StringResolver.ResolveString(-1195695603)));
            return sheetName;
        }
        return string.Empty;
    }

    /// <summary>
    /// One kind value produces a reference built from row, column and the sheet name taken from the
    /// key. Every other kind is written as the kind followed by the key inside fixed delimiters.
    /// </summary>
    private string BuildReference(int row, int column, string kind, string key)
    {
        if (kind == StringResolver.ResolveString(-1195695363))
        {
            return string.Concat(new object[] {
                StringResolver.ResolveString(-1195695389),
                row,
                StringResolver.ResolveString(-1195681293),
                column,
                StringResolver.ResolveString(-1195695408),
                GetSheetName(key),
                StringResolver.ResolveString(-1195695421) });
        }
        return kind + StringResolver.ResolveString(-1195674758) + key + StringResolver.ResolveString(-1195674766);
    }

    /// <summary>
    /// 要素の型に合わせて値を整形する
    /// </summary>
    private string FormatValue(object value, double scale, string elementName)
    {
        string text = ValueConverter.ToText(value);
        // The element is found by primary key. An unknown element returns the value's text
        // unformatted.
        DataRow element = Owner.GetElementTable().Rows.Find(elementName);
        if (element == null)
        {
            return text;
        }
        string type = ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)]);
        if (TaxonomyLoader.IsNumericType(type))
        {
            // Numeric values are rounded to two decimals away from zero before scaling. For
            // example, 12.345 with scale 1000 becomes 12.35 × 1000 = 12350.
            text = ValueConverter.ToText(decimal.Round(ValueConverter.ToDecimal(text), 2, MidpointRounding.AwayFromZero) * ValueConverter.ToDecimal((object)scale));
        }
        else if (TaxonomyLoader.IsNoFlag(type))
        {
            if (value is DateTime)
            {
                text = ((DateTime)value).ToString(StringResolver.ResolveString(-1195673635));
            }
            else
            {
                // Non-DateTime input is parsed from text, and any result with a year before 1800,
                // such as year 1 from DateTime.MinValue, becomes an empty string rather than a
                // date.
                DateTime date = ValueConverter.ToDateTime(ValueConverter.ToText(text));
                if (date.Year < 1800)
                {
                    text = string.Empty;
                }
                else
                {
                    text = date.ToString(StringResolver.ResolveString(-1195673635));
                }
            }
        }
        return text;
    }

    /// <summary>
    /// ノードをマッピングできるか判定する
    /// </summary>
    private bool CanMapNode(RadTreeNode node)
    {
        // The message is reset on entry. Each rejecting check then sets its own message and
        // returns false, and the checks run in a fixed order so only the first failure is
        // reported.
        ValidationMessage = string.Empty;
        DataRow element = Owner.GetElementTable().Rows.Find(GetNodeSegment0(node.Name));
        if (element == null)
        {
            ValidationMessage = StringResolver.ResolveString(-1195695414);
            return false;
        }
        if (ValueConverter.ToBoolean(element[StringResolver.ResolveString(-1195690872)]))
        {
            ValidationMessage = StringResolver.ResolveString(-1195695468);
            return false;
        }
        if (ValueConverter.ToText(element[StringResolver.ResolveString(-1195702713)]) == StringResolver.ResolveString(-1195695246))
        {
            ValidationMessage = StringResolver.ResolveString(-1195695258);
            return false;
        }
        // The node is rejected when segment 8 is true but segment 9 is not.
        if (ValueConverter.ToBoolean(GetNodeSegment8(node.Name)) && !ValueConverter.ToBoolean(GetNodeSegment9(node.Name)))
        {
            ValidationMessage = StringResolver.ResolveString(-1195695296);
            return false;
        }
        if (GetNodeSegment10(node.Name) > 0)
        {
            ValidationMessage = StringResolver.ResolveString(-1195695314);
            return false;
        }
        // The fact row is looked up by the integer in segment 5. A non-blank value in its checked
        // column blocks the mapping.
        DataRow fact = Owner.GetFactTable().Rows.Find(GetNodeSegment5(node.Name));
        if (fact != null && !ValueConverter.IsBlank(fact[StringResolver.ResolveString(-1195682996)]))
        {
            ValidationMessage = StringResolver.ResolveString(-1195695106);
            return false;
        }
        // The simple-type check applies only to non-numeric element types.
        if (!TaxonomyLoader.IsAnyNumericType(ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)])))
        {
            DataRow simpleType = Owner.GetSimpleTypeTable().Rows.Find(ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)]));
            if (simpleType != null && TaxonomyLoader.ContainsTotalMarker(ValueConverter.ToText(simpleType[StringResolver.ResolveString(-1195673877)])))
            {
                ValidationMessage = StringResolver.ResolveString(-1195695144);
                return false;
            }
        }
        // Passing every check is still not enough: the element must also have one specific value
        // in this column. Otherwise the method returns false with ValidationMessage left empty, so
        // callers can tell a silent refusal from a refusal with a reason.
        if (ValueConverter.ToText(element[StringResolver.ResolveString(-1195702713)]) == StringResolver.ResolveString(-1195695212))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each segment reader splits the node name on the same separator and returns one position.
    /// StringSplitOptions.None keeps empty parts, so positions stay aligned even when a field is
    /// blank. A name with too few parts gives the default.
    /// </summary>
    private string GetNodeSegment0(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 1)
        {
            return parts[0];
        }
        return string.Empty;
    }

    private string GetNodeSegment1(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 2)
        {
            return parts[1];
        }
        return string.Empty;
    }

    private string GetNodeSegment2(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 3)
        {
            return parts[2];
        }
        return string.Empty;
    }

    private string GetNodeSegment3(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 4)
        {
            return parts[3];
        }
        return string.Empty;
    }

    private string GetNodeSegment4(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 5)
        {
            return parts[4];
        }
        return string.Empty;
    }

    /// <summary>
    /// Segments 5 to 10 are converted to integers and default to 0 when absent.
    /// </summary>
    private int GetNodeSegment5(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 6)
        {
            return ValueConverter.ToInteger(parts[5]);
        }
        return 0;
    }

    /// <summary>
    /// Unlike the other integer segments, this one defaults to 1 when the name has fewer than seven
    /// parts.
    /// </summary>
    private int GetNodeSegment6(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 7)
        {
            return ValueConverter.ToInteger(parts[6]);
        }
        return 1;
    }

    private int GetNodeSegment7(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 8)
        {
            return ValueConverter.ToInteger(parts[7]);
        }
        return 0;
    }

    private int GetNodeSegment8(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 9)
        {
            return ValueConverter.ToInteger(parts[8]);
        }
        return 0;
    }

    private int GetNodeSegment9(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 10)
        {
            return ValueConverter.ToInteger(parts[9]);
        }
        return 0;
    }

    private int GetNodeSegment10(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 11)
        {
            return ValueConverter.ToInteger(parts[10]);
        }
        return 0;
    }

    /// <summary>
    /// Segments 11 to 13 are returned as text and default to an empty string.
    /// </summary>
    private string GetNodeSegment11(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 12)
        {
            return ValueConverter.ToText(parts[11]);
        }
        return string.Empty;
    }

    private string GetNodeSegment12(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 13)
        {
            return ValueConverter.ToText(parts[12]);
        }
        return string.Empty;
    }

    private string GetNodeSegment13(string name)
    {
        string[] parts = name.Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
        if (parts.Length >= 14)
        {
            return ValueConverter.ToText(parts[13]);
        }
        return string.Empty;
    }

    /// <summary>
    /// 選択された項目に応じて候補リストを切り替える
    /// </summary>
    private void ShowListForSelectedItem(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
    {
        // Chooses the candidate list for the property-grid row being edited. The unit, precision
        // and scale labels are the same strings used as tag entries elsewhere. A label that
        // matches none of the four leaves CurrentList unchanged.
        if (e.NewSelection.Label == StringResolver.ResolveString(-1195686819))
        {
            SelectedField.CurrentList = SelectedField.PeriodList;
            return;
        }
        if (e.NewSelection.Label == StringResolver.ResolveString(-1195686861))
        {
            SelectedField.CurrentList = SelectedField.UnitList;
            return;
        }
        if (e.NewSelection.Label == StringResolver.ResolveString(-1195686870))
        {
            SelectedField.CurrentList = SelectedField.PrecisionList;
            return;
        }
        if (e.NewSelection.Label == StringResolver.ResolveString(-1195702782))
        {
            SelectedField.CurrentList = SelectedField.ScaleList;
        }
    }

    /// <summary>
    /// プロパティの変更をアクティブセルに反映する
    /// </summary>
    private void OnPropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
    {
        // Edits apply only while PropertyEditor2 is showing an AlsaVel.FieldInfo, and the changed
        // value is expected to be an AlsaVel.PropertyItem.
        AlsaVel.FieldInfo field = PropertyEditor2.SelectedObject as AlsaVel.FieldInfo;
        if (field != null)
        {
            AlsaVel.PropertyItem item = (AlsaVel.PropertyItem)e.ChangedItem.Value;
            // Each label sends its new value to the matching method, always applied to the sheet's
            // active cell rather than to a particular selection.
            if (e.ChangedItem.Label == StringResolver.ResolveString(-1195686819))
            {
                MoveMappingToCell(item.Value, spreadSheet.ActiveSheet.ActiveCell);
                return;
            }
            if (e.ChangedItem.Label == StringResolver.ResolveString(-1195686870))
            {
                ApplyPrecision(item.Value, spreadSheet.ActiveSheet.ActiveCell);
                return;
            }
            if (e.ChangedItem.Label == StringResolver.ResolveString(-1195702782))
            {
                ApplyScale(item.Value, spreadSheet.ActiveSheet.ActiveCell);
                return;
            }
            if (e.ChangedItem.Label == StringResolver.ResolveString(-1195686861))
            {
                ApplyUnit(item.Value, spreadSheet.ActiveSheet.ActiveCell);
            }
        }
    }

    /// <summary>
    /// 絞り込み画面を開く
    /// </summary>
    private void OpenFilterDialog(object sender, EventArgs e)
    {
        // Nothing happens unless a field is selected and has a non-empty ID.
        if (SelectedField != null && !ValueConverter.IsEmpty(SelectedField.ID))
        {
            // The row filter is set on DetailTable2's shared DefaultView, and it stays in place
            // after the dialog closes.
            DetailTable2.DefaultView.RowFilter = StringResolver.ResolveString(-1195673160) + SelectedField.ID + StringResolver.ResolveString(-1195674986);
            DetailForm form = new DetailForm();
            form.SetUser(CurrentUser);
            form.SetFieldId(SelectedField.ID);
            form.SetMappingTable(ExtraLabels);
            form.SetDetailView(DetailTable2.DefaultView);
            ((System.Windows.Forms.Form)form).ShowDialog();
            // The dirty flag is set after every dialog close, whether or not anything was changed.
            IsDirty2 = true;
        }
    }

    /// <summary>
    /// コンテキストメニューの初期化
    /// </summary>
    private void InitializeMenus()
    {
        // The context-menu items are split into three groups by handler: two open the detail
        // window, five go to HandleCellAction and five go to ApplyMultiplier. Each handler must
        // tell its items apart by sender.
        MarkSelectionItem.Click += new EventHandler(OpenDetailWindow);
        ToggleItem.Click += new EventHandler(OpenDetailWindow);
        // ToTable gives each combo its own copy of the source view, so later changes to CodeList
        // or DetailTable do not appear in the lists until this method runs again.
        PeriodComboItem.ComboBoxElement.DataSource = CodeList.DefaultView.ToTable();
        PeriodComboItem.ComboBoxElement.DisplayMember = StringResolver.ResolveString(-1195673101);
        PeriodComboItem.ComboBoxElement.ValueMember = StringResolver.ResolveString(-1195673120);
        // DropDownList limits the combo to listed values, and both combos report changes to the
        // same handler.
        PeriodComboItem.ComboBoxElement.DropDownStyle = RadDropDownStyle.DropDownList;
        PeriodComboItem.ComboBoxElement.SelectedIndexChanged += new EventHandler(HandleComboChanged);
        PeriodComboItem.BindingContext = this.BindingContext;
        CodeComboItem.ComboBoxElement.DataSource = DetailTable.DefaultView.ToTable();
        CodeComboItem.ComboBoxElement.DisplayMember = StringResolver.ResolveString(-1195673135);
        CodeComboItem.ComboBoxElement.ValueMember = StringResolver.ResolveString(-1195673139);
        CodeComboItem.BindingContext = this.BindingContext;
        CodeComboItem.ComboBoxElement.DropDownStyle = RadDropDownStyle.DropDownList;
        CodeComboItem.ComboBoxElement.SelectedIndexChanged += new EventHandler(HandleComboChanged);
        MapToCellItem.Click += new EventHandler(HandleCellAction);
        EnableItem.Click += new EventHandler(HandleCellAction);
        ManualItem.Click += new EventHandler(HandleCellAction);
        CopyMappingItem.Click += new EventHandler(HandleCellAction);
        ApplyItem.Click += new EventHandler(HandleCellAction);
        SetPrecisionItem.Click += new EventHandler(ApplyMultiplier);
        SetScaleItem.Click += new EventHandler(ApplyMultiplier);
        SetUnitItem.Click += new EventHandler(ApplyMultiplier);
        SetPeriodItem.Click += new EventHandler(ApplyMultiplier);
        ClearFieldItem.Click += new EventHandler(ApplyMultiplier);
        // The menu items' element trees are resized by position. Items with more than three
        // children have children 2 and 3 adjusted directly, items with two or three children are
        // adjusted through a fixed nested path, and items with zero or one child are left alone. A
        // different element layout would make these indexes fail.
        for (int i = 0; i < CellContextMenu.Items.Count; i++)
        {
            RadElement menuItem = CellContextMenu.Items[i];
            if (menuItem.Children.Count > 1)
            {
                if (menuItem.Children.Count > 3)
                {
                    menuItem.Children[2].MinSize = new Size(20, 20);
                    menuItem.Children[2].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    menuItem.Children[3].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
                }
                else
                {
                    menuItem.Children[2].Children[0].Children[0].Children[3].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    menuItem.Children[2].Children[0].Children[0].Children[3].MinSize = new Size(20, 20);
                    menuItem.Children[2].Children[0].Children[1].Children[0].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
                }
            }
        }
    }
}
