/*
 * Manages the column layout of a grid and the level trees that feed it. The width commands work
 * only on columns from fixedColumnCount onward. A collapsed column is 18 px wide with AllowResize
 * false, and an expanded one is 100 px. BuildTreeFromPath adds one grid column per path and any
 * missing nodes to levelTrees, which are indexed from 1. GetSelectedPath goes the other way,
 * building a path string from the visible level trees. The Find methods look among a row's
 * siblings for particular rows by the value in one key column, some guided by DataStore lookups.
 * Closing the form recalculates and hides it instead of closing it.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class ColumnMappingForm : RadForm
{
	private void OnShowColumnMenuItemClick(object sender, EventArgs e)
	{
		RadMenuItem radMenuItem = (RadMenuItem)sender;
		if (radMenuItem == null)
		{
			return;
		}
		// The menu item's Tag holds the column index; ShowColumn ignores negative values.
		ShowColumn(ValueConverter.ToInteger(((Telerik.WinControls.RadElement)radMenuItem).Tag));
	}

	/// <summary>
	/// Scrolls to the column and records it in selectedColumnIndex. A collapsed column (AllowResize
	/// false) is re-expanded to the default 100 px.
	/// </summary>
	private void ShowColumn(int columnIndex)
	{
		if (columnIndex < 0)
		{
			return;
		}
		DataGrid.TableElement.ScrollToColumn(columnIndex);
		selectedColumnIndex = ValueConverter.ToInteger(columnIndex);
		if (!((GridViewColumn)DataGrid.Columns[selectedColumnIndex]).AllowResize)
		{
			((GridViewColumn)DataGrid.Columns[selectedColumnIndex]).AllowResize = true;
			((GridViewColumn)DataGrid.Columns[selectedColumnIndex]).Width = 100;
		}
		DataGrid.TableElement.Update((GridUINotifyAction)2048);
	}

	private void ExpandAllColumns(object sender, EventArgs e)
	{
		Cursor = Cursors.WaitCursor;
		// Resets every non-fixed column to 100 px, so widths set by GrowColumns are lost.
		for (int i = fixedColumnCount; i < DataGrid.MasterTemplate.ColumnCount; i++)
		{
			((GridViewColumn)DataGrid.Columns[i]).AllowResize = true;
			((GridViewColumn)DataGrid.Columns[i]).Width = 100;
		}
		Cursor = Cursors.Default;
	}

	private void CollapseAllColumns(object sender, EventArgs e)
	{
		Cursor = Cursors.WaitCursor;
		// AllowResize false marks a column as collapsed; GrowColumns skips such columns and
		// ShowColumn re-expands them.
		for (int i = fixedColumnCount; i < DataGrid.MasterTemplate.ColumnCount; i++)
		{
			((GridViewColumn)DataGrid.Columns[i]).AllowResize = false;
			((GridViewColumn)DataGrid.Columns[i]).Width = 18;
		}
		Cursor = Cursors.Default;
	}

	private void GrowColumns(object sender, EventArgs e)
	{
		Cursor = Cursors.WaitCursor;
		for (int i = fixedColumnCount; i < DataGrid.MasterTemplate.Columns.Count; i++)
		{
			// Only expanded columns grow, so a collapsed column stays at 18 px; for example, 100
			// becomes 150.
			if (((GridViewColumn)DataGrid.Columns[i]).AllowResize)
			{
				GridViewDataColumn gridViewDataColumn = DataGrid.Columns[i];
				((GridViewColumn)gridViewDataColumn).Width = ((GridViewColumn)gridViewDataColumn).Width + 50;
			}
		}
		Cursor = Cursors.Default;
	}

	private void ShrinkColumns(object sender, EventArgs e)
	{
		Cursor = Cursors.WaitCursor;
		for (int i = fixedColumnCount; i < DataGrid.MasterTemplate.Columns.Count; i++)
		{
			int num = ((GridViewColumn)DataGrid.Columns[i]).Width - 50;
			// Clamps at the collapsed width: 150 becomes 100, but 60 gives 10, which is raised to
			// 18.
			num = ((num < 18) ? 18 : num);
			((GridViewColumn)DataGrid.Columns[i]).Width = num;
		}
		Cursor = Cursors.Default;
	}

	private void BuildTreeFromPath(string paths)
	{
		// Paths are separated by '|'. Blank entries, and entries whose lowercased text contains
		// the resolved marker, are skipped.
		string[] array = paths.Split(new char[1] { '|' });
		for (int i = 0; i < array.Length; i++)
		{
			if (!(array[i].Trim() == string.Empty) && !array[i].ToLower().Contains(StringResolver.ResolveString(-1195671670)))
			{
				string text = BuildPathLabel(array[i]);
				// EnsureColumn does nothing if a column with this name already exists, so a
				// repeated path adds no second column.
				EnsureColumn(array[i].Trim(), text);
				string[] array2 = array[i].Trim().Split(new char[1] { '>' });
				// Only the first levelCount '>'-separated segments are used. Segment j feeds
				// levelTrees[j + 1].
				for (int j = 0; j < ((array2.Length > levelCount) ? levelCount : array2.Length); j++)
				{
					string[] array3 = array2[j].Split(new char[1] { '#' });
					// A segment needs at least two '#' parts, and its second part must not match
					// the resolved skip value. The first part keys the dimension-table lookup and
					// the second becomes the node text.
					if (array3.Length >= 2 && !(array3[1].ToLower() == StringResolver.ResolveString(-1195672450)))
					{
						DataRow dataRow = dataAccess.FindFirstRow(dataAccess.GetDimensionTable(), StringResolver.ResolveString(-1195674730) + array3[0] + StringResolver.ResolveString(-1195674986));
						// A node is added only when the dimension row exists, its checked column
						// is non-empty, and the tree has no node found by that text yet.
						if (dataRow != null && !ValueConverter.IsEmpty(dataRow[StringResolver.ResolveString(-1195675608)]) && levelTrees[j + 1].Find(array3[1]) == null)
						{
							RadTreeNode radTreeNode = new RadTreeNode(array3[1]);
							radTreeNode.Tag = true;
							// Name is set equal to Text so that the Find check above recognises
							// this node on later paths.
							radTreeNode.Name = radTreeNode.Text;
							if (levelTrees[j + 1].CheckBoxes)
							{
								radTreeNode.CheckType = CheckType.CheckBox;
							}
							levelTrees[j + 1].Nodes.Add(radTreeNode);
							// The tree is saved after each node is added, not once at the end.
							SaveNodes(levelTrees[j + 1]);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks the same first levelCount segments as BuildTreeFromPath. Each segment with a '#' part
	/// adds a caption followed by a separator, so a non-empty result ends with that separator.
	/// Segments without '#' add nothing.
	/// </summary>
	private string BuildPathLabel(string path)
	{
		string empty = string.Empty;
		string text = path.Trim();
		string[] array = text.Split(new char[1] { '>' });
		for (int i = 0; i < ((array.Length > levelCount) ? levelCount : array.Length); i++)
		{
			string[] array2 = array[i].Split(new char[1] { '#' });
			if (array2.Length >= 2)
			{
				if (array2[1].ToLower() != StringResolver.ResolveString(-1195672450))
				{
					// Looks up the dimension row by Category and the segment's second part, after
					// replacing one resolved string with another inside that value.
					DataRow dataRow = dataAccess.FindFirstRow(dataAccess.GetDimensionTable(), StringResolver.ResolveString(-1195672477) + Category + StringResolver.ResolveString(-1195672493) + array2[1].Replace(StringResolver.ResolveString(-1195674986), StringResolver.ResolveString(-1195671718)) + StringResolver.ResolveString(-1195674986));
					if (dataRow != null)
					{
						// The caption is the row's text column, prefixed with a resolved marker
						// when the row's boolean column is true.
						empty = empty + (ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195675418)]) ? StringResolver.ResolveString(-1195674946) : string.Empty) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195685930)]);
					}
					else
					{
						// With no matching dimension row, the raw second part is used as the
						// caption.
						empty += array2[1];
					}
				}
				else
				{
					empty += StringResolver.ResolveString(-1195672510);
				}
				empty += StringResolver.ResolveString(-1195672521);
			}
		}
		return empty;
	}

	private void EnsureColumn(string name, string headerText)
	{
		// An index of -1 makes AddColumn append the column at the end.
		AddColumn(name, headerText, -1);
	}

	/// <summary>
	/// Returns without changes if the name is taken. Otherwise it creates a 100 px, resizable,
	/// unsortable, editable text column whose header gets a resolved prefix. The column is inserted
	/// at index when index is 0 or more, and appended otherwise.
	/// </summary>
	private void AddColumn(string name, string headerText, int index)
	{
		if (DataGrid.Columns.Contains(name))
		{
			return;
		}
		GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn();
		((GridViewColumn)gridViewTextBoxColumn).Name = name;
		((GridViewColumn)gridViewTextBoxColumn).HeaderText = StringResolver.ResolveString(-1195674683) + headerText;
		((GridViewColumn)gridViewTextBoxColumn).Width = 100;
		((GridViewColumn)gridViewTextBoxColumn).TextAlignment = ContentAlignment.MiddleRight;
		((GridViewColumn)gridViewTextBoxColumn).AllowResize = true;
		((GridViewColumn)gridViewTextBoxColumn).AutoSizeMode = (BestFitColumnMode)1;
		((GridViewColumn)gridViewTextBoxColumn).AllowSort = false;
		((GridViewColumn)gridViewTextBoxColumn).ReadOnly = false;
		if (index > -1)
		{
			((Collection<GridViewDataColumn>)DataGrid.MasterTemplate.Columns).Insert(index, gridViewTextBoxColumn);
		}
		else
		{
			((Collection<GridViewDataColumn>)DataGrid.MasterTemplate.Columns).Add(gridViewTextBoxColumn);
		}
	}

	private string NextUniqueNodeName(RadTreeView tree)
	{
		int i;
		// Counts up from 1 until Find misses; if prefix1 and prefix2 exist, prefix3 is returned.
		for (i = 1; tree.Find(StringResolver.ResolveString(-1195672513) + i) != null; i++)
		{
		}
		return StringResolver.ResolveString(-1195672513) + i;
	}

	private string NextUniqueColumnKey(string keys)
	{
		string[] parts = keys.Split(new char[1] { '|' });
		// Takes the number from the last '|' entry by stripping lastFilter and its separator, then
		// adds 1. If the last entry holds 3, the search starts at 4.
		int num = ValueConverter.ToInteger(parts[parts.Length - 1].Replace(lastFilter + StringResolver.ResolveString(-1195672531), string.Empty)) + 1;
		// Wraps keys in the delimiter used in the search, so the first and last entries can match
		// too. It also means a candidate of 1 does not match an entry holding 12.
		keys = StringResolver.ResolveString(-1195674890) + keys + StringResolver.ResolveString(-1195674890);
		while (keys.Contains(StringResolver.ResolveString(-1195674890) + lastFilter + StringResolver.ResolveString(-1195672531) + num + StringResolver.ResolveString(-1195674890)))
		{
			// Skips numbers already used anywhere in the list; if 4 is taken, 5 is tried.
			num++;
		}
		return lastFilter + StringResolver.ResolveString(-1195672531) + num;
	}

	/// <summary>
	/// Builds the path for the visible levels, 1 to levelDropDowns.Count. Checkbox trees use their
	/// checkedIndex-th checked node and other trees use SelectedNode, so checkedIndex must be valid
	/// for every visible checkbox tree.
	/// </summary>
	private string GetSelectedPath(int checkedIndex, out string label)
	{
		label = string.Empty;
		string text = string.Empty;
		for (int i = 1; i <= levelDropDowns.Count; i++)
		{
			if (levelDropDowns[i].Visible)
			{
				RadTreeNode radTreeNode = null;
				string text2 = string.Empty;
				string text3 = string.Empty;
				if (!levelTrees[i].CheckBoxes)
				{
					radTreeNode = levelTrees[i].SelectedNode;
				}
				else if (levelTrees[i].CheckBoxes)
				{
					radTreeNode = levelTrees[i].CheckedNodes[checkedIndex];
				}
				// An empty tree or a missing node contributes the resolved placeholder as both
				// caption and name.
				if (levelTrees[i].Nodes.Count <= 0 || radTreeNode == null)
				{
					text2 = StringResolver.ResolveString(-1195672510);
					text3 = StringResolver.ResolveString(-1195672510);
				}
				else
				{
					text2 = radTreeNode.Text;
					text3 = radTreeNode.Name;
				}
				// The label gets no separator before level 1, so the captions are joined without a
				// leading separator.
				label = label + ((i == 1) ? string.Empty : StringResolver.ResolveString(-1195672521)) + text2;
				// Each level appends the tree's Tag, a separator, the node Name and a trailing
				// separator. The Trim below removes the last trailing separator and spaces.
				text = text + ValueConverter.ToText(levelTrees[i].Tag) + StringResolver.ResolveString(-1195674818) + text3 + StringResolver.ResolveString(-1195682260);
			}
		}
		return text.Trim('>', ' ');
	}

	/// <summary>
	/// Adds up Top and Left along the parent chain until it reaches this form or a control with no
	/// parent. It adds only the positive X and Y offsets from the parents.
	/// </summary>
	private Point GetControlLocation(Control control)
	{
		int num = control.Top;
		int num2 = control.Left;
		if (control.Parent != null && control.Parent != this)
		{
			Point point = GetControlLocation(control.Parent);
			if (point.Y > 0)
			{
				num += point.Y;
			}
			if (point.X > 0)
			{
				num2 += point.X;
			}
		}
		return new Point(num2, num);
	}

	/// <summary>
	/// Both outputs stay null if the row has no hierarchy parent or the lookup finds nothing. The
	/// lookup key is the parent's key cell, a separator, then this row's key cell.
	/// </summary>
	public void FindSpecialChildRows(GridViewRowInfo row, out GridViewRowInfo firstRow, out GridViewRowInfo secondRow)
	{
		GridViewHierarchyRowInfo gridViewHierarchyRowInfo = row.Parent as GridViewHierarchyRowInfo;
		firstRow = null;
		secondRow = null;
		if (gridViewHierarchyRowInfo == null)
		{
			return;
		}
		GridViewChildRowCollection childRows = gridViewHierarchyRowInfo.ChildRows;
		string s = string.Empty;
		DataStore.ParentLookup.TryGetValue(ValueConverter.ToText(gridViewHierarchyRowInfo.Cells[StringResolver.ResolveString(-1195686680)].Value) + StringResolver.ResolveString(-1195682260) + ValueConverter.ToText(row.Cells[StringResolver.ResolveString(-1195686680)].Value), out s);
		if (ValueConverter.IsEmpty(s))
		{
			return;
		}
		// The lookup value is a '|' list of key values. These are matched against every child of
		// the parent, including the row itself.
		string[] array = s.Split(new char[1] { '|' });
		for (int i = 0; i < childRows.Count; i++)
		{
			for (int j = 0; j < array.Length; j++)
			{
				if (!(array[j] == ValueConverter.ToText(childRows[i].Cells[StringResolver.ResolveString(-1195686680)].Value)))
				{
					continue;
				}
				// A matched entry containing the resolved marker gives firstRow; one equal to
				// another resolved value gives secondRow. Any other match stops the inner loop.
				if (array[j].ToLower().Contains(StringResolver.ResolveString(-1195672558)))
				{
					firstRow = childRows[i];
					break;
				}
				if (!(array[j] == StringResolver.ResolveString(-1195672575)))
				{
					break;
				}
				secondRow = childRows[i];
				break;
			}
			// Scanning stops as soon as both rows are found.
			if (firstRow != null && secondRow != null)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Checks siblings for two exact key values; each sibling is tested against both.
	/// </summary>
	public void FindTotalRows(GridViewRowInfo row, out GridViewRowInfo firstRow, out GridViewRowInfo secondRow)
	{
		GridViewHierarchyRowInfo gridViewHierarchyRowInfo = row.Parent as GridViewHierarchyRowInfo;
		firstRow = null;
		secondRow = null;
		if (gridViewHierarchyRowInfo == null)
		{
			return;
		}
		GridViewChildRowCollection childRows = gridViewHierarchyRowInfo.ChildRows;
		for (int i = 0; i < childRows.Count; i++)
		{
			if (ValueConverter.ToText(childRows[i].Cells[StringResolver.ResolveString(-1195686680)].Value) == StringResolver.ResolveString(-1195672362))
			{
				firstRow = childRows[i];
			}
			if (ValueConverter.ToText(childRows[i].Cells[StringResolver.ResolveString(-1195686680)].Value) == StringResolver.ResolveString(-1195672385))
			{
				secondRow = childRows[i];
			}
			if (firstRow != null && secondRow != null)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Uses DataStore.Aliases the same way FindSpecialChildRows uses ParentLookup. Exact matches
	/// fill firstRow or fourthRow. An entry that contains a sibling's key plus a separator sends
	/// the search into that sibling's own children for firstRow, secondRow and thirdRow.
	/// </summary>
	public void FindChildRowsByKey(GridViewRowInfo row, out GridViewRowInfo firstRow, out GridViewRowInfo secondRow, out GridViewRowInfo thirdRow, out GridViewRowInfo fourthRow)
	{
		firstRow = null;
		secondRow = null;
		thirdRow = null;
		fourthRow = null;
		GridViewHierarchyRowInfo gridViewHierarchyRowInfo = row.Parent as GridViewHierarchyRowInfo;
		if (gridViewHierarchyRowInfo == null)
		{
			return;
		}
		GridViewChildRowCollection childRows = gridViewHierarchyRowInfo.ChildRows;
		string s = string.Empty;
		DataStore.Aliases.TryGetValue(ValueConverter.ToText(gridViewHierarchyRowInfo.Cells[StringResolver.ResolveString(-1195686680)].Value) + StringResolver.ResolveString(-1195682260) + ValueConverter.ToText(row.Cells[StringResolver.ResolveString(-1195686680)].Value), out s);
		if (ValueConverter.IsEmpty(s))
		{
			return;
		}
		string[] array = s.Split(new char[1] { '|' });
		for (int i = 0; i < childRows.Count; i++)
		{
			for (int j = 0; j < array.Length; j++)
			{
				if (array[j] == ValueConverter.ToText(childRows[i].Cells[StringResolver.ResolveString(-1195686680)].Value))
				{
					// Either of two resolved values gives firstRow; a third gives fourthRow; any
					// other exact match ends the inner loop.
					if (array[j] == StringResolver.ResolveString(-1195672419) || array[j] == StringResolver.ResolveString(-1195672210))
					{
						firstRow = childRows[i];
						break;
					}
					if (!(array[j] == StringResolver.ResolveString(-1195672258)))
					{
						break;
					}
					fourthRow = childRows[i];
					break;
				}
				// Descends only while firstRow is still unset.
				if (!array[j].Contains(ValueConverter.ToText(childRows[i].Cells[StringResolver.ResolveString(-1195686680)].Value) + StringResolver.ResolveString(-1195682260)) || firstRow != null)
				{
					continue;
				}
				GridViewChildRowCollection childRows2 = childRows[i].ChildRows;
				for (int k = 0; k < childRows2.Count; k++)
				{
					if (ValueConverter.ToText(childRows2[k].Cells[StringResolver.ResolveString(-1195686680)].Value) == StringResolver.ResolveString(-1195672080))
					{
						firstRow = childRows2[k];
					}
					else if (ValueConverter.ToText(childRows2[k].Cells[StringResolver.ResolveString(-1195686680)].Value) == StringResolver.ResolveString(-1195672112))
					{
						secondRow = childRows2[k];
					}
					else if (ValueConverter.ToText(childRows2[k].Cells[StringResolver.ResolveString(-1195686680)].Value) == StringResolver.ResolveString(-1195672141))
					{
						thirdRow = childRows2[k];
					}
				}
				// After searching one sibling's children, the remaining entries for that sibling
				// are skipped.
				break;
			}
		}
	}

	private void HideFilterPanel(object sender, EventArgs e)
	{
		FilterPanel.Visible = false;
	}

	private void OnFormClosing(object sender, FormClosingEventArgs e)
	{
		// Recalculates, then cancels the close and hides the form, so the same instance can be
		// shown again.
		RecalculateAll();
		e.Cancel = true;
		Hide();
	}

	private void ApplyAndReopen(object sender, EventArgs e)
	{
		// Continues only after the user confirms.
		if (Dialogs.AskYesNo(StringResolver.ResolveString(-1195672176)) != DialogResult.Yes)
		{
			return;
		}
		DataTable baseTable = DataStore.BaseTable;
		// FilterText, Key and matchedValue are escaped with SqlEscaper before going into the
		// DataTable.Select filter expressions.
		DataRow[] array = baseTable.Select(StringResolver.ResolveString(-1195679138) + SqlEscaper.Escape(FilterText) + StringResolver.ResolveString(-1195684427) + SqlEscaper.Escape(Key) + StringResolver.ResolveString(-1195674986));
		foreach (DataRow dataRow in array)
		{
			// Sets the resolved flag column to 1 on every base-table row that matches FilterText
			// and Key.
			dataRow[StringResolver.ResolveString(-1195674720)] = 1;
		}
		DataRow[] array2 = baseTable.Select(StringResolver.ResolveString(-1195679138) + SqlEscaper.Escape(matchedValue) + StringResolver.ResolveString(-1195679170) + SqlEscaper.Escape(Key) + StringResolver.ResolveString(-1195674986));
		foreach (DataRow dataRow2 in array2)
		{
			// Re-applies each row matching matchedValue and Key through SetFactValue, passing that
			// row's own fields and true.
			SetFactValue(ValueConverter.ToInteger(dataRow2[StringResolver.ResolveString(-1195682983)]), DataStore.BaseTable, ValueConverter.ToText(dataRow2[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(dataRow2[StringResolver.ResolveString(-1195686015)]), ValueConverter.ToText(dataRow2[StringResolver.ResolveString(-1195674667)]), dataRow2[StringResolver.ResolveString(-1195686665)], dataRow2[StringResolver.ResolveString(-1195686861)], dataRow2[StringResolver.ResolveString(-1195686870)], true);
		}
		Close();
		// Opens a fresh form with the same store, key, category and filter and false, owned by
		// DataStore as a window.
		ColumnMappingForm form = new ColumnMappingForm(DataStore, Key, Category, FilterText, false);
		form.Show((IWin32Window)DataStore);
		// The position is copied after Show so the new form opens where this one was.
		form.Top = Top;
		form.Left = Left;
	}
}
