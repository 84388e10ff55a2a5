/*
 * Searches the navigation tree for nodes that match the fact table, steps through the hits, and
 * moves the tree to nodes asked for by element name, context or id, and it also hosts a preview
 * form, a drag label and back/forward history. Tree nodes are addressed by dot-separated child
 * indexes from the root, such as "2.0.3", which GetNodePath produces and FindNode resolves.
 * NavigateToNode is the shared step that expands ancestors and selects a resolved node. Search
 * hits are rows in ColumnLayout, and currentResultIndex marks the next hit to visit; RunSearch,
 * SelectNextResult and the results drop-down all share it. History keeps visited nodes in
 * expandedNodes, with currentDepth as the cursor into that list.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using Telerik.WinControls.UI;
using System.Drawing;
using Telerik.WinControls.Primitives;
using Telerik.WinControls;
using Telerik.WinControls.UI.Docking;

public sealed partial class MainForm3 : Telerik.WinControls.UI.RadForm
{
	#region "Events"

	/// <summary>
	/// The browse button has two roles, chosen by its text. When it reads "Element Wise", a search
	/// has already produced hits and a press steps to the next hit. Any other text runs a fresh
	/// search that rebuilds ColumnLayout from the filtered fact table.
	/// </summary>
	void RunSearch(object sender, System.EventArgs e)
	{
		FilterPanel.Visible = false;
		if (browseButton.Text == "Element Wise")
		{
			// Once the last hit has been visited, further presses do nothing.
			if (currentResultIndex < ColumnLayout.Rows.Count)
			{
				SelectNextResult();
			}
		}
		else
		{
			
			// A blank search text disables the results panel and returns before the wait cursor is
			// set, so the cursor never needs restoring on this path.
			if (filePathBox.Text.Trim() == string.Empty)
			{
				resultsPanel.Enabled = false;
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			//remove bookmarks
			for (int ctr=0; ctr<ColumnLayout.DefaultView.Count; ctr++)
			{
				// Undoes the marking from the previous search before ColumnLayout is cleared,
				// because the saved colours live only in those rows. Nodes whose tooltip reads
				// "Present" or "Absent" are re-highlighted through HighlightNode. Every other node
				// gets back the ForeColor stored when it was marked.
				var tn = FindNode(ValueConverter.ToText(ColumnLayout.DefaultView[ctr]["Key"]));
				if (tn != null)
				{
					if (tn.ToolTipText == "Present")
					{
						 HighlightNode(tn, true);
					}
					else if (tn.ToolTipText == "Absent")
					{
						 HighlightNode(tn, false);
					}
					else
					{
						tn.ForeColor = (Color) ColumnLayout.DefaultView[ctr]["ForeColor"];
					}
				}
			}
			ColumnLayout.Clear();
			periodList.DataSource = null;
			// addedKeys works as a set of node paths already added, stored as "/path/" segments in
			// one string.
			addedKeys = string.Empty;
			currentResultIndex = 0;
			
			var dv = Owner.GetFactTable().DefaultView;
			// The search text is escaped before it is joined into a DataView row filter
			// expression, so quotes in the text do not break the filter syntax.
			string dvFiler = SqlEscaper.Escape(filePathBox.Text);
			string rowFilter = string.Empty;
			// An exact match builds one condition. Otherwise the text is tried in several
			// conditions, plus one more when sub-items are included.
			if (exactMatch.Checked) 
			{
				rowFilter = StringResolver.ResolveString(-1195694141) + dvFiler + StringResolver.ResolveString(-1195684548);
			}
			else
			{
				rowFilter = StringResolver.ResolveString(-1195694171) + dvFiler + StringResolver.ResolveString(-1195694177) + dvFiler + StringResolver.ResolveString(-1195694977) + dvFiler + StringResolver.ResolveString(-1195695020) + dvFiler + StringResolver.ResolveString(-1195684548);
				if(includeSubItems.Checked)
				{
					rowFilter += StringResolver.ResolveString(-1195695029) + dvFiler + StringResolver.ResolveString(-1195684548);
				}
			}
			
			// With subtotals included, fixed fragments of the filter already built are rewritten,
			// so this must run after the filter text is complete.
			if (includeSubtotalsBox.Checked) 
			{
				rowFilter = rowFilter.Replace(StringResolver.ResolveString(-1195695063), StringResolver.ResolveString(-1195695086)).Replace(StringResolver.ResolveString(-1195695078), StringResolver.ResolveString(-1195674986)).Replace(StringResolver.ResolveString(-1195695091), StringResolver.ResolveString(-1195674986));
			}
			dv.RowFilter = rowFilter;

			// currentBM stays empty when no node is selected. In that case, with sameParentOnly
			// checked, only nodes whose name segment is also empty survive the check below.
			var currentBM = string.Empty;
			if (NavigationTree.SelectedNode != null)
			{
				currentBM = GetNodeSegment2(NavigationTree.SelectedNode.Name);
			}
			for (int ctr=0; ctr<dv.Count; ctr++)
			{
				// Each matching fact row's Label is mapped to its candidate tree nodes through
				// TextPaths.
				List<RadTreeNode> nArr = GetNodesForKey(ValueConverter.ToText(dv[ctr]["Label"]));
				for (int ctr1=0; ctr1<nArr.Count; ctr1++)
				{
					string newKey = GetNodePath(nArr[ctr1]);
					if (sameParentOnly.Checked && GetNodeSegment2(nArr[ctr1].Name) != currentBM) continue;
						// The slashes around the path stop partial matches: "/1.2/" is not found
						// inside "/11.2/". A node is kept only if its name's first segment equals
						// the row ID, ignoring case.
						if (!addedKeys.Contains("/"+newKey+"/") && dv[ctr]["ID"].ToString().ToLower() == GetNodeSegment0(nArr[ctr1].Name).ToLower())
						{
							addedKeys = addedKeys + "/" + newKey + "/";
							DataRow dr = ColumnLayout.NewRow();
							dr["Name"] = nArr[ctr1].Text;
							// ID is the row count before the add, so hits are numbered 0, 1, 2 in
							// the order they are found.
							dr["ID"] = ColumnLayout.Rows.Count;
							dr["Key"] = newKey;
							dr["Index"] = nArr[ctr1].Index;
							dr["Order"] = nArr[ctr1].Level;
							dr["RootIndex"] = nArr[ctr1].RootNode.Index;
							// The node's own colour is saved before it is painted purple, so the
							// next search can restore it.
							dr["ForeColor"] = nArr[ctr1].ForeColor;
							dr["ItemNo"] = GetNodeSortKey(nArr[ctr1]);
							nArr[ctr1].ForeColor = Color.Purple;
							
							ColumnLayout.Rows.Add(dr);
						}
				}
			}
			
			// Switching the text to "Element Wise" makes later button presses step through hits
			// instead of searching again.
			if (ColumnLayout.Rows.Count > 0)
			{
				browseButton.Text = "Element Wise";
				
				// The handler is detached while the list is bound and renumbered, so these changes
				// do not navigate or move currentResultIndex.
				periodList.SelectedIndexChanged -= ResultSelectionChanged;
				periodList.DataSource = ColumnLayout.DefaultView;
				periodList.DisplayMember = "Name";
				////set the Number In Drop Down
				for (int ctr=0; ctr<periodList.Items.Count; ctr++)
				{
					// Each item gets a 1-based number padded to seven characters. For example,
					// "[1] " becomes "[1]    " followed by the node text, which keeps names
					// aligned up to "[999] ".
					periodList.Items[ctr].Text = ("[" + (ctr + 1) + "] ").PadRight(7) + periodList.Items[ctr].Text;
				}
				periodList.SelectedIndexChanged+= ResultSelectionChanged;
				// Visits hit 0 and leaves currentResultIndex at 1.
				SelectNextResult();
			}
			else
			{
				NavigationTree.Focus();
				Dialogs.ShowWarning("No result found");
				periodList.DataSource = null;
				resultsPanel.Enabled = false;
			}
		}
		// Restores the cursor on both the stepping path and the search path.
		this.Cursor = Cursors.Default;
		
	}
	/// <summary>
	/// Returns an empty list when the key is not in TextPaths. The stored value holds several node
	/// paths split on a separator, and each path is resolved with FindNode. A path that no longer
	/// resolves adds a null entry.
	/// </summary>
	List<RadTreeNode> GetNodesForKey(string key)
	{
		List<RadTreeNode> nArr = new List<RadTreeNode>();
		string s = string.Empty;
		if (TextPaths.TryGetValue(key, out s))
		{

			string[] arrXml = { StringResolver.ResolveString(-1195690624) };
			string[] nArrXml = s.Split(arrXml, StringSplitOptions.RemoveEmptyEntries);
			for (int i=0; i<nArrXml.Length; i++)
			{
				var t = FindNode(nArrXml[i]);
				nArr.Add(t);
			}
		}
		return nArr;
	}
	/// <summary>
	/// When the user picks a hit from the drop-down, the tree navigates to it and
	/// currentResultIndex moves to the hit after it. The browse button then continues from the
	/// user's choice and is disabled after the last hit.
	/// </summary>
	void ResultSelectionChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
	{
		if (periodList.SelectedItem != null)
		{
			DataRowView dr = (DataRowView)periodList.SelectedItem.DataBoundItem;
			var treeNode = FindNode(ValueConverter.ToText(dr["Key"]));
			currentResultIndex = periodList.SelectedIndex;
			NavigateToNode(treeNode);
			currentResultIndex = currentResultIndex + 1;
			browseButton.Enabled = (currentResultIndex < ColumnLayout.Rows.Count);
		}
	}
	void ShowItemTooltip(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
	{
		
		RadListVisualItem m = sender as RadListVisualItem;
		
		if (m != null)
		{
			// The tooltip shows the item's full text, including its number prefix, which may be
			// cut off in the list.
			e.ToolTipText = m.Data.Text;
		}
	}
	/// <summary>
	/// Visits the hit at currentResultIndex, then advances the index. The button is disabled once
	/// the index reaches the row count.
	/// </summary>
	void SelectNextResult()
	{

		if (currentResultIndex < ColumnLayout.DefaultView.Count)
		{
			
				NavigateToNode(FindNode(ValueConverter.ToText(ColumnLayout.DefaultView[currentResultIndex]["Key"])));
				RadListDataItem ddv = periodList.Items[currentResultIndex];
				if (ddv != null)
				{
					//setting focus by clicking
					periodList.SelectedIndexChanged-= ResultSelectionChanged;
					// Selecting the item with the handler detached keeps ResultSelectionChanged
					// from navigating a second time and changing the index.
					ddv.Selected = true;
					periodList.SelectedIndexChanged+= ResultSelectionChanged;
				}
				currentResultIndex = currentResultIndex + 1;
		}
		if (currentResultIndex >= ColumnLayout.Rows.Count)
		{
			browseButton.Enabled = false;
		}
	}
	/// <summary>
	/// Walks from the node up to its root, putting each index in front. For example, node index 3
	/// under node 0 under root 2 gives "3.", then "0.3.", then "2.0.3.", and the trim returns
	/// "2.0.3".
	/// </summary>
	string GetNodePath(RadTreeNode tNode)
	{
		string txt = "";
		while (tNode.Parent != null)
		{
		
				txt = tNode.Index + "." + txt;
				tNode = tNode.Parent;

		}
		txt = tNode.Index + "." + txt;
		return txt.Trim(new char[] {'.'});
	}
	/// <summary>
	/// Follows each index from the root collection down. Empty segments are skipped, so an empty
	/// key returns null. Any exception during the walk, such as an index past the end of a
	/// collection, also returns null.
	/// </summary>
	public RadTreeNode FindNode(string key)
	{
		RadTreeNode tNode = null;
		string[] nArr = key.Split(new char[] {'.'});
		try
		{
			
			for (int ctr=0; ctr<nArr.Length; ctr++)
			{
				if (!ValueConverter.IsEmpty(nArr[ctr]))
				{
					
						if (ctr == 0)
						{
							tNode = NavigationTree.Nodes[ValueConverter.ToInteger(nArr[ctr])];
						}
						else
						{
							tNode = tNode.Nodes[ValueConverter.ToInteger(nArr[ctr])];
						}
				}
			}
		}
		catch (Exception)
		{
			tNode = null;
		}
		return tNode;
	}
	/// <summary>
	/// Builds a decimal that sorts nodes in tree order. The 1-based root index goes before the
	/// point, and each deeper level adds its 1-based index padded to three digits. For example,
	/// root 2, child 0, grandchild 3 gives "3.001004", which is 3.001004. The ordering holds only
	/// while every level has fewer than 1000 children.
	/// </summary>
	decimal GetNodeSortKey(RadTreeNode tNode)
	{
		string txt = "";
		RadTreeNode originalNode = tNode;
		
		while (tNode.Parent != null)
		{
			int k = tNode.Index + 1;
			txt = (k.ToString()).PadLeft(3, '0') + txt;
			tNode = tNode.Parent;
		}
		txt = (tNode.Index + 1) + "." + txt;
		return ValueConverter.ToDecimal(txt);
	}
	/// <summary>
	/// A null node is ignored. Every ancestor is expanded so the node can be shown.
	/// </summary>
	public void NavigateToNode(RadTreeNode tNode)
	{
		if (tNode == null) return;
		RadTreeNode sNode = tNode;
		while (sNode.Parent != null)
		{
			sNode = sNode.Parent;
			sNode.Expand();
		}
		// When the node is already selected, the grid row is expanded and selected directly
		// instead of re-selecting the node. If that throws, the grid is recreated and the call is
		// retried once.
		if (NavigationTree.SelectedNode == tNode)
		{
			try
			{
				ExpandAndSelectGridRow();
			}
			catch (Exception)
			{
				RecreateGrid();
				ExpandAndSelectGridRow();
			}
		}
		else
		{
			tNode.Selected = true;
		}
		// Scrolls the tree so the node is on screen in both cases.
		tNode.EnsureVisible();
	}
	
	void SearchKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			// RunSearch ignores its arguments, so it is called with nulls.
			RunSearch(null, null);
		}
	
	}
	void OnSearchTextChanging(object sender, Telerik.WinControls.TextChangingEventArgs e)
	{
		// Any change to the search text resets the button to a search label, so the next press in
		// RunSearch runs a new search instead of stepping through old hits.
		browseButton.Text = "&Search";
		resultsPanel.Enabled = true;
		browseButton.Enabled = true;
	
	}
	void OnStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
	{
		// A change to a search option has the same effect as editing the text: the next press
		// searches again.
		browseButton.Text = "&Search";
		resultsPanel.Enabled = true;
		browseButton.Enabled = true;
	}
	
	/// <summary>
	/// Builds a serially numbered table of keys whose values differ between neighbouring rows of a
	/// copy of DataSource. The copy is filtered and sorted, and then each row is compared with the
	/// row before it. Only some of the 14 columns are filled. With fewer than two rows after
	/// filtering, the table is returned empty.
	/// </summary>
	public DataTable BuildResultTable(ReportFactory.ReportType mode)
	{
		DataTable dtFinal = new DataTable();
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683238), typeof(System.Int32));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683187));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683282));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195694895));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683084));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683182), typeof(System.Int32));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683541));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195702732));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195682983));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195682996));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683037));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683496));
		dtFinal.Columns.Add(StringResolver.ResolveString(-1195683150));
		dtFinal.Columns.Add(new DataColumn(StringResolver.ResolveString(-1195683505)));
		
		//remove duplicate records from analysis
		DataTable dtDistinct = DataSource.DefaultView.ToTable();
		
		dtDistinct.DefaultView.RowFilter = StringResolver.ResolveString(-1195694903);
		dtDistinct.DefaultView.Sort = StringResolver.ResolveString(-1195694791);
		DataView dvDistinct = dtDistinct.DefaultView;
		Dictionary<string, string> diDistinct = new Dictionary<string, string>();
		int snCounter = 1;
		if (dvDistinct.Count > 1)
		{
			for (int ctr=1; ctr<dvDistinct.Count; ctr++)
			{
				DataRowView rv = dvDistinct[ctr];
				DataRowView rvOld = dvDistinct[ctr - 1];

					// A row is compared only when its type is numeric and it has the same key as
					// the previous row. Both rows must have an empty value in one column, and the
					// key must not have been reported yet.
					if (TaxonomyLoader.IsNumericType(ValueConverter.ToText(rv[StringResolver.ResolveString(-1195674004)])) && ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)]) == ValueConverter.ToText(rvOld[StringResolver.ResolveString(-1195686680)]) && ValueConverter.IsEmpty(rv[StringResolver.ResolveString(-1195694827)]) && ValueConverter.IsEmpty(rvOld[StringResolver.ResolveString(-1195694827)]) && !diDistinct.ContainsKey(ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)])))
					{
						// Reads the first row of MasterTable, so that table must hold at least one
						// row. When its field matches a given value, one specific key is skipped.
						if (ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195690184)]).ToLower() != StringResolver.ResolveString(-1195690235).ToLower() || ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)]) != StringResolver.ResolveString(-1195694821))
						{
							// In the cost audit and cost compliance modes, both rows must fall
							// into the same compliance and cost-audit code classes before they are
							// compared.
							if ((mode != ReportFactory.ReportType.CostAudit && mode != ReportFactory.ReportType.CostCompliance) || (CostRecordSet.IsComplianceCode(ValueConverter.ToText(rv[StringResolver.ResolveString(-1195703925)])) == CostRecordSet.IsComplianceCode(ValueConverter.ToText(rvOld[StringResolver.ResolveString(-1195703925)])) && CostRecordSet.IsCostAuditCode(ValueConverter.ToText(rv[StringResolver.ResolveString(-1195703925)])) == CostRecordSet.IsCostAuditCode(ValueConverter.ToText(rvOld[StringResolver.ResolveString(-1195703925)]))))
							{
								// Each ChildTable row supplies a column-name suffix. The first
								// suffix whose numeric values differ between the two rows adds one
								// output row and stops the scan.
								for (int ctr1=0; ctr1<ChildTable.Rows.Count; ctr1++)
								{
									string str = ValueConverter.ToText(ChildTable.Rows[ctr1][StringResolver.ResolveString(-1195702555)]);

									if (ValueConverter.ToDouble(rv[StringResolver.ResolveString(-1195702538) + str]) != ValueConverter.ToDouble(rvOld[StringResolver.ResolveString(-1195702538) + str]))
									{
										if (ValueConverter.ToText(rv[StringResolver.ResolveString(-1195675164)]) != StringResolver.ResolveString(-1195694618) || ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)]) != StringResolver.ResolveString(-1195694821) || ValueConverter.ToText(rv[StringResolver.ResolveString(-1195702538) + str]) != string.Empty)
										{
											DataRow drNew = dtFinal.NewRow();
											
											drNew[StringResolver.ResolveString(-1195683238)] = snCounter;
											drNew[StringResolver.ResolveString(-1195683187)] = ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)]);
											// The second column holds the key with four fixed
											// substrings removed.
											drNew[StringResolver.ResolveString(-1195683282)] = ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)]).Replace(StringResolver.ResolveString(-1195688023), string.Empty).Replace(StringResolver.ResolveString(-1195688011), string.Empty).Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty);
											drNew[StringResolver.ResolveString(-1195683084)] = StringResolver.ResolveString(-1195694699);
											drNew[StringResolver.ResolveString(-1195702732)] = ValueConverter.ToText(rv[StringResolver.ResolveString(-1195702732)]);
											drNew[StringResolver.ResolveString(-1195682983)] = ValueConverter.ToText(rv[StringResolver.ResolveString(-1195682983)]);
											dtFinal.Rows.Add(drNew);
											// Recording the key in diDistinct keeps it from being
											// reported again, even if later row pairs also differ.
											diDistinct[ValueConverter.ToText(rv[StringResolver.ResolveString(-1195686680)])] = string.Empty;
											snCounter++;
											break;
										}
									}
								}
							}
						}
					}

			}
			
		}
		return dtFinal;
	}
	
	/// <summary>
	/// A form must have TopLevel set to false before WinForms lets it be added to another control's
	/// Controls collection. The form is shown borderless in the preview window at a height of 180.
	/// </summary>
	public void HostPreview(RadForm form)
	{
		form.TopLevel = false;
		form.ShowInTaskbar = false;
		form.FormBorderStyle = FormBorderStyle.None;
		legendPanel.Controls.Add(form);
		previewWindow.Height = 180;
		previewWindow.Show();
	}
	
	/// <summary>
	/// Finds the tree node for an element, and for a context too when one is given. The first
	/// matching row's key is the default. With several matches, the first row that passes the
	/// mode's code filter and the excluded-value check is used instead. The key is a node path
	/// handed to FindNode.
	/// </summary>
	public void ShowRecord(ReportFactory.ReportType mode, string elementName, string contextRef)
	{
		this.Cursor = Cursors.WaitCursor;
		DataRow[] rows = DataSource.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(elementName) + StringResolver.ResolveString(-1195674986) + (ValueConverter.IsBlank(contextRef) ? string.Empty : StringResolver.ResolveString(-1195693324) + SqlEscaper.Escape(contextRef) + StringResolver.ResolveString(-1195674986)));
		if (rows.Length > 0)
		{
			string key = ValueConverter.ToText(rows[0][StringResolver.ResolveString(-1195702732)]);
			if (rows.Length > 1)
			{
				for (int ctr=0; ctr<rows.Length; ctr++)
				{
					if (mode != ReportFactory.ReportType.CostCompliance || CostRecordSet.IsComplianceCode(ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195693335)])))
					{
						if (mode != ReportFactory.ReportType.CostAudit || CostRecordSet.IsCostAuditCode(ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195693335)])))
						{
							if (ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195686712)]) != StringResolver.ResolveString(-1195673683))
							{
								key = ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195702732)]);
								break;
							}
						}
					}
				}
			}
			RadTreeNode tNode = FindNode(key);
			if (tNode == null)
			{
				// The cursor is restored here because this early return skips the last line.
				this.Cursor = Cursors.Default;
				return;
			}
			NavigateToNode(tNode);
			this.Activate();
			this.BringToFront();
		}
		this.Cursor = Cursors.Default;
	}
	
	/// <summary>
	/// Like ShowRecord, but a non-empty id selects rows directly. The wait cursor is not used here.
	/// </summary>
	public void NavigateToCode(ReportFactory.ReportType mode, string id, string elementName, string contextRef)
	{
		DataRow[] rows = new DataRow[0];
		if (id == string.Empty)
		{
			rows = DataSource.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(elementName) + StringResolver.ResolveString(-1195674986) + (ValueConverter.IsBlank(contextRef) ? string.Empty : StringResolver.ResolveString(-1195693324) + SqlEscaper.Escape(contextRef) + StringResolver.ResolveString(-1195674986)));
		}
		else
		{
			// An id that starts with a given prefix is first looked up by primary key, and the id
			// is replaced by an integer from the found row. DataRowCollection.Find throws if
			// DataSource has no primary key.
			if (id.StartsWith(StringResolver.ResolveString(-1195693351)))
			{
				DataRow found = DataSource.Rows.Find(id.Replace(StringResolver.ResolveString(-1195693351), string.Empty));
				if (found != null)
				{
					id = ValueConverter.ToInteger(found[StringResolver.ResolveString(-1195675298)]).ToString();
				}
			}
			// The prefix is removed even when the lookup found no row.
			id = id.Replace(StringResolver.ResolveString(-1195693351), string.Empty);
			rows = DataSource.Select(StringResolver.ResolveString(-1195693376) + id);
		}
		if (rows.Length > 0)
		{
			string key = ValueConverter.ToText(rows[0][StringResolver.ResolveString(-1195702732)]);
			if (rows.Length > 1)
			{
				for (int ctr=0; ctr<rows.Length; ctr++)
				{
					if (mode != ReportFactory.ReportType.CostCompliance || CostRecordSet.IsComplianceCode(ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195693335)])))
					{
						if (mode != ReportFactory.ReportType.CostAudit || CostRecordSet.IsCostAuditCode(ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195693335)])))
						{
							if (ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195686712)]) != StringResolver.ResolveString(-1195673683))
							{
								key = ValueConverter.ToText(rows[ctr][StringResolver.ResolveString(-1195702732)]);
								break;
							}
						}
					}
				}
			}
			RadTreeNode tNode = FindNode(key);
			if (tNode == null) return;
			NavigateToNode(tNode);
			this.Activate();
			this.BringToFront();
		}
	}
	
	/// <summary>
	/// Opens or brings forward the mapping editor for an element. When prefix is empty it is taken
	/// from the first suitable row, and in the cost modes a missing contextId is looked up the same
	/// way before the editor is set up.
	/// </summary>
	public void OpenDetail(ReportFactory.ReportType mode, string elementName, string contextId, string modeText, string prefix, string caption, string suffix, string format)
	{
		this.Cursor = Cursors.WaitCursor;
		if (prefix == string.Empty)
		{
			DataRow elementRow = Owner.FindFirstRow(DataSource, StringResolver.ResolveString(-1195693386) + SqlEscaper.Escape(elementName) + StringResolver.ResolveString(-1195693393));
			if (elementRow != null)
			{
				foreach (DataRow candidate in DataSource.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(suffix) + StringResolver.ResolveString(-1195675290) + SqlEscaper.Escape(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195703925)])) + StringResolver.ResolveString(-1195693424)))
				{
					DataRow row = candidate;
					if (mode != ReportFactory.ReportType.CostCompliance || CostRecordSet.IsComplianceCode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195693335)])))
					{
						if (mode != ReportFactory.ReportType.CostAudit || CostRecordSet.IsCostAuditCode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195693335)])))
						{
							if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]).ToLower() == StringResolver.ResolveString(-1195690586))
							{
								// Format is a comma list. For example, ",A,B," trims to "A,B", and
								// its first entry "A" picks the replacement row.
								if (format.Trim(',').Length > 0)
								{
									row = Owner.FindFirstRow(DataSource, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(format.Trim(',').Split(',')[0]) + StringResolver.ResolveString(-1195675290) + SqlEscaper.Escape(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195703925)])) + StringResolver.ResolveString(-1195693424));
								}
							}
							// If the replacement row is not found, prefix stays empty. Either way
							// only the first row that passes the mode filters is considered.
							if (row == null)
							{
								break;
							}
							prefix = ValueConverter.ToText(row[StringResolver.ResolveString(-1195682983)]);
							break;
						}
					}
				}
			}
		}
		if (contextId == string.Empty)
		{
			if (mode == ReportFactory.ReportType.CostCompliance || mode == ReportFactory.ReportType.CostAudit)
			{
				DataRow[] elementRows = DataSource.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(elementName) + StringResolver.ResolveString(-1195674986));
				foreach (DataRow elementRow in elementRows)
				{
					// Checking contextId here stops the outer loop's work once an earlier element
					// row has supplied a context.
					if (elementRow != null && contextId == string.Empty)
					{
						foreach (DataRow candidate in DataSource.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(suffix) + StringResolver.ResolveString(-1195675290) + SqlEscaper.Escape(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195703925)])) + StringResolver.ResolveString(-1195674986)))
						{
							DataRow row = candidate;
							if (mode != ReportFactory.ReportType.CostCompliance || CostRecordSet.IsComplianceCode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195693335)])))
							{
								if (mode != ReportFactory.ReportType.CostAudit || CostRecordSet.IsCostAuditCode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195693335)])))
								{
									if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]).ToLower() == StringResolver.ResolveString(-1195690586))
									{
										if (format.Trim(',').Length > 0)
										{
											row = Owner.FindFirstRow(DataSource, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(format.Trim(',').Split(',')[0]) + StringResolver.ResolveString(-1195675290) + SqlEscaper.Escape(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195703925)])) + StringResolver.ResolveString(-1195693424));
										}
									}
									if (row != null)
									{
										contextId = ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)]);
										break;
									}
								}
							}
						}
					}
				}
			}
		}
		// The last argument is passed as true. Any editor returned then gets its settings replaced
		// before it is shown.
		ColumnMappingForm editor = FindOrCreateEditor(contextId, elementName, caption, true);
		if (editor != null)
		{
			modeText = modeText.Trim(' ', ',').Replace(StringResolver.ResolveString(-1195693222), StringResolver.ResolveString(-1195675002)).Replace(StringResolver.ResolveString(-1195693246), StringResolver.ResolveString(-1195682301));
			// After trimming and replacements, an empty mode text falls back to "Document".
			editor.Mode = modeText == string.Empty ? "Document" : modeText;
			editor.Prefix = prefix;
			editor.Suffix = suffix;
			editor.IsConfirmed = true;
			editor.Format = format.Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195678522)).Trim(' ', ',');
			// An editor that is already open moves to the row for the new prefix and mode. A
			// hidden one is shown with this form as its owner.
			if (editor.Visible)
			{
				editor.NavigateToRow(editor.Prefix, editor.Mode);
				editor.Activate();
				editor.BringToFront();
			}
			else
			{
				editor.Show(this);
			}
		}
		this.Cursor = Cursors.Default;
	}
	
	/// <summary>
	/// Keeps the hosted preview form filling the panel as the panel resizes.
	/// </summary>
	void ResizePreviewHost(object sender, System.EventArgs e)
	{
		if (legendPanel.Controls.Count > 0)
		{
			legendPanel.Controls[0].Size = legendPanel.Size;
		}
	}
	
	void OnPreviewDockClosing(object sender, Telerik.WinControls.UI.Docking.DockWindowEventArgs e)
	{
		if (e.DockWindow == previewWindow)
		{
			ClearPreview();
		}
	}
	public void ClearPreview()
	{
		if (legendPanel.Controls.Count > 0)
		{
			// The hosted form is disposed before the collection is cleared, since Clear only
			// removes controls and does not dispose them.
			legendPanel.Controls[0].Dispose();
			legendPanel.Controls.Clear();
		}
		previewWindow.Hide();
	}
	void OnPreviewTabChanged(object sender, Telerik.WinControls.UI.Docking.SelectedTabChangedEventArgs e)
	{
		ToggleDetailPane();
	}
	
	#endregion
	#region "DragDrop"
	
	/// <summary>
	/// The drag starts only after a 150 ms delay, so a short click does not begin a drag.
	/// </summary>
	void StartDragTimer()
	{
		dragStartTimer.Interval = 150;
		dragStartTimer.Start();
	}
	/// <summary>
	/// Runs when the delay timer fires, and only if the left button is still held. DoDragDrop does
	/// not return until the drop ends, so the label update and autoSaveTimer start run afterwards.
	/// The timer is stopped in every case, so it fires at most once per StartDragTimer.
	/// </summary>
	void BeginDrag(object sender, System.EventArgs e)
	{
		if (Control.MouseButtons == MouseButtons.Left)
		{
			dragLabel.Visible = true;
			this.DoDragDrop(NavigationTree.SelectedNode, DragDropEffects.Move);
			UpdateDragLabel();
			autoSaveTimer.Start();
		}
		dragStartTimer.Stop();
	}
	void UpdateDragLabel()
	{
		Point offset;
		if (Navigator == DragMode.Element)
		{
			// A non-empty ValidationMessage replaces the usual description in the label.
			if (ValidationMessage == string.Empty)
			{
				if (groupToggle.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				{
					// With groupToggle on, the label also includes the ContextTree selection.
					// Empty text is used for any tree that has no selected node.
					dragLabel.Text = StringResolver.ResolveString(-1195693238) + NavigationTree.SelectedNode.Text + StringResolver.ResolveString(-1195693254) + (ContextTree.SelectedNode != null ? ContextTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693283) + (ElementTree.SelectedNode != null ? ElementTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693302) + (PeriodTree.SelectedNode != null ? PeriodTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693074) + (UnitTree.SelectedNode != null ? UnitTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693118);
				}
				else
				{
					dragLabel.Text = StringResolver.ResolveString(-1195693238) + NavigationTree.SelectedNode.Text + StringResolver.ResolveString(-1195693129) + (ElementTree.SelectedNode != null ? ElementTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693302) + (PeriodTree.SelectedNode != null ? PeriodTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693074) + (UnitTree.SelectedNode != null ? UnitTree.SelectedNode.Text : string.Empty) + StringResolver.ResolveString(-1195693118);
				}
			}
			else
			{
				dragLabel.Text = StringResolver.ResolveString(-1195693994) + ValidationMessage + StringResolver.ResolveString(-1195693118);
			}
		}
		else if (Navigator == DragMode.Context)
		{
			// Each of the other modes shows the selected node of one tree: Context reads
			// ContextTree, Unit reads ElementTree, Precision reads PeriodTree, and Scale reads
			// UnitTree.
			dragLabel.Text = ContextTree.SelectedNode.Text;
		}
		else if (Navigator == DragMode.Unit)
		{
			dragLabel.Text = ElementTree.SelectedNode.Text;
		}
		else if (Navigator == DragMode.Precision)
		{
			dragLabel.Text = PeriodTree.SelectedNode.Text;
		}
		else if (Navigator == DragMode.Scale)
		{
			dragLabel.Text = UnitTree.SelectedNode.Text;
		}
		// Places the label 10 pixels right of and below the pointer by subtracting the location
		// GetAbsoluteLocation returns for this form from the screen cursor position.
		offset = GetAbsoluteLocation(this);
		dragLabel.Top = System.Windows.Forms.Cursor.Position.Y + 10 - offset.Y;
		dragLabel.Left = System.Windows.Forms.Cursor.Position.X + 10 - offset.X;
	}
	void OnDragTimerTick(object sender, System.EventArgs e)
	{
		// Once no mouse button is held, the label is hidden and autoSaveTimer is stopped.
		if (Control.MouseButtons == MouseButtons.None)
		{
			dragLabel.Visible = false;
			autoSaveTimer.Stop();
		}
	}
	void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
	{
		// Moves and refreshes the label while the drag passes over the form.
		UpdateDragLabel();
	}
	
	#endregion
	#region "Back Forward History"
	
	/// <summary>
	/// Visiting a node after going back drops all forward entries. For example, with [A,B,C] at
	/// depth 0, pushing D removes two entries from index 1, giving [A,D] at depth 1.
	/// </summary>
	void PushHistory(RadTreeNode tNode)
	{
		
		//remove all records after index not required
		if (expandedNodes.Count > 0)
		{
			if (currentDepth < expandedNodes.Count - 1 && currentDepth >= 0)
			{
				expandedNodes.RemoveRange(currentDepth + 1, (expandedNodes.Count - (currentDepth + 1)));
			}
		}
		
		expandedNodes.Add(tNode);
		currentDepth = expandedNodes.Count - 1;
		
		forwardButton.Enabled = false;
		backButton.Enabled = true;
	
	}
	/// <summary>
	/// Depth resets to 0 and both buttons are disabled until a node is pushed.
	/// </summary>
	public void ClearHistory()
	{
		expandedNodes.Clear();
		currentDepth = 0;
		forwardButton.Enabled = false;
		backButton.Enabled = false;
	}
	/// <summary>
	/// The button's Tag picks the direction: "Back" moves one step back and any other tag moves
	/// forward. The depth is then clamped to the list's range, and the button for an end that has
	/// been reached is disabled. For example, with three entries at depth 1, going forward reaches
	/// depth 2 and disables forward.
	/// </summary>
	void GoBackOrForward(object sender, System.EventArgs e)
	{
		backButton.Enabled = true;
		forwardButton.Enabled = true;
		string tagName = ValueConverter.ToText(((RadButton)sender).Tag);
		RadTreeNode finalNode = null;
		if (tagName == "Back")
		{
			currentDepth -= 1;
		}
		else
		{
			currentDepth += 1;
			
		}
		if (currentDepth >= expandedNodes.Count - 1)
		{
			currentDepth = expandedNodes.Count - 1;
			forwardButton.Enabled = false;
		}
		if (currentDepth <= 0)
		{
			currentDepth = 0;
			backButton.Enabled = false;
		}
		
		finalNode = expandedNodes[currentDepth];
		isSaving = true;
		if (finalNode != null)
		{
			NavigateToNode(finalNode);
		}
		
	}
	#endregion
	
	
}
