/*
 * Runs the mapping grid's UI events: it builds a fixed block of twelve metadata columns and binds
 * the grid, picks a cell editor from the row's type name, colours cells from row flags, and saves
 * the column order when columns move. The count of the fixed block, fixedColumnCount, is set in
 * initializeGrid. Every other handler compares column indexes against it, so initializeGrid must
 * run first. Columns at or past that count are the movable data columns. Token-type data cells get
 * a note button whose Tag carries the row id, column name and two row values. NoteButton_Click
 * splits that Tag to open an HTML editor and write the result back through SetFactValue.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// Column mapping form
/// </summary>
public sealed partial class ColumnMappingForm : Telerik.WinControls.UI.RadForm
{
	#region Initialization

	/// <summary>
	/// Mouse moving event handler to change cursor
	/// </summary>
	/// <param name="sender">Sender object</param>
	/// <param name="e">Mouse event arguments</param>
    private void DataGrid_MouseMove(object sender, MouseEventArgs e)
    {
        // Mouse input from anything other than the grid view just resets the cursor.
        if (!(sender is Telerik.WinControls.UI.RadGridView))
        {
            this.DataGrid.Cursor = Cursors.Default;
            return;
        }

        // While the horizontal resize cursor is showing, it is left untouched so a column resize
        // in progress keeps its cursor.
        if (this.DataGrid.Cursor == Cursors.SizeWE)
            return;

        // Hit-tests the element under the pointer; empty space returns null and gets the default
        // cursor.
        Telerik.WinControls.RadElement elem = this.DataGrid.ElementTree.GetElementAtPoint(e.Location);
        if (elem == null)
        {
            this.DataGrid.Cursor = Cursors.Default;
            return;
        }

        // The pointer may land on a child of a header cell, such as its text, so the direct parent
        // is also checked, one level up only.
        var gridHeaderCellElement = elem as Telerik.WinControls.UI.GridHeaderCellElement;
        if (gridHeaderCellElement == null && elem.Parent != null)
            gridHeaderCellElement = elem.Parent as Telerik.WinControls.UI.GridHeaderCellElement;

        // Only headers of data columns show the move cursor. With the twelve fixed columns, index
        // 11 keeps the default cursor and index 12 shows SizeAll.
        if (gridHeaderCellElement != null && gridHeaderCellElement.ColumnIndex >= this.fixedColumnCount)
        {
            this.DataGrid.Cursor = Cursors.SizeAll;
            return;
        }

        this.DataGrid.Cursor = Cursors.Default;
    }

	/// <summary>
	/// Column collection changed event handler. Stores the column order when columns are moved
	/// </summary>
	/// <param name="sender">The object triggered the event</param>
	/// <param name="e">Collection changed event arguments</param>
    private void Columns_CollectionChanged(object sender, Telerik.WinControls.Data.NotifyCollectionChangedEventArgs e)
    {
        // The table element is refreshed and the clipboard selection is cleared on every column
        // collection change, not only on moves.
        this.DataGrid.TableElement.Update(Telerik.WinControls.UI.GridUINotifyAction.StateChanged);
         setClipboard();
        // Only a move saves the order; adds and removes change nothing in BaseTable.
        if (e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Move)
        {
            // Looks up the saved-order row for this Category, FilterText and Key through a filter
            // expression; Category and FilterText go through SqlEscaper first.
            DataRow alrm = this.dataAccess.FindFirstRow(this.DataStore.BaseTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(this.Category) + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(this.FilterText) + StringResolver.ResolveString(-1195684427) + this.Key + StringResolver.ResolveString(-1195684435));
            string header = string.Empty;
            // With no saved row, a new one is added to BaseTable and filled with a fresh GUID, the
            // category, a constant 1, the key, the current user and the filter text.
            if (alrm == null)
            {
                alrm = this.DataStore.BaseTable.NewRow();
                this.DataStore.BaseTable.Rows.Add(alrm);
                alrm[StringResolver.ResolveString(-1195675061)] = Guid.NewGuid().ToString();
                alrm[StringResolver.ResolveString(-1195686680)] = this.Category;
                alrm[StringResolver.ResolveString(-1195675077)] = 1;
                alrm[StringResolver.ResolveString(-1195675116)] = this.Key;
                alrm[StringResolver.ResolveString(-1195675131)] = this.DataStore.CurrentUser;
                alrm[StringResolver.ResolveString(-1195683505)] = this.FilterText;
            }
            // Joins the names of all data columns in their current display order, each followed by
            // the resolved separator; fixed columns never take part.
            for (int i = fixedColumnCount; i < DataGrid.ColumnCount; i++)
                header = header + DataGrid.Columns[i].Name + StringResolver.ResolveString(-1195674890);
            // Trim removes any '|' characters at either end of the joined names. With no data
            // columns the header stays empty.
            header = header.Trim('|');
            // Overwrites the stored order on the found or new row, so only the latest move is
            // kept.
            alrm[StringResolver.ResolveString(-1195686665)] = header;
        }
    }
	/// <summary>
	/// Initialize the grid
	/// </summary>
    private void initializeGrid()
    {
    	// Clears templates and columns so repeated calls start from an empty grid, then sets the
    	// editing, sorting and menu options.
    	this.DataGrid.Templates.Clear();
    	this.DataGrid.AllowColumnHeaderContextMenu = true;
    	this.DataGrid.AllowCellContextMenu = true;
    	this.DataGrid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
    	this.DataGrid.MasterTemplate.AllowEditRow = true;
    	this.DataGrid.MasterTemplate.EnableSorting = true;
    	this.DataGrid.AutoGenerateColumns = false;
    	this.DataGrid.MasterTemplate.AllowColumnResize = true;
    	this.DataGrid.MasterTemplate.Columns.Clear();
    	this.DataGrid.MasterTemplate.AllowDeleteRow = false;
    	this.DataGrid.MasterTemplate.AllowCellContextMenu = true;
    	this.DataGrid.MasterTemplate.ShowFilteringRow = false;
    	// Reordering stays off while the columns are added and bound; it is switched back on at
    	// the end of the method.
    	this.DataGrid.MasterTemplate.AllowColumnReorder = false;
    
    
    	// add columns
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195686680), StringResolver.ResolveString(-1195686680), StringResolver.ResolveString(-1195686680));
        // Each Add passes the same resolved string three times, except the fifth column, whose
        // second argument differs from its name.
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195686015), StringResolver.ResolveString(-1195686015), StringResolver.ResolveString(-1195686015));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195682983), StringResolver.ResolveString(-1195682983), StringResolver.ResolveString(-1195682983));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675298), StringResolver.ResolveString(-1195675298), StringResolver.ResolveString(-1195675298));
        // This is the one fixed column left visible. Below it is pinned, made read-only, set to
        // 350 wide, and barred from filtering and sorting. CellFormatting gives it its own colour
        // rules.
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195685930), StringResolver.ResolveString(-1195675381), StringResolver.ResolveString(-1195685930));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675164), StringResolver.ResolveString(-1195675164), StringResolver.ResolveString(-1195675164));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675180), StringResolver.ResolveString(-1195675180), StringResolver.ResolveString(-1195675180));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675196), StringResolver.ResolveString(-1195675196), StringResolver.ResolveString(-1195675196));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675212), StringResolver.ResolveString(-1195675212), StringResolver.ResolveString(-1195675212));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675227), StringResolver.ResolveString(-1195675227), StringResolver.ResolveString(-1195675227));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675221), StringResolver.ResolveString(-1195675221), StringResolver.ResolveString(-1195675221));
        this.DataGrid.MasterTemplate.Columns.Add(StringResolver.ResolveString(-1195675259), StringResolver.ResolveString(-1195675259), StringResolver.ResolveString(-1195675259));

        // The columns were cleared above, so this is exactly the twelve fixed columns. Any column
        // added later has index 12 or more and is treated as a data column throughout.
        this.fixedColumnCount = this.DataGrid.Columns.Count;

        // Eleven of the twelve fixed columns are hidden; the handlers still read their values
        // through the bound DataRowView.
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195686680)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195686015)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195682983)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675298)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)].IsPinned = true;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)].ReadOnly = true;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)].Width = 350;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)].AllowFiltering = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195685930)].AllowSort = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675164)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675180)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675196)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675212)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675227)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675221)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringResolver.ResolveString(-1195675259)].IsVisible = false;
    
        // add binding
        this.DataGrid.MasterTemplate.SortDescriptors.Add(StringResolver.ResolveString(-1195675180), ListSortDirection.Ascending);
        // Rows are sorted ascending by two hidden columns, the first descriptor taking precedence.
        this.DataGrid.MasterTemplate.SortDescriptors.Add(StringResolver.ResolveString(-1195675196), ListSortDirection.Ascending);
        // Binds to one member of dataSet; AutoGenerateColumns is false, so only columns added
        // explicitly appear.
        this.DataGrid.DataSource = this.dataSet;
        this.DataGrid.DataMember = StringResolver.ResolveString(-1195674000);

        // Child rows are built from the data set's relations, and tree lines are drawn for
        // self-referencing rows.
        this.DataGrid.AutoGenerateHierarchy = true;
        this.DataGrid.TableElement.ShowSelfReferenceLines = true;
        // binding hierarchy
         this.DataGrid.MasterTemplate.AllowColumnReorder = true;
        this.DataGrid.AllowColumnReorder = true;


    }

	/// <summary>
	/// Cell event handler. Selects the matching tree node
	/// </summary>
	/// <param name="sender">The sender object</param>
	/// <param name="e">Event argument</param>
    private void DataGrid_CellClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
    {
        // Clicks on rows not bound to a DataRowView do nothing; otherwise the row's id is
        // converted to an integer and the matching tree node is selected.
        DataRowView dr = e.Row.DataBoundItem as DataRowView;
        if (dr != null)
        {
            this.DataStore.SelectTreeNode(ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]));
        }

    }

	/// <summary>
	/// Expand or collapse rows
	/// </summary>
	/// <param name="row">The tree row</param>
	/// <param name="expand">true to expand, false to collpase</param>
	private void ExpandCollapse(Telerik.WinControls.UI.GridViewRowInfo row, bool expand)
    {
        // Only direct children follow the parent, and only when there are at most ten. With 11
        // children, just the row itself changes; grandchildren are never touched.
        row.IsExpanded = expand;
        if (row.ChildRows.Count <= 10)
        {
            for (int i = 0; i < row.ChildRows.Count; i++)
            {
                row.ChildRows[i].IsExpanded = expand;
            }	
        }
    }

	/// <summary>
	/// Editor Required event handler. set editors
	/// </summary>
	/// <param name="sender">The sender object</param>
	/// <param name="e">Event argument</param>
    private void DataGrid_EditorRequired(object sender, Telerik.WinControls.UI.EditorRequiredEventArgs e)
    {
        // Fixed columns keep the grid's default editor. This return comes before editorItems is
        // reset, so an earlier list survives it.
        if (this.DataGrid.CurrentColumn.Index < this.fixedColumnCount)
            return;

        // A direct cast, so the current row must be a hierarchy row. A null current row passes the
        // cast and is handled below.
        var currentRow = (Telerik.WinControls.UI.GridViewHierarchyRowInfo)this.DataGrid.CurrentRow;
        // Clears the item list first, so a dropdown never shows items left over from an earlier
        // edit of another row.
        this.editorItems = new string[0];
        if (currentRow == null)
            return;

        // Rows with either of the two hidden flags set keep the default editor.
        DataRowView drv = (DataRowView)currentRow.DataBoundItem;
        if (drv == null || ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195675212)]) || ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195675227)]))
            return;

        // The type name read here decides the editor; the checks below run in order and the first
        // match wins.
        string name = ValueConverter.ToText(drv[StringResolver.ResolveString(-1195674004)]);
        if (TaxonomyLoader.IsAnyNumericType(name))
        {
            // Numeric types get a spin editor with two decimal places.
            if (TaxonomyLoader.IsNumericType(name))
            {
                Telerik.WinControls.UI.GridSpinEditor gse = new Telerik.WinControls.UI.GridSpinEditor();
                // For integer and percent types the minimum is fully open. The maximum is raised
                // to decimal.MaxValue only when the flag on the first MasterTable row is true, so
                // that table needs at least one row; otherwise the spin editor's own default
                // maximum applies.
                if (TaxonomyLoader.IsIntegerType(name) || TaxonomyLoader.IsPercentType(name))
                {
                    gse.MinValue = decimal.MinValue;
                    if (ValueConverter.ToBoolean(this.DataStore.MasterTable.Rows[0][StringResolver.ResolveString(-1195674019)]))
                        gse.MaxValue = decimal.MaxValue;
                    gse.DecimalPlaces = 2;
                }
                else
                {
                    // All other numeric types accept the full decimal range.
                    gse.MaxValue = decimal.MaxValue;
                    gse.MinValue = decimal.MinValue;
                    gse.DecimalPlaces = 2;
                }
                e.Editor = gse;
                e.EditorType = typeof(Telerik.WinControls.UI.GridSpinEditor);
                return;
            }
            // A dropdown whose choices are the two resolved strings held in editorItems.
            if (TaxonomyLoader.IsYesFlag(name))
            {
                this.editorItems = new string[] { StringResolver.ResolveString(-1195674033), StringResolver.ResolveString(-1195674064) };
                e.Editor = new Telerik.WinControls.UI.RadDropDownListEditor();
                e.EditorType = typeof(Telerik.WinControls.UI.RadDropDownListEditor);
                return;
            }
            // Types matched by IsNoFlag get a date-time editor with a custom display format.
            if (TaxonomyLoader.IsNoFlag(name))
            {
                Telerik.WinControls.UI.RadDateTimeEditor dte = new Telerik.WinControls.UI.RadDateTimeEditor();
                dte.CustomFormat = StringResolver.ResolveString(-1195675018);
                e.Editor = dte;
                e.EditorType = typeof(Telerik.WinControls.UI.RadDateTimeEditor);
                return;
            }
            // When another column of the row equals a resolved value, the dropdown offers
            // DataStore.StatusList.
            if (ValueConverter.ToText(drv[StringResolver.ResolveString(-1195674076)]) == StringResolver.ResolveString(-1195674092))
            {
                this.editorItems = this.DataStore.StatusList;
                e.Editor = new Telerik.WinControls.UI.RadDropDownListEditor();
                e.EditorType = typeof(Telerik.WinControls.UI.RadDropDownListEditor);
                return;
            }
            // Any other type in the numeric family falls through to the custom cell editor, shown
            // with image 8 of the icon list.
            GridCellEditor cellEditor = new GridCellEditor();
            cellEditor.SetImage(this.DataStore.IconList.Images[8]);
            e.Editor = cellEditor;
            e.EditorType = typeof(GridCellEditor);
            return;
        }

        // Other types are looked up by name in the simple-type table; with no match, no editor is
        // set and the default applies.
        DataRow dr = this.dataAccess.FindFirstRow(this.dataAccess.GetSimpleTypeTable(), StringResolver.ResolveString(-1195673864) + SqlEscaper.Escape(name) + StringResolver.ResolveString(-1195674986));
        if (dr != null)
        {
            // A dropdown is used when the type's description holds the total marker or the name
            // equals one special value.
            if (TaxonomyLoader.ContainsTotalMarker(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195673877)])) || name == StringResolver.ResolveString(-1195673915))
            {
                // The special name lists the store's dimensions. Otherwise the items come from a
                // column split on a resolved separator, and StringSplitOptions.None keeps empty
                // entries.
                if (name == StringResolver.ResolveString(-1195673915))
                    this.editorItems = this.DataStore.Dimensions;
                else
                    this.editorItems = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195673921)]).Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
                e.Editor = new Telerik.WinControls.UI.RadDropDownListEditor();
                e.EditorType = typeof(Telerik.WinControls.UI.RadDropDownListEditor);
            }
        }

    }
	/// <summary>
	/// Scroll viewer event handler to set up scroll position
	/// </summary>
	/// <param name="sender">sender object</param>
	/// <param name="e">event arguments</param>
    private void DataGrid_Scroll(object sender, EventArgs e)
    {
        // While editing, a scroll that leaves the saved position is undone once; an editIndex of 0
        // or less disables this. isEditing is cleared before Value is set, so a Scroll raised by
        // that assignment does not restore again.
        if (this.isEditing && this.DataGrid.TableElement.VScrollBar.Value != this.editIndex && this.editIndex > 0)
        {
            this.isEditing = false;
            this.DataGrid.TableElement.VScrollBar.Value = this.editIndex;
        }

    }

	/// <summary>
	/// Cell formatting event handler to set up cell background color
	/// </summary>
	/// <param name="sender">The sender object</param>
	/// <param name="e">Event argument</param>
    private void DataGrid_CellFormatting(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
    {
        // Only bound data rows are formatted; header, filter and unbound rows return early.
        if (e.Column == null) return;

        var drv = e.Row.DataBoundItem as DataRowView;
        if (drv == null)
            return;

        Telerik.WinControls.UI.GridViewCellInfo x = e.Row == null ? null : e.Row.Cells[e.Column.Index];

        // In the visible fixed column, a flag makes the font bold. The background then goes by
        // priority: the first flag gives light gray, else the second gives pink, else the bold
        // flag gives light cyan, else white.
        if (e.Column.Name == StringResolver.ResolveString(-1195685930))
        {
            if (ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195675221)]))
                e.CellElement.Font = new Font(this.DataGrid.Font, FontStyle.Bold);
            else
                e.CellElement.Font = new Font(this.DataGrid.Font, FontStyle.Regular);

            if (ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675212)]) == 1)
            {
                e.CellElement.BackColor = Color.FromArgb(242, 242, 242);
            }
            else if (ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675259)]) == 1)
            {
                e.CellElement.BackColor = Color.FromArgb(254, 236, 244);
            }
            else if (ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675221)]) == 1)
            {
                e.CellElement.BackColor = Color.LightCyan;
            }
            else
            {
                e.CellElement.BackColor = Color.White;
            }
            
        }
        // Data cells: grid cell elements are recycled between rows, so every branch sets or resets
        // the fill and colour rather than leaving earlier values in place.
        if (e.Column.Index >= this.fixedColumnCount)
        {
            // Read-only cells are dark gray; cells with a value use the pink, cyan and white order
            // from the fixed column.
            if (e.Row.Cells[e.ColumnIndex].ReadOnly)
            {
                e.CellElement.DrawFill = true;
                e.CellElement.NumberOfColors = 1;
                e.CellElement.BackColor = Color.DarkGray;
            }
            else if (!ValueConverter.IsEmpty(e.Row.Cells[e.ColumnIndex].Value))
            {
                e.CellElement.DrawFill = true;
                e.CellElement.NumberOfColors = 1;
                if (ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675259)]) == 1 )
                {
                    e.CellElement.BackColor = Color.FromArgb(254, 236, 244);
                }
                else if (ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675221)]) == 1)
                {
                    e.CellElement.BackColor = Color.LightCyan;
                }
                else
                {
                    e.CellElement.BackColor = Color.White;
                }
            }
            else if (ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675212)]) != 1 && ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195675227)]) != 1)
            {
                e.CellElement.DrawFill = true;
                e.CellElement.NumberOfColors = 1;
                e.CellElement.BackColor =Color.FromArgb(242, 242, 242);
            }
            else
            {
                e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.DrawFillProperty, Telerik.WinControls.ValueResetFlags.Local);
                e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.NumberOfColorsProperty, Telerik.WinControls.ValueResetFlags.Local);
                e.CellElement.ResetValue(Telerik.WinControls.VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
            }

            // The bold flag also sets the font in data cells, so the row reads as one unit.
            if (ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195675221)]))
                e.CellElement.Font = new Font(this.DataGrid.Font, FontStyle.Bold);
            else
                e.CellElement.Font = new Font(this.DataGrid.Font, FontStyle.Regular);

            // Editable cells of token type get a note button; the check on drv is always true here
            // because of the early return above.
            if (drv != null && !e.Row.Cells[e.ColumnIndex].ReadOnly && TaxonomyLoader.IsTokenType(ValueConverter.ToText(drv[StringResolver.ResolveString(-1195674004)])))
            {
                Telerik.WinControls.UI.RadButtonElement noteButton = null;
                // A button is created, and its Click handler attached, only when the element has
                // no children. A recycled element reuses its button, so handlers are not attached
                // twice.
                if (e.CellElement.Children.Count == 0)
                {
                    noteButton = new Telerik.WinControls.UI.RadButtonElement();
                    noteButton.Text = StringResolver.ResolveString(-1195686750);
                    e.CellElement.Children.Add(noteButton);
                    noteButton.Click += new EventHandler(NoteButton_Click);
                }
                else
                {
                    var t = e.CellElement.Children[0] as Telerik.WinControls.UI.RadButtonElement;
                    if (t != null) noteButton = t;
                }

                // NoteButton_Click splits this Tag on '|' and reads indexes 1 to 4 as row id,
                // column name and the two row values, so the parts and their order must stay in
                // step with that method.
                noteButton.Tag = StringResolver.ResolveString(-1195673666) + ValueConverter.ToInteger(drv[StringResolver.ResolveString(-1195682983)]) + StringResolver.ResolveString(-1195674890) + e.Column.Name + StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(drv[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(drv[StringResolver.ResolveString(-1195686015)]);

                // A green caption shows the cell already holds text; black shows it is empty.
                if (!ValueConverter.IsEmpty(e.Row.Cells[e.ColumnIndex].Value))
                {
                    noteButton.ForeColor = Color.Green;
                }
                else
                {
                    noteButton.ForeColor = Color.Black;
                }
                // Mouse input on the button is also passed to the cell, so the cell still takes
                // clicks and selection.
                noteButton.NotifyParentOnMouseInput = true;
            }
            else if (e.CellElement.Children.Count == 1 && e.CellElement.Children[0] is Telerik.WinControls.UI.RadButtonElement)
            {
                // A recycled element that held a button for a token cell loses it when it now
                // shows some other cell.
                e.CellElement.Children.Clear();
            }
        }
        else
        {
            // Fixed columns never keep buttons; the loop runs backwards so RemoveAt does not shift
            // entries not yet visited.
            for (int j = e.CellElement.Children.Count - 1; j >= 0; j--)
            {
                if (e.CellElement.Children[j] is Telerik.WinControls.UI.RadButtonElement)
                    e.CellElement.Children.RemoveAt(j);
            }
        }

        // The highlight target starts as activeCellInfo and can be moved to the current cell by
        // either of the two matches below.
        Telerik.WinControls.UI.GridViewCellInfo xcell = this.activeCellInfo;
        string separator = StringResolver.ResolveString(-1195681293);
        // Wrapping both the list and the value in the separator makes the match whole-item and
        // case-insensitive. With list "ab S cd" and separator S, the value "ab" matches " S ab S "
        // while "a" does not. The row's second value must also differ from a resolved string.
        if (this.Format != string.Empty && e.Column.Name == this.Mode && (separator + this.Format.ToLower() + separator).Contains(separator + ValueConverter.ToText(drv[StringResolver.ResolveString(-1195686680)]).ToLower() + separator) && ValueConverter.ToText(drv[StringResolver.ResolveString(-1195686015)]).ToLower() != StringResolver.ResolveString(-1195673683).ToLower())
        {
            xcell = e.Row.Cells[e.ColumnIndex];
        }
        // The second match treats Mode as a separator list of column names and needs the row's id
        // text to equal Prefix.
        if (this.Mode.Contains(separator) && (separator + this.Mode.ToLower() + separator).Contains(separator + e.Column.Name.ToLower() + separator) && ValueConverter.ToText(drv[StringResolver.ResolveString(-1195682983)]) == this.Prefix)
        {
            xcell = e.Row.Cells[e.ColumnIndex];
        }

        // The target cell is painted red, overriding any colour chosen above.
        if (x != null && x.Equals(xcell))
        {
            e.CellElement.BackColor = Color.Red;
        }
        bool bndx = false;
        // Reading ColumnIndex inside try sets bndx if the read throws, and then the reset below is
        // skipped.
        try { int kInt = e.ColumnIndex; }
        catch 
        { 
            bndx = true;
            }
        if (!bndx)
        {
            // Editable cells other than the target, in current, selected or other row states, drop
            // their local fill and colours, so the theme's row look replaces the colours set
            // above.
            if (x == null || !x.Equals(xcell))
            {
                if (e.ColumnIndex >= 0 && !e.Row.Cells[e.ColumnIndex].ReadOnly)
                {
                    if (e.CellElement.RowElement.RowVisualState == Telerik.WinControls.UI.GridRowElement.RowVisualStates.Current
                        || e.CellElement.RowElement.RowVisualState == Telerik.WinControls.UI.GridRowElement.RowVisualStates.Other || e.CellElement.RowElement.RowVisualState == Telerik.WinControls.UI.GridRowElement.RowVisualStates.Selected)
                    {
                        e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.DrawFillProperty, Telerik.WinControls.ValueResetFlags.Local);
                        e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.NumberOfColorsProperty, Telerik.WinControls.ValueResetFlags.Local);
                        e.CellElement.ResetValue(Telerik.WinControls.VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
                       
                    }
                }

            }
        }
                   
        
    }

	/// <summary>
	/// Tooltip event handler
	/// </summary>
	/// <param name="sender">The object triggled the event</param>
	/// <param name="e">Event arguments</param>
    private void DataGrid_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
    {
        // The shared tooltip stays up for 20 seconds; this is set again on each request.
        ToolTip tt = this.DataGrid.ElementTree.ComponentTreeHandler.Behavior.ToolTip;
        tt.AutoPopDelay = 20000;
        if (sender is Telerik.WinControls.UI.GridDataCellElement)
        {
            Telerik.WinControls.UI.GridDataCellElement gcell = sender as Telerik.WinControls.UI.GridDataCellElement;
            string str = gcell.Text;
            // Text with the resolved prefix keeps only what follows the last marker. If the marker
            // is missing, LastIndexOf gives -1, plus 1 is 0, so the whole text is kept.
            if (str.StartsWith(StringResolver.ResolveString(-1195674281)))
            {
                str = str.Substring(str.LastIndexOf(StringResolver.ResolveString(-1195682260)) + 1);
            }
            e.ToolTipText = str;
        }
        else if (sender is Telerik.WinControls.UI.GridHeaderCellElement)
        {
            // Header tooltips show the header text unchanged.
            Telerik.WinControls.UI.GridHeaderCellElement hcell = sender as Telerik.WinControls.UI.GridHeaderCellElement;
            string str = hcell.Text;
            
            e.ToolTipText = str;
            
        }
    }

    /// <summary>
    /// Clears the selected group and node by setting both indexes to -1 and hides the bottom panel;
    /// called on every column collection change.
    /// </summary>
    private void setClipboard()
    {
        this.selectedGroupIndex = -1;
        this.selectedNodeIndex = -1;
        this.bottomPanel.Visible = false;
    }

    private void NoteButton_Click(object sender, EventArgs e)
    {
        // Splits the Tag written in CellFormatting; index 1 is the row id, 2 the column name, 3
        // and 4 the two row values.
        string[] parts = ValueConverter.ToText(((Telerik.WinControls.UI.RadButtonElement)sender).Tag).Split('|');
        // Searches for the row by id starting from the first top-level row, so the grid must have
        // at least one row; if no row matches, nothing happens.
        Telerik.WinControls.UI.GridViewRowInfo row = this.FindGridRow(ValueConverter.ToInteger(parts[1]), this.DataGrid.Rows[0]);
        if (row == null)
            return;

        DataRowView drv = (DataRowView)row.DataBoundItem;
        // The editor works on the underlying DataRow and column, and it starts from the cell's
        // current value.
        HtmlEditorForm editor = new HtmlEditorForm(drv.Row, parts[2], true);
        editor.ParentContext = this;
        editor.SavedHtml = ValueConverter.ToText(row.Cells[parts[2]].Value);
        editor.Text = StringResolver.ResolveString(-1195674186) + ValueConverter.ToText(drv[StringResolver.ResolveString(-1195685930)]);
        // Only OK saves anything. The store is marked dirty, the cell is updated, and SetFactValue
        // writes the HTML with the id, the two Tag values and two more row values into BaseTable.
        // Cancel leaves everything unchanged.
        if (editor.ShowDialog() == DialogResult.OK)
        {
            this.DataStore.IsDirty2 = true;
            row.Cells[parts[2]].Value = editor.SavedHtml;
            this.SetFactValue(ValueConverter.ToInteger(parts[1]), this.DataStore.BaseTable, parts[3], parts[4], parts[2], editor.SavedHtml, drv[StringResolver.ResolveString(-1195686861)], drv[StringResolver.ResolveString(-1195686870)]);
        }
    }

	#endregion
}
