/*
 * Maintains a tree of tuple nodes and the DataSource rows behind it: it copies or deletes the
 * current node, renumbers the siblings after it, and rebuilds the selector trees and the fact
 * grid. A copy runs DuplicateSelected, then AddFactCopy, then InsertCopy and CloneNodeTree, then
 * ShiftOrdinals(1) and CollectNodeRows. A delete runs ShiftOrdinals(-1) and then RemoveNode.
 * CurrentNode is shared state read by ShiftOrdinals, InsertCopy and CloneNodeTree, so it must
 * still be the source node until AddFactCopy moves it to the copy. Each edit first detaches
 * MainGrid's data source and finishes with RecreateGrid, which rebuilds the fact view before it
 * creates a fresh grid.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlsaVel;
using Telerik.WinControls;
using Telerik.WinControls.UI;

#endregion

public sealed partial class MainForm3 : RadForm
{
    /// <summary>
    /// Moves every later sibling of CurrentNode by offset positions. The siblings are rows on the
    /// same level, with SortOrder above the node's index, the same role code as its root and a
    /// NodePath under the same parent. Each row's SortOrder and the last segment of its NodePath
    /// are updated, and its descendants are renamed to match. Example: parent path "1.2", sibling
    /// "1.2.4" with SortOrder 4 and offset 1 becomes SortOrder 5 with path "1.2.5".
    /// </summary>
    public void ShiftOrdinals(int offset)
    {
        // The node path must contain a dot. Cutting at the last dot gives the parent path, which
        // the LIKE filter uses to keep the search under the same parent.
        string strParentTag = GetNodePath(CurrentNode);
        strParentTag = strParentTag.Substring(0, strParentTag.LastIndexOf("."));

        DataTable dt = DataSource;
        DataRow[] drCollection =
            dt.Select("Level = " + CurrentNode.Level + " AND SortOrder > " + CurrentNode.Index +
                      " AND RoleCode = '" + SqlEscaper.Escape(GetNodeSegment2(CurrentNode.RootNode.Name)) +
                      "' AND NodePath LIKE '" + SqlEscaper.Escape(strParentTag) + ".%" +
                      StringResolver.ResolveString(-1195689280));

        for (int i = 0; i < drCollection.Length; i++)
        {
            drCollection[i].BeginEdit();
            // SortOrder is written first because the new path below is built from the updated
            // value.
            drCollection[i]["SortOrder"] = ValueConverter.ToInteger(drCollection[i]["SortOrder"]) + offset;

            string strNodeTag = ValueConverter.ToText(drCollection[i]["NodePath"]);

            // Only the last segment is replaced, so "1.2.4" turns into "1.2." plus the new
            // SortOrder.
            strNodeTag = strNodeTag.Substring(0, strNodeTag.LastIndexOf(".")) + "." +
                         ValueConverter.ToInteger(drCollection[i]["SortOrder"]);

            // The row's NodePath still holds the old path here, and it serves as the prefix to
            // rewrite in the row and its descendants.
            RenameHierarchy(drCollection[i], ValueConverter.ToText(drCollection[i]["NodePath"]), strNodeTag);
            drCollection[i].EndEdit();
        }
    }


    /// <summary>
    /// Rewrites the NodePath of drNode from oldTag to newTag and then recurses into related rows
    /// from the same table. Recursion stops at any row whose path is neither oldTag nor below it.
    /// </summary>
    private void RenameHierarchy(DataRow drNode, string oldTag, string newTag)
    {
        // An exact match is the row being renamed itself. ShiftOrdinals has already opened an edit
        // on it, so no BeginEdit is needed here.
        if (ValueConverter.ToText(drNode["NodePath"]) == oldTag)
        {
            drNode["NodePath"] = newTag;
        }
        else if (ValueConverter.ToText(drNode["NodePath"]).StartsWith(oldTag + "."))
        {
            drNode.BeginEdit();
            drNode["NodePath"] = newTag + "." +
                                ValueConverter.ToText(drNode["NodePath"]).Substring(
                                    oldTag.Length + 1);
            drNode.EndEdit();
        }
        else
        {
            return;
        }

        // The related rows are found with a filter built from this row's value in the column named
        // by the resolved string. Each result goes through the same prefix test before it is
        // changed.
        DataRow[] drCollection = drNode.Table.Select(StringResolver.ResolveString(-1195675331) + drNode[StringResolver.ResolveString(-1195682983)]);

        if (drCollection.Length > 0)
        {
            for (int i = 0; i < drCollection.Length; i++)
            {
                RenameHierarchy(drCollection[i], oldTag, newTag);
            }
        }
    }

    /// <summary>
    /// Runs each BaseTable row through a chain of three lookups. The first matches on Category in
    /// the dimension table, the second on Element in DataSource, and the third on element, Prefix
    /// and label role. Each step runs only if the previous one found a row. On a full match, the
    /// row gets the matched row's key value, and it is flagged deleted when its breadcrumb labels
    /// pass the TargetRoles filter.
    /// </summary>
    private void ResolveValidations()
    {
        // Load mode suspends notifications, index upkeep and constraint checks while many rows are
        // written in the loop.
        BaseTable.BeginLoadData();

        for (int i = 0; i < BaseTable.Rows.Count; i++)
        {
            DataRow dr = BaseTable.Rows[i];

            DataRow drE = Owner.FindFirstRow(Owner.GetDimensionTable(),
                                             "Category = '" + ValueConverter.ToText(dr["Category"]) +
                                             StringResolver.ResolveString(-1195684506) +
                                             ValueConverter.ToText(dr[StringResolver.ResolveString(-1195675116)]) +
                                             StringResolver.ResolveString(-1195684526));
            if (drE != null)
            {
                // drE is reused for each step. From here on it holds the dimension row, whose
                // Category is the element id looked up next.
                string strItemId = ValueConverter.ToText(drE["Category"]);

                drE = Owner.FindFirstRow(DataSource,
                                         "Element = '" + strItemId + StringResolver.ResolveString(-1195684526));

                if (drE != null)
                {
                    drE = Owner.FindFirstRow(DataSource,
                                             "Element = '" +
                                             ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]) +
                                             "' AND Prefix = '" +
                                             ValueConverter.ToText(drE[StringResolver.ResolveString(-1195703925)]) +
                                             "' AND LabelRole = '" +
                                             ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)]) +
                                             StringResolver.ResolveString(-1195674653));

                    if (drE != null)
                    {
                        dr.BeginEdit();
                        dr[StringResolver.ResolveString(-1195682983)] = drE[StringResolver.ResolveString(-1195682983)];

                        // Spaces and '>' are trimmed only at the ends, so inner labels keep their
                        // spaces. Example: " A > B >" gives "A " and " B".
                        string[] labels = ValueConverter.ToText(dr["Breadcrumb"]).Trim(new[] {' ', '>'}).Split('>');

                        if (Owner.MatchesFilterList(labels, ValueConverter.ToText(drE["TargetRoles"])))
                        {
                            dr["IsDeleted"] = 1;
                        }
                    }
                }
            }
        }

        BaseTable.EndLoadData();
        // AcceptChanges marks every edited row unchanged, which also ends the edits opened with
        // BeginEdit in the loop. Later code therefore cannot tell these rows apart by RowState.
        BaseTable.AcceptChanges();
    }


    /// <summary>
    /// Rebuilds the unit tree and ElementItems from scratch. "pure" and "shares" are fixed
    /// top-level entries. Every other CodeList row goes under "Compound units" when IsCompound is
    /// set and under "Currencies" otherwise. The code matching DefaultCode is selected and gets the
    /// second image.
    /// </summary>
    public void RebuildElementTree()
    {
        // Each rebuild here is wrapped between ToggleSelectionHandlers(true, tree) and
        // ToggleSelectionHandlers(false, tree). Those two calls must stay paired around any change
        // to the tree's nodes.
        ToggleSelectionHandlers(true, ElementTree);

        ElementItems = new List<IPropertyListItem>();
        ElementTree.Nodes.Clear();

        RadTreeNode nodeConcepts = new RadTreeNode("pure");
        nodeConcepts.Name = "pure";
        nodeConcepts.Image = TreeImages.Images[0];
        ElementTree.Nodes.Add(nodeConcepts);
        ElementItems.Add(new PropertyItem(nodeConcepts.Text, nodeConcepts.Name));

        nodeConcepts = new RadTreeNode("shares");
        nodeConcepts.Name = "shares";
        nodeConcepts.Image = TreeImages.Images[0];
        ElementTree.Nodes.Add(nodeConcepts);
        ElementItems.Add(new PropertyItem(nodeConcepts.Text, nodeConcepts.Name));

        // The two group nodes get no image and no PropertyItem, so they cannot be picked from the
        // item list.
        RadTreeNode nodeSecondLevel = new RadTreeNode("Currencies");
        nodeSecondLevel.Name = "Currencies";
        ElementTree.Nodes.Add(nodeSecondLevel);

        RadTreeNode nodeThirdLevel = new RadTreeNode("Compound units");
        nodeThirdLevel.Name = "Compound units";
        ElementTree.Nodes.Add(nodeThirdLevel);

        for (int i = 0; i < CodeList.Rows.Count; i++)
        {
            DataRow dr = CodeList.Rows[i];

            // IDs matching "pure" or "shares" in any letter case are skipped, because both already
            // exist as fixed nodes.
            if (ValueConverter.ToText(dr["ID"]).ToLower() ==
                "pure".ToLower() ||
                ValueConverter.ToText(dr["ID"]).ToLower() ==
                "shares".ToLower())
            {
                continue;
            }

            nodeConcepts = new RadTreeNode(ValueConverter.ToText(dr["Description"]));
            nodeConcepts.Name = ValueConverter.ToText(dr["ID"]);
            nodeConcepts.Image = TreeImages.Images[0];

            if (ValueConverter.ToBoolean(dr["IsCompound"]))
            {
                nodeThirdLevel.Nodes.Add(nodeConcepts);
            }
            else
            {
                nodeSecondLevel.Nodes.Add(nodeConcepts);
            }

            // This comparison is case-sensitive, unlike the skip test above.
            if (ValueConverter.ToText(dr["ID"]) == DefaultCode)
            {
                nodeConcepts.Selected = true;
                nodeConcepts.Image = TreeImages.Images[1];
            }

            ElementItems.Add(new PropertyItem(nodeConcepts.Text, nodeConcepts.Name));
        }

        ElementTree.ExpandAll();

        ToggleSelectionHandlers(false, ElementTree);
    }

    /// <summary>
    /// Fills the context tree with one flat node per ChildTable row, using PeriodLabel as text and
    /// PeriodID as name. When rows exist, the first node is selected; an empty table leaves the
    /// tree empty with nothing selected.
    /// </summary>
    public void RebuildContextTree()
    {
        ToggleSelectionHandlers(true, ContextTree);
        ContextTree.Nodes.Clear();
        ContextItems = new List<IPropertyListItem>();

        for (int i = 0; i < ChildTable.Rows.Count; i++)
        {
            RadTreeNode drNew = new RadTreeNode();
            DataRow drAdd = ChildTable.Rows[i];

            drNew.Text = ValueConverter.ToText(drAdd["PeriodLabel"]);
            drNew.Name = ValueConverter.ToText(drAdd["PeriodID"]);
            drNew.Image = TreeImages.Images[0];
            ContextTree.Nodes.Add(drNew);

            ContextItems.Add(new PropertyItem(drNew.Text, drNew.Name));
        }

        if (ContextTree.Nodes.Count > 0)
        {
            ContextTree.SelectedNode = ContextTree.Nodes[0];
            ContextTree.SelectedNode.Image = TreeImages.Images[1];
        }

        ContextTree.ExpandAll();
        ToggleSelectionHandlers(false, ContextTree);
    }

    /// <summary>
    /// Fills the period tree from DetailTable, using Description as text and Decimals as name. Any
    /// node whose Decimals equals DefaultLength is selected and gets the second image.
    /// </summary>
    public void RebuildPeriodTree()
    {
        ToggleSelectionHandlers(true, PeriodTree);
        PeriodTree.Nodes.Clear();
        PeriodItems = new List<IPropertyListItem>();

        for (int i = 0; i < DetailTable.Rows.Count; i++)
        {
            RadTreeNode drNew = new RadTreeNode();
            DataRow drAdd = DetailTable.Rows[i];

            drNew.Text = ValueConverter.ToText(drAdd["Description"]);
            drNew.Name = ValueConverter.ToText(drAdd["Decimals"]);
            drNew.Image = TreeImages.Images[0];
            PeriodTree.Nodes.Add(drNew);

            PeriodItems.Add(new PropertyItem(drNew.Text, drNew.Name));

            if (ValueConverter.ToInteger(drAdd["Decimals"]) == DefaultLength)
            {
                drNew.Selected = true;
                drNew.Image = TreeImages.Images[1];
            }
        }

        PeriodTree.ExpandAll();

        ToggleSelectionHandlers(false, PeriodTree);
    }

    /// <summary>
    /// Binds ScopeDropDown to DropDownTable and preselects the entry whose name matches the first
    /// MasterTable row, ignoring case. It then rebuilds UnitTree from the same table and selects
    /// the node whose Multiplier is 1. MasterTable must hold at least one row.
    /// </summary>
    public void RebuildScopeTree()
    {
        ScopeDropDown.DisplayMember = "Name";
        ScopeDropDown.ValueMember = "Multiplier";

        ScopeDropDown.DataSource = DropDownTable;

        RadListDataItem item = ScopeDropDown.FindItemExact(
            ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195703034)]), false);

        if (item != null)
        {
            item.Selected = true;
        }

        ToggleSelectionHandlers(true, UnitTree);
        UnitTree.Nodes.Clear();
        UnitItems = new List<IPropertyListItem>();

        for (int i = 0; i < DropDownTable.Rows.Count; i++)
        {
            RadTreeNode drNew = new RadTreeNode();
            DataRow drAdd = DropDownTable.Rows[i];

            drNew.Text = ValueConverter.ToText(drAdd["Name"]);
            drNew.Name = ValueConverter.ToText(drAdd["Multiplier"]);
            drNew.Image = TreeImages.Images[0];
            UnitTree.Nodes.Add(drNew);

            UnitItems.Add(new PropertyItem(drNew.Text, drNew.Name));

            if (ValueConverter.ToInteger(drAdd["Multiplier"]) == 1)
            {
                drNew.Selected = true;
                drNew.Image = TreeImages.Images[1];
            }
        }

        UnitTree.ExpandAll();

        ToggleSelectionHandlers(false, UnitTree);
    }

    /// <summary>
    /// Clones the subtree of CurrentNode with its tags rewritten to newTag and inserts the clone
    /// right after CurrentNode. With a null parentNode, CurrentNode must itself have a parent.
    /// </summary>
    private RadTreeNode InsertCopy(string newTag, RadTreeNode parentNode)
    {
        RadTreeNode drNew = CloneNodeTree(CurrentNode, newTag);

        if (parentNode != null)
        {
            parentNode.Nodes.Insert(CurrentNode.Index + 1, drNew);
        }
        else
        {
            CurrentNode.Parent.Nodes.Insert(CurrentNode.Index + 1, drNew);
        }

        return drNew;
    }

    /// <summary>
    /// Copies the text, name, image and tag of source into a new node. In the tag, the text of
    /// CurrentNode's tag is replaced by newTag, so a tag that begins with the current node's tag
    /// gets newTag in its place. Which children are copied depends on the tests below.
    /// </summary>
    private RadTreeNode CloneNodeTree(RadTreeNode source, string newTag)
    {
        RadTreeNode drTo = new RadTreeNode();
        drTo.Text = source.Text;
        drTo.Name = source.Name;
        drTo.ImageIndex = source.ImageIndex;
        drTo.Tag = ValueConverter.ToText(source.Tag).Replace(ValueConverter.ToText(CurrentNode.Tag), newTag);

        for (int i = 0; i < source.Nodes.Count; i++)
        {
            RadTreeNode drAdd = null;

            // Children that have children of their own and segment 7 equal to 0 are cloned with
            // CurrentNode temporarily set to that child. Inside that subtree, the tag text being
            // replaced is the child's own tag. CurrentNode is restored right after.
            if (source.Nodes[i].Nodes.Count > 0 && GetNodeSegment7(source.Nodes[i].Name) == 0)
            {
                RadTreeNode drCopy = CurrentNode;
                CurrentNode = source.Nodes[i];
                drAdd = CloneNodeTree(source.Nodes[i], newTag);
                CurrentNode = drCopy;
            }
            else if (IsTopLevel(source.Nodes[i]) || source == CurrentNode)
            {
                drAdd = CloneNodeTree(source.Nodes[i], newTag);
            }

            if (drAdd != null)
            {
                // A cloned leaf whose segment 7 is 1 is dropped. It is kept if it has children.
                if (GetNodeSegment7(drAdd.Name) != 1 || drAdd.Nodes.Count != 0)
                {
                    drTo.Nodes.Add(drAdd);
                }
            }
        }

        return drTo;
    }

    /// <summary>
    /// Returns true only when the tag's last '&gt;'-separated part has "Copy 1" before its first
    /// ':'. Example: "A:x&gt;Copy 1:y" gives "Copy 1", so the result is true. A tag without ':' in
    /// that part makes Substring throw.
    /// </summary>
    private bool IsTopLevel(RadTreeNode node)
    {
        if (node == null)
        {
            return false;
        }

        string strLoc = ValueConverter.ToText(node.Tag);

        if (strLoc.Contains(">"))
        {
            strLoc = strLoc.Substring(strLoc.LastIndexOf(">") + 1);
        }

        strLoc = strLoc.Substring(0, strLoc.IndexOf(":"));

        if (strLoc == "Copy 1")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes the node's tree entry together with every DataSource row whose TuplePath equals the
    /// tag of the node or any of its descendants.
    /// </summary>
    public void RemoveNode(RadTreeNode node)
    {
        CollectedKeys = string.Empty;
        CollectKeys(node);

        // CollectKeys writes each tag as ",tag,", so adjacent entries form ",,". Example: tags a
        // and b give ",a,,b,", which becomes ",a,b,", then "a,b", then "'a','b'".
        while (CollectedKeys.Contains(",,"))
        {
            CollectedKeys = CollectedKeys.Replace(",,", ",");
        }

        CollectedKeys = (string.Empty + CollectedKeys.Trim(new[] {','}));
        CollectedKeys = "'" + CollectedKeys.Replace(",", "','") + "'";

        // "''" means no non-empty tag was collected, so the table filtering is skipped. The tree
        // node is still removed.
        if (CollectedKeys != "''")
        {
            DataSource.BeginLoadData();

            // The filtered view is copied to a new table. DataSource is then cleared and refilled
            // by Merge, and the filter is reset so later views see all rows.
            DataSource.DefaultView.RowFilter = "TuplePath NOT IN (" + CollectedKeys + ")";
            DataTable dt = DataSource.DefaultView.ToTable();
            DataSource.Clear();
            DataSource.Merge(dt);
            DataSource.DefaultView.RowFilter = string.Empty;
            DataSource.EndLoadData();
        }


        node.Parent.Nodes.Remove(node);
    }

    /// <summary>
    /// Appends the tag of node and every descendant, depth first. The ",tag," containment test
    /// keeps duplicates out.
    /// </summary>
    private void CollectKeys(RadTreeNode node)
    {
        if (! CollectedKeys.Contains("," + ValueConverter.ToText(node.Tag) + ","))
        {
            CollectedKeys = CollectedKeys + "," + ValueConverter.ToText(node.Tag) + ",";
        }

        for (int i = 0; i < node.Nodes.Count; i++)
        {
            CollectKeys(node.Nodes[i]);
        }
    }

    /// <summary>
    /// Returns the next free copy label for reportId, optionally limited to rows under parentTag.
    /// The number is the highest "Copy n" found plus one, starting from 1. With no matching rows
    /// the result is "Copy 2". Example: labels "Copy 1" and "Copy 3" give "Copy 4".
    /// </summary>
    private string NextSuffix(string reportId, string parentTag)
    {
        DataRow[] drCollection = new DataRow[0];

        if (parentTag == string.Empty)
        {
            drCollection = DataSource.Select("Element = '" + SqlEscaper.Escape(reportId) + "'");
        }
        else
        {
            drCollection = DataSource.Select("Element = '" + SqlEscaper.Escape(reportId) + "' AND TuplePath LIKE '" +
                                             SqlEscaper.Escape(parentTag) +
                                             StringResolver.ResolveString(-1195688992));
        }

        int intMaxIndex = 1;

        for (int i = 0; i < drCollection.Length; i++)
        {
            string strCheckLast = ExtractNodeLabel(ValueConverter.ToText(drCollection[i]["TuplePath"]), reportId);
            strCheckLast = strCheckLast.Replace("Copy", string.Empty).Trim();

            if (ValueConverter.ToInteger(strCheckLast) > intMaxIndex)
            {
                intMaxIndex = ValueConverter.ToInteger(strCheckLast);
            }
        }

        return "Copy " + (intMaxIndex + 1);
    }

    /// <summary>
    /// Opens the spreadsheet editor for CurrentNode. The form is created once and reused. A new
    /// form is shown with Show(), while an existing one reloads its sheet and is made visible
    /// again.
    /// </summary>
    private void OpenEditor(object sender, EventArgs e)
    {
        Cursor = Cursors.WaitCursor;

        bool boolOpen = false;

        if (PropertyEditor == null)
        {
            PropertyEditor = new SpreadsheetForm(SpreadsheetForm.FormMode.MetricsDefinition, this, CurrentUser);
        }
        else
        {
            boolOpen = true;
        }

        PropertyEditor.ItemCode = GetNodeSegment0(CurrentNode.Name);
        PropertyEditor.ReportTitle = CurrentNode.Text;

        // SubFilter is the tag up to its last '>'. Example: "A>B>C" gives "A>B". A tag without '>'
        // gives an empty filter.
        string strSub = ValueConverter.ToText(CurrentNode.Tag);

        if (strSub.Contains(">"))
        {
            strSub = strSub.Substring(0, strSub.LastIndexOf(">"));
        }
        else
        {
            strSub = string.Empty;
        }

        PropertyEditor.SubFilter = strSub;

        if (boolOpen)
        {
            PropertyEditor.ShowItemSheet();

            PropertyEditor.Visible = true;
        }
        else
        {
            PropertyEditor.Show();
        }

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Makes as many copies of CurrentNode as the clicked menu item's Tag states. A Tag of zero or
    /// less makes no copies, but the grid is still rebuilt.
    /// </summary>
    private void DuplicateSelected(object sender, EventArgs e)
    {
        if ( ! OpenItem.Enabled)
        {
            return;
        }

        RadMenuItem ins = (RadMenuItem) sender;

        int intCount = ValueConverter.ToInteger(ins.Tag);

        Cursor = Cursors.WaitCursor;

        // The grid is detached before bulk edits so it does not react to each row change.
        // RecreateGrid later replaces it entirely.
        MainGrid.DataSource = null;

        DataSource.BeginLoadData();

        for (int i = 0; i < intCount; i++)
        {
            string strSub = ValueConverter.ToText(CurrentNode.Tag);

            if (strSub.Contains(">"))
            {
                strSub = strSub.Substring(0, strSub.LastIndexOf(">"));
            }
            else
            {
                strSub = string.Empty;
            }

            // Only the "label:code" part of the tag is swapped for the next free "Copy n:code", so
            // the parent part of the tag stays unchanged.
            string oldNodeTag = ExtractNodeLabel(ValueConverter.ToText(CurrentNode.Tag),
                                                 GetNodeSegment0(CurrentNode.Name)) +
                                ":" + GetNodeSegment0(CurrentNode.Name);

            string newNodeTag = ValueConverter.ToText(CurrentNode.Tag).Replace(oldNodeTag,
                                                                                  NextSuffix(
                                                                                      GetNodeSegment0(
                                                                                          CurrentNode.Name),
                                                                                      strSub) + ":" +
                                                                                  GetNodeSegment0(
                                                                                      CurrentNode.Name));


            // AddFactCopy moves CurrentNode to the new copy. The next pass therefore duplicates
            // that copy and inserts after it.
            AddFactCopy(newNodeTag);
        }

        DataSource.EndLoadData();

        RecreateGrid();
        ExpandAndSelectGridRow();

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Inserts the tree copy, shifts later siblings up by one, and adds rows for the copy under the
    /// DataSource row of its parent. The row for the parent's path must exist. The shift runs
    /// before CurrentNode moves, because its filter uses CurrentNode's level and index.
    /// </summary>
    public void AddFactCopy(string newTag)
    {
        RadTreeNode drNew = InsertCopy(newTag, null);

        ShiftOrdinals(1);

        DataRow drCC = FindRow(DataSource, "NodePath = '" + GetNodePath(drNew.Parent) + "'");

        CollectNodeRows(drNew, ValueConverter.ToInteger(drCC[StringResolver.ResolveString(-1195682983)]),
                        GetNodeSegment2(drNew.RootNode.Name), DataSource, false);

        CurrentNode = drNew;
    }

    /// <summary>
    /// Deletes CurrentNode along with its rows. ShiftOrdinals runs first, while the node is still
    /// in the tree and its index still points to the gap that later siblings must close.
    /// </summary>
    private void DeleteSelected(object sender, EventArgs e)
    {
        Cursor = Cursors.WaitCursor;

        ClearHistory();

        MainGrid.DataSource = null;

        ShiftOrdinals(-1);

        RemoveNode(CurrentNode);

        Cursor = Cursors.WaitCursor;

        RecreateGrid();
        ExpandAndSelectGridRow();

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// The LayoutUpdated handler is wired here and again in RecreateGrid, because each recreated
    /// grid is a new control.
    /// </summary>
    private void InitializeGrid()
    {
        MainGrid.TableElement.LayoutUpdated += RestoreScrollPosition;

        ConfigureResultsGrid();
        ConfigureSummaryGrid();
    }

    /// <summary>
    /// Rebuilds WorkingDataSet, whose table holds the selected report's rows and has a parent-child
    /// relation named "Hierarchy". Any previous set is taken apart first. AcceptChanges, then the
    /// relation, its constraint, the other constraints and the primary key are removed before the
    /// tables are cleared and the set is disposed.
    /// </summary>
    private void BuildFactView()
    {
        if (ColumnMap != null)
        {
            ColumnMap.AcceptChanges();
            WorkingDataSet.Relations.Clear();
            ColumnMap.Constraints.Remove("Hierarchy");
            ColumnMap.Constraints.Clear();
            ColumnMap.PrimaryKey = null;
            WorkingDataSet.Tables.Clear();
            WorkingDataSet.Dispose();
        }

        WorkingDataSet = new DataSet();

        // Clone copies only the schema. Rows are imported below.
        ColumnMap = DataSource.Clone();
        ColumnMap.TableName = "tblNodes";
        ColumnMap.PrimaryKey = new[] {ColumnMap.Columns[StringResolver.ResolveString(-1195682983)]};

        string strReportId = string.Empty;

        // The report id comes from the selected navigation node when it is a root, and otherwise
        // from its root.
        if (NavigationTree.SelectedNode.Parent == null)
        {
            strReportId = GetNodeSegment2(NavigationTree.SelectedNode.Name);
        }
        else
        {
            strReportId = GetNodeSegment2(NavigationTree.SelectedNode.RootNode.Name);
        }

        // FindRows matches against ColumnView's sort key. Imported rows must have unique values in
        // the primary-key column.
        DataRowView[] drvCollection = ColumnView.FindRows(strReportId);

        for (int i = 0; i < drvCollection.Length; i++)
        {
            ColumnMap.ImportRow(drvCollection[i].Row);
        }

        DetailsByCode = new DataView(ColumnMap);
        DetailsByCode.Sort = "TotalNo";

        DetailsByGroup = new DataView(ColumnMap);
        DetailsByGroup.Sort = "CalcParentNo";

        DetailsByParent = new DataView(ColumnMap);
        DetailsByParent.Sort = "CalcNo";

        WorkingDataSet.Tables.Add(ColumnMap);
        // Adding the relation also adds constraints by default, named after the relation. Every
        // non-null Parent value must match an imported row's key.
        WorkingDataSet.Relations.Add(new DataRelation("Hierarchy",
                                                      ColumnMap.Columns[StringResolver.ResolveString(-1195682983)],
                                                      ColumnMap.Columns["Parent"]));
    }

    /// <summary>
    /// Replaces MainGrid with a new grid over a freshly built fact view. Removing and disposing the
    /// old grid are each wrapped in an empty catch, so the method also runs when no grid exists
    /// yet.
    /// </summary>
    public void RecreateGrid()
    {
        try
        {
            GridPanel.Controls.Remove(MainGrid);
        }
        catch
        {
            // do nothing
        }

        try
        {
            MainGrid.Dispose();
            MainGrid = null;
        }
        catch
        {
        }

        BuildFactView();

        MainGrid = new RadGridView();
        MainGrid.BackColor = Color.FromArgb(233, 240, 249);
        MainGrid.Cursor = Cursors.Default;

        MainGrid.Dock = DockStyle.Fill;
        MainGrid.Font = new Font("Segoe UI", 8.25F);
        MainGrid.ForeColor = Color.Black;
        MainGrid.ImeMode = ImeMode.NoControl;
        MainGrid.Location = new Point(0, 0);
        MainGrid.MasterTemplate.AllowAddNewRow = false;
        MainGrid.MasterTemplate.AllowDragToGroup = false;
        MainGrid.MasterTemplate.AllowColumnReorder = false;
        MainGrid.MasterTemplate.EnableFiltering = true;
        MainGrid.MasterTemplate.Templates.AddRange(new GridViewTemplate[] {ChildTemplate});
        MainGrid.Name = "radGridView3";
        MainGrid.RightToLeft = RightToLeft.No;
        MainGrid.RootElement.ForeColor = Color.Black;
        MainGrid.ShowGroupPanel = false;
        MainGrid.Size = new Size(643, 584);
        MainGrid.TabIndex = 0;
        MainGrid.Text = "Enter Text See Help";

        MainGrid.CellBeginEdit += OnCellEditing;
        MainGrid.CellEndEdit += HandleCellEdited;
        MainGrid.CellFormatting += FormatCell2;
        MainGrid.EditorRequired += OnEditorRequired;
        MainGrid.RowFormatting += ApplyRowColors;

        MainGrid.CellDoubleClick += OnNameCellClick;
        MainGrid.ViewCellFormatting += FormatCell;

        MainGrid.ContextMenuOpening += OnContextMenuOpening;
        MainGrid.ToolTipTextNeeded += OnToolTipNeeded;

        MainGrid.TableElement.LayoutUpdated += RestoreScrollPosition;

        GridPanel.Controls.Add(MainGrid);
        // Index 0 puts the new grid at the front of the panel's z-order, which gives it the fill
        // area.
        GridPanel.Controls.SetChildIndex(MainGrid, 0);

        // The results layout is applied only after the grid is in the panel and BuildFactView has
        // rebuilt the data it uses.
        ConfigureResultsGrid();
    }
}
