/*
 * Edits the fact values behind a grid of concepts and columns, and rolls changed values up to
 * parent concepts. Menu and combo handlers act on the active cell: they find its fact row in
 * DataStore.BaseTable by FilterText, Key, member, code and column name, change it, and call
 * RecalculateParents. SetFactValue finds or creates a fact row. RecalculateParents sums weighted
 * child values into each parent fact and the matching grid cell, then recurses one level up.
 * LoadRowValues fills the grid's columns from fixedColumnCount onward. OnApplyClick adds the
 * columns chosen in the sliding selection panel, saves the column list and reloads the values.
 */
using System;

public sealed
partial class ColumnMappingForm : Telerik.WinControls.UI.RadForm

{
    /// <summary>
    /// Wires the menu and combo handlers and adjusts the layout of the column context menu. The two
    /// detail items are unsubscribed before they are subscribed, so repeated calls leave one
    /// handler on each of them. Every other Click and SelectedIndexChanged subscription here is
    /// added again on each call.
    /// </summary>
    void InitializeMenus()
    {

        addNodeItem.Click -= OnShowDetailsClick;
        pickMenuItem.Click -= OnShowDetailsClick;

        addNodeItem.Click += OnShowDetailsClick;
        pickMenuItem.Click += OnShowDetailsClick;

        // ToTable builds a new DataTable from the view as it is filtered and sorted now, so the
        // combo is bound to that snapshot and not to the live table.
        hideComboItem.ComboBoxElement.DataSource = DataStore.CodeList.DefaultView.ToTable();
        hideComboItem.ComboBoxElement.DisplayMember = StringResolver.ResolveString(-1195673101);
        hideComboItem.ComboBoxElement.ValueMember = StringResolver.ResolveString(-1195673120);
        hideComboItem.ComboBoxElement.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        // Both combos share one handler, which tells them apart by their ValueMember string.
        hideComboItem.ComboBoxElement.SelectedIndexChanged += OnComboSelectedIndexChanged;
        // Gives the hosted combo the form's BindingContext, so its DataSource binding is resolved
        // in the same context as the form's other bound controls.
        hideComboItem.BindingContext = BindingContext;

        groupComboItem.ComboBoxElement.DataSource = DataStore.DetailTable.DefaultView.ToTable();
        groupComboItem.ComboBoxElement.DisplayMember = StringResolver.ResolveString(-1195673135);
        groupComboItem.ComboBoxElement.ValueMember = StringResolver.ResolveString(-1195673139);
        groupComboItem.BindingContext = BindingContext;

        groupComboItem.ComboBoxElement.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        groupComboItem.ComboBoxElement.SelectedIndexChanged += OnComboSelectedIndexChanged;

        collapseAllItem.Click += OnFactMenuItemClick;
        addMenuItem.Click += OnFactMenuItemClick;
        pasteItem.Click += OnFactMenuItemClick;
        expandAllItem.Click += OnFactMenuItemClick;
        // The Tag of each of these items is read as a numeric multiplier by OnScaleMenuItemClick.
        printItem.Click += OnScaleMenuItemClick;
        filterItem.Click += OnScaleMenuItemClick;
        clearFilterItem.Click += OnScaleMenuItemClick;
        refreshItem.Click += OnScaleMenuItemClick;
        helpItem.Click += OnScaleMenuItemClick;

        // Styles the children of each context-menu item by position. Items with more than three
        // children are styled on their direct children. Items with two or three children are
        // reached through a fixed nested element path. Items with one child or none are skipped.
        // The indexes depend on the element tree shape of each menu item.
        for (int index = 0; index < columnContextMenu.Items.Count; index++)
        {
            if (columnContextMenu.Items[index].Children.Count > 1)
            {
                if (columnContextMenu.Items[index].Children.Count > 3)
                {
                    columnContextMenu.Items[index].Children[2].MinSize = new System.Drawing.Size(20, 20);
                    columnContextMenu.Items[index].Children[2].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);

                    columnContextMenu.Items[index].Children[3].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
                }

                else
                {
                    columnContextMenu.Items[index].Children[2].Children[0].Children[0].Children[3].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    columnContextMenu.Items[index].Children[2].Children[0].Children[0].Children[3].MinSize = new System.Drawing.Size(20, 20);

                    columnContextMenu.Items[index].Children[2].Children[0].Children[1].Children[0].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
                }

            }

        }

    }
    /// <summary>
    /// Multiplies the active cell by the clicked item's Tag and stores the result as a fact. For
    /// example, a cell of 12.5 and a Tag of 1000 give 12500, which then flows to the parents
    /// through RecalculateParents. Nothing happens unless exportItem is both visible and enabled.
    /// </summary>
    void OnScaleMenuItemClick(object sender, EventArgs e)
    {
        if ((exportItem.Visibility != Telerik.WinControls.ElementVisibility.Visible) || (!exportItem.Enabled))
        {
            return;
        }

        Telerik.WinControls.UI.RadMenuItem menuItem = sender as Telerik.WinControls.UI.RadMenuItem;

        if ((menuItem != null) && (activeCell != null))
        {
            // The grid cell is changed first. SetFactValue below reads the value back from
            // RowInfo.Cells at ColumnIndex, so the fact receives the multiplied number.
            activeCell.Value = ValueConverter.ToDouble(activeCell.Value) * ValueConverter.ToDouble(menuItem.Tag);

            System.Data.DataRowView rowView = activeCell.RowInfo.DataBoundItem as System.Data.DataRowView;

            // If the row is not bound to a DataRowView, the grid cell keeps the scaled value, but
            // no fact is written and the dirty flag is not set.
            if (rowView == null)
            {
                return;
            }

            DataStore.IsDirty2 = true;

            // Mapped member and currency are passed as null. SetFactValue sets those columns only
            // when it creates a row, so an existing fact keeps its own values.
            SetFactValue(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), DataStore.BaseTable, ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686015)]), activeCell.ColumnInfo.Name, ValueConverter.ToDouble(activeCell.RowInfo.Cells[activeCell.ColumnIndex].Value), null, null);

            // Concepts are looked up in PageTable and values in DataStore.BaseTable. The same
            // pairing is used by the other handlers and by RecalculateAll.
            RecalculateParents(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), PageTable, DataStore.BaseTable, FilterText, activeCell.ColumnInfo.Name);
        }
    }

    /// <summary>
    /// Applies the action named by the clicked item's Tag to the active cell's existing fact. One
    /// action opens a modal DetailForm. Two actions set a flag column to false or true. Those two
    /// and a third action clear the value and recompute the parents. If no fact row matches,
    /// nothing changes except the dirty flag.
    /// </summary>
    void OnFactMenuItemClick(object sender, EventArgs e)
    {
        Telerik.WinControls.UI.RadMenuItem menuItem = sender as Telerik.WinControls.UI.RadMenuItem;

        if ((menuItem != null) && (activeCell != null))
        {
            System.Data.DataRowView rowView = activeCell.RowInfo.DataBoundItem as System.Data.DataRowView;

            if (rowView == null)
            {
                return;
            }

            DataStore.IsDirty2 = true;

            string periodType = FilterText;

            TaxonomyLoader loader = dataAccess;

            System.Data.DataTable factTable = DataStore.BaseTable;

            // The filter is built from resolved fragments plus FilterText, the row's member, Key,
            // the row's code and the column name. One matching row is expected per cell and
            // column.
            System.Data.DataRow factRow = loader.FindFirstRow(factTable, StringResolver.ResolveString(-1195674277) + FilterText + StringResolver.ResolveString(-1195674310) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195674862) + Key + StringResolver.ResolveString(-1195674350) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195674358)]) + StringResolver.ResolveString(-1195674118) + activeCell.ColumnInfo.Name + StringResolver.ResolveString(-1195674986));
            if (factRow == null) { return; }

            // The id read here is the GUID string that SetFactValue writes into new fact rows.
            string factId = ValueConverter.ToText(factRow[StringResolver.ResolveString(-1195675061)]);
            string action = ValueConverter.ToText(menuItem.Tag);

            if (action == StringResolver.ResolveString(-1195685694))
            {
                // The RowFilter stays on DataStore.DetailTable2's shared default view after the
                // dialog closes.
                DataStore.DetailTable2.DefaultView.RowFilter = StringResolver.ResolveString(-1195673160) + factId + StringResolver.ResolveString(-1195674986);

                DetailForm detailForm = new DetailForm();
                detailForm.SetUser(DataStore.CurrentUser);
                detailForm.SetFieldId(factId);
                detailForm.SetPeriodType(periodType);
                detailForm.SetMappingTable(DataStore.ExtraLabels);
                detailForm.SetDetailView(DataStore.DetailTable2.DefaultView);
                detailForm.ShowDialog();

                return;
            }

            // The grid's bound row is held in edit mode while the fact row changes, and EndEdit
            // below closes it. factRow itself is written directly.
            rowView.Row.BeginEdit();

            // This flag column is the same one that SetFactValue sets to true whenever it writes a
            // value.
            if (action == StringResolver.ResolveString(-1195685561))
            { factRow[StringResolver.ResolveString(-1195673195)] = false; }

            if (action == StringResolver.ResolveString(-1195685611))
            { factRow[StringResolver.ResolveString(-1195673195)] = true; }

            // All three actions clear both the stored value and the visible cell. The roll-up then
            // recomputes the parents without this cell, so they no longer count the removed
            // amount.
            if (action == StringResolver.ResolveString(-1195685515) || action == StringResolver.ResolveString(-1195685561) || action == StringResolver.ResolveString(-1195685611))
            {
                factRow[StringResolver.ResolveString(-1195686665)] = DBNull.Value;

                activeCell.Value = DBNull.Value;

                RecalculateParents(ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]), PageTable, DataStore.BaseTable, FilterText, activeCell.ColumnInfo.Name);
            }

            rowView.Row.EndEdit();
        }
    }
    /// <summary>
    /// Copies the selected combo value into one of two fact columns of the active cell's fact row.
    /// Unlike SetFactValue, this handler never creates a row; if the lookup finds nothing, only the
    /// dirty flag changes.
    /// </summary>
    void OnComboSelectedIndexChanged(object sender, EventArgs e)
    {
        Telerik.WinControls.UI.RadComboBoxElement comboBox = sender as Telerik.WinControls.UI.RadComboBoxElement;

        if ((comboBox != null) && (activeCell != null))
        {
            if (activeCell.RowInfo == null)
            {
                return;
            }

            System.Data.DataRowView rowView = activeCell.RowInfo.DataBoundItem as System.Data.DataRowView;

            if (rowView == null)
            {
                return;
            }

            DataStore.IsDirty2 = true;

            TaxonomyLoader loader = dataAccess;

            System.Data.DataTable factTable = DataStore.BaseTable;

            System.Data.DataRow factRow = loader.FindFirstRow(factTable, StringResolver.ResolveString(-1195674277) + FilterText + StringResolver.ResolveString(-1195674310) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195674862) + Key + StringResolver.ResolveString(-1195673192) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195674358)]) + StringResolver.ResolveString(-1195674118) + activeCell.ColumnInfo.Name + StringResolver.ResolveString(-1195674986));
            if (factRow != null)
            {
                // ValueMember is lowercased before the comparison. The first branch compares it
                // with the same resolved string that InitializeMenus assigns to hideComboItem's
                // ValueMember. A ValueMember that matches neither branch writes nothing.
                if (comboBox.ValueMember.ToLower() == StringResolver.ResolveString(-1195673120))
                {
                    factRow[StringResolver.ResolveString(-1195686861)] = comboBox.SelectedValue;
                }
                else if (comboBox.ValueMember.ToLower() == StringResolver.ResolveString(-1195671949))
                {
                    factRow[StringResolver.ResolveString(-1195686870)] = comboBox.SelectedValue;
                }
            }
        }
    }

    /// <summary>
    /// Opens a non-modal DetailGridForm for activeRow, with the clicked item's Tag as the mode and
    /// three integer ids taken from the row. The wait cursor is shown only while the form is built
    /// and shown.
    /// </summary>
    void OnShowDetailsClick(object sender, EventArgs e)
    {
        Telerik.WinControls.UI.RadMenuItem menuItem = sender as Telerik.WinControls.UI.RadMenuItem;

        if ((menuItem != null) && (activeRow != null))
        {
            string mode = ValueConverter.ToText(menuItem.Tag);

            System.Data.DataRow row = activeRow;

            Cursor = System.Windows.Forms.Cursors.WaitCursor;

            DetailGridForm detailForm = new DetailGridForm(DataStore, ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]), mode, DataStore.DataSource, DataStore.ChildTable, ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]), ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195671954)]), ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195671982)]));

            // Gives the detail form a reference to this form. Show is then called with DataStore
            // as its owner argument.
            detailForm.ParentGrid = this;
            detailForm.Show(DataStore);

            Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Convenience overload that passes false for force.
    /// </summary>
    public System.Data.DataRow SetFactValue(int dataPoint, System.Data.DataTable table, string memberId, string code, string columnName, object value, object mappedMember, object currency)
    {
        return SetFactValue(dataPoint, table, memberId, code, columnName, value, mappedMember, currency, false);
    }

    /// <summary>
    /// Finds or creates the fact row for one member, code and column under the current FilterText
    /// and Key, writes the value, and returns the row so callers can edit it further. When
    /// FilterText, lowercased, equals a resolved value and a row already exists, that row is
    /// returned unchanged and value is ignored. A new row gets the identity columns, the current
    /// user, Category and a fresh GUID id. Currency and mapped member are set only at creation, and
    /// only when they are not empty.
    /// </summary>
    public System.Data.DataRow SetFactValue(int dataPoint, System.Data.DataTable table, string memberId, string code, string columnName, object value, object mappedMember, object currency, bool force)
    {
        System.Data.DataRow factRow;

        TaxonomyLoader loader = dataAccess;

        System.Data.DataTable factTable = table;

        factRow = loader.FindFirstRow(factTable, StringResolver.ResolveString(-1195674277) + FilterText + StringResolver.ResolveString(-1195674310) + memberId + StringResolver.ResolveString(-1195674862) + Key + StringResolver.ResolveString(-1195673192) + code + StringResolver.ResolveString(-1195674118) + columnName + StringResolver.ResolveString(-1195674986));

        if ((FilterText.ToLower() == StringResolver.ResolveString(-1195672000)) && (factRow != null))
        {
            return factRow;
        }

        if (factRow == null)
        {
            factRow = table.NewRow();

            // The row is attached to the table before its fields are filled, so each assignment
            // below is made on a row that is already in the table.
            table.Rows.Add(factRow);

            factRow[StringResolver.ResolveString(-1195682983)] = dataPoint;

            factRow[StringResolver.ResolveString(-1195675131)] = DataStore.CurrentUser;

            factRow[StringResolver.ResolveString(-1195686680)] = memberId;

            factRow[StringResolver.ResolveString(-1195686015)] = code;

            factRow[StringResolver.ResolveString(-1195674667)] = columnName;

            factRow[StringResolver.ResolveString(-1195683505)] = FilterText;

            factRow[StringResolver.ResolveString(-1195675061)] = System.Guid.NewGuid().ToString();

            factRow[StringResolver.ResolveString(-1195672010)] = Category;

            factRow[StringResolver.ResolveString(-1195675116)] = Key;

            if (!ValueConverter.IsEmpty(currency))
            {
                factRow[StringResolver.ResolveString(-1195686870)] = currency;
            }

            if (!ValueConverter.IsEmpty(mappedMember))
            {
                factRow[StringResolver.ResolveString(-1195686861)] = mappedMember;
            }

        }

        // These three writes run for found and newly created rows alike. The flag column is set to
        // true, and the column that LoadRowValues sets to 1 for read-only cells is reset to 0.
        factRow[StringResolver.ResolveString(-1195686665)] = value;

        factRow[StringResolver.ResolveString(-1195673195)] = true;

        factRow[StringResolver.ResolveString(-1195674720)] = 0;

        return factRow;
    }

    /// <summary>
    /// Recomputes the totals of every parent of a concept for one column and propagates upward. The
    /// concept is found by primary key with Rows.Find, which requires the table to have a primary
    /// key. One of its column values selects two sets of rows: the summation rows that make up a
    /// total, and the parent rows that receive it. Each parent gets a fact row, created if missing,
    /// and the totals are written only when summation rows exist.
    /// </summary>
    public void RecalculateParents(int dataPoint, System.Data.DataTable table, System.Data.DataTable valueTable, string code, string columnName)
    {
        System.Data.DataRow conceptRow = table.Rows.Find(dataPoint);

        if (conceptRow == null)
        { return; }

        string balance = ValueConverter.ToText(conceptRow[StringResolver.ResolveString(-1195673245)]);

        System.Collections.Generic.Dictionary<string, double> totals = new System.Collections.Generic.Dictionary<string, double>();

        // Tracks which summation children have already been counted for the current parent, keyed
        // by a column of the summation row.
        System.Collections.Generic.Dictionary<string, bool> visited = new System.Collections.Generic.Dictionary<string, bool>();

        totals[StringResolver.ResolveString(-1195686665)] = 0;

        string valueColumn = StringResolver.ResolveString(-1195686665);

        System.Data.DataRow[] summationRows = new System.Data.DataRow[0];

        // Summation rows are selected only when the value is non-blank and differs from a resolved
        // sentinel. Otherwise the array stays empty: the parents still get fact rows, but no total
        // is written and no recursion follows.
        if ((balance.Trim() != string.Empty) && (balance.Trim() != StringResolver.ResolveString(-1195672026)))
        {
            summationRows = table.Select(StringResolver.ResolveString(-1195672018) + SqlEscaper.Escape(balance) + StringResolver.ResolveString(-1195674986));
        }
        System.Data.DataRow[] parentRows = table.Select(StringResolver.ResolveString(-1195672038) + SqlEscaper.Escape(balance) + StringResolver.ResolveString(-1195674986));

        // When a column of the concept matches a resolved value, DataStore.RecalculateRow runs on
        // the data source for this code before the parents are processed.
        if (ValueConverter.ToText(conceptRow[StringResolver.ResolveString(-1195674076)]).ToLower() == StringResolver.ResolveString(-1195672056))
        {
            DataStore.RecalculateRow(dataPoint, DataStore.DataSource, code);
        }

        for (int parentIndex = 0; parentIndex < parentRows.Length; parentIndex++)
        {
            System.Data.DataRow parentRow = parentRows[parentIndex];

            TaxonomyLoader loader = dataAccess;

            System.Data.DataTable factTable = valueTable;

            System.Data.DataRow parentFact = loader.FindFirstRow(factTable, StringResolver.ResolveString(-1195674277) + FilterText + StringResolver.ResolveString(-1195674310) + ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195684427) + Key + StringResolver.ResolveString(-1195674350) + ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195674358)]) + StringResolver.ResolveString(-1195671855) + columnName + StringResolver.ResolveString(-1195674986));

            if (parentFact == null)
            {
                // A missing parent fact is created with a DBNull value and with the parent's own
                // mapped member and currency, so the total written below has a row to land in.
                parentFact = SetFactValue(ValueConverter.ToInteger(parentRow[StringResolver.ResolveString(-1195682983)]), valueTable, ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(parentRow[StringResolver.ResolveString(-1195686015)]), columnName, System.DBNull.Value, parentRow[StringResolver.ResolveString(-1195686861)], parentRow[StringResolver.ResolveString(-1195686870)]);
            }

            if ((parentRow != null) && (summationRows.Length > 0))
            {
                parentFact.BeginEdit();

                valueColumn = StringResolver.ResolveString(-1195686665);

                // The total and the visited set are reset for each parent, so every parent is
                // summed from scratch and no amount carries over from an earlier parent.
                totals[valueColumn] = 0;

                visited.Clear();

                bool hasValue = false;

                for (int childIndex = 0; childIndex < summationRows.Length; childIndex++)
                {
                    TaxonomyLoader childLoader = dataAccess;

                    System.Data.DataTable childTable = valueTable;

                    System.Data.DataRow childFact = childLoader.FindFirstRow(childTable, StringResolver.ResolveString(-1195674277) + FilterText + StringResolver.ResolveString(-1195671864) + ValueConverter.ToText(summationRows[childIndex][StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195684427) + Key + StringResolver.ResolveString(-1195674350) + ValueConverter.ToText(summationRows[childIndex][StringResolver.ResolveString(-1195674358)]) + StringResolver.ResolveString(-1195671855) + columnName + StringResolver.ResolveString(-1195674986));

                    // A child without a fact row adds nothing. A second summation row with an
                    // already counted key is skipped, so each keyed child is counted once per
                    // parent.
                    if ((childFact != null) && (!visited.ContainsKey(ValueConverter.ToText(summationRows[childIndex][StringResolver.ResolveString(-1195674076)]))))
                    {
                        visited.Add(ValueConverter.ToText(summationRows[childIndex][StringResolver.ResolveString(-1195674076)]), true);

                        if (!ValueConverter.IsEmpty(childFact[StringResolver.ResolveString(-1195686665)]))
                        {
                            hasValue = true;
                        }

                        // Each child value is multiplied by the summation row's weight column and
                        // rounded to two decimals, away from zero, before it is added. For
                        // example, children of 100 and 40 with weights 1 and -1 give 100 + (-40) =
                        // 60, and the sum is rounded once more when it is stored.
                        totals[valueColumn] += Math.Round((ValueConverter.ToDouble(childFact[StringResolver.ResolveString(-1195686665)]) * ValueConverter.ToDouble(summationRows[childIndex][StringResolver.ResolveString(-1195671901)])), 2, MidpointRounding.AwayFromZero);
                    }

                }

                // If no counted child had a non-empty value, the parent is set to DBNull rather
                // than 0, so a group whose children are all empty stays blank.
                if (hasValue == true)
                {
                    parentFact[valueColumn] = Math.Round(totals[valueColumn], 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    parentFact[valueColumn] = System.DBNull.Value;
                }

                // The visible grid cell is updated only when IsCreating is false. The search
                // starts at DataGrid.Rows[0], so the grid needs at least one row.
                if (IsCreating == false)
                {
                    Telerik.WinControls.UI.GridViewRowInfo gridRow = FindGridRow(ValueConverter.ToInteger(parentRow[StringResolver.ResolveString(-1195682983)]), DataGrid.Rows[0]);

                    if ((gridRow != null) && (gridRow.Cells[columnName] != null))
                    {
                        gridRow.Cells[columnName].Value = parentFact[valueColumn];
                    }
                }

                parentFact.EndEdit();

                // Recursing with the parent's data point carries the new total one level further
                // up. Each level stops where no parent rows or no summation rows are found.
                RecalculateParents(ValueConverter.ToInteger(parentRow[StringResolver.ResolveString(-1195682983)]), table, valueTable, code, columnName);
            }
        }
    }

    /// <summary>
    /// Depth-first search for the grid row whose data point cell equals dataPoint. It checks the
    /// row itself, then each child in order, descending into children that have their own children.
    /// The first match is returned, or null if there is none. For a tree of root, then A, then A1,
    /// a search for A1's id returns at the nested call for A.
    /// </summary>
    Telerik.WinControls.UI.GridViewRowInfo FindGridRow(int dataPoint, Telerik.WinControls.UI.GridViewRowInfo row)
    {
        if (ValueConverter.ToInteger(row.Cells[StringResolver.ResolveString(-1195682983)].Value) == dataPoint)
        {
            return row;
        }
        for (int index = 0; index < row.ChildRows.Count; index++)
        {
            if (ValueConverter.ToInteger(row.ChildRows[index].Cells[StringResolver.ResolveString(-1195682983)].Value) == dataPoint)
            {
                return row.ChildRows[index];
            }

            if (row.ChildRows[index].ChildRows.Count > 0)
            {
                Telerik.WinControls.UI.GridViewRowInfo found = FindGridRow(dataPoint, row.ChildRows[index]);
                if (found != null) { return found; }
            }
        }

        return null;
    }

    /// <summary>
    /// Fills the cells of one grid row from column fixedColumnCount onward with stored fact values,
    /// then does the same for each child row. Cells that are filtered or excluded are made
    /// read-only, get a marker Tag, and have their fact row marked with 1.
    /// </summary>
    void LoadRowValues(Telerik.WinControls.UI.GridViewRowInfo row)
    {
        // With no columns beyond the fixed ones there is nothing to load. The early return also
        // skips the recursion into child rows.
        if (fixedColumnCount >= DataGrid.ColumnCount)
        {
            return;
        }

        System.Data.DataTable factTable = DataStore.BaseTable;

        System.Data.DataRowView rowView = row.DataBoundItem as System.Data.DataRowView;

        string indent = ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195671928)]);

        for (int columnIndex = fixedColumnCount; columnIndex < DataGrid.ColumnCount; columnIndex++)
        {
            // The flag is read per row but checked inside the column loop. A row whose flag is
            // true is left unchanged in every column.
            if (!ValueConverter.ToBoolean(rowView[StringResolver.ResolveString(-1195675212)]))
            {
                TaxonomyLoader loader = dataAccess;

                System.Data.DataTable table = factTable;

                // A resolved substring of the column name is replaced before the name goes into
                // the filter text. The raw name is still used below for the path split and for
                // display.
                System.Data.DataRow factRow = loader.FindFirstRow(table, StringResolver.ResolveString(-1195671688) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195674862) + Key + StringResolver.ResolveString(-1195674350) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686015)]) + StringResolver.ResolveString(-1195674869) + FilterText + StringResolver.ResolveString(-1195674118) + DataGrid.Columns[columnIndex].Name.Replace(StringResolver.ResolveString(-1195674986), StringResolver.ResolveString(-1195671718)) + StringResolver.ResolveString(-1195674986));

                string columnName = DataGrid.Columns[columnIndex].Name;

                // The column name is treated as a '>'-separated path. For example, "A>B>C" becomes
                // ["A", "B", "C"], which is matched against the row's indent value.
                string[] pathParts = columnName.Split('>');

                bool isReadOnly = dataAccess.MatchesFilterList(pathParts, indent);

                if (isReadOnly == false)
                {
                    // Checked only when the path filter did not already make the cell read-only.
                    // The last argument tells whether DataStore.CurrentKey equals FilterText.
                    isReadOnly = dataAccess.IsFactExcluded(FilterText, Category, ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195674076)]), Label, DataStore.CurrentKey == FilterText);
                }

                if (isReadOnly == true)
                {
                    row.Cells[columnIndex].Tag = StringResolver.ResolveString(-1195673964);
                    row.Cells[columnIndex].ReadOnly = true;

                    if (factRow != null) { factRow[StringResolver.ResolveString(-1195674720)] = 1; }
                }

                // The stored value is shown only when it is non-empty and a second flag column of
                // the fact is false. In every other case the cell is cleared to DBNull, so stale
                // values from an earlier load do not remain.
                if ((factRow != null) && (!ValueConverter.IsEmpty(factRow[StringResolver.ResolveString(-1195686665)])) && (!ValueConverter.ToBoolean(factRow[StringResolver.ResolveString(-1195671731)])))
                {
                    row.Cells[columnIndex].Value = ValueConverter.ToText(factRow[StringResolver.ResolveString(-1195686665)]);
                }
                else
                {
                    row.Cells[columnIndex].Value = System.DBNull.Value;
                }
            }
        }

        for (int childIndex = 0; childIndex < row.ChildRows.Count; childIndex++)
        {
            LoadRowValues(row.ChildRows[childIndex]);
        }
    }

    /// <summary>
    /// Reruns the parent roll-up for every entry in valueMap. The key's text before '@' is the data
    /// point, so "42@x" gives 42. The value is split on a resolved separator into the code and the
    /// column name, so it needs at least two parts.
    /// </summary>
    void RecalculateAll()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, string> entry in valueMap)
        {
            string[] parts = ValueConverter.ToText(entry.Value).Split(new string[] { StringResolver.ResolveString(-1195673676) }, StringSplitOptions.None); RecalculateParents(ValueConverter.ToInteger(entry.Key.Split('@')[0]), PageTable, DataStore.BaseTable, parts[0], parts[1]);
        }
    }

    /// <summary>
    /// Rebuilds the filter panel and column drop-down from the grid's columns and from the
    /// parsedValues entries that are not yet grid columns. It then counts the panel controls whose
    /// AccessibleDescription contains a resolved marker. When any are found, the form is hidden
    /// only after the user answers Yes. The form is hidden, not closed, so the instance stays
    /// alive.
    /// </summary>
    void OnCloseClick(object sender, EventArgs e)
    {
        FilterPanel.Controls.Clear();
        columnsDropDown.Items.Clear();

        for (int columnIndex = fixedColumnCount; columnIndex < DataGrid.Columns.Count; columnIndex++)
        {
            AddTreeColumns(DataGrid.Columns[columnIndex].Name, DataGrid.Columns[columnIndex].HeaderText, -1);
        }

        for (int index = 0; index < parsedValues.Count; index++)
        {
            if (!DataGrid.Columns.Contains(parsedValues[index][0]))
            {
                AddColumnEntry(parsedValues[index][0], parsedValues[index][1], -1, StringResolver.ResolveString(-1195672833));
            }
        }

        int messageCount = 0;

        for (int controlIndex = 0; controlIndex < FilterPanel.Controls.Count; controlIndex++)
        {
            if (FilterPanel.Controls[controlIndex].AccessibleDescription.ToLower().Contains(StringResolver.ResolveString(-1195671757)))
            {
                messageCount++;
            }
        }

        if (messageCount > 0)
        {
            if (Dialogs.AskYesNo(StringResolver.ResolveString(-1195671773)) == System.Windows.Forms.DialogResult.Yes)
            {
                Hide();
            }
        }
        else
        {
            Hide();
        }
    }
    /// <summary>
    /// Validates the level selections, adds the chosen columns, saves the column list in a settings
    /// fact row, and reloads all grid values. Each visible level needs a checked node in checkbox
    /// mode, or a selected node otherwise. If any level lacks one, a warning is shown and nothing
    /// else happens.
    /// </summary>
    void OnApplyClick(object sender, EventArgs e)
    {
        bool missingSelection = false;

        for (int level = 1; level < levelTrees.Count; level++)
        {
            if (levelDropDowns[level].Visible)
            {
                if ((levelTrees[level].CheckBoxes) && (levelTrees[level].CheckedNodes.Count <= 0))
                {
                    missingSelection = true;
                }
                else if (!levelTrees[level].CheckBoxes && (levelTrees[level].SelectedNodes.Count <= 0))
                {
                    missingSelection = true;
                }
            }
        }

        if (missingSelection)
        {
            Dialogs.ShowWarning(StringResolver.ResolveString(-1195673310));
            return;
        }

        Telerik.WinControls.UI.CheckedTreeNodeCollection checkedNodes = null;

        // Finds the deepest level, from 6 down, that has nodes and checkboxes. Its checked nodes
        // decide how many columns are added.
        for (int level = 6; level >= 1; level--)
        {
            if (levelTrees[level].Nodes.Count > 0 && levelTrees[level].CheckBoxes)
            {
                checkedNodes = levelTrees[level].CheckedNodes;
                break;
            }

        }

        string path = string.Empty;

        // Without a checkbox level, one column is ensured from the single selected path. With one,
        // each checked node adds a column unless its path is empty or the column already exists.
        if (checkedNodes == null)
        {
            EnsureColumn(GetSelectedPath(0, out path), path);
        }
        else
        {
            for (int nodeIndex = 0; nodeIndex < checkedNodes.Count; nodeIndex++)
            {
                string selectedColumn = GetSelectedPath(nodeIndex, out path);

                if (selectedColumn != string.Empty && !DataGrid.Columns.Contains(selectedColumn))
                {
                    EnsureColumn(selectedColumn, path);
                }
            }
        }

        TaxonomyLoader loader = dataAccess;
        System.Data.DataTable factTable = DataStore.BaseTable;

        System.Data.DataRow factRow;

        // The settings row is found by Category, FilterText and Key. When it is missing, a new row
        // is created with Category in the member column and a fresh GUID id.
        factRow = loader.FindFirstRow(factTable, StringResolver.ResolveString(-1195684381) + Category + StringResolver.ResolveString(-1195675053) + FilterText + StringResolver.ResolveString(-1195684427) + Key + StringResolver.ResolveString(-1195684435));

        string columnNames = string.Empty;

        if (factRow == null)
        {
            factRow = DataStore.BaseTable.NewRow();
            DataStore.BaseTable.Rows.Add(factRow);

            factRow[StringResolver.ResolveString(-1195675061)] = System.Guid.NewGuid().ToString();
            factRow[StringResolver.ResolveString(-1195686680)] = Category;
            factRow[StringResolver.ResolveString(-1195675077)] = 1;
            factRow[StringResolver.ResolveString(-1195675116)] = Key;
            factRow[StringResolver.ResolveString(-1195675131)] = DataStore.CurrentUser;
            factRow[StringResolver.ResolveString(-1195683505)] = FilterText;
        }

        for (int columnIndex = fixedColumnCount; columnIndex < DataGrid.ColumnCount; columnIndex++)
        {
            columnNames += DataGrid.Columns[columnIndex].Name + StringResolver.ResolveString(-1195674890);
        }

        // Trim('|') removes leading and trailing pipe characters from the joined list of column
        // names before it is stored as the row's value.
        columnNames = columnNames.Trim('|');

        factRow[StringResolver.ResolveString(-1195686665)] = columnNames;

        // DeferRefresh suspends grid updates until the using block ends, so the recursive fill
        // from the first row causes a single refresh.
        using (DataGrid.DeferRefresh())
        {
            LoadRowValues(DataGrid.Rows[0]);
        }

        BuildColumnMenu();

        DataStore.IsDirty2 = true;

        // Collapses the selection panel and re-enables the cancel button. These are the same steps
        // OnCancelPanelClick performs without saving.
        contentPanel.Visible = false;
        cancelButton.Enabled = true;

        headerPanel.Height = 32;

        for (int level = 1; level <= levelTrees.Count; level++)
        {
            levelTrees[level].Visible = false;
        }
    }

    void OnAddColumnClick(object sender, EventArgs e)
    {
        ShowSelectionPanel(false);
    }

    void OnCancelPanelClick(object sender, EventArgs e)
    {
        contentPanel.Visible = false;
        cancelButton.Enabled = true;

        headerPanel.Height = 32;

        for (int level = 1; level <= levelTrees.Count; level++)
        {
            levelTrees[level].Visible = false;
        }
    }
    /// <summary>
    /// Slides the header panel open by 15 pixels per tick until it passes 32 plus the content
    /// height, then snaps to exactly that height and stops the timer. For a content height of 160
    /// the target is 192: the height grows 32, 47, … 182, 197, and the twelfth tick sets it to 192
    /// and stops.
    /// </summary>
    void OnPanelTimerTick(object sender, EventArgs e)
    {
        if (headerPanel.Height <= 32 + contentPanel.Height)
        {
            headerPanel.Height += 15;
        }
        else
        {
            headerPanel.Height = 32 + contentPanel.Height;

            ((System.Windows.Forms.Timer)sender).Stop();
        }

    }

    /// <summary>
    /// Resets levels 1 to 6, sizes the content panel and starts the slide-open animation. The panel
    /// height is 60 plus 50 for each visible level drop-down, so three visible levels give 210. A
    /// single selection hides Apply and puts Reset in its place. Only the deepest visible level's
    /// tree has its checkbox mode changed.
    /// </summary>
    void ShowSelectionPanel(bool singleSelection)
    {
        contentPanel.Visible = true;
        cancelButton.Enabled = false;

        contentPanel.BringToFront();
        contentPanel.Height = 60;

        for (int level = 1; level <= 6; level++)
        {
            levelDropDowns[level].Text = string.Empty;

            levelTrees[level].ClearSelection();

            levelTrees[level].SelectedNode = null;
            levelTrees[level].SelectedNodes.Clear();

            // Nodes are unchecked from the last index down, so the loop's indexes stay valid if
            // unchecking removes entries from CheckedNodes.
            for (int nodeIndex = levelTrees[level].CheckedNodes.Count - 1; nodeIndex >= 0; nodeIndex--)
            {
                levelTrees[level].CheckedNodes[nodeIndex].CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }


            if (levelDropDowns[level].Visible == true)
            {
                contentPanel.Height = contentPanel.Height + 50;
            }
        }

        if (singleSelection)
        {


            applyButton.Visible = false;
            resetButton.Visible = true;
            resetButton.Left = applyButton.Left;

            for (int level = 6; level >= 1; level--)
            {
                if (levelDropDowns[level].Visible == true)
                {
                    levelTrees[level].CheckBoxes = false;
                    break;
                }
            }
        }
        else
        {
            applyButton.Visible = true;
            resetButton.Visible = false;

            for (int level = 6; level >= 1; level--)
            {
                if (levelDropDowns[level].Visible == true)
                {
                    levelTrees[level].CheckBoxes = true;
                    break;
                }
            }
        }

        // A new timer is created on each call. The tick handler stops it once the target height is
        // reached.
        System.Windows.Forms.Timer slideTimer = new System.Windows.Forms.Timer();
        slideTimer.Interval = 12;
        slideTimer.Tick += OnPanelTimerTick;
        slideTimer.Start();
    }

    /// <summary>
    /// Rebuilds the options drop-down with one numbered item per column from fixedColumnCount
    /// onward, each followed by a separator, including the last item. The number is 1-based, so the
    /// first of these columns gets "1". The column index is passed as the item's second constructor
    /// argument.
    /// </summary>
    void BuildColumnMenu()
    {
        optionsDropDownButton.Items.Clear();

        for (int columnIndex = fixedColumnCount; columnIndex < DataGrid.ColumnCount; columnIndex++)
        {
            Telerik.WinControls.UI.RadLabelElement numberLabel = new Telerik.WinControls.UI.RadLabelElement();
            numberLabel.Text = (columnIndex - fixedColumnCount + 1).ToString();
            numberLabel.Font = new System.Drawing.Font(numberLabel.Font.Name, 10, System.Drawing.FontStyle.Bold);
            numberLabel.PositionOffset = new System.Drawing.SizeF(0, 0);

            string headerText = DataGrid.Columns[columnIndex].HeaderText.Trim();

            // Header text containing a resolved substring gets a resolved prefix, and that
            // substring is replaced within the text.
            if (headerText.Contains(StringResolver.ResolveString(-1195674946)))
            {
                headerText = StringResolver.ResolveString(-1195673371) + headerText.Replace(StringResolver.ResolveString(-1195674946), StringResolver.ResolveString(-1195673401));
            }

            Telerik.WinControls.UI.RadMenuItem columnItem = new Telerik.WinControls.UI.RadMenuItem(headerText, columnIndex);

            columnItem.Click += OnShowColumnMenuItemClick;

            optionsDropDownButton.Items.Add(columnItem);

            // The number label is inserted into the item's third child element once the item is in
            // the drop-down, then sent behind the other children there and given a yellow
            // background.
            columnItem.Children[2].Children.Add(numberLabel);

            numberLabel.SendToBack();

            numberLabel.BackColor = System.Drawing.Color.Yellow;

            Telerik.WinControls.UI.RadMenuSeparatorItem separator = new Telerik.WinControls.UI.RadMenuSeparatorItem();

            optionsDropDownButton.Items.Add(separator);
        }
    }
}
