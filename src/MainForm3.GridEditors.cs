/*
 * Handles the context menus and cell editing of the main grid, whose rows are bound to
 * DataRowViews and have twin rows in DataSource that are found by key. OnContextMenuOpening runs
 * first. It clears ContextCell and ContextRow, then sets them again and decides which menu items
 * are enabled or visible. The menu handlers read those fields to know which row and cell to
 * change. Value column names share a resolved prefix, and the suffix left after removing it is
 * joined to other prefixes to reach the companion columns of the same cell. OnEditorRequired picks
 * an editor and may fill EditorDataSource, which OnCellEditing binds to a drop-down editor;
 * OnCellEditing may instead cancel the edit and open a modal dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class MainForm3 : RadForm
{
    #region ====== Private Members ====== 

    /// <summary>
    /// Multiplies the right-clicked value cell by the number in the menu item's Tag and writes the
    /// product to both the bound row and its DataSource twin. Both tables are then recomputed for
    /// that row key and suffix. For example, a cell holding 200 with a Tag that converts to 1.5
    /// becomes 300 in both rows.
    /// </summary>
    private void ApplyMultiplier(object sender, EventArgs args)
    {
        // This reuses the state that OnContextMenuOpening gave DetailItem for this cell, so the
        // multiplier runs only where that item was offered and enabled.
        if (DetailItem.Visibility != ElementVisibility.Visible || !DetailItem.Enabled)
        {
            return;
        }
        var radMenuItem = sender as RadMenuItem;
        // ContextCell is null when the menu was opened on something other than a value cell, and
        // then nothing is changed.
        if (radMenuItem != null && ContextCell != null)
        {
            var dataRowView = ContextCell.RowInfo.DataBoundItem as DataRowView;
            if (dataRowView == null)
            {
                return;
            }
            IsDirty2 = true;
            // Removing the value prefix from the column name leaves the cell's suffix. If the
            // column is named prefix plus "X", then text is "X", and prefix-plus-"X" names under
            // other prefixes reach that cell's companion columns.
            string text = ContextCell.ColumnInfo.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
            ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195702586) + text]);
            // BeginEdit and EndEdit bracket the write, so the product is committed to the bound
            // row as a single edit.
            dataRowView.Row.BeginEdit();
            dataRowView[StringResolver.ResolveString(-1195702538) + text] = ValueConverter.ToDouble(dataRowView[StringResolver.ResolveString(-1195702538) + text]) * ValueConverter.ToDouble(radMenuItem.Tag);
            // Rows.Find looks up the twin by the row's key column, which needs DataSource to have
            // a primary key. The product is then copied so that both rows hold the same value.
            DataSource.Rows.Find(dataRowView[StringResolver.ResolveString(-1195682983)])[StringResolver.ResolveString(-1195702538) + text] = dataRowView[StringResolver.ResolveString(-1195702538) + text];
            dataRowView.Row.EndEdit();
            // RecalculateRow is called with the same key and suffix on DataSource and then on
            // ColumnMap, so each table's dependent values reflect the new product.
            RecalculateRow(ValueConverter.ToInteger(dataRowView[StringResolver.ResolveString(-1195682983)]), DataSource, text);
            RecalculateRow(ValueConverter.ToInteger(dataRowView[StringResolver.ResolveString(-1195682983)]), ColumnMap, text);
        }
    }

    /// <summary>
    /// Acts on the menu item's Tag text. One tag opens a modal DetailForm for the cell's field id.
    /// Another climbs parent rows to find a mapping text and shows a ColumnMappingForm at this row.
    /// Three more tags clear the cell's value and companion column, two of them also setting the
    /// cell's flag column, and then recompute both tables and refresh the tree node highlight.
    /// </summary>
    private void HandleCellAction(object sender, EventArgs args)
    {
        var radMenuItem = sender as RadMenuItem;
        if (radMenuItem != null && ContextCell != null)
        {
            var dataRowView = ContextCell.RowInfo.DataBoundItem as DataRowView;
            if (dataRowView == null)
            {
                return;
            }
            IsDirty2 = true;
            string text = ContextCell.ColumnInfo.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
            // text2 is the id held in the companion column under a second prefix. It is placed
            // inside the row filter and also passed to the form.
            string text2 = ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195702586) + text]);
            string text3 = ValueConverter.ToText(radMenuItem.Tag);
            if (text3 == StringResolver.ResolveString(-1195685694))
            {
                // The filter is applied to DetailTable2's DefaultView, and that same view is given
                // to the form, so the form sees only rows matching text2.
                DetailTable2.DefaultView.RowFilter = StringResolver.ResolveString(-1195673160) + text2 + StringResolver.ResolveString(-1195674986);
                var detailForm = new DetailForm();
                detailForm.SetUser(CurrentUser);
                detailForm.SetFieldId(text2);
                detailForm.SetPeriodType(text);
                detailForm.SetMappingTable(ExtraLabels);
                detailForm.SetDetailView(DetailTable2.DefaultView);
                // ShowDialog blocks until the form closes. The return that follows skips the flag
                // and value edits further down.
                detailForm.ShowDialog();
                return;
            }
            if (text3 == StringResolver.ResolveString(-1195695207))
            {
                // text5 begins as the row's mapping text with leading and trailing '|' and space
                // characters trimmed, so "| A |" becomes "A".
                string text4 = ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195682996)]);
                var array = new char[2];
                array[0] = '|';
                array[1] = ' ';
                string text5 = text4.Trim(array);
                DataRow row = dataRowView.Row;
                // While text5 still contains the resolved marker, the loop climbs one parent
                // through the named relation and takes that parent's trimmed text whenever it is
                // not blank. It stops at the top row, where GetParentRow returns null, or as soon
                // as the text no longer contains the marker.
                while (row != null && text5.Contains(StringResolver.ResolveString(-1195674890)))
                {
                    row = row.GetParentRow(StringResolver.ResolveString(-1195675313));
                    if (row != null && !ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195682996)]))
                    {
                        string text6 = ValueConverter.ToText(row[StringResolver.ResolveString(-1195682996)]);
                        var array2 = new char[2];
                        array2[0] = '|';
                        array2[1] = ' ';
                        text5 = text6.Trim(array2);
                    }
                }
                // An empty result after trimming means there is no mapping to open, and no form is
                // shown.
                if (text5 == string.Empty)
                {
                    return;
                }
                // The returned object is cast below to Control, to Form and to ColumnMappingForm,
                // so any non-null result has to be a ColumnMappingForm.
                object obj = FindOrCreateEditor(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195703925)]), text5, text, false);
                if (obj == null)
                {
                    return;
                }
                // A form that is already visible is brought to front and activated, not shown
                // again. A hidden form is shown with this form as owner. In both cases it is then
                // expanded to this row's key.
                if (((Control) obj).Visible)
                {
                    ((Control) obj).BringToFront();
                    ((Form) obj).Activate();
                }
                else
                {
                    ((Form) obj).Show(this);
                }
                ((ColumnMappingForm)obj).ExpandToRow(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195682983)]));
                return;
            }
            // The remaining tags edit the bound row inside BeginEdit and EndEdit, and they repeat
            // every change on the DataSource twin found by key.
            dataRowView.Row.BeginEdit();
            var dataRow = DataSource.Rows.Find(dataRowView[StringResolver.ResolveString(-1195682983)]);
            // The cell's flag column is the flag prefix plus the suffix. One tag sets it to false
            // and the next sets it to true, in both rows.
            if (text3 == StringResolver.ResolveString(-1195685561))
            {
                dataRowView[StringResolver.ResolveString(-1195702602) + text] = false;
                dataRow[StringResolver.ResolveString(-1195702602) + text] = false;
            }
            if (text3 == StringResolver.ResolveString(-1195685611))
            {
                dataRowView[StringResolver.ResolveString(-1195702602) + text] = true;
                dataRow[StringResolver.ResolveString(-1195702602) + text] = true;
            }
            // Each of these three tags sets the cell value and a second companion column to DBNull
            // in both rows and recomputes both tables. The first of them leaves the flag column
            // unchanged.
            if (text3 == StringResolver.ResolveString(-1195685515) || text3 == StringResolver.ResolveString(-1195685561) || text3 == StringResolver.ResolveString(-1195685611))
            {
                dataRowView[StringResolver.ResolveString(-1195702538) + text] = DBNull.Value;
                dataRowView[StringResolver.ResolveString(-1195702569) + text] = DBNull.Value;
                dataRow[StringResolver.ResolveString(-1195702538) + text] = DBNull.Value;
                dataRow[StringResolver.ResolveString(-1195702569) + text] = DBNull.Value;
                RecalculateRow(ValueConverter.ToInteger(dataRowView[StringResolver.ResolveString(-1195682983)]), DataSource, text);
                RecalculateRow(ValueConverter.ToInteger(dataRowView[StringResolver.ResolveString(-1195682983)]), ColumnMap, text);
                // flag becomes true if any DataSource column whose name starts with the flag
                // prefix is true in this row, that is, if some cell of the row is still flagged.
                // Clearing the row's only flagged cell leaves flag false, and HighlightNodeByName
                // receives that result together with the row's node name.
                bool flag = false;
                for (int i = 0; i < DataSource.Columns.Count; i++)
                {
                    if (DataSource.Columns[i].ColumnName.StartsWith(StringResolver.ResolveString(-1195702602)) &&
                        ValueConverter.ToBoolean(dataRowView[DataSource.Columns[i].ColumnName]))
                    {
                        flag = true;
                    }
                }
                HighlightNodeByName(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195702732)]), flag);
            }
            dataRowView.Row.EndEdit();
        }
    }

    /// <summary>
    /// Writes the combo's SelectedValue into one of two row-level columns. The column is chosen by
    /// comparing the lower-cased ValueMember with two resolved names; any other ValueMember changes
    /// nothing. The same columns are read by OnContextMenuOpening to preselect the combos, and the
    /// write goes to both the bound row and its DataSource twin.
    /// </summary>
    private void HandleComboChanged(object sender, EventArgs args)
    {
        var radComboBoxElement = sender as RadComboBoxElement;
        if (radComboBoxElement != null && ContextCell != null)
        {
            var dataRowView = ContextCell.RowInfo.DataBoundItem as DataRowView;
            if (dataRowView == null)
            {
                return;
            }
            IsDirty2 = true;
            string text = ContextCell.ColumnInfo.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
            var dataRow = DataSource.Rows.Find(dataRowView[StringResolver.ResolveString(-1195682983)]);
            // Edits begin on the twin and then on the bound row, and they end in the reverse order
            // after the write.
            dataRow.BeginEdit();
            dataRowView.Row.BeginEdit();
            if (radComboBoxElement.ValueMember.ToLower() == StringResolver.ResolveString(-1195673120))
            {
                dataRowView[StringResolver.ResolveString(-1195686861)] = radComboBoxElement.SelectedValue;
                dataRow[StringResolver.ResolveString(-1195686861)] = radComboBoxElement.SelectedValue;
            }
            else if (radComboBoxElement.ValueMember.ToLower() == StringResolver.ResolveString(-1195671949))
            {
                dataRowView[StringResolver.ResolveString(-1195686870)] = radComboBoxElement.SelectedValue;
                dataRow[StringResolver.ResolveString(-1195686870)] = radComboBoxElement.SelectedValue;
            }
            dataRowView.Row.EndEdit();
            dataRow.EndEdit();
        }
    }

    /// <summary>
    /// Opens a modeless DetailGridForm for ContextRow. It passes the Tag text of the menu item,
    /// DataSource, ChildTable and three values read from the row. Because Show returns at once, the
    /// wait cursor covers only the form's construction.
    /// </summary>
    private void OpenDetailWindow(object sender, EventArgs args)
    {
        var radMenuItem = sender as RadMenuItem;
        if (radMenuItem != null && ContextRow != null)
        {
            string text = ValueConverter.ToText(radMenuItem.Tag);
            var dataRow = ContextRow;
            Cursor = Cursors.WaitCursor;
            var detailGridForm = new DetailGridForm(this, ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195686680)]), text, DataSource, ChildTable, ValueConverter.ToInteger(dataRow[StringResolver.ResolveString(-1195682983)]),
                ValueConverter.ToInteger(dataRow[StringResolver.ResolveString(-1195671954)]), ValueConverter.ToInteger(dataRow[StringResolver.ResolveString(-1195671982)]));
            detailGridForm.Show(this);
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Runs before any menu handler and decides which menu, if any, appears and what state the
    /// handlers will find. Both context fields are cleared first, so a handler cannot act on a cell
    /// left over from an earlier menu. A cell in the one named column gets the grid menu, cells in
    /// value columns get the cell menu, and everything else cancels the menu.
    /// </summary>
    private void OnContextMenuOpening(object sender, ContextMenuOpeningEventArgs args)
    {
        ContextCell = null;
        ContextRow = null;
        var gridDataCellElement = args.ContextMenuProvider as GridDataCellElement;
        if (gridDataCellElement == null)
        {
            args.Cancel = true;
            return;
        }
        if (gridDataCellElement.ColumnInfo.Name == StringResolver.ResolveString(-1195685930))
        {
            args.ContextMenu = GridContextMenu.DropDown;
            ContextCell = gridDataCellElement;
            var dataRowView = gridDataCellElement.RowInfo.DataBoundItem as DataRowView;
            // The row menu is cancelled when the cell has no DataRowView or when a resolved
            // integer column of the row converts to 0.
            if (dataRowView == null || ValueConverter.ToInteger(dataRowView[StringResolver.ResolveString(-1195675180)]) == 0)
            {
                args.Cancel = true;
                return;
            }
            ContextRow = dataRowView.Row;
            // ToggleItem follows a boolean column of the row. DeleteItem and OpenItem start
            // disabled and the tree item starts collapsed. They become available only when the
            // row's tree node yields a non-empty label.
            ToggleItem.Enabled = ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]);
            DeleteItem.Enabled = false;
            OpenItem.Enabled = false;
            TreeItem.Visibility = ElementVisibility.Collapsed;
            CurrentNode = FindNode(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195702732)]));
            if (CurrentNode != null)
            {
                // The label comes from the node's Tag together with the first segment of its name.
                // One resolved label keeps Delete disabled while still enabling Open.
                string nodeLabel = ExtractNodeLabel(ValueConverter.ToText(CurrentNode.Tag), GetNodeSegment0(CurrentNode.Name));
                if (nodeLabel != string.Empty)
                {
                    TreeItem.Visibility = ElementVisibility.Visible;
                    OpenItem.Enabled = true;
                    if (nodeLabel != StringResolver.ResolveString(-1195690752))
                    {
                        DeleteItem.Enabled = true;
                    }
                }
            }
        }
        else if (gridDataCellElement.ColumnInfo.Name.StartsWith(StringResolver.ResolveString(-1195702538)))
        {
            var dataRowView2 = gridDataCellElement.RowInfo.DataBoundItem as DataRowView;
            // The cell menu opens only when two row-level boolean columns are false and the cell's
            // own column under a third prefix is also false. Otherwise the menu is cancelled.
            if (dataRowView2 != null && !ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675212)]) &&
                !ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675227)]))
            {
                string text = gridDataCellElement.ColumnInfo.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
                if (ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195702620) + text]))
                {
                    args.Cancel = true;
                    return;
                }
                ContextCell = gridDataCellElement;
                args.ContextMenu = CellContextMenu.DropDown;
                // The combos are preselected from the row's current values. The code column is
                // converted to an integer and then to a string, so a stored 7 selects "7".
                CodeComboItem.ComboBoxElement.SelectedValue = ValueConverter.ToInteger(dataRowView2[StringResolver.ResolveString(-1195686870)]).ToString();
                PeriodComboItem.ComboBoxElement.SelectedValue = ValueConverter.ToText(dataRowView2[StringResolver.ResolveString(-1195686861)]);
                // enabled is the cell's flag column. It gates both combos, ApplyItem and
                // DetailItem, and it decides whether EnableItem is shown.
                bool enabled = ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195702602) + text]);
                PeriodComboItem.Enabled = enabled;
                CodeComboItem.Enabled = enabled;
                ApplyItem.Enabled = enabled;
                CopyMappingItem.Visibility = ElementVisibility.Collapsed;
                // DetailItem also needs a numeric type in another column. It is visible only when
                // a row boolean is false and an integer column is 0 or below, and ApplyMultiplier
                // checks both states again before acting.
                DetailItem.Enabled = enabled && TaxonomyLoader.IsNumericType(ValueConverter.ToText(dataRowView2[StringResolver.ResolveString(-1195674158)]));
                DetailItem.Visibility = !ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675221)]) && ValueConverter.ToInteger(dataRowView2[StringResolver.ResolveString(-1195674173)]) <= 0
                    ? ElementVisibility.Visible
                    : ElementVisibility.Collapsed;
                EnableItem.Visibility = (enabled ? ElementVisibility.Visible : ElementVisibility.Collapsed);
                // MapToCellItem needs the flag and either the first row boolean false or the
                // second row boolean true.
                MapToCellItem.Enabled = enabled &&
                             (!ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675221)]) ||
                              ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675259)]));
                // && binds tighter than ||, so ManualItem is collapsed when the cell is flagged,
                // or when the first boolean is true and the second is false. With the flag false
                // and both booleans true, it is visible.
                ManualItem.Visibility = enabled || ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675221)]) &&
                                !ValueConverter.ToBoolean(dataRowView2[StringResolver.ResolveString(-1195675259)])
                    ? ElementVisibility.Collapsed
                    : ElementVisibility.Visible;
                // A non-blank mapping text overrides the choices above. CopyMappingItem is shown
                // and ManualItem is hidden.
                if (!ValueConverter.IsBlank(dataRowView2[StringResolver.ResolveString(-1195682996)]))
                {
                    CopyMappingItem.Visibility = ElementVisibility.Visible;
                    ManualItem.Visibility = ElementVisibility.Collapsed;
                    return;
                }
            }
            else
            {
                args.Cancel = true;
            }
        }
        else
        {
            args.Cancel = true;
        }
    }

    /// <summary>
    /// Chooses the editor for a value column of the current row from the row's type text.
    /// Numeric-family types get a spin editor, a two-entry drop-down, a date editor, a status
    /// drop-down or a custom cell editor. Types found in the owner's simple-type table may get a
    /// drop-down. Whenever a list is involved it is left in EditorDataSource, and OnCellEditing
    /// binds it to the editor. Rows with either of two lock booleans set keep the grid's default
    /// editor.
    /// </summary>
    private void OnEditorRequired(object sender, EditorRequiredEventArgs args)
    {
        if (!MainGrid.CurrentColumn.Name.StartsWith(StringResolver.ResolveString(-1195702538)))
        {
            return;
        }
        var gridViewHierarchyRowInfo = (GridViewHierarchyRowInfo)MainGrid.CurrentRow;
        // Once a value column is current, EditorDataSource is reset to an empty array before the
        // row checks. A cell that gets no list therefore never shows an earlier cell's items.
        EditorDataSource = new string[0];
        if (gridViewHierarchyRowInfo == null)
        {
            return;
        }
        var dataRowView = (DataRowView)gridViewHierarchyRowInfo.DataBoundItem;
        if (dataRowView == null || ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675212)]) ||
            ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675227)]))
        {
            return;
        }
        string text = ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674004)]);
        if (TaxonomyLoader.IsAnyNumericType(text))
        {
            if (TaxonomyLoader.IsNumericType(text))
            {
                var gridSpinEditor = new GridSpinEditor();
                // For integer and percent types the minimum is decimal.MinValue, which is the
                // constructor with all three words set to -1, negative and scale 0. The maximum
                // becomes decimal.MaxValue only when a boolean in MasterTable's first row is true,
                // which requires that table to have at least one row.
                if (TaxonomyLoader.IsIntegerType(text) || TaxonomyLoader.IsPercentType(text))
                {
                    gridSpinEditor.MinValue = new decimal(-1, -1, -1, true, 0);
                    if (ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195674019)]))
                    {
                        gridSpinEditor.MaxValue = new decimal(-1, -1, -1, false, 0);
                    }
                    gridSpinEditor.DecimalPlaces = 2;
                }
                else
                {
                    // Other numeric types always get the full decimal range. Both branches show
                    // two decimal places.
                    gridSpinEditor.MaxValue = new decimal(-1, -1, -1, false, 0);
                    gridSpinEditor.MinValue = new decimal(-1, -1, -1, true, 0);
                    gridSpinEditor.DecimalPlaces = 2;
                }
                args.Editor = gridSpinEditor;
                args.EditorType = typeof(GridSpinEditor);
                return;
            }
            // The two flag-type checks give a drop-down with two resolved entries or a date editor
            // with a resolved custom format. Each returns at once, so the later checks are not
            // reached.
            if (TaxonomyLoader.IsYesFlag(text))
            {
                EditorDataSource = new[] {StringResolver.ResolveString(-1195674033), StringResolver.ResolveString(-1195674064)};
                args.Editor = new RadDropDownListEditor();
                args.EditorType = typeof(RadDropDownListEditor);
                return;
            }
            if (TaxonomyLoader.IsNoFlag(text))
            {
                var radDateTimeEditor = new RadDateTimeEditor();
                radDateTimeEditor.CustomFormat = StringResolver.ResolveString(-1195675018);
                args.Editor = radDateTimeEditor;
                args.EditorType = typeof(RadDateTimeEditor);
                return;
            }
            // A resolved value in another column selects the StatusList drop-down. Any other
            // numeric-family type falls through to a GridCellEditor showing the image at index 8
            // of IconList.
            if (ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674076)]) == StringResolver.ResolveString(-1195674092))
            {
                EditorDataSource = StatusList;
                args.Editor = new RadDropDownListEditor();
                args.EditorType = typeof(RadDropDownListEditor);
                return;
            }
            var cellEditor = new GridCellEditor();
            cellEditor.SetImage(IconList.Images[8]);
            args.Editor = cellEditor;
            args.EditorType = typeof(GridCellEditor);
            return;
        }
        // For types outside the numeric family, the owner's simple-type table is searched with a
        // filter that wraps the type text between two resolved pieces. If no row matches, or the
        // row has no total marker and the type is not the special one, the grid's default editor
        // is kept.
        DataRow dataRow = FindRow(Owner.GetSimpleTypeTable(), StringResolver.ResolveString(-1195673864) + text + StringResolver.ResolveString(-1195674986));
        if (dataRow != null)
        {
            if (TaxonomyLoader.ContainsTotalMarker(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195673877)])) || text == StringResolver.ResolveString(-1195673915))
            {
                if (text == StringResolver.ResolveString(-1195673915))
                {
                    EditorDataSource = Dimensions;
                }
                else
                {
                    // The row's list text is split on a resolved separator with empty entries
                    // kept, so each piece becomes one drop-down item. A text without the separator
                    // becomes a single item.
                    string text2 = ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195673921)]);
                    var array = new string[1];
                    array[0] = StringResolver.ResolveString(-1195673950);
                    EditorDataSource = text2.Split(array, StringSplitOptions.None);
                }
                args.Editor = new RadDropDownListEditor();
                args.EditorType = typeof(RadDropDownListEditor);
                return;
            }
        }
    }

    /// <summary>
    /// Runs as editing of a value cell starts. It either blocks the edit, replaces it with a modal
    /// ValueEditDialog, or prepares the drop-down editor. The checks run in a fixed order: missing
    /// row, mapped or excluded type with a warning, row locks, locked cell with a warning, then
    /// three dialog cases, and last the inline path. Each dialog case cancels the grid edit first
    /// and writes the results itself.
    /// </summary>
    private void OnCellEditing(object sender, GridViewCellCancelEventArgs args)
    {
        if (args.Column.Name.StartsWith(StringResolver.ResolveString(-1195702538)))
        {
            var dataRowView = (DataRowView)args.Row.DataBoundItem;
            if (dataRowView == null)
            {
                args.Cancel = true;
                return;
            }
            string text = args.Column.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
            // A non-blank mapping text, or a type text that contains a resolved substring after
            // lower-casing, blocks the edit and shows a warning.
            if (!ValueConverter.IsBlank(dataRowView[StringResolver.ResolveString(-1195682996)]) ||
                ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674004)]).ToLower().Contains(StringResolver.ResolveString(-1195695219)))
            {
                args.Cancel = true;
                Dialogs.ShowWarning(StringResolver.ResolveString(-1195696016));
                return;
            }
            // These cancel silently: either row lock, the first row boolean true while the second
            // is false, or a token type.
            if (ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675212)]) || ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675227)]) ||
                (ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]) && !ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675259)])) ||
                TaxonomyLoader.IsTokenType(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674004)])))
            {
                args.Cancel = true;
                return;
            }
            // The cell's column under a third prefix locks that single cell; the edit is cancelled
            // and a warning is shown.
            if (ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195702620) + text]))
            {
                args.Cancel = true;
                Dialogs.ShowWarning(StringResolver.ResolveString(-1195696067));
                return;
            }
            // When a row column equals a resolved value, FindMatchingRows supplies up to two
            // related rows. Their values in the same suffix column are shown in the dialog beside
            // this cell's value, and a missing row contributes an empty string.
            if (ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195673734))
            {
                args.Cancel = true;
                DataRow index;
                DataRow dataRow;
                FindMatchingRows(dataRowView.Row, out index, out dataRow);
                string text2;
                if (index != null)
                {
                    text2 = ValueConverter.ToText(index[StringResolver.ResolveString(-1195702538) + text]);
                }
                else
                {
                    text2 = string.Empty;
                }
                string text3;
                if (dataRow != null)
                {
                    text3 = ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702538) + text]);
                }
                else
                {
                    text3 = string.Empty;
                }
                var editDialog = new ValueEditDialog(ValueEditDialog.EditDialogKind.PreAdjust, ValueConverter.ToText(dataRowView[args.Column.Name]),
                    text3, text2);
                DialogResult dialogResult = editDialog.ShowDialog();
                var dictionary = editDialog.ResultValues;
                // Yes or OK writes the dialog's main result into this cell and sets its flag. Only
                // OK also writes each related row that exists, again setting its flag.
                if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
                {
                    dataRowView.BeginEdit();
                    dataRowView[args.Column.Name] = dictionary[StringResolver.ResolveString(-1195686665)];
                    dataRowView[StringResolver.ResolveString(-1195702602) + text] = true;
                    dataRowView.EndEdit();
                    if (dialogResult == DialogResult.OK)
                    {
                        if (index != null)
                        {
                            index.BeginEdit();
                            index[StringResolver.ResolveString(-1195702538) + text] = dictionary[StringResolver.ResolveString(-1195673792)];
                            index[StringResolver.ResolveString(-1195702602) + text] = true;
                            index.EndEdit();
                        }
                        if (dataRow != null)
                        {
                            dataRow.BeginEdit();
                            dataRow[StringResolver.ResolveString(-1195702538) + text] = dictionary[StringResolver.ResolveString(-1195673803)];
                            dataRow[StringResolver.ResolveString(-1195702602) + text] = true;
                            dataRow.EndEdit();
                        }
                    }
                }
                return;
            }
            // Duration types follow the same pattern through FindLinkedRows. When a row column
            // equals another resolved value, the main result is kept in LastEditedValue, which the
            // date-type dialog below receives.
            if (TaxonomyLoader.IsDurationType(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674004)])))
            {
                args.Cancel = true;
                DataRow index2;
                DataRow dataRow2;
                FindLinkedRows(dataRowView.Row, out index2, out dataRow2);
                string text4 = index2 != null ? ValueConverter.ToText(index2[StringResolver.ResolveString(-1195702538) + text]) : string.Empty;
                string text5 = dataRow2 != null ? ValueConverter.ToText(dataRow2[StringResolver.ResolveString(-1195702538) + text]) : string.Empty;
                var editDialog2 = new ValueEditDialog(ValueEditDialog.EditDialogKind.MoneyType, ValueConverter.ToText(dataRowView[args.Column.Name]), text5, text4);
                DialogResult dialogResult2 = editDialog2.ShowDialog();
                var dictionary2 = editDialog2.ResultValues;
                if (dialogResult2 == DialogResult.Yes || dialogResult2 == DialogResult.OK)
                {
                    dataRowView.BeginEdit();
                    dataRowView[args.Column.Name] = dictionary2[StringResolver.ResolveString(-1195686665)];
                    dataRowView[StringResolver.ResolveString(-1195702602) + text] = true;
                    dataRowView.EndEdit();
                    if (ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195673797))
                    {
                        LastEditedValue = dictionary2[StringResolver.ResolveString(-1195686665)];
                    }
                    if (dialogResult2 == DialogResult.OK)
                    {
                        if (index2 != null)
                        {
                            index2.BeginEdit();
                            index2[StringResolver.ResolveString(-1195702538) + text] = dictionary2[StringResolver.ResolveString(-1195673792)];
                            index2[StringResolver.ResolveString(-1195702602) + text] = true;
                            index2.EndEdit();
                        }
                        // The second linked row is written only when CascadeSetting is 0, while
                        // the first linked row is written whenever it exists.
                        if (dataRow2 != null && CascadeSetting == 0)
                        {
                            dataRow2.BeginEdit();
                            dataRow2[StringResolver.ResolveString(-1195702538) + text] = dictionary2[StringResolver.ResolveString(-1195673803)];
                            dataRow2[StringResolver.ResolveString(-1195702602) + text] = true;
                            dataRow2.EndEdit();
                        }
                    }
                }
                return;
            }
            // Date-type rows use four related rows. The dialog's last argument joins the first
            // three values with a resolved separator, trimming after the first join. With values
            // a, empty and c, it becomes (a + sep + "").Trim() + sep + c.
            if (TaxonomyLoader.IsDateTypeName(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674004)])))
            {
                ((System.ComponentModel.CancelEventArgs) args).Cancel = true;
                DataRow index3;
                DataRow dataRow3;
                DataRow dataRow4;
                DataRow dataRow5;
                FindRelatedRows(dataRowView.Row, out index3, out dataRow3, out dataRow4, out dataRow5);
                string text6;
                if (index3 != null)
                {
                    text6 = ValueConverter.ToText(index3[StringResolver.ResolveString(-1195702538) + text]);
                }
                else
                {
                    text6 = string.Empty;
                }
                string text7;
                if (dataRow3 != null)
                {
                    text7 = ValueConverter.ToText(dataRow3[StringResolver.ResolveString(-1195702538) + text]);
                }
                else
                {
                    text7 = string.Empty;
                }
                string text8;
                if (dataRow4 != null)
                {
                    text8 = ValueConverter.ToText(dataRow4[StringResolver.ResolveString(-1195702538) + text]);
                }
                else
                {
                    text8 = string.Empty;
                }
                string text9;
                if (dataRow5 != null)
                {
                    text9 = ValueConverter.ToText(dataRow5[StringResolver.ResolveString(-1195702538) + text]);
                }
                else
                {
                    text9 = string.Empty;
                }
                var editDialog3 = new ValueEditDialog(LastEditedValue, ValueConverter.ToText(dataRowView[args.Column.Name]), text9,
                    (text6 + StringResolver.ResolveString(-1195682301) + text7).Trim() + StringResolver.ResolveString(-1195682301) + text8);
                DialogResult dialogResult3 = editDialog3.ShowDialog();
                var dictionary3 = editDialog3.ResultValues;
                if (dialogResult3 == DialogResult.Yes || dialogResult3 == DialogResult.OK)
                {
                    dataRowView.BeginEdit();
                    dataRowView[args.Column.Name] = dictionary3[StringResolver.ResolveString(-1195686665)];
                    dataRowView[StringResolver.ResolveString(-1195702602) + text] = true;
                    dataRowView.EndEdit();
                    if (dialogResult3 == DialogResult.OK)
                    {
                        if (index3 != null)
                        {
                            index3.BeginEdit();
                            // When only the first related row exists, that row receives all three
                            // result parts joined the same way as the dialog input. When the
                            // second or third row exists, each row takes its own part.
                            if (dataRow3 == null && dataRow4 == null)
                            {
                                index3[StringResolver.ResolveString(-1195702538) + text] =
                                    ((dictionary3[StringResolver.ResolveString(-1195673849)] + StringResolver.ResolveString(-1195682301) +
                                      dictionary3[StringResolver.ResolveString(-1195673845)]).Trim() + StringResolver.ResolveString(-1195682301) +
                                     dictionary3[StringResolver.ResolveString(-1195673601)]).Trim();
                            }
                            else
                            {
                                index3[StringResolver.ResolveString(-1195702538) + text] = dictionary3[StringResolver.ResolveString(-1195673849)];
                            }
                            index3[StringResolver.ResolveString(-1195702602) + text] = true;
                            index3.EndEdit();
                        }
                        if (dataRow3 != null)
                        {
                            dataRow3.BeginEdit();
                            dataRow3[StringResolver.ResolveString(-1195702538) + text] = dictionary3[StringResolver.ResolveString(-1195673845)];
                            dataRow3[StringResolver.ResolveString(-1195702602) + text] = true;
                            dataRow3.EndEdit();
                        }
                        if (dataRow4 != null)
                        {
                            dataRow4.BeginEdit();
                            dataRow4[StringResolver.ResolveString(-1195702538) + text] = dictionary3[StringResolver.ResolveString(-1195673601)];
                            dataRow4[StringResolver.ResolveString(-1195702602) + text] = true;
                            dataRow4.EndEdit();
                        }
                        // The fourth related row receives its own result part, and its value was
                        // shown to the dialog separately from the joined text.
                        if (dataRow5 != null)
                        {
                            dataRow5.BeginEdit();
                            dataRow5[StringResolver.ResolveString(-1195702538) + text] = dictionary3[StringResolver.ResolveString(-1195673629)];
                            dataRow5[StringResolver.ResolveString(-1195702602) + text] = true;
                            dataRow5.EndEdit();
                        }
                    }
                }
                return;
            }
            // OriginalValue records the cell's value as inline editing begins.
            OriginalValue = dataRowView[args.Column.Name];
            // ActiveEditor is a drop-down only when OnEditorRequired chose one. Its items come
            // from EditorDataSource, a DataTable source displays its first column, and
            // DropDownList style limits input to the listed items.
            var activeEditor = MainGrid.ActiveEditor as RadDropDownListEditor;
            if (activeEditor != null)
            {
                var radDropDownListEditorElement =
                    (RadDropDownListEditorElement) activeEditor.EditorElement;
                radDropDownListEditorElement.DataSource = EditorDataSource;
                if (EditorDataSource is DataTable)
                {
                    radDropDownListEditorElement.DisplayMember = ((DataTable) EditorDataSource).Columns[0].ColumnName;
                }
                radDropDownListEditorElement.DropDownStyle = RadDropDownStyle.DropDownList;
            }
        }
    }
    #endregion ====== Private Members ======
}
