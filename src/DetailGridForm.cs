/*
 * Shows a pop-up tree grid of rows taken from a shared source table. Which rows it shows depends
 * on the view mode, the ids and the filter value it is given. On load, the matching rows are
 * copied into a clone of the source schema, and the parent of each row is found and added as well.
 * The clone goes into a DataSet with a self-referencing relation, which the Telerik grid draws as
 * an expandable hierarchy. When a ColumnMappingForm is attached through ParentGrid, its data
 * columns are mirrored and each row's cells are filled from the main form's base table. The grid's
 * context menu opens another DetailGridForm in a different view mode. Double-clicking a cell
 * navigates either the parent grid or the main form's tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

public sealed class DetailGridForm : RadForm
{
    /// <summary>
    /// Full table shared between forms: rows are selected from it, parents are looked up in it, and
    /// it is handed on unchanged to any form opened from the context menu.
    /// </summary>
    private DataTable sourceTable;

    /// <summary>
    /// Schema clone of sourceTable plus one extra trailing column. The copy loops rely on that
    /// column being last, because they copy indices 0 to Count-2.
    /// </summary>
    private DataTable treeTable;

    /// <summary>
    /// One row per group of three grid columns added on load; it is also passed on to child forms.
    /// </summary>
    private DataTable contextTable;

    /// <summary>
    /// Id of the row shown in purple; the row with this id also sets the window title.
    /// </summary>
    private int selectedId;

    private int groupId;

    private int linkId;

    /// <summary>
    /// Row filter text. It is used only in the view mode equal to the first menu item's Tag, and it
    /// is escaped before it goes into the Select expression.
    /// </summary>
    private string filterValue = string.Empty;

    /// <summary>
    /// Compared against the two menu items' Tag values: the first item's Tag selects rows by
    /// filterValue, and the second item's Tag turns on de-duplication and row marking.
    /// </summary>
    private string viewMode = string.Empty;

    private MainForm3 mainForm;

    /// <summary>
    /// Read only during Load, so it must be assigned before the form is first shown. Null means no
    /// mirrored columns, no cell filling, and fill-width column sizing.
    /// </summary>
    public ColumnMappingForm ParentGrid;

    /// <summary>
    /// Set when the context menu opens and read by MenuItem_Click, which uses it to find the row
    /// the menu was opened on. It is reset to null each time the menu is requested.
    /// </summary>
    private GridDataCellElement contextCell;

    private IContainer components;

    private RadGridView gridView;

    private RadContextMenu contextMenu;

    private RadMenuItem firstMenuItem;

    private RadMenuItem secondMenuItem;

    private RadPanel bottomPanel;

    private RadLabel statusLabel;

    private RadButton closeButton;

    /// <summary>
    /// Only stores the arguments and builds the extended schema; all row loading and grid setup is
    /// deferred to the Load event.
    /// </summary>
    public DetailGridForm(MainForm3 mainForm, string filterValue, string viewMode, DataTable sourceTable, DataTable contextTable, int selectedId, int groupId, int linkId)
    {
        this.mainForm = mainForm;
        this.filterValue = filterValue;
        this.viewMode = viewMode;
        this.sourceTable = sourceTable;
        this.contextTable = contextTable;
        this.selectedId = selectedId;
        this.groupId = groupId;
        this.linkId = linkId;
        // Clone copies the columns without any rows. The column added next therefore sits after
        // all the source columns.
        this.treeTable = sourceTable.Clone();
        this.treeTable.Columns.Add(StringResolver.ResolveString(-1195823170));
        this.InitializeComponent();
    }

    /// <summary>
    /// Builds treeTable, configures the grid and binds it. The steps must stay in this order: rows
    /// are loaded before the relation is added, columns are defined before DataSource is set, and
    /// cells are filled only after ExpandAll.
    /// </summary>
    private void DetailGridForm_Load(object sender, EventArgs e)
    {
        this.treeTable.BeginLoadData();
        DataRow[] rows = null;
        // Cache that maps a parent key's text to the parent row's id, so each parent is looked up
        // and added only once. Its final Count also decides whether the context columns are
        // hidden.
        Dictionary<string, int> parentIds = new Dictionary<string, int>();
        // Keys already emitted in the second menu item's mode; the first row with a given key wins
        // and later rows with that key are skipped.
        Dictionary<string, bool> seenKeys = new Dictionary<string, bool>();
        if (this.viewMode == StringResolver.ResolveString(-1195684251))
        {
            rows = this.sourceTable.Select(string.Concat(StringResolver.ResolveString(-1195675039), SqlEscaper.Escape(this.filterValue), StringResolver.ResolveString(-1195823185)));
        }
        else if (this.linkId <= 0)
        {
            // A linkId of zero or less counts as no link, so rows are selected by groupId together
            // with selectedId instead.
            rows = this.sourceTable.Select(string.Concat(new object[] { StringResolver.ResolveString(-1195672018), this.groupId, StringResolver.ResolveString(-1195824060), this.selectedId }));
        }
        else
        {
            rows = this.sourceTable.Select(string.Concat(StringResolver.ResolveString(-1195824042), this.linkId, StringResolver.ResolveString(-1195674986)));
        }
        for (int i = 0; i < rows.Length; i++)
        {
            DataRow sourceRow = rows[i];
            if (this.viewMode == StringResolver.ResolveString(-1195684300) && seenKeys.ContainsKey(ValueConverter.ToText(sourceRow[StringResolver.ResolveString(-1195674076)])))
            {
                continue;
            }
            else
            {
                if (this.viewMode == StringResolver.ResolveString(-1195684300))
                {
                    seenKeys.Add(ValueConverter.ToText(sourceRow[StringResolver.ResolveString(-1195674076)]), true);
                }
                DataRow newRow = this.treeTable.NewRow();
                // Copies by position, which relies on treeTable's leading columns matching the
                // source order. With 10 source columns, treeTable has 11 and indices 0 to 9 are
                // copied, leaving the extra column empty.
                for (int j = 0; j < this.treeTable.Columns.Count - 1; j++)
                {
                    newRow[j] = sourceRow[j];
                }
                this.treeTable.Rows.Add(newRow);
                // If this parent key was resolved earlier, only the child's link column is
                // rewritten to the cached parent id.
                if (parentIds.ContainsKey(ValueConverter.ToText(sourceRow[StringResolver.ResolveString(-1195675164)])))
                {
                    newRow[StringResolver.ResolveString(-1195675298)] = parentIds[ValueConverter.ToText(sourceRow[StringResolver.ResolveString(-1195675164)])];
                }
                else
                {
                    DataRow parentRow = this.treeTable.NewRow();
                    // The parent key is escaped before it is concatenated into the filter
                    // expression. If no row is found, nothing is cached, so the next child with
                    // the same key repeats the lookup and keeps the link value it copied from the
                    // source.
                    DataRow foundRow = this.mainForm.Owner.FindFirstRow(this.sourceTable, string.Concat(StringResolver.ResolveString(-1195824079), SqlEscaper.Escape(ValueConverter.ToText(newRow[StringResolver.ResolveString(-1195675164)])), StringResolver.ResolveString(-1195824093)));
                    if (foundRow != null)
                    {
                        for (int k = 0; k < this.treeTable.Columns.Count - 1; k++)
                        {
                            parentRow[k] = foundRow[k];
                        }
                        this.treeTable.Rows.Add(parentRow);
                        // Points the child at the freshly added parent row, which creates the
                        // self-reference the grid later shows as a tree.
                        newRow[StringResolver.ResolveString(-1195675298)] = parentRow[StringResolver.ResolveString(-1195682983)];
                        parentIds[ValueConverter.ToText(sourceRow[StringResolver.ResolveString(-1195675164)])] = ValueConverter.ToInteger(parentRow[StringResolver.ResolveString(-1195682983)]);
                    }
                }
                // Outside the second menu item's mode, rows are only copied and linked; the
                // selected row also supplies the title, and the marking below is skipped.
                if (this.viewMode != StringResolver.ResolveString(-1195684300))
                {
                    if (ValueConverter.ToInteger(newRow[StringResolver.ResolveString(-1195682983)]) != this.selectedId)
                    {
                        continue;
                    }
                    Text = string.Concat(StringResolver.ResolveString(-1195823901), ValueConverter.ToText(newRow[StringResolver.ResolveString(-1195685930)]));
                    continue;
                }
                else if (ValueConverter.ToInteger(newRow[StringResolver.ResolveString(-1195682983)]) == this.selectedId)
                {
                    // This column is the first sort key and must be nonzero for the context menu
                    // to open on the row.
                    newRow[StringResolver.ResolveString(-1195675180)] = 100;
                    Text = string.Concat(StringResolver.ResolveString(-1195824101), ValueConverter.ToText(newRow[StringResolver.ResolveString(-1195685930)]));
                }
                else if (ValueConverter.ToDouble(newRow[StringResolver.ResolveString(-1195652593)]) != -1)
                {
                    // Fills another column from this value: -1 gives one fixed text, 1 gives
                    // another, and any other value gives its number as text. For example, 2.5
                    // becomes "2.5".
                    if (ValueConverter.ToDouble(newRow[StringResolver.ResolveString(-1195652593)]) != (double)1)
                    {
                        newRow[StringResolver.ResolveString(-1195823886)] = ValueConverter.ToDouble(newRow[StringResolver.ResolveString(-1195652593)]).ToString();
                    }
                    else
                    {
                        newRow[StringResolver.ResolveString(-1195823886)] = StringResolver.ResolveString(-1195674555);
                    }
                }
                else
                {
                    newRow[StringResolver.ResolveString(-1195823886)] = StringResolver.ResolveString(-1195674547);
                }
            }
        }
        // Ends the bulk load started above; index maintenance and constraint checks resume here.
        this.treeTable.EndLoadData();
        DataSet dataSet = new DataSet();
        dataSet.Tables.Add(this.treeTable);
        // Adding the relation creates a unique constraint on the parent column and a foreign key
        // on the child column. The rows loaded above must therefore keep ids unique, and every
        // non-null link must refer to a row present in treeTable, or the DataSet throws.
        dataSet.Relations.Add(new DataRelation(StringResolver.ResolveString(-1195675313), this.treeTable.Columns[StringResolver.ResolveString(-1195682983)], this.treeTable.Columns[StringResolver.ResolveString(-1195675298)]));
        // Both items share one handler, which tells them apart by their Tag.
        this.firstMenuItem.Click += new EventHandler(this.MenuItem_Click);
        this.secondMenuItem.Click += new EventHandler(this.MenuItem_Click);
        this.gridView.MasterTemplate.AllowAddNewRow = false;
        this.gridView.MasterTemplate.AllowDragToGroup = false;
        this.gridView.MasterTemplate.EnableFiltering = false;
        // Opens the menu only for data cells in the pinned name column of rows whose sort-key
        // column is nonzero; every other request is cancelled.
        this.gridView.ContextMenuOpening += delegate(object menuSender, ContextMenuOpeningEventArgs contextMenuOpeningEventArg)
        {
            this.contextCell = null;
            GridDataCellElement gridDataCellElement = contextMenuOpeningEventArg.ContextMenuProvider as GridDataCellElement;
            if (gridDataCellElement == null)
            {
                contextMenuOpeningEventArg.Cancel = true;
                return;
            }
            if (gridDataCellElement.ColumnInfo.Name != StringResolver.ResolveString(-1195685930))
            {
                contextMenuOpeningEventArg.Cancel = true;
                return;
            }
            DataRowView item = gridDataCellElement.RowInfo.DataBoundItem as DataRowView;
            if (item == null || ValueConverter.ToInteger(item[StringResolver.ResolveString(-1195675180)]) == 0)
            {
                contextMenuOpeningEventArg.Cancel = true;
                return;
            }
            contextMenuOpeningEventArg.ContextMenu = this.contextMenu.DropDown;
            this.contextCell = gridDataCellElement;
            // The first item is disabled in its own view mode, and the second item is enabled only
            // when the row's flag column is true.
            this.firstMenuItem.Enabled = this.viewMode != StringResolver.ResolveString(-1195684251);
            this.secondMenuItem.Enabled = ValueConverter.ToBoolean(item[StringResolver.ResolveString(-1195675221)]);
        };
        this.gridView.RowFormatting += new RowFormattingEventHandler(this.GridView_RowFormatting);
        // Data cells show their own text as the tooltip. Header cells up to index fixedColumnCount
        // + 2 show their header text; later headers show the FieldName, which for mirrored columns
        // is the parent grid's trimmed header.
        this.gridView.ToolTipTextNeeded += delegate(object element, ToolTipTextNeededEventArgs toolTipTextNeededEventArg)
        {
            if (element is GridDataCellElement)
            {
                GridDataCellElement gridDataCellElement = element as GridDataCellElement;
                toolTipTextNeededEventArg.ToolTipText = gridDataCellElement.Text;
                return;
            }
            else
            {
                if (!(element is GridHeaderCellElement))
                {
                    return;
                }
                GridHeaderCellElement gridHeaderCellElement = element as GridHeaderCellElement;
                if (this.ParentGrid != null)
                {
                    if (gridHeaderCellElement.ColumnIndex <= this.ParentGrid.fixedColumnCount + 2)
                    {
                        toolTipTextNeededEventArg.ToolTipText = gridHeaderCellElement.ColumnInfo.HeaderText;
                        return;
                    }
                    else
                    {
                        toolTipTextNeededEventArg.ToolTipText = gridHeaderCellElement.ColumnInfo.FieldName;
                        return;
                    }
                }
                else
                {
                    toolTipTextNeededEventArg.ToolTipText = gridHeaderCellElement.ColumnInfo.HeaderText;
                }
                return;
            }
        };
        this.gridView.CellDoubleClick += new GridViewCellEventHandler(this.GridView_CellDoubleClick);
        // Columns are declared by hand as name, header and field. Only the third has a header
        // different from its name, and most of the others are hidden helpers that the formatting
        // and menu code read.
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195682983), StringResolver.ResolveString(-1195682983), StringResolver.ResolveString(-1195682983));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675298), StringResolver.ResolveString(-1195675298), StringResolver.ResolveString(-1195675298));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195685930), StringResolver.ResolveString(-1195675381), StringResolver.ResolveString(-1195685930));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675164), StringResolver.ResolveString(-1195675164), StringResolver.ResolveString(-1195675164));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675180), StringResolver.ResolveString(-1195675180), StringResolver.ResolveString(-1195675180));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675196), StringResolver.ResolveString(-1195675196), StringResolver.ResolveString(-1195675196));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675212), StringResolver.ResolveString(-1195675212), StringResolver.ResolveString(-1195675212));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675227), StringResolver.ResolveString(-1195675227), StringResolver.ResolveString(-1195675227));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675221), StringResolver.ResolveString(-1195675221), StringResolver.ResolveString(-1195675221));
        this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675259), StringResolver.ResolveString(-1195675259), StringResolver.ResolveString(-1195675259));
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195682983)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675298)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)] as GridViewColumn).ReadOnly = true;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)] as GridViewColumn).IsPinned = true;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)] as GridViewColumn).Width = 250;
        this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)].AllowFiltering = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)] as GridViewColumn).AllowSort = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675164)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675180)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675196)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675212)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675227)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675221)] as GridViewColumn).IsVisible = false;
        (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195675259)] as GridViewColumn).IsVisible = false;
        // Rows sort by the marked column and then a second column, both ascending. A row set to
        // 100 above therefore comes after rows with lower values.
        this.gridView.MasterTemplate.SortDescriptors.Add(StringResolver.ResolveString(-1195675180), ListSortDirection.Ascending);
        this.gridView.MasterTemplate.SortDescriptors.Add(StringResolver.ResolveString(-1195675196), ListSortDirection.Ascending);
        // Only the second menu item's mode shows the extra trailing column, as a narrow 15-pixel
        // centred column.
        if (this.viewMode == StringResolver.ResolveString(-1195684300))
        {
            this.gridView.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195823170), string.Empty, StringResolver.ResolveString(-1195823170));
            (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195823170)] as GridViewColumn).MaxWidth = 15;
            (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195823170)] as GridViewColumn).Width = 15;
            (this.gridView.MasterTemplate.Columns[StringResolver.ResolveString(-1195823170)] as GridViewColumn).TextAlignment = ContentAlignment.MiddleCenter;
        }
        // Each context row adds three columns whose names join a prefix to the row's key field.
        // Only the first is visible, and it is hidden when a parent grid is attached but fewer
        // than two distinct parents were found.
        for (int l = 0; l < this.contextTable.Rows.Count; l++)
        {
            DataRow contextRow = this.contextTable.Rows[l];
            GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn(string.Concat(StringResolver.ResolveString(-1195702538), ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195702555)])), string.Concat(StringResolver.ResolveString(-1195702538), ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195702555)])));
            gridViewTextBoxColumn.HeaderText = ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195704153)]);
            gridViewTextBoxColumn.Width = 50;
            gridViewTextBoxColumn.TextAlignment = ContentAlignment.MiddleRight;
            gridViewTextBoxColumn.AllowResize = true;
            gridViewTextBoxColumn.AutoSizeMode = BestFitColumnMode.DisplayedDataCells;
            gridViewTextBoxColumn.AllowSort = false;
            gridViewTextBoxColumn.ReadOnly = true;
            if (this.ParentGrid != null && parentIds.Count < 2)
            {
                gridViewTextBoxColumn.IsVisible = false;
            }
            this.gridView.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
            gridViewTextBoxColumn = new GridViewTextBoxColumn(string.Concat(StringResolver.ResolveString(-1195702602), ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195702555)])), string.Concat(StringResolver.ResolveString(-1195702602), ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195702555)])));
            gridViewTextBoxColumn.IsVisible = false;
            this.gridView.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
            gridViewTextBoxColumn = new GridViewTextBoxColumn(string.Concat(StringResolver.ResolveString(-1195702586), ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195702555)])), string.Concat(StringResolver.ResolveString(-1195702586), ValueConverter.ToText(contextRow[StringResolver.ResolveString(-1195702555)])));
            gridViewTextBoxColumn.IsVisible = false;
            this.gridView.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
        }
        if (this.ParentGrid != null)
        {
            // Mirrors every parent grid column from fixedColumnCount onward and numbers the
            // headers from 1. For example, with fixedColumnCount 3, columns 3 and 4 get the
            // headers "1" and "2".
            for (int m = this.ParentGrid.fixedColumnCount; m < this.ParentGrid.DataGrid.ColumnCount; m++)
            {
                GridViewTextBoxColumn parentColumn = new GridViewTextBoxColumn(this.ParentGrid.DataGrid.Columns[m].Name);
                parentColumn.HeaderText = (m - this.ParentGrid.fixedColumnCount + 1).ToString();
                parentColumn.Width = 50;
                parentColumn.TextAlignment = ContentAlignment.MiddleRight;
                parentColumn.AllowResize = true;
                parentColumn.AutoSizeMode = BestFitColumnMode.DisplayedDataCells;
                parentColumn.AllowSort = false;
                parentColumn.ReadOnly = true;
                this.gridView.MasterTemplate.Columns.Add(parentColumn);
                // FieldName is set after the column is added and comes from the parent grid's
                // trimmed header text, not from its name.
                parentColumn.FieldName = this.ParentGrid.DataGrid.Columns[m].HeaderText.Trim();
            }
        }
        if (this.ParentGrid == null)
        {
            this.gridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }
        this.gridView.DataBindingComplete += new GridViewBindingCompleteEventHandler(this.GridView_DataBindingComplete);
        // DataMember is set before DataSource, so the grid binds the named table of the DataSet.
        // AutoGenerateHierarchy lets it use the self-reference relation.
        this.gridView.DataMember = StringResolver.ResolveString(-1195674000);
        this.gridView.AutoGenerateHierarchy = true;
        this.gridView.DataSource = dataSet;
        this.gridView.TableElement.ShowSelfReferenceLines = true;
        this.gridView.MasterTemplate.ExpandAll();
        if (this.ParentGrid != null)
        {
            // Cells are filled only once the rows exist, which is after binding and expanding.
            for (int n = 0; n < this.gridView.Rows.Count; n++)
            {
                this.FillRowValues(this.gridView.Rows[n]);
            }
        }
    }

    private void GridView_DataBindingComplete(object sender, GridViewBindingCompleteEventArgs e)
    {
        if (this.ParentGrid != null)
        {
            _ = this.gridView.Rows.Count;
        }
    }

    /// <summary>
    /// Fills the mirrored columns of one row, starting at index fixedColumnCount + 2. Each value
    /// comes from the first base-table row that matches this row, the parent grid's Key and
    /// FilterText, and the column's name.
    /// </summary>
    private void FillRowValues(GridViewRowInfo row)
    {
        // Nothing to fill when no column lies beyond the fixed ones plus two.
        if (this.gridView.ColumnCount - 2 <= this.ParentGrid.fixedColumnCount)
        {
            return;
        }
        DataTable baseTable = this.mainForm.BaseTable;
        DataRowView dataBoundItem = row.DataBoundItem as DataRowView;
        // Rows whose flag column is true are left empty.
        if (dataBoundItem == null || ValueConverter.ToBoolean(dataBoundItem[StringResolver.ResolveString(-1195675212)]))
        {
            return;
        }
        string str = ValueConverter.ToText(dataBoundItem[StringResolver.ResolveString(-1195671928)]);
        for (int i = this.ParentGrid.fixedColumnCount + 2; i < this.gridView.ColumnCount; i++)
        {
            DataRow dataRow = this.mainForm.Owner.FindFirstRow(baseTable, string.Concat(new object[] { StringResolver.ResolveString(-1195671688), SqlEscaper.Escape(ValueConverter.ToText(dataBoundItem[StringResolver.ResolveString(-1195686680)])), StringResolver.ResolveString(-1195674862), SqlEscaper.Escape(this.ParentGrid.Key), StringResolver.ResolveString(-1195674350), SqlEscaper.Escape(ValueConverter.ToText(dataBoundItem[StringResolver.ResolveString(-1195686015)])), StringResolver.ResolveString(-1195674869), SqlEscaper.Escape(this.ParentGrid.FilterText), StringResolver.ResolveString(-1195674118), SqlEscaper.Escape((this.gridView.Columns[i] as GridViewColumn).Name), StringResolver.ResolveString(-1195674986) }));
            // The column name is split on '>' and matched against this row's text. A matching cell
            // is tagged and made read-only, whether or not a value is found below.
            if (this.mainForm.Owner.MatchesFilterList((this.gridView.Columns[i] as GridViewColumn).Name.Split(new char[] { '>' }), str))
            {
                row.Cells[i].Tag = StringResolver.ResolveString(-1195673964);
                row.Cells[i].ReadOnly = true;
            }
            // A missing base row, a blank value column or a true flag all leave the cell as
            // DBNull.
            if (dataRow == null || ValueConverter.IsBlank(dataRow[StringResolver.ResolveString(-1195686665)]) || ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195671731)]))
            {
                row.Cells[i].Value = DBNull.Value;
            }
            else
            {
                row.Cells[i].Value = ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195686665)]);
            }
        }
    }

    /// <summary>
    /// Telerik reuses row elements while scrolling. Every path therefore either sets or clears the
    /// local fill and back-colour values, so colours cannot carry over to other rows.
    /// </summary>
    private void GridView_RowFormatting(object sender, RowFormattingEventArgs e)
    {
        if (ValueConverter.ToInteger(e.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195682983)].Value) == this.selectedId)
        {
            e.RowElement.ForeColor = Color.Purple;
        }
        else
        {
            e.RowElement.ForeColor = Color.Black;
        }
        // Group, hierarchy and new rows keep their theme colours.
        if (e.RowElement.RowVisualState == GridRowElement.RowVisualStates.GroupRow || e.RowElement.RowVisualState == GridRowElement.RowVisualStates.HierarchyRow || e.RowElement.RowVisualState == GridRowElement.RowVisualStates.NewRow)
        {
            e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
            e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
            e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
            return;
        }
        // The colours follow a fixed priority: either of two flags gives grey, then a third flag
        // gives pink, then the menu flag gives light cyan. The first match wins.
        if (ValueConverter.ToInteger(e.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675212)].Value) == 1 || ValueConverter.ToInteger(e.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675227)].Value) == 1)
        {
            e.RowElement.DrawFill = true;
            e.RowElement.NumberOfColors = 1;
            e.RowElement.BackColor = Color.FromArgb(242, 242, 242);
            return;
        }
        if (ValueConverter.ToInteger(e.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675259)].Value) == 1)
        {
            e.RowElement.DrawFill = true;
            e.RowElement.NumberOfColors = 1;
            e.RowElement.BackColor = Color.FromArgb(254, 236, 244);
            return;
        }
        if (ValueConverter.ToInteger(e.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675221)].Value) == 1)
        {
            e.RowElement.DrawFill = true;
            e.RowElement.NumberOfColors = 1;
            e.RowElement.BackColor = Color.LightCyan;
            return;
        }
        e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
        e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
        e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
    }

    /// <summary>
    /// Acts only on the name column or on the visible context columns, which are found by their
    /// name prefix.
    /// </summary>
    private void GridView_CellDoubleClick(object sender, GridViewCellEventArgs e)
    {
        if (e.Column.Name != StringResolver.ResolveString(-1195685930) && !e.Column.Name.StartsWith(StringResolver.ResolveString(-1195702538)))
        {
            return;
        }
        DataRowView dataBoundItem = e.Row.DataBoundItem as DataRowView;
        if (dataBoundItem == null)
        {
            return;
        }
        ColumnMappingForm parentGrid = this.ParentGrid;
        // Rows.Find needs PageTable to have a primary key. If the row's key is found there, the
        // parent grid navigates to it instead of the main tree.
        if (parentGrid != null && parentGrid.PageTable.Rows.Find(ValueConverter.ToInteger(dataBoundItem[StringResolver.ResolveString(-1195748251)])) != null)
        {
            this.ParentGrid.NavigateToRow(ValueConverter.ToText(dataBoundItem[StringResolver.ResolveString(-1195748251)]), string.Empty);
            return;
        }
        // Otherwise the main form's tree is searched by another field of the row; nothing happens
        // if no node is found.
        RadTreeNode radTreeNode = this.mainForm.FindNode(ValueConverter.ToText(dataBoundItem[StringResolver.ResolveString(-1195702732)]));
        if (radTreeNode == null)
        {
            return;
        }
        this.mainForm.NavigateToNode(radTreeNode);
    }

    /// <summary>
    /// Opens a new DetailGridForm whose view mode is the clicked item's Tag. Its ids and filter
    /// come from the row under contextCell, and it shares this form's tables.
    /// </summary>
    private void MenuItem_Click(object sender, EventArgs e)
    {
        RadMenuItem radMenuItem = sender as RadMenuItem;
        if (radMenuItem != null && this.contextCell != null)
        {
            string str = ValueConverter.ToText(radMenuItem.Tag);
            DataRowView dataBoundItem = this.contextCell.RowInfo.DataBoundItem as DataRowView;
            if (dataBoundItem == null)
            {
                return;
            }
            base.Cursor = Cursors.WaitCursor;
            // ParentGrid is not assigned on the new form, so it skips the mirrored columns and
            // cell filling.
            DetailGridForm detailGridForm = new DetailGridForm(this.mainForm, ValueConverter.ToText(dataBoundItem[StringResolver.ResolveString(-1195686680)]), str, this.sourceTable, this.contextTable, ValueConverter.ToInteger(dataBoundItem[StringResolver.ResolveString(-1195682983)]), ValueConverter.ToInteger(dataBoundItem[StringResolver.ResolveString(-1195671954)]), ValueConverter.ToInteger(dataBoundItem[StringResolver.ResolveString(-1195671982)]));
            // The new form is owned by this form's owner, not by this form, so it stays open if
            // this form is closed.
            detailGridForm.Show(base.Owner);
            base.Cursor = Cursors.Default;
        }
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        base.Close();
    }

    /// <summary>
    /// Disposes designer-created components such as the context menu, then the form itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout code. The menu items' Tag values are the view mode strings that Load
    /// compares against. The close button doubles as CancelButton, so Escape closes the form, and
    /// the Load handler is attached here.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.gridView = new RadGridView();
        this.contextMenu = new RadContextMenu(this.components);
        this.firstMenuItem = new RadMenuItem();
        this.secondMenuItem = new RadMenuItem();
        this.bottomPanel = new RadPanel();
        this.statusLabel = new RadLabel();
        this.closeButton = new RadButton();
        ((ISupportInitialize)this.gridView).BeginInit();
        ((ISupportInitialize)this.gridView.MasterTemplate).BeginInit();
        ((ISupportInitialize)this.bottomPanel).BeginInit();
        this.bottomPanel.SuspendLayout();
        ((ISupportInitialize)this.statusLabel).BeginInit();
        ((ISupportInitialize)this.closeButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        base.SuspendLayout();
        this.gridView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridView.Location = new Point(0, 0);
        this.gridView.Name = StringResolver.ResolveString(-1195686814);
        this.gridView.ShowGroupPanel = false;
        this.gridView.Size = new Size(427, 216);
        this.gridView.TabIndex = 0;
        this.gridView.Text = StringResolver.ResolveString(-1195683046);
        this.contextMenu.Items.AddRange(new RadItem[] { this.firstMenuItem, this.secondMenuItem });
        this.firstMenuItem.AccessibleDescription = StringResolver.ResolveString(-1195685475);
        this.firstMenuItem.AccessibleName = StringResolver.ResolveString(-1195685475);
        this.firstMenuItem.Name = StringResolver.ResolveString(-1195685494);
        this.firstMenuItem.Tag = StringResolver.ResolveString(-1195684251);
        this.firstMenuItem.Text = StringResolver.ResolveString(-1195685475);
        this.firstMenuItem.Visibility = ElementVisibility.Visible;
        this.secondMenuItem.AccessibleDescription = StringResolver.ResolveString(-1195684241);
        this.secondMenuItem.AccessibleName = StringResolver.ResolveString(-1195684241);
        this.secondMenuItem.Name = StringResolver.ResolveString(-1195684284);
        this.secondMenuItem.Tag = StringResolver.ResolveString(-1195684300);
        this.secondMenuItem.Text = StringResolver.ResolveString(-1195684241);
        this.secondMenuItem.Visibility = ElementVisibility.Visible;
        this.bottomPanel.Controls.Add(this.statusLabel);
        this.bottomPanel.Controls.Add(this.closeButton);
        this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomPanel.Location = new Point(0, 216);
        this.bottomPanel.Margin = new System.Windows.Forms.Padding(0);
        this.bottomPanel.Name = StringResolver.ResolveString(-1195683215);
        this.bottomPanel.Size = new Size(427, 20);
        this.bottomPanel.TabIndex = 1;
        ((BorderPrimitive)this.bottomPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
        this.statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.statusLabel.Location = new Point(-2, 3);
        this.statusLabel.Name = StringResolver.ResolveString(-1195687392);
        this.statusLabel.Size = new Size(315, 18);
        this.statusLabel.TabIndex = 1;
        this.statusLabel.Text = StringResolver.ResolveString(-1195823935);
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Location = new Point(377, 2);
        this.closeButton.Name = StringResolver.ResolveString(-1195683628);
        this.closeButton.Size = new Size(50, 18);
        this.closeButton.TabIndex = 0;
        this.closeButton.Text = StringResolver.ResolveString(-1195683641);
        this.closeButton.Click += new EventHandler(this.CloseButton_Click);
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        base.ClientSize = new Size(427, 236);
        base.Controls.Add(this.gridView);
        base.Controls.Add(this.bottomPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = StringResolver.ResolveString(-1195823988);
        base.RootElement.ApplyShapeToControl = true;
        this.ShowInTaskbar = false;
        this.Text = StringResolver.ResolveString(-1195655038);
        this.ThemeName = StringResolver.ResolveString(-1195683687);
        base.Load += new EventHandler(this.DetailGridForm_Load);
        ((ISupportInitialize)this.gridView.MasterTemplate).EndInit();
        ((ISupportInitialize)this.gridView).EndInit();
        ((ISupportInitialize)this.bottomPanel).EndInit();
        this.bottomPanel.ResumeLayout(false);
        this.bottomPanel.PerformLayout();
        ((ISupportInitialize)this.statusLabel).EndInit();
        ((ISupportInitialize)this.closeButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        base.ResumeLayout(false);
    }
}
