/*
 * Keeps edited per-column values in a grid in line with its backing DataTables, rolls those values
 * up into parent rows, and colors rows by flag columns. When a value cell is edited,
 * HandleCellEdited copies the value into the source row and normalizes it. It then either queues
 * the row and column in PendingChanges or calls RecalculateRow on DataSource and ColumnMap.
 * RecalculateRow pushes a row's values to rows that share its code and sums flagged sibling values
 * into parent rows, recursing upward. It uses FindViewRows to pick a prebuilt DataView by table
 * and key. The edit handler also saves the scroll position in pageIndex and sets isBusy, which
 * RestoreScrollPosition consumes once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class MainForm3 : RadForm
{
    /// <summary>
    /// Handles the end of a cell edit, but only for columns whose name starts with the resolved
    /// prefix. The matching flag column is named by replacing that prefix with a second resolved
    /// string.
    /// </summary>
    private void HandleCellEdited(object sender, GridViewCellEventArgs args)
    {
        DataRowView rowView;
        DataRow sourceRow;
        DateTime dateValue;
        string columnKey;
        // DeferRefresh suspends grid refreshes until the using block disposes it, so the many cell
        // and row writes below lead to a single refresh.
        using (MainGrid.DeferRefresh())
        {
            {
                // Saves the vertical scroll position and raises isBusy so RestoreScrollPosition
                // can move the grid back afterwards; IsDirty2 is set on every edit, whether or not
                // the column is handled below.
                isBusy = true;
                pageIndex = MainGrid.TableElement.VScrollBar.Value;
                IsDirty2 = true;
                if (args.Column.Name.StartsWith(StringResolver.ResolveString(-1195702538)))
                {
                    try
                    {
                        // The grid row is bound to a DataRowView, and the matching DataSource row
                        // is found through the key column, which is also the id RecalculateRow
                        // later looks up.
                        rowView = args.Row.DataBoundItem as DataRowView;
                        sourceRow = DataSource.Rows.Find(rowView[StringResolver.ResolveString(-1195682983)]);
                        rowView.Row.BeginEdit();
                        sourceRow.BeginEdit();
                        // Copies the edited value into the source row before any normalization,
                        // then sets the source flag column to true exactly when that value is
                        // non-empty.
                        sourceRow[args.Column.Name] = rowView[args.Column.Name];
                        sourceRow[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))] = !ValueConverter.IsEmpty(rowView[args.Column.Name]);
                        // When IsNoFlag holds for the text in the resolved column, the value is
                        // treated as a date and stored as formatted text in both rows. Any
                        // converted date with a year of 1800 or earlier is cleared to DBNull in
                        // both.
                        if (TaxonomyLoader.IsNoFlag(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195674004)])))
                        {
                            dateValue = ValueConverter.ToDateTime(args.Value);
                            if (dateValue.Year > 1800)
                            {
                                rowView[args.Column.Name] = dateValue.ToString(StringResolver.ResolveString(-1195673635));
                                sourceRow[args.Column.Name] = dateValue.ToString(StringResolver.ResolveString(-1195673635));
                            }
                            else
                            {
                                rowView[args.Column.Name] = DBNull.Value;
                                sourceRow[args.Column.Name] = DBNull.Value;
                            }
                        }
                        else if (TaxonomyLoader.IsStringType(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195674004)])) && ValueConverter.ToInteger(ScopeDropDown.SelectedItem.Value) > 1 && !ValueConverter.IsEmpty(rowView[args.Column.Name]))
                        {
                            // For rows where IsStringType holds, with a non-empty value and a
                            // scope selection above 1, the value is multiplied by that selection,
                            // so 5 with selection 3 becomes 15. Skipping when the cell still
                            // equals OriginalValue keeps an unchanged cell from being multiplied
                            // again. Both rows hold the same value here because of the earlier
                            // copy.
                            if (OriginalValue == null || !OriginalValue.Equals(rowView[args.Column.Name]))
                            {
                                rowView[args.Column.Name] = ValueConverter.ToDouble(rowView[args.Column.Name]) * ValueConverter.ToInteger(ScopeDropDown.SelectedItem.Value);
                                sourceRow[args.Column.Name] = ValueConverter.ToDouble(sourceRow[args.Column.Name]) * ValueConverter.ToInteger(ScopeDropDown.SelectedItem.Value);
                            }
                        }
                        // Both edits end before the flag checks, so the bound view and the source
                        // table already hold the normalized value.
                        rowView.Row.EndEdit();
                        sourceRow.EndEdit();
                        // columnKey is the column id with the value prefix removed; it is both the
                        // recalculation scope and the suffix of the PendingChanges key
                        // "id@columnKey".
                        columnKey = args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
                        // One of three outcomes applies. An emptied cell whose grid flag was set
                        // has its flag and value cleared in both rows. A filled cell with an unset
                        // flag gets its flag set and its node highlighted. A cell whose flag is
                        // already set is only propagated. An empty cell with an unset flag goes no
                        // further.
                        if (ValueConverter.IsEmpty(rowView[args.Column.Name]) && ValueConverter.ToBoolean(args.Row.Cells[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))].Value))
                        {
                            args.Row.Cells[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))].Value = false;
                            rowView[args.Column.Name] = DBNull.Value;
                            sourceRow[args.Column.Name] = DBNull.Value;
                            sourceRow[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))] = false;
                            // While Owner reports details shown, the change is only queued for
                            // later; otherwise DataSource and ColumnMap are recalculated at once,
                            // limited to this row and this column.
                            if (Owner.GetShowDetails())
                            {
                                PendingChanges.Add(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195682983)]) + '@' + columnKey, columnKey);
                            }
                            else
                            {
                                RecalculateRow(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), DataSource, columnKey);
                                RecalculateRow(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), ColumnMap, columnKey);
                            }
                        }
                        else if (rowView[args.Column.Name] != DBNull.Value && !ValueConverter.ToBoolean(args.Row.Cells[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))].Value))
                        {
                            args.Row.Cells[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))].Value = true;
                            // The node to highlight is looked up by the text of the row's resolved
                            // name column.
                            HighlightNodeByName(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195702732)]), true);
                            if (Owner.GetShowDetails())
                            {
                                PendingChanges.Add(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195682983)]) + '@' + columnKey, columnKey);
                            }
                            else
                            {
                                RecalculateRow(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), DataSource, columnKey);
                                RecalculateRow(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), ColumnMap, columnKey);
                            }
                        }
                        else if (ValueConverter.ToBoolean(args.Row.Cells[args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))].Value))
                        {
                            // A still-flagged cell whose value changed is propagated the same way:
                            // queued while details are shown, otherwise recalculated in both
                            // tables.
                            if (Owner.GetShowDetails())
                            {
                                PendingChanges.Add(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195682983)]) + '@' + columnKey, columnKey);
                            }
                            else
                            {
                                RecalculateRow(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), DataSource, columnKey);
                                RecalculateRow(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), ColumnMap, columnKey);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts back the scroll position saved by HandleCellEdited, once only: clearing isBusy stops
    /// later calls from moving the grid again. A saved position of 0 is never restored and leaves
    /// isBusy set.
    /// </summary>
    private void RestoreScrollPosition(object sender, EventArgs args)
    {
        if (isBusy && MainGrid.TableElement.VScrollBar.Value != pageIndex && pageIndex > 0)
        {
            isBusy = false;
            MainGrid.TableElement.VScrollBar.Value = pageIndex;
        }
    }

    /// <summary>
    /// Maps a table name and one of three key names to a prebuilt DataView searched on that key,
    /// for two recognized table names. Any other combination returns an empty array, which makes
    /// RecalculateRow skip that copy or rollup. Each DataView.FindRows matches against the view's
    /// sort column.
    /// </summary>
    public DataRowView[] FindViewRows(DataTable table, string key, string value)
    {
        if (table.TableName == StringResolver.ResolveString(-1195674000) && key == StringResolver.ResolveString(-1195690606))
        {
            return ItemView.FindRows(value);
        }
        else if (table.TableName == StringResolver.ResolveString(-1195674000) && key == StringResolver.ResolveString(-1195673245))
        {
            return DimensionView.FindRows(value);
        }
        else if (table.TableName == StringResolver.ResolveString(-1195674000) && key == StringResolver.ResolveString(-1195671954))
        {
            return ItemsByParent.FindRows(value);
        }
        else if (table.TableName == StringResolver.ResolveString(-1195689013) && key == StringResolver.ResolveString(-1195690606))
        {
            return DetailsByCode.FindRows(value);
        }
        else if (table.TableName == StringResolver.ResolveString(-1195689013) && key == StringResolver.ResolveString(-1195673245))
        {
            return DetailsByGroup.FindRows(value);
        }
        else if (table.TableName == StringResolver.ResolveString(-1195689013) && key == StringResolver.ResolveString(-1195671954))
        {
            return DetailsByParent.FindRows(value);
        }
        else
        {
            return new DataRowView[0];
        }
    }
    /// <summary>
    /// Recalculates one row by id. It copies the row's values to other rows with the same code,
    /// then recomputes every parent whose code equals this row's parent code, recursing on each
    /// changed row so totals climb the hierarchy. An empty scope processes every column listed in
    /// ChildTable, and an id that is not found ends the call.
    /// </summary>
    public void RecalculateRow(int id, DataTable table, string scope)
    {
        DataRow row = table.Rows.Find(id);
        if (row == null)
        {
            return;
        }
        string parentCode = ValueConverter.ToText(row[StringResolver.ResolveString(-1195673245)]);
        string code = ValueConverter.ToText(row[StringResolver.ResolveString(-1195671954)]);
        Dictionary<string, double> totals = new Dictionary<string, double>();
        Dictionary<string, bool> hasValue = new Dictionary<string, bool>();
        Dictionary<string, bool> counted = new Dictionary<string, bool>();
        DataRowView[] linkedRows = new DataRowView[0];
        // Rows sharing this row's code are searched for only when the code is non-empty and
        // differs from a resolved sentinel value.
        if (code != string.Empty && code != StringResolver.ResolveString(-1195672026))
        {
            linkedRows = FindViewRows(table, StringResolver.ResolveString(-1195690606), code);
        }
        for (int i = 0; i < ChildTable.Rows.Count; i++)
        {
            string columnId = ValueConverter.ToText(ChildTable.Rows[i][StringResolver.ResolveString(-1195702555)]);
            // A non-empty scope limits the work to the ChildTable column whose id equals it.
            if (scope != string.Empty && scope != columnId)
            {
                continue;
            }
            totals[StringResolver.ResolveString(-1195702538) + columnId] = 0d;
            hasValue[StringResolver.ResolveString(-1195702538) + columnId] = false;
            string valueColumn = StringResolver.ResolveString(-1195702538) + columnId;
            for (int j = 0; j < linkedRows.Length; j++)
            {
                // Skips the row itself. Each other linked row receives this row's flag, and
                // receives its value only when that flag is set; otherwise the value becomes
                // DBNull.
                if (linkedRows[j].Row == row)
                {
                    continue;
                }
                linkedRows[j].BeginEdit();
                linkedRows[j][valueColumn] = ValueConverter.ToDouble(row[valueColumn]);
                linkedRows[j][StringResolver.ResolveString(-1195702602) + columnId] = ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + columnId]);
                if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + columnId]))
                {
                    linkedRows[j][valueColumn] = ValueConverter.ToDouble(row[valueColumn]);
                }
                else
                {
                    linkedRows[j][valueColumn] = DBNull.Value;
                }
                // For rows whose resolved column matches either of two resolved names, ignoring
                // case, a negative value is cleared together with its flag.
                if (ValueConverter.ToText(linkedRows[j][StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195696121).ToLower() || ValueConverter.ToText(linkedRows[j][StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195695891).ToLower())
                {
                    if (ValueConverter.ToDouble(linkedRows[j][valueColumn]) < 0d)
                    {
                        linkedRows[j][StringResolver.ResolveString(-1195702602) + columnId] = false;
                        linkedRows[j][valueColumn] = DBNull.Value;
                    }
                }
                // EndEdit is skipped for the table with one resolved name, so those rows stay in
                // edit mode.
                if (table.TableName != StringResolver.ResolveString(-1195688296))
                {
                    linkedRows[j].EndEdit();
                }
                // Each linked row is recalculated in turn, so its own parents are refreshed as
                // well.
                RecalculateRow(ValueConverter.ToInteger(linkedRows[j][StringResolver.ResolveString(-1195682983)]), table, scope);
            }
        }
        DataRowView[] siblings = new DataRowView[0];
        // Siblings share this row's parent code. With a blank or sentinel parent code the list
        // stays empty, and since the rollup needs both lists non-empty, no parent is touched.
        if (parentCode.Trim() != string.Empty && parentCode.Trim() != StringResolver.ResolveString(-1195672026))
        {
            siblings = FindViewRows(table, StringResolver.ResolveString(-1195673245), parentCode);
        }
        DataRowView[] parents = FindViewRows(table, StringResolver.ResolveString(-1195671954), parentCode);
        if (parents.Length > 0 && siblings.Length > 0)
        {
            for (int p = 0; p < parents.Length; p++)
            {
                // counted is rebuilt for each parent. Its keys join a sibling's resolved column
                // value, a separator and the column id, so siblings that repeat that value add
                // only once per column.
                counted.Clear();
                DataRowView parentRow = parents[p];
                parentRow.BeginEdit();
                for (int c = 0; c < ChildTable.Rows.Count; c++)
                {
                    string colId = ValueConverter.ToText(ChildTable.Rows[c][StringResolver.ResolveString(-1195702555)]);
                    if (scope != string.Empty && scope != colId)
                    {
                        continue;
                    }
                    // A parent whose resolved per-column flag is true keeps its value for that
                    // column and is not summed.
                    if (parentRow.Row.Table.Columns.Contains(StringResolver.ResolveString(-1195702620) + colId) && ValueConverter.ToBoolean(parentRow[StringResolver.ResolveString(-1195702620) + colId]))
                    {
                        continue;
                    }
                    totals[StringResolver.ResolveString(-1195702538) + colId] = 0d;
                    hasValue[StringResolver.ResolveString(-1195702538) + colId] = false;
                    string valueCol = StringResolver.ResolveString(-1195702538) + colId;
                    for (int s = 0; s < siblings.Length; s++)
                    {
                        if (!counted.ContainsKey(ValueConverter.ToText(siblings[s][StringResolver.ResolveString(-1195674076)]) + StringResolver.ResolveString(-1195678522) + colId))
                        {
                            counted.Add(ValueConverter.ToText(siblings[s][StringResolver.ResolveString(-1195674076)]) + StringResolver.ResolveString(-1195678522) + colId, true);
                            if (ValueConverter.ToBoolean(siblings[s][StringResolver.ResolveString(-1195702602) + colId]))
                            {
                                // Each flagged sibling adds its value times the factor column,
                                // rounded to 2 places away from zero; 2.5 × 1.333 = 3.3325 adds
                                // 3.33. Unflagged siblings add nothing and leave hasValue false.
                                totals[valueCol] += Math.Round(ValueConverter.ToDouble(siblings[s][valueCol]) * ValueConverter.ToDouble(siblings[s][StringResolver.ResolveString(-1195671901)]), 2, MidpointRounding.AwayFromZero);
                                hasValue[valueCol] = true;
                            }
                        }
                    }
                    // For parents whose resolved column matches one resolved name, the BaseTable
                    // row found through a string built around the column id adds its rounded
                    // amount too.
                    if (ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195695921).ToLower())
                    {
                        DataRow baseRow = Owner.FindFirstRow(BaseTable, StringResolver.ResolveString(-1195679138) + colId + StringResolver.ResolveString(-1195695957));
                        if (baseRow != null)
                        {
                            totals[valueCol] = totals[valueCol] + Math.Round(ValueConverter.ToDouble(baseRow[StringResolver.ResolveString(-1195675500)]), 2, MidpointRounding.AwayFromZero);
                            hasValue[valueCol] = true;
                        }
                    }
                    // If nothing contributed, the parent is cleared to DBNull with its flag false,
                    // rather than set to 0.
                    if (hasValue[valueCol])
                    {
                        parentRow[valueCol] = Math.Round(totals[valueCol], 2, MidpointRounding.AwayFromZero);
                        parentRow[StringResolver.ResolveString(-1195702602) + colId] = true;
                    }
                    else
                    {
                        parentRow[valueCol] = DBNull.Value;
                        parentRow[StringResolver.ResolveString(-1195702602) + colId] = false;
                    }
                    // As with linked rows, parents of the two resolved types cannot keep a
                    // negative total; it is cleared with its flag.
                    if (ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195696121).ToLower() || ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195695891).ToLower())
                    {
                        if (ValueConverter.ToDouble(parentRow[valueCol]) < 0d)
                        {
                            parentRow[valueCol] = DBNull.Value;
                            parentRow[StringResolver.ResolveString(-1195702602) + colId] = false;
                        }
                    }
                }
                if (table.TableName != StringResolver.ResolveString(-1195688296))
                {
                    parentRow.EndEdit();
                }
                // Recursing on the parent's id carries the new total up to the grandparent level.
                RecalculateRow(ValueConverter.ToInteger(parentRow[StringResolver.ResolveString(-1195682983)]), table, scope);
            }
        }
    }

    private void ApplyRowColors(object sender, RowFormattingEventArgs args)
    {
        // Hot-tracked, current and selected rows drop their local fill values so the theme's
        // highlight shows through.
        if (args.RowElement.RowVisualState == GridRowElement.RowVisualStates.HotTracking || args.RowElement.RowVisualState == GridRowElement.RowVisualStates.Current || args.RowElement.RowVisualState == GridRowElement.RowVisualStates.Selected)
        {
            args.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
            args.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
            args.RowElement.ResetValue(LightVisualElement.BackColorProperty, ValueResetFlags.Local);
        }
        else if (ValueConverter.ToInteger(args.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675212)].Value) == 1 || ValueConverter.ToInteger(args.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675227)].Value) == 1)
        {
            // The first matching flag wins: a value of 1 in either of the first two flag columns
            // gives gray, then the third gives pink, then the fourth gives light cyan.
            args.RowElement.DrawFill = true;
            args.RowElement.NumberOfColors = 1;
            args.RowElement.BackColor = Color.FromArgb(242, 242, 242);
        }
        else if (ValueConverter.ToInteger(args.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675259)].Value) == 1)
        {
            args.RowElement.DrawFill = true;
            args.RowElement.NumberOfColors = 1;
            args.RowElement.BackColor = Color.FromArgb(254, 236, 244);
        }
        else if (ValueConverter.ToInteger(args.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675221)].Value) == 1)
        {
            args.RowElement.DrawFill = true;
            args.RowElement.NumberOfColors = 1;
            args.RowElement.BackColor = Color.LightCyan;
        }
        else
        {
            // Telerik reuses row elements while scrolling, so rows matching no flag reset their
            // local fill values; otherwise a color set for an earlier row would remain.
            args.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
            args.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
            args.RowElement.ResetValue(LightVisualElement.BackColorProperty, ValueResetFlags.Local);
        }
    }

    private void FormatCell(object sender, CellFormattingEventArgs args)
    {
        var column = args.Column;
    }
}
