/*
 * Drives the column-mapping grid: it sets up the context menus for data cells, toggles column
 * widths, and builds a floating list of candidate columns in FilterPanel that the user can add to
 * the grid. RebuildColumnList fills that list through AddTreeColumns and AddColumnEntry and then
 * positions it with LayoutColumnList. A click on an entry goes to OnColumnEntryClick, which adds
 * the column and then writes the joined names of all non-fixed columns into a header row of
 * DataStore.BaseTable before SaveMappings. Columns below fixedColumnCount are never offered,
 * mapped or listed. activeCell, activeRow, selectedNodeIndex and selectedGroupIndex carry the
 * current selection between these handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using System.Drawing;

public sealed partial class ColumnMappingForm : RadForm
{
	#region control events
	
	/// <summary>
	/// Clears the previous targets first, so a cancelled menu leaves activeCell and activeRow null
	/// for the menu item handlers. Opens no menu at all unless the provider is a grid data cell.
	/// </summary>
	void OnContextMenuOpening(Object e, ContextMenuOpeningEventArgs s)  // context menu for data column
	{
		activeCell = null;
		activeRow = null;
		GridDataCellElement sender = s.ContextMenuProvider as GridDataCellElement;
		if (sender == null) {
			s.Cancel = true;
			return;
		}
		// One specially named column gets the cell menu instead and records only the bound
		// DataRow. Its pick item follows a boolean flag on the row.
		if (sender.ColumnInfo.Name == StringResolver.ResolveString(-1195685930)) {
			DataRowView dataRowView = sender.RowInfo.DataBoundItem as DataRowView;
			activeRow = dataRowView.Row;
			s.ContextMenu = cellContextMenu.DropDown;
			pickMenuItem.Enabled = ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]);
			return;
		}
		// Fixed columns get no menu. Data columns get one only when both row flags are false;
		// otherwise the menu is cancelled.
		if (sender.ColumnInfo.Index >= fixedColumnCount) {
			DataRowView dataRowView = sender.RowInfo.DataBoundItem as DataRowView;
			if (dataRowView != null && 
			    !ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675212)])
			    && !ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675227)])) {
				activeCell = sender;
				s.ContextMenu = columnContextMenu.DropDown;

				// Looks up this row's mapping record in BaseTable, keyed by filter text, the row's
				// category field, Key, another row field and the clicked column name. Every value
				// is escaped before it goes into the filter expression.
				DataRow dr = dataAccess.FindFirstRow(DataStore.BaseTable,
				                                     StringResolver.ResolveString(-1195674277) + SqlEscaper.Escape(FilterText) +
				                                     StringResolver.ResolveString(-1195674310) + SqlEscaper.Escape(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195686680)])) +
				                                     StringResolver.ResolveString(-1195674862) + SqlEscaper.Escape(Key) +
				                                     StringResolver.ResolveString(-1195674350) + SqlEscaper.Escape(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674358)])) +
				                                     StringResolver.ResolveString(-1195674118) + SqlEscaper.Escape(activeCell.ColumnInfo.Name) +
				                                     StringResolver.ResolveString(-1195674986));
				
				// blnHas means a mapping record exists and its mapped field is non-empty. Most
				// items below are only usable in that case.
				bool blnHas = dr != null && !ValueConverter.IsEmpty(dr[StringResolver.ResolveString(-1195686665)]);

				hideComboItem.Enabled = blnHas;
				groupComboItem.Enabled = blnHas;
				expandAllItem.Enabled = blnHas;

				// Export also needs a numeric type. It is shown only when the row flag is false
				// and the integer field is zero or negative.
				exportItem.Enabled = blnHas && TaxonomyLoader.IsNumericType(ValueConverter.ToText(dataRowView[StringResolver.ResolveString(-1195674158)]));
				exportItem.Visibility = !ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]) && ValueConverter.ToInteger(dataRowView[StringResolver.ResolveString(-1195674173)]) <= 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
				// Add and paste are complementary: with X = (!flag || otherFlag), add shows when
				// blnHas && X and paste when !blnHas && X. The two are therefore never visible
				// together.
				addMenuItem.Visibility = blnHas && (!ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]) || ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675259)])) ? ElementVisibility.Visible : ElementVisibility.Collapsed;
				collapseAllItem.Enabled = blnHas && (!ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]) || ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675259)]));
				pasteItem.Visibility = blnHas || (ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675221)]) && !ValueConverter.ToBoolean(dataRowView[StringResolver.ResolveString(-1195675259)])) ? ElementVisibility.Collapsed : ElementVisibility.Visible;

				if (dr != null)
				{
					// The combo's SelectedValue is set as the integer's string form, so a stored
					// value of 2.0 or "2" both select "2".
					groupComboItem.ComboBoxElement.SelectedValue = ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195686870)]).ToString();
					hideComboItem.ComboBoxElement.SelectedValue = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686861)]);
				}
				// A read-only target cell hides paste, whatever the mapping state.
				if (activeCell.RowInfo.Cells[activeCell.ColumnIndex].ReadOnly)
					pasteItem.Visibility = ElementVisibility.Collapsed;
			} else {
				s.Cancel = true;
				return;
			}
		} else {
			s.Cancel = true;
		}
	}
	
	/// <summary>
	/// Toggles a column between a collapsed state (width 18, fixed) and a normal state (width 100,
	/// resizable). The column is found by the name stored in button.Tag, and the button's current
	/// text decides which way to go.
	/// </summary>
	void OnToggleResizeClick(Object e, EventArgs s)  {
		RadButton button = (RadButton)e;
		if (button.Text == StringResolver.ResolveString(-1195674547)) {
			button.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674571);
			button.Text = StringResolver.ResolveString(-1195674555);
			button.Image = iconList.Images[2];
			// A tag that names no column still changes the button's text, tooltip and icon, but
			// changes no column.
			GridViewColumn column = DataGrid.Columns[ValueConverter.ToText(button.Tag)];
			if (column != null) {
				column.AllowResize = false;
				column.Width = 18;
			}
		} else {
			button.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195673013);
			GridViewColumn column = DataGrid.Columns[ValueConverter.ToText(button.Tag)];
			if (column != null) {
				column.AllowResize = true;
				column.Width = 100;
			}
			button.Text = StringResolver.ResolveString(-1195674547);
			button.Image = iconList.Images[1];
		}
	}
	
	#endregion
	
	#region column list
	
	/// <summary>
	/// Rebuilds the candidate list from scratch. Each non-fixed column passes p = -i, so column
	/// index 5 is sent as -5 and later recovered with Math.Abs.
	/// </summary>
	void RebuildColumnList(Object e, EventArgs s)  {
		FilterPanel.Controls.Clear();
		columnsDropDown.Items.Clear();
		for (int i = fixedColumnCount; i < DataGrid.Columns.Count; i++)  {
			AddTreeColumns(DataGrid.Columns[i].Name, DataGrid.Columns[i].HeaderText, -1 * i);
		}
		// Parsed values that are not yet grid columns are listed with a fixed flag. They use p =
		// -1 because they have no column index.
		foreach(string[] values in parsedValues)
			if (DataGrid.Columns.Contains(values[0]) == false)
				AddColumnEntry(values[0], values[1], -1, StringResolver.ResolveString(-1195672833));
		// When nothing was added, a single placeholder entry is shown. Its id matches the check in
		// AddColumnEntry that suppresses the button.
		if (FilterPanel.Controls.Count <= 0)
			AddColumnEntry(StringResolver.ResolveString(-1195673055), StringResolver.ResolveString(-1195672855), -1, string.Empty);
		LayoutColumnList(columnsDropDown);
	}
	
	/// <summary>
	/// Splits the header text into one line per level and matches line i against levelTrees[i+1] by
	/// text. It offers parent-level variants of the column, and entries for dimensions that no
	/// column uses yet.
	/// </summary>
	void AddTreeColumns(string s, string t, int p)  {
		t = t.Trim();
		string Text = t;
		string[] arrTemp = Text.Split('\n');
		string StatementsText = t;
		string strConceptID = s;
		for (int i = 0; i < arrTemp.Length; i++)  {
			// A node counts only if its parent's Tag converts to true. The flag then depends on
			// whether Presentations has a matching record.
			RadTreeNode tmpNode = levelTrees[i+1].Find(arrTemp[i]);
			if (tmpNode != null && tmpNode.Parent != null &&
			    ValueConverter.ToBoolean(tmpNode.Parent.Tag)) {
				string strFlag = StringResolver.ResolveString(-1195672705);
				if (DataStore.Presentations.Select(StringResolver.ResolveString(-1195672721) + SqlEscaper.Escape(tmpNode.Parent.Name) +
				                                   StringResolver.ResolveString(-1195672738) + SqlEscaper.Escape(ValueConverter.ToText(levelTrees[i + 1].Tag)) +
				                                   StringResolver.ResolveString(-1195672779) + SqlEscaper.Escape(Category) +
				                                   StringResolver.ResolveString(-1195674986)).Length > 0)
				{ strFlag = StringResolver.ResolveString(-1195672797); }
				// tmp_s substitutes only this level's parent into the original id. strConceptID
				// and StatementsText instead accumulate the substitutions from every level, for
				// the final entry below.
				string tmp_s = s.Replace(tmpNode.Name, tmpNode.Parent.Name);
				StatementsText = StatementsText.Replace(tmpNode.Text, tmpNode.Parent.Text);
				strConceptID = strConceptID.Replace(tmpNode.Name, tmpNode.Parent.Name);
				if (DataGrid.Columns.Contains(tmp_s) == false)  {
					string tmp_t = t.Replace(tmpNode.Text, tmpNode.Parent.Text);
					AddColumnEntry(tmp_s, tmp_t, p, strFlag);
				}
			}
			// Nodes without a definition record are checked against the dimension table, keyed by
			// Category and Key joined to the node name.
			if (tmpNode != null &&
			    DataStore.Definitions.Select(StringResolver.ResolveString(-1195672816) + SqlEscaper.Escape(tmpNode.Name) +
			                                 StringResolver.ResolveString(-1195672738) + SqlEscaper.Escape(ValueConverter.ToText(levelTrees[i + 1].Tag)) +
			                                 StringResolver.ResolveString(-1195672779) + SqlEscaper.Escape(Category) +
			                                 StringResolver.ResolveString(-1195674986)).Length <= 0)
			{
				bool blnHasFind;
				DataRow[] dimensionRows = dataAccess.GetDimensionTable().Select(StringResolver.ResolveString(-1195672829) + SqlEscaper.Escape(Category) +
				                                                               StringResolver.ResolveString(-1195672589) + SqlEscaper.Escape(Key + StringResolver.ResolveString(-1195682212) + tmpNode.Name) +
				                                                               StringResolver.ResolveString(-1195674986));
				if (dimensionRows.Length > 0) {
					blnHasFind = false;
					// blnHasFind turns true if any dimension row's value appears inside any
					// non-fixed column name. The break only leaves the inner loop, which does not
					// change the result.
					for (int j = 0; j < dimensionRows.Length; j++){
						for (int k = fixedColumnCount; k < DataGrid.ColumnCount; k++){
							if (DataGrid.Columns[k].Name.Contains(ValueConverter.ToText(dimensionRows[j][StringResolver.ResolveString(-1195672600)]))) {
								blnHasFind = true;
								break;
							}
						}
					}
					// The empty id skips AddColumnEntry's duplicate check, so repeated calls can
					// list the same dimension more than once.
					if (!blnHasFind)
						AddColumnEntry(string.Empty, tmpNode.Text, p, StringResolver.ResolveString(-1195672621));
				}
			}
		}
		// The fully substituted id is added only if it is neither a grid column nor already tagged
		// on a panel entry.
		if (DataGrid.Columns.Contains(strConceptID) == false){
			int intTemp = 0;
			for (int i = 0; i < FilterPanel.Controls.Count; i++){
				if (ValueConverter.ToText(FilterPanel.Controls[i].Tag) == strConceptID)
					intTemp = intTemp + 1;
			}
			if (intTemp == 0)
				AddColumnEntry(strConceptID, StatementsText, p, string.Empty);
		}
	}
	
	/// <summary>
	/// Builds one list entry: a panel tagged with the id s, holding a label, a grey separator and,
	/// except for the placeholder, an action button. A non-empty id that is already present returns
	/// without adding anything.
	/// </summary>
	void AddColumnEntry(string s, string t, int p, string pr)  {
		for (int i = 0; i < FilterPanel.Controls.Count; i++) {
			if (s != string.Empty && ValueConverter.ToText(FilterPanel.Controls[i].Tag) == s)
				return;
		}
		FilterPanel.FlowDirection = FlowDirection.TopDown;
		FilterPanel.WrapContents = false;
		// These layout settings are applied on every call. LayoutColumnList later sets the final
		// location and size.
		FilterPanel.Left = -500;
		FilterPanel.Visible = true;
		FilterPanel.AutoScroll = true;
		RadPanel tx_panel = new RadPanel();
		tx_panel.Tag = s;
		tx_panel.Padding = new Padding(0);
		tx_panel.Margin = new Padding(0);
		tx_panel.AutoSize = true;
		tx_panel.PanelElement.Children[1].Visibility = ElementVisibility.Collapsed;
		FilterPanel.Controls.Add(tx_panel);
		// AccessibleDescription stores the entry's flag pr on the panel.
		tx_panel.AccessibleDescription = pr;
		RadLabel label = new RadLabel();
		label.Location = new Point(0, 0);
		label.Padding = new Padding(3);
		string Text = t;
		string strLevel = string.Empty;
		// Each known flag maps to a level prefix. An unknown flag leaves strLevel empty.
		if (pr == StringResolver.ResolveString(-1195672705)) {
			strLevel = StringResolver.ResolveString(-1195672626);
		} else if (pr == StringResolver.ResolveString(-1195672621)) {
			strLevel = StringResolver.ResolveString(-1195672704);
		} else if (pr == StringResolver.ResolveString(-1195672797)) {
			strLevel = StringResolver.ResolveString(-1195673533);
		} else if (pr == StringResolver.ResolveString(-1195672833)) {
			strLevel = StringResolver.ResolveString(-1195673553);
		}
		if (Text.Contains(StringResolver.ResolveString(-1195674946)) || pr != string.Empty) {
			Text = StringResolver.ResolveString(-1195673371) + (pr != string.Empty ? strLevel + StringResolver.ResolveString(-1195673368) : string.Empty) + Text.Replace(StringResolver.ResolveString(-1195674946), StringResolver.ResolveString(-1195673401));
		}
		label.Text = Text;
		// The label is first added to the form and then moved into tx_panel below. A control has
		// only one parent, so the later Add removes it from the form.
		Controls.Add(label);
		tx_panel.Height = label.Height;
		tx_panel.Width = label.Width;
		tx_panel.Controls.Add(label);
		Label linebreak = new Label();
		linebreak.AutoSize = false;
		linebreak.Height = 1;
		linebreak.Left = 0;
		linebreak.BackColor = System.Drawing.Color.Gray;
		linebreak.Dock = DockStyle.Bottom;
		// This tag marks the separator, which LayoutColumnList removes from the last entry.
		linebreak.Tag = StringResolver.ResolveString(-1195673426);
		tx_panel.Controls.Add(linebreak);
		if (s != StringResolver.ResolveString(-1195673055)) {
			RadButton button = new RadButton();
			button.Text = StringResolver.ResolveString(-1195673456);
			button.Name = s;
			// Dimension entries keep the raw index p as the tag and are visible only when p is
			// negative. OnColumnEntryClick recognises them by their button text.
			if (pr == StringResolver.ResolveString(-1195672621)) {
				button.Tag = p;
				button.Text = StringResolver.ResolveString(-1195673465);
				button.Visible = p < 0;
			} else {
				// Other entries encode text and index in the tag. OnColumnEntryClick splits this
				// on '|' and reads the index from the second part.
				button.Tag = t + StringResolver.ResolveString(-1195674890) + p;
			}
			button.Click += OnColumnEntryClick;
			tx_panel.Controls.Add(button);
			button.Left = 5;
			button.Top = tx_panel.Height;
			button.Size = new System.Drawing.Size(50, 18);
			// The panel grows by the button height plus 6 pixels of spacing under the label.
			tx_panel.Height += button.Height + 6;
		}
	}
	
	/// <summary>
	/// Sizes every entry to the widest one and sizes the panel to fit, capped at the form height
	/// minus 100. For example, entries totalling 700 pixels in a 600-pixel form give a height of
	/// min(705, 500) = 500.
	/// </summary>
	void LayoutColumnList(Control prCtrl)  {
		int intWidth = 0;
		int intHeight = 0;
		// This assumes at least one entry exists. RebuildColumnList guarantees that by adding the
		// placeholder.
		for (int i = 0; i < FilterPanel.Controls[FilterPanel.Controls.Count - 1].Controls.Count; i++) {
			if (ValueConverter.ToText(FilterPanel.Controls[FilterPanel.Controls.Count - 1].Controls[i].Tag) == StringResolver.ResolveString(-1195673426))
			{
				FilterPanel.Controls[FilterPanel.Controls.Count - 1].Controls.Remove(FilterPanel.Controls[FilterPanel.Controls.Count - 1].Controls[i]);
			}
		}
		for (int i = 0; i < FilterPanel.Controls.Count; i++) {
			intWidth = intWidth > FilterPanel.Controls[i].Width ? intWidth : FilterPanel.Controls[i].Width;
			intHeight = intHeight + FilterPanel.Controls[i].Height;
		}
		for (int i = 0; i < FilterPanel.Controls.Count; i++)
			FilterPanel.Controls[i].Width = intWidth;
		FilterPanel.Height = intHeight + 5 > Height - 100 ? Height - 100 : intHeight + 5;
		// Adds 20 pixels for the vertical scrollbar when it is visible.
		FilterPanel.Width = intWidth + 5 + (FilterPanel.VerticalScroll.Visible ? 20 : 0);
		
		// Above the column drop-down the panel opens upward, ending at the control's top. For
		// other controls it opens 18 pixels below the control's location.
		if (prCtrl == columnsDropDown) {
			Point pointElements = GetControlLocation(columnsDropDown);
			FilterPanel.Location = new Point(pointElements.X, pointElements.Y - FilterPanel.Height);
			
			// If the panel would pass the form's right edge, it is shifted left to leave a
			// 10-pixel margin.
			FilterPanel.Left = FilterPanel.Left + FilterPanel.Width > Width ? Width - FilterPanel.Width - 10 : FilterPanel.Left;
			
			FilterPanel.Visible = true;
		} 
		else 
		{
			Point pointElements = GetControlLocation(prCtrl);
			FilterPanel.Location = new Point(pointElements.X, pointElements.Y + 18);
			FilterPanel.Left = FilterPanel.Left + FilterPanel.Width > Width ? Width - FilterPanel.Width - 10 : FilterPanel.Left;
		}
		FilterPanel.Visible = true;
		FilterPanel.BringToFront();
		FilterPanel.Focus();
	}
	
	/// <summary>
	/// Handles an entry's button in one of two ways. Dimension entries reveal an existing column by
	/// index. All other entries add a new column and persist the column order.
	/// </summary>
	void OnColumnEntryClick(Object sender, EventArgs s)  {
		RadButton button = sender as RadButton;
		if (button.Text.ToLower().Contains(StringResolver.ResolveString(-1195673461))) {
			// The tag holds the negative column index, so Math.Abs(-5) shows column 5.
			ShowColumn(Math.Abs(ValueConverter.ToInteger(button.Tag)));
			return;
		}
		string strToolTipAndChildIndex = ValueConverter.ToText(button.Tag);
		string[] strArrToolTipAndChildIndex = strToolTipAndChildIndex.Split('|');
		int intChildIndex = ValueConverter.ToInteger(strArrToolTipAndChildIndex[1]);
		// The index becomes a child position: a tag ending in 3 gives 4, and any negative value
		// gives -1. Non-fixed columns always arrive negative from RebuildColumnList.
		AddColumn(button.Name, strArrToolTipAndChildIndex[0], intChildIndex < 0 ? -1 : intChildIndex + 1);
		
		FilterPanel.Controls.Remove(button.Parent);
		if (FilterPanel.Controls.Count <= 0)
			FilterPanel.Visible = false;
		
		// Finds the header record for this Category, filter text and Key. If there is none, it
		// creates one with a new GUID, the current user and the number 1.
		DataRow tmpRow = dataAccess.FindFirstRow(DataStore.BaseTable,
		                                         StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(Category) +
		                                         StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(FilterText) +
		                                         StringResolver.ResolveString(-1195684427) + SqlEscaper.Escape(Key) +
		                                         StringResolver.ResolveString(-1195684435));
		if (tmpRow == null)
		{
			tmpRow = DataStore.BaseTable.NewRow();
			DataStore.BaseTable.Rows.Add(tmpRow);
			tmpRow[StringResolver.ResolveString(-1195675061)] = System.Guid.NewGuid().ToString();
			tmpRow[StringResolver.ResolveString(-1195686680)] = Category;
			tmpRow[StringResolver.ResolveString(-1195675077)] = 1;
			tmpRow[StringResolver.ResolveString(-1195675116)] = Key;
			tmpRow[StringResolver.ResolveString(-1195675131)] = DataStore.CurrentUser;
			tmpRow[StringResolver.ResolveString(-1195683505)] = FilterText;
		}
		string tmpColName = string.Empty;
		// Concatenates every non-fixed column name followed by the separator, then trims '|'
		// characters from both ends before storing the result in the header record.
		for (int i = fixedColumnCount; i < DataGrid.ColumnCount; i++) 
			tmpColName = tmpColName + DataGrid.Columns[i].Name + StringResolver.ResolveString(-1195674890);
		string gridHeader = tmpColName.Trim("|".ToCharArray());
		tmpRow[StringResolver.ResolveString(-1195686665)] = gridHeader;
		SaveMappings();
	}
	
	/// <summary>
	/// Marks the store dirty and rebuilds the column menu; nothing is written to disk here.
	/// </summary>
	void SaveMappings() {
		DataStore.IsDirty2 = true;
		BuildColumnMenu();
	}
	
	void OnRowNavigateClick(Object sender, EventArgs s) {
		HidePopupTrees(this, EventArgs.Empty);
		RadButton button = (RadButton)sender;
		string tmpButtonTag = ValueConverter.ToText(button.Tag);
		// A special tag clears the group selection. Any other tag must contain '|', and the
		// integer before the first '|' becomes selectedGroupIndex, so "3|x" gives 3.
		if (tmpButtonTag == StringResolver.ResolveString(-1195674456))  {
			selectedGroupIndex = -1;
			DataGrid.TableElement.Update(GridUINotifyAction.StateChanged);
			return;
		}
		int intExpandPos = ValueConverter.ToInteger(tmpButtonTag.Substring(0, tmpButtonTag.IndexOf('|')));
		selectedGroupIndex = intExpandPos;
		DataGrid.TableElement.Update(GridUINotifyAction.StateChanged);
	}
	
	/// <summary>
	/// Applies values from the root row through every descendant. selectedNodeIndex is reset only
	/// afterwards, because ApplyRowValues reads it.
	/// </summary>
	void OnEditApplyClick(Object sender, EventArgs s)  {
		ApplyRowValues(DataGrid.Rows[0]);
		bottomPanel.Visible = false;
		selectedNodeIndex = -1;
	}
	
	/// <summary>
	/// Copies the value from the selectedGroupIndex column into the selectedNodeIndex column and
	/// records it through SetFactValue. blnSelect set means the row is skipped.
	/// </summary>
	void ApplyRowValues(GridViewRowInfo rwInfo)  {
		DataRowView dr = rwInfo.DataBoundItem as DataRowView;
		bool blnSelect = false;
		if (ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675212)]) || rwInfo.Cells[selectedNodeIndex].ReadOnly)
			blnSelect = true;
		// Without edit-all, cells that already have a value are kept.
		if (!ValueConverter.IsEmpty(rwInfo.Cells[selectedNodeIndex].Value) 
		    && !editAllCheck.Checked)
			blnSelect = true;
		// With auto-save on, rows whose type is non-numeric are skipped.
		if (autoSaveCheck.Checked
		    && !TaxonomyLoader.IsNumericType(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195673230)])))
			blnSelect = true;
		if (!editAllCheck.Checked) {
			if (!ValueConverter.IsEmpty(dr[StringResolver.ResolveString(-1195673245)])
			    || ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675221)]))
				blnSelect = true;
		}
		if (!blnSelect) {
			rwInfo.Cells[selectedNodeIndex].Value = rwInfo.Cells[selectedGroupIndex].Value;
			string strPath = ValueConverter.ToText(rwInfo.Cells[selectedGroupIndex].Value);
			// For token-type rows, the stored path comes from the source column's mapping record.
			// It falls back to the cell text when no record exists.
			if (TaxonomyLoader.IsTokenType(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)]))) {
				DataRow gridMapRow = dataAccess.FindFirstRow(DataStore.BaseTable,
				                                             StringResolver.ResolveString(-1195674277) + SqlEscaper.Escape(FilterText) +
				                                             StringResolver.ResolveString(-1195674310) + SqlEscaper.Escape(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)])) +
				                                             StringResolver.ResolveString(-1195674862) + SqlEscaper.Escape(Key) +
				                                             StringResolver.ResolveString(-1195674350) + SqlEscaper.Escape(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)])) +
				                                             StringResolver.ResolveString(-1195674118) + SqlEscaper.Escape(DataGrid.Columns[selectedGroupIndex].Name) +
				                                             StringResolver.ResolveString(-1195674986));
				if (gridMapRow != null)
					strPath = ValueConverter.ToText(gridMapRow[StringResolver.ResolveString(-1195675500)]);
			}
			SetFactValue(
				ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]),
				DataStore.BaseTable,
				ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]),
				ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)]),
				DataGrid.Columns[selectedNodeIndex].Name, strPath,
				dr[StringResolver.ResolveString(-1195686861)],
				dr[StringResolver.ResolveString(-1195686870)]);
		}
		// Recursion into child rows happens even when this row was skipped.
		for (int i = 0; i < rwInfo.ChildRows.Count; i++)
			ApplyRowValues(rwInfo.ChildRows[i]);
	}
	
	#endregion
	
	#region general button methods

	void OnEditCancelClick(Object sender, EventArgs s)  {
		selectedNodeIndex = -1;
		bottomPanel.Visible = false;
	}

	void OnSaveClick(Object sender, EventArgs s)  {
		HidePopupTrees(this, EventArgs.Empty);
		// activeRowIndex is used as a column index here. Fixed columns just close the editor
		// without renaming anything.
		if (activeRowIndex < fixedColumnCount) {
			contentPanel.Visible = false;
			DataGrid.Enabled = true;
			headerPanel.Enabled = true;
			return;
		}
		string by = string.Empty;
		// The new column name is returned, and the header text comes back through by.
		string strNewHeaderName = GetSelectedPath(0, out by);
		if (DataGrid.Columns.Contains(strNewHeaderName)) {
			Dialogs.ShowError(StringResolver.ResolveString(-1195673251));
			return;
		}
		bool blnHasNull = false;
		int k;
		// Every visible level must have a selection: checked nodes in checkbox mode, selected
		// nodes otherwise.
		for( k = 1; k < levelTrees.Count; k++)  {
			if (levelDropDowns[k].Visible)  {
				if (levelTrees[k].CheckBoxes && levelTrees[k].CheckedNodes.Count <= 0)
					blnHasNull = true;
				else if (levelTrees[k].CheckBoxes == false &&  levelTrees[k].SelectedNodes.Count <= 0)
					blnHasNull = true;
			}
		}
		if (blnHasNull)  {
			Dialogs.ShowWarning(StringResolver.ResolveString(-1195673310));
			return;
		}
		contentPanel.Visible = false;
		cancelButton.Enabled = true;
		headerPanel.Height = 32;
		for (k=1; k<=levelTrees.Count; k++) 
			levelTrees[k].Visible = false;
		DataTable dt = DataStore.BaseTable;
		// Mapping records are retargeted while the column still carries its old name. Renaming
		// before this select would match nothing.
		foreach(DataRow dr  in dt.Select(StringResolver.ResolveString(-1195672982) + SqlEscaper.Escape(DataGrid.Columns[activeRowIndex].Name)
		                                 + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(FilterText)
		                                 + StringResolver.ResolveString(-1195674862) + SqlEscaper.Escape(Key)
		                                 + StringResolver.ResolveString(-1195674653)))
			dr[StringResolver.ResolveString(-1195674667)] = strNewHeaderName;
		DataGrid.Columns[activeRowIndex].HeaderText = by;
		DataGrid.Columns[activeRowIndex].Name = strNewHeaderName;
		
		// Finds or creates the header record using a different filter suffix from
		// OnColumnEntryClick, then rewrites the column list the same way.
		DataRow dataRow = dataAccess.FindFirstRow(DataStore.BaseTable,
		                                          StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(Category) +
		                                          StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(FilterText) +
		                                          StringResolver.ResolveString(-1195684427) + SqlEscaper.Escape(Key) +
		                                          StringResolver.ResolveString(-1195674676));
		if (dataRow == null)  {
			dataRow = DataStore.BaseTable.NewRow();
			DataStore.BaseTable.Rows.Add(dataRow);
			dataRow[StringResolver.ResolveString(-1195675061)] = System.Guid.NewGuid().ToString();
			dataRow[StringResolver.ResolveString(-1195686680)] = Category;
			dataRow[StringResolver.ResolveString(-1195675077)] = 1;
			dataRow[StringResolver.ResolveString(-1195675116)] = Key;
			dataRow[StringResolver.ResolveString(-1195675131)] = DataStore.CurrentUser;
			dataRow[StringResolver.ResolveString(-1195683505)] = FilterText;
		}
		string tmpColName = string.Empty;
		for (k = fixedColumnCount; k < DataGrid.ColumnCount; k++) 
			tmpColName = tmpColName + DataGrid.Columns[k].Name + StringResolver.ResolveString(-1195674890);
		string gridHeader = tmpColName.Trim("|".ToCharArray()); 
		dataRow[StringResolver.ResolveString(-1195686665)] = gridHeader;
		DataStore.IsDirty2 = true;
		SaveMappings();
		// Deferring refresh batches the grid redraws while LoadRowValues walks the rows.
		using (DataGrid.DeferRefresh()) {
			LoadRowValues(DataGrid.Rows[0]);
		}
	}
	
	#endregion
	
	#region navigation
	
	/// <summary>
	/// Locates the row by integer id from the first row and expands every ancestor. The walk stops
	/// where Parent is no longer a GridViewRowInfo. It then selects the row and optionally focuses
	/// a column.
	/// </summary>
	public void NavigateToRow(string prConceptID, string prSource)	{
		GridViewRowInfo viewRow = FindGridRow(ValueConverter.ToInteger(prConceptID), DataGrid.Rows[0]);
		if (viewRow == null)
			return;
		IHierarchicalRow parentRow = viewRow;
		while (parentRow is GridViewRowInfo)  {
			((GridViewRowInfo)parentRow).IsExpanded = true;
			parentRow = parentRow.Parent;
		}
		DataGrid.TableElement.ScrollToRow(viewRow);
		DataGrid.GridNavigator.SelectRow(viewRow);
		// An unknown source column falls back to one fixed column. An empty source leaves
		// activeCellInfo unchanged.
		if (prSource != string.Empty && DataGrid.Columns.Contains(prSource)) {
			DataGrid.TableElement.ScrollToColumn(DataGrid.Columns[prSource].Index);
			activeCellInfo = viewRow.Cells[prSource];
		} else if (prSource != string.Empty) {
			DataGrid.TableElement.ScrollToColumn(DataGrid.Columns[StringResolver.ResolveString(-1195674504)].Index);
			activeCellInfo = viewRow.Cells[StringResolver.ResolveString(-1195674504)];
		}
		// A state-change update repaints the grid so that the new activeCellInfo takes effect.
		DataGrid.TableElement.Update(GridUINotifyAction.StateChanged);
	}
	
	/// <summary>
	/// Does the same expand, scroll and select as NavigateToRow but never changes the active cell.
	/// </summary>
	public void ExpandToRow(string prQName)	{
		GridViewRowInfo viewRow = FindGridRow(ValueConverter.ToInteger(prQName), DataGrid.Rows[0]);
		if (viewRow == null)
			return;
		IHierarchicalRow parentRow = viewRow;
		while (parentRow is GridViewRowInfo)  {
			((GridViewRowInfo)parentRow).IsExpanded = true;
			parentRow = parentRow.Parent;
		}
		DataGrid.TableElement.ScrollToRow(viewRow);
		DataGrid.GridNavigator.SelectRow(viewRow);
	}
	
	#endregion
}
