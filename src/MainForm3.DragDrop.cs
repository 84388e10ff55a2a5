/*
 * Turns drags from several concept trees onto a spreadsheet into fact mappings, and shows the
 * details of whichever cell or tree node is selected. A left press on a leaf or concept node sets
 * Navigator and starts a drag timer. The spreadsheet's drop handler then calls
 * ApplyPendingChanges, which uses Navigator to choose a path. Mapped cells carry a Hashtable Tag
 * that SetCellFact fills and ClearSelectedCells/ClearCellFact undo, while DataSource and
 * DetailTable2 are updated to match. ShowActiveCellDetails and BuildElementDefinition read the tag
 * and fact rows back into the property editors and description box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using AlsaVel;
using System.Drawing;

using System.Drawing.Printing;
using System.Drawing.Imaging;
using PropertyItem = AlsaVel.PropertyItem;
using Telerik.WinControls.Data;

public sealed partial class MainForm3 : Telerik.WinControls.UI.RadForm
{
    /// <summary>
    /// Compares the value's string form against four resolved strings in turn; the first match
    /// wins, and any other text falls through to General.
    /// </summary>
    private ReportFactory.ReportType ParseReportType(object value)
    {
        if (value.ToString() == StringResolver.ResolveString(-1195701546))
        {
            return ReportFactory.ReportType.BalanceSheet;
        }
        else if (value.ToString() == StringResolver.ResolveString(-1195688099))
        {
            return ReportFactory.ReportType.PL;
        }
        else if (value.ToString() == StringResolver.ResolveString(-1195701701))
        {
            return ReportFactory.ReportType.CostAudit;
        }
        else if (value.ToString() == StringResolver.ResolveString(-1195701726))
        {
            return ReportFactory.ReportType.CostCompliance;
        }
        else
        {
            return ReportFactory.ReportType.General;
        }
    }

    /// <summary>
    /// Accepts every drag as a move and makes the cell under the cursor active, so the cell that
    /// will take the drop follows the pointer.
    /// </summary>
    private void OnSpreadDragEnter(object sender, DragEventArgs e)
    {
        UpdateDragLabel();

        e.Effect = DragDropEffects.Move;

        Cell cell = GetCellUnderCursor();

        if (cell != null)
        {
            spreadSheet.ActiveSheet.SetActiveCell(cell.Row.Index, cell.Column.Index, false);
        }
    }

    /// <summary>
    /// A non-empty ValidationMessage means the drop is refused and nothing is changed. Otherwise
    /// the form is marked dirty and a wait cursor is shown while the mapping is applied.
    /// </summary>
    private void OnSpreadDragDrop(object sender, DragEventArgs e)
    {
        if (ValidationMessage == string.Empty)
        {
            IsDirty2 = true;
            this.Cursor = Cursors.WaitCursor;

            ApplyPendingChanges();

            this.Cursor = Cursors.Default;
        }
    }

    private void OnSpreadEnterCell(object sender, EnterCellEventArgs e)
    {
        ShowActiveCellDetails();
    }

    /// <summary>
    /// Rebuilds the property editor's object from scratch each time. A cell with no Hashtable tag,
    /// or whose tag points to no fact-table row, shows an empty FieldInfo.
    /// </summary>
    private void ShowActiveCellDetails()
    {
        Cell cell = spreadSheet.ActiveSheet.ActiveCell;
        if (cell == null)
        {
            return;
        }
        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
        SelectedField = new FieldInfo();
        if (tag != null)
        {
            // The tag stores the fact-table key as text, so it is converted to an integer before
            // the primary-key Find.
            DataRow element = Owner.GetFactTable().Rows.Find(ValueConverter.ToInteger(tag[StringResolver.ResolveString(-1195690631)]));
            if (element != null)
            {
                SelectedField.ID = ValueConverter.ToText(tag[StringResolver.ResolveString(-1195688124)]);
                SelectedField.ElementName = ValueConverter.ToText(element[StringResolver.ResolveString(-1195682961)]);
                SelectedField.Location = BuildCellKey(cell, spreadSheet.ActiveSheet.SheetName);
                SelectedField.DisplayName = ValueConverter.ToText(element[StringResolver.ResolveString(-1195685930)]);

                // Each of the four lookups below uses its own table and tag entry. A missing row
                // gives an empty name/key PropertyItem pair instead of leaving the property null.
                DataRow row = ChildTable.Rows.Find(ValueConverter.ToText(tag[StringResolver.ResolveString(-1195683505)]));
                if (row != null)
                {
                    // PropertyItem pairs the looked-up row's display text with the raw key from
                    // the tag, so the editor shows the name and keeps the key.
                    SelectedField.Period = new PropertyItem(ValueConverter.ToText(row[StringResolver.ResolveString(-1195704153)]), ValueConverter.ToText(tag[StringResolver.ResolveString(-1195683505)]));
                }
                else
                {
                    SelectedField.Period = new PropertyItem(string.Empty, string.Empty);
                }

                row = CodeList.Rows.Find(ValueConverter.ToText(tag[StringResolver.ResolveString(-1195686861)]));
                if (row != null)
                {
                    SelectedField.Unit = new PropertyItem(ValueConverter.ToText(row[StringResolver.ResolveString(-1195673101)]), ValueConverter.ToText(tag[StringResolver.ResolveString(-1195686861)]));
                }
                else
                {
                    SelectedField.Unit = new PropertyItem(string.Empty, string.Empty);
                }

                row = DetailTable.Rows.Find(ValueConverter.ToInteger(tag[StringResolver.ResolveString(-1195686870)]));
                if (row != null)
                {
                    SelectedField.Precision = new PropertyItem(ValueConverter.ToText(row[StringResolver.ResolveString(-1195673135)]), ValueConverter.ToText(tag[StringResolver.ResolveString(-1195686870)]));
                }
                else
                {
                    SelectedField.Precision = new PropertyItem(string.Empty, string.Empty);
                }

                row = DropDownTable.Rows.Find(ValueConverter.ToInteger(tag[StringResolver.ResolveString(-1195702782)]));
                if (row != null)
                {
                    SelectedField.Scale = new PropertyItem(ValueConverter.ToText(row[StringResolver.ResolveString(-1195703970)]), ValueConverter.ToText(tag[StringResolver.ResolveString(-1195702782)]));
                }
                else
                {
                    SelectedField.Scale = new PropertyItem(string.Empty, string.Empty);
                }
                
                // The four choice lists are attached as they stand, so the editor's drop-downs
                // offer the same items as the side trees.
                SelectedField.PeriodList = ContextItems;
                SelectedField.UnitList = ElementItems;
                SelectedField.PrecisionList = PeriodItems;
                SelectedField.ScaleList = UnitItems;
                SelectedField.ElementDetails = BuildElementDefinition(element);
            }
        }
        this.PropertyEditor2.SelectedObject = SelectedField;
    }

    /// <summary>
    /// Reads one fact-table row into an ElementDefinition. As a side effect it rewrites
    /// descriptionTextBox. A null row returns an empty definition and leaves the text box
    /// unchanged.
    /// </summary>
    public AlsaVel.ElementDefinition BuildElementDefinition(DataRow element)
    {
        AlsaVel.ElementDefinition definition = new AlsaVel.ElementDefinition();
        if (element != null)
        {
            // bool.ToString gives "True"/"False", so ToLower yields "true"/"false" for the three
            // flag properties.
            definition.Abstract = ValueConverter.ToBoolean(element[StringResolver.ResolveString(-1195675212)]).ToString().ToLower();
            definition.Balance = ValueConverter.ToText(element[StringResolver.ResolveString(-1195688139)]);
            definition.DataType = ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)]);
            definition.ElementID = ValueConverter.ToText(element[StringResolver.ResolveString(-1195685980)]);
            definition.ElementName = ValueConverter.ToText(element[StringResolver.ResolveString(-1195682961)]);
            definition.ElemType = ValueConverter.ToText(element[StringResolver.ResolveString(-1195702713)]);
            definition.Nillable = ValueConverter.ToBoolean(element[StringResolver.ResolveString(-1195688133)]).ToString().ToLower();
            definition.ParentTuple = ValueConverter.ToText(element[StringResolver.ResolveString(-1195702677)]);
            definition.PeriodType = ValueConverter.ToText(element[StringResolver.ResolveString(-1195688152)]);
            definition.TupleChild = ValueConverter.ToBoolean(element[StringResolver.ResolveString(-1195688165)]).ToString().ToLower();
            definition.DisplayName = ValueConverter.ToText(element[StringResolver.ResolveString(-1195685930)]);
            definition.LabelRole = ValueConverter.ToText(element[StringResolver.ResolveString(-1195686015)]);

            // The description is built in up to four parts. First the display name, then an
            // optional extra line if that column is not blank, then the reference lines, then the
            // labels.
            string description = ValueConverter.ToText(element[StringResolver.ResolveString(-1195685930)]) + StringResolver.ResolveString(-1195688182);
            if (!ValueConverter.IsBlank(ValueConverter.ToText(element[StringResolver.ResolveString(-1195698428)])))
            {
                description = description + StringResolver.ResolveString(-1195687937) + ValueConverter.ToText(element[StringResolver.ResolveString(-1195698428)]) + StringResolver.ResolveString(-1195688182);
            }

            // The element ID gets three string replacements and is escaped before being placed in
            // the Select filter. Quotes or special characters in the ID therefore cannot break the
            // filter expression.
            DataRow[] references = referenceTable.Select(StringResolver.ResolveString(-1195687958) + SqlEscaper.Escape(ValueConverter.ToText(element[StringResolver.ResolveString(-1195685980)]).Replace(StringResolver.ResolveString(-1195687994), StringResolver.ResolveString(-1195688011)).Replace(StringResolver.ResolveString(-1195688008), StringResolver.ResolveString(-1195688023)).Replace(StringResolver.ResolveString(-1195688034), StringResolver.ResolveString(-1195688052))) + StringResolver.ResolveString(-1195674986));

            // The references heading is added only when at least one reference row matched. An
            // element with no references gets no heading.
            if (references.Length > 0)
            {
                description = description + StringResolver.ResolveString(-1195688846);
            }
            for (int i = 0; i < references.Length; i++)
            {
                // Each reference text has one substring removed and another replaced, then it is
                // trimmed and ended with the same separator.
                description = description + ValueConverter.ToText(references[i][StringResolver.ResolveString(-1195688853)]).Replace(StringResolver.ResolveString(-1195688889), string.Empty).Replace(StringResolver.ResolveString(-1195672521), StringResolver.ResolveString(-1195688881)).Trim() + StringResolver.ResolveString(-1195688881);
            }

            DataRow[] labels = Owner.GetLabelTable().Select(StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(definition.ElementID) + StringResolver.ResolveString(-1195674986));
            for (int i = 0; i < labels.Length; i++)
            {
                // Labels are numbered only when there is more than one. Three labels get 1, 2 and
                // 3 in turn, while a single label gets no number.
                description = description + StringResolver.ResolveString(-1195688906) + (labels.Length > 1 ? (i + 1).ToString() : string.Empty) + StringResolver.ResolveString(-1195688927) + ValueConverter.ToText(labels[i][StringResolver.ResolveString(-1195688917)]) + StringResolver.ResolveString(-1195688182);
            }

            // Trim drops the trailing separator left by the last appended part.
            this.descriptionTextBox.Text = description.Trim();
        }

        return definition;
    }

    /// <summary>
    /// Marks a node found by name as mapped (dark blue text and one tooltip) or unmapped (black and
    /// another tooltip). Nothing happens if no node has that name.
    /// </summary>
    private void HighlightNodeByName(string name, bool highlight)
    {
        RadTreeNode node = FindNode(name);

        if (node != null)
        {
            if (highlight)
            {
                node.ForeColor = System.Drawing.Color.FromArgb(0, 0, 150);
                node.ToolTipText = StringResolver.ResolveString(-1195688933);
            }
            else
            {
                node.ForeColor = System.Drawing.Color.Black;
                node.ToolTipText = StringResolver.ResolveString(-1195673055);
            }
        }
    }

    /// <summary>
    /// Same colour and tooltip scheme as HighlightNodeByName, but for a node the caller already
    /// holds. SetCellFact uses this form for the current navigation node.
    /// </summary>
    private void HighlightNode(RadTreeNode node, bool highlight)
    {
        if (highlight)
        {
            node.ForeColor = System.Drawing.Color.FromArgb(0, 0, 150);
            node.ToolTipText = StringResolver.ResolveString(-1195688933);
        }
        else
        {
            node.ForeColor = System.Drawing.Color.Black;
            node.ToolTipText = StringResolver.ResolveString(-1195673055);
        }
    }

    /// <summary>
    /// Prefixes the node's display text with a label taken from its Tag. Nodes with a blank Tag, or
    /// whose Tag yields no label, keep their plain text.
    /// </summary>
    private void FormatTreeNode(object sender, TreeNodeFormattingEventArgs e)
    {
        if (ValueConverter.ToText(e.Node.Tag).Trim() != string.Empty)
        {
            string label = ExtractNodeLabel(ValueConverter.ToText(e.Node.Tag), GetNodeSegment0(e.Node.Name));

            if (label != string.Empty)
            {
                // One particular label value is shown under a different resolved text.
                if (label == StringResolver.ResolveString(-1195690752))
                {
                    label = StringResolver.ResolveString(-1195688958);
                }

                e.NodeElement.ContentElement.Text = StringResolver.ResolveString(-1195688711) + label + StringResolver.ResolveString(-1195688750) + e.Node.Text;
            }
        }
    }

    /// <summary>
    /// Takes the part of the trimmed tag after the last '&gt;'. For "a&gt;b" that part is "b". A
    /// part that lacks the marker-plus-prefix text gives an empty result. Otherwise every
    /// occurrence of that marker is removed and the rest is returned.
    /// </summary>
    public string ExtractNodeLabel(string tag, string prefix)
    {
        tag = tag.Trim();
        string[] parts = tag.Split('>');
        string label = parts[parts.Length - 1];
        if (label.Contains(StringResolver.ResolveString(-1195682236) + prefix))
        {
            label = label.Replace(StringResolver.ResolveString(-1195682236) + prefix, string.Empty);
        }
        else
        {
            label = string.Empty;
        }

        return label;
    }

    private void OnTreeDragEnter(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.Move;
        UpdateDragLabel();
    }

    /// <summary>
    /// Refusing the drop here leaves the spreadsheet as the only control that reacts to a drop.
    /// </summary>
    private void OnTreeDragDenied(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// The menu is cancelled on empty space and on root-level nodes, so only nodes below a root get
    /// it.
    /// </summary>
    private void OnTreeContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
    {
        if (e.Node == null || e.Node.Level == 0)
        {
            e.Cancel = true;
            return;
        }

        CurrentNode = e.Node;

        OpenItem.Visibility = ElementVisibility.Visible;
        DeleteItem.Visibility = ElementVisibility.Visible;

        // Both items start visible but disabled. They are enabled only when the node's Tag yields
        // a label, and Delete stays disabled for the one special label value.
        DeleteItem.Enabled = false;
        OpenItem.Enabled = false;

        TreeItem.Visibility = ElementVisibility.Collapsed;

        string label = ExtractNodeLabel(ValueConverter.ToText(CurrentNode.Tag), GetNodeSegment0(CurrentNode.Name));

        if (label != string.Empty)
        {
            OpenItem.Enabled = true;
            TreeItem.Visibility = ElementVisibility.Visible;
            if (label != StringResolver.ResolveString(-1195690752))
            {
                DeleteItem.Enabled = true;
            }
        }

        // The ninth name segment decides whether the toggle item can be used.
        ToggleItem.Enabled = ValueConverter.ToBoolean(GetNodeSegment8(e.Node.Name));

        // The row behind the clicked node is kept in ContextRow for the menu commands that run
        // afterwards.
        DataRow row = FindRow(DataSource, StringResolver.ResolveString(-1195689000) + GetNodePath(e.Node) + StringResolver.ResolveString(-1195674986));
        ContextRow = row;
    }

    private void OnContextMenuClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }

    /// <summary>
    /// A left press starts an element drag, and only while the spreadsheet is shown. A right press
    /// only records the node for the context menu.
    /// </summary>
    private void OnConceptTreeMouseDown(object sender, RadTreeViewMouseEventArgs e)
    {
        if (Control.MouseButtons == MouseButtons.Left)
        {
            if (spreadSheet.Visible)
            {
                // The message is cleared so that text left by an earlier drag cannot block this
                // drop; OnSpreadDragDrop acts only while it is empty.
                ValidationMessage = string.Empty;

                Navigator = DragMode.Element;

                CanMapNode(e.Node);

                StartDragTimer();
            }
        }
        else if (Control.MouseButtons == MouseButtons.Right)
        {
            CurrentNode = e.Node;
        }
    }

    /// <summary>
    /// Keeps the side panels and the grid in step with the selected concept node. The detail panel
    /// is shown only while the spreadsheet is visible and hidden otherwise.
    /// </summary>
    private void OnConceptTreeSelected(object sender, RadTreeViewEventArgs e)
    {
        if (this.FormBorderStyle == FormBorderStyle.None)
        {
            this.Visible = true;
        }
        this.NavigationTree.HScrollBar.Value = 0;

        this.Cursor = Cursors.WaitCursor;

        if (spreadSheet.Visible)
        {
            if (DetailSplitPanel.Collapsed)
            {
                DetailSplitPanel.Collapsed = false;
                this.DetailPage.Item.Visibility = ElementVisibility.Visible;
            }
        }
        else
        {
            if (!DetailSplitPanel.Collapsed)
            {
                DetailSplitPanel.Collapsed = true;
                this.DetailPage.Item.Visibility = ElementVisibility.Collapsed;
            }
        }

        if (this.NavigationTree.SelectedNode != null)
        {
            // While isSaving is set, this one selection is not added to history. The flag is then
            // reset, so the skip applies to a single selection only.
            if (!isSaving)
            {
                PushHistory(this.NavigationTree.SelectedNode);
            }

            isSaving = false;

            // The sixth name segment is the fact-table key whose definition is shown in
            // detailGrid.
            DataRow element = Owner.GetFactTable().Rows.Find(GetNodeSegment5(this.NavigationTree.SelectedNode.Name));
            this.detailGrid.SelectedObject = BuildElementDefinition(element);

            if (this.MainGrid.Visible && this.MainGrid.DataSource != null)
            {
                string section = string.Empty;

                // The grid filter comes from the third name segment of the root node, or of the
                // node itself when it is a root. All nodes under one root therefore share one
                // filter.
                if (this.NavigationTree.SelectedNode.Parent == null)
                {
                    section = GetNodeSegment2(this.NavigationTree.SelectedNode.Name);
                }
                else
                {
                    section = GetNodeSegment2(this.NavigationTree.SelectedNode.RootNode.Name);
                }

                if (ValueConverter.ToText(this.activeFilter.Value) != section)
                {
                    // A filter change rebuilds the grid before selecting the row. If setting the
                    // filter throws, the grid is still rebuilt and the row selected, so the view
                    // does not stay half updated.
                    try
                    {
                        this.activeFilter.Value = section;
                        RecreateGrid();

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
                    if (this.NavigationTree.SelectedNode.Parent != null)
                    {
                        // When the filter is unchanged, the matching row is selected only for
                        // non-root nodes and not during a right-click, so opening the context menu
                        // does not move the grid.
                        if (Control.MouseButtons != MouseButtons.Right)
                        {
                            ExpandAndSelectGridRow();
                        }
                    }
                }
            }
        }

        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Finds the grid row that matches the selected tree node by its child positions. The path is
    /// collected from the node upward and walked downward from the first data row.
    /// </summary>
    private void ExpandAndSelectGridRow()
    {
        List<int> path = new List<int>();

        RadTreeNode node = this.NavigationTree.SelectedNode;
        // The walk stops before adding the root's index, because the first grid row already stands
        // for the root. For root > A (index 1) > B (index 3) the path is [3, 1].
        while (node.Parent != null)
        {
            path.Add(node.Index);

            node = node.Parent;

            if (node == this.NavigationTree.SelectedNode.RootNode)
            {
                break;
            }
        }

        GridViewRowInfo row = this.MainGrid.MasterTemplate.DataView[0];

        // Walking [3, 1] backwards goes to child 1 and expands it, then to that row's child 3,
        // which is left collapsed. An index beyond the child count leaves the row at its parent.
        for (int i = path.Count - 1; i >= 0; i--)
        {
            if (path[i] < row.ChildRows.Count)
            {
                row = row.ChildRows[path[i]];
            }

            if (row != null && i > 0)
            {
                row.IsExpanded = true;
            }
        }

        if (row != null)
        {
            row.IsSelected = true;
            row.EnsureVisible();

            this.MainGrid.GridNavigator.SelectRow(row);
            this.MainGrid.TableElement.ScrollToRow(row);
        }
    }

    private void OnGridDragEnter(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.Move;
        UpdateDragLabel();
    }

    private void OnGridDragDenied(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// Only leaf nodes start a drag, and the mode is set by the tree the press came from. A press
    /// in any other tree keeps the previous Navigator value.
    /// </summary>
    private void OnLeafTreeMouseDown(object sender, RadTreeViewMouseEventArgs e)
    {
        if (e.Node.Nodes.Count > 0)
        {
            return;
        }

        ValidationMessage = string.Empty;
        if ((object)e.TreeView == (object)this.ContextTree)
        {
            Navigator = DragMode.Context;
        }
        else if ((object)e.TreeView == (object)this.ElementTree)
        {
            Navigator = DragMode.Unit;
        }
        else if ((object)e.TreeView == (object)this.PeriodTree)
        {
            Navigator = DragMode.Precision;
        }
        else if ((object)e.TreeView == (object)this.UnitTree)
        {
            Navigator = DragMode.Scale;
        }

        StartDragTimer();
    }

    /// <summary>
    /// Keeps one selection per tree with an image marker. A node with children is cancelled, so
    /// only leaves can be selected.
    /// </summary>
    private void OnSectionNodeChanging(object sender, RadTreeViewCancelEventArgs e)
    {
        if (e.Node.Nodes.Count > 0)
        {
            e.Cancel = true;
        }
        else
        {
            // The handlers are detached while the old selection is cleared and re-attached
            // afterwards. Clearing SelectedNodes therefore does not re-enter this handler.
            ToggleSelectionHandlers(true, e.TreeView);

            RadTreeView tree = e.TreeView;
            if (tree != null)
            {
                for (int i = 0; i < tree.SelectedNodes.Count; i++)
                {
                    // Previously selected nodes get image 0 back, and the new node gets image 1 in
                    // OnSectionNodeChanged.
                    tree.SelectedNodes[i].Image = TreeImages.Images[0];
                }
                tree.SelectedNodes.Clear();
            }

            ToggleSelectionHandlers(false, e.TreeView);
        }
    }

    private void OnSectionNodeChanged(object sender, RadTreeViewEventArgs e)
    {
        e.Node.Image = TreeImages.Images[1];
    }

    /// <summary>
    /// A true argument removes both selection handlers from the tree, and false adds them back.
    /// </summary>
    private void ToggleSelectionHandlers(bool detach, RadTreeView tree)
    {
        if (detach)
        {
            tree.SelectedNodeChanging -= OnSectionNodeChanging;
            tree.SelectedNodeChanged -= OnSectionNodeChanged;
        }
        else
        {
            tree.SelectedNodeChanging += OnSectionNodeChanging;
            tree.SelectedNodeChanged += OnSectionNodeChanged;
        }
    }

    /// <summary>
    /// Activates the right-clicked cell and enables menu items by its state. With no cell under the
    /// cursor, the menu is cancelled.
    /// </summary>
    private void OnCellContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        Cell cell = GetCellUnderCursor();

        if (cell == null)
        {
            e.Cancel = true;
            return;
        }

        spreadSheet.ActiveSheet.SetActiveCell(cell.Row.Index, cell.Column.Index, false);

        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;

        addFactMenuItem.Enabled = false;
        clearMenuItem.Enabled = false;
        fileMenuItem.Enabled = false;

        // A cell without a tag can only take a new fact, so the add item is the only one enabled.
        if (tag == null)
        {
            addFactMenuItem.Enabled = true;
            return;
        }

        // The state entry in the tag selects the item: one state value enables clearing, another
        // enables the file item.
        if (ValueConverter.ToText(tag[StringResolver.ResolveString(-1195703267)]) == StringResolver.ResolveString(-1195685952))
        {
            clearMenuItem.Enabled = true;
        }

        if (ValueConverter.ToText(tag[StringResolver.ResolveString(-1195703267)]) == StringResolver.ResolveString(-1195686750))
        {
            fileMenuItem.Enabled = true;
        }
    }

    private void OnSpreadMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem.Name == StringResolver.ResolveString(-1195688759))
        {
            ClearSelectedCells();
        }
        else if (e.ClickedItem.Name == StringResolver.ResolveString(-1195688770))
        {
            ClearCellRange(spreadSheet.ActiveSheet.ActiveCell);
        }
        else if (e.ClickedItem.Name == StringResolver.ResolveString(-1195688791))
        {
            MarkCellRange(spreadSheet.ActiveSheet.ActiveCell); 
        }
    }

    /// <summary>
    /// An item whose Tag equals one reserved string does nothing. Any other item maps the active
    /// cell to the item's context without replace, which shows trayMenu again if the cell is
    /// already mapped.
    /// </summary>
    private void OnValueMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (ValueConverter.ToText(e.ClickedItem.Tag) != StringResolver.ResolveString(-1195672026))
        {
            SetCellFact(null, spreadSheet.ActiveSheet.ActiveCell, ValueConverter.ToText(e.ClickedItem.Tag), false);
        }
    }

    /// <summary>
    /// trayMenu.Tag holds the context that SetCellFact stored before showing the menu. One choice
    /// replaces the existing mapping, the other hands the context to AssignTreeNodeToCell.
    /// </summary>
    private void OnMemberMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (ValueConverter.ToText(e.ClickedItem.Tag) == StringResolver.ResolveString(-1195688801))
        {
            SetCellFact(null, spreadSheet.ActiveSheet.ActiveCell, ValueConverter.ToText(this.trayMenu.Tag), true);
        }
        else if (ValueConverter.ToText(e.ClickedItem.Tag) == StringResolver.ResolveString(-1195685515))
        {
            AssignTreeNodeToCell(spreadSheet.ActiveSheet.ActiveCell, ValueConverter.ToText(this.trayMenu.Tag));
        }
    }

    /// <summary>
    /// Applies the current drag. An element drag maps the navigation node's row into cells. Any
    /// other mode applies the selected leaf of its tree to every cell in the selection around the
    /// active cell.
    /// </summary>
    private void ApplyPendingChanges()
    {
        RadTreeNode node = this.NavigationTree.SelectedNode;
        Cell activeCell = null;
        DataRow row = null;
        bool anyColumn = false;

        if (Navigator == DragMode.Element)
        {
            // With the header toggle on, the element is written into every column of the active
            // row whose first column-header cell has a non-blank tag. That tag is used as the
            // context.
            if (this.headerToggle.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                if (this.ElementTree.SelectedNode == null || this.PeriodTree.SelectedNode == null)
                {
                    Dialogs.ShowError(StringResolver.ResolveString(-1195688825));
                    return;
                }

                activeCell = spreadSheet.ActiveSheet.ActiveCell;

                // The DataSource row is found from name segments 0 to 3 and the node Tag. If there
                // is no row, nothing is changed and DetailTable2 is not committed.
                row = FindRow(DataSource, StringResolver.ResolveString(-1195675039) + GetNodeSegment0(node.Name) + StringResolver.ResolveString(-1195674350) + GetNodeSegment1(node.Name) + StringResolver.ResolveString(-1195689350) + GetNodeSegment2(node.Name) + StringResolver.ResolveString(-1195689390) + GetNodeSegment3(node.Name) + StringResolver.ResolveString(-1195689418) + ValueConverter.ToText(node.Tag) + StringResolver.ResolveString(-1195674986));

                if (row == null)
                {
                    return;
                }

                anyColumn = false;

                for (int column = 0; column < spreadSheet.ActiveSheet.ColumnCount; column++)
                {
                    string contextTag = string.Empty;
                    if (!ValueConverter.IsBlank(spreadSheet.ActiveSheet.ColumnHeader.Cells[0, column].Tag))
                    {
                        contextTag = ValueConverter.ToText(spreadSheet.ActiveSheet.ColumnHeader.Cells[0, column].Tag);

                        if (contextTag != string.Empty)
                        {
                            anyColumn = true;
                            SetCellFact(row, spreadSheet.ActiveSheet.Cells[activeCell.Row.Index, column], contextTag, true);
                        }
                    }
                }

                // A warning is shown and the headers flash when no column header carries a
                // context, which means nothing was mapped.
                if (!anyColumn)
                {
                    dragLabel.Visible = false;
                    Dialogs.ShowWarning(StringResolver.ResolveString(-1195688635));
                    FlashHeaders(true);
                }
            }
            else
            {
                if (this.ContextTree.SelectedNode == null || this.ElementTree.SelectedNode == null || this.PeriodTree.SelectedNode == null)
                {
                    Dialogs.ShowError(StringResolver.ResolveString(-1195688825));
                    return;
                }

                string contextName = ContextTree.SelectedNode.Name;

                row = FindRow(DataSource, StringResolver.ResolveString(-1195675039) + GetNodeSegment0(node.Name) + StringResolver.ResolveString(-1195674350) + GetNodeSegment1(node.Name) + StringResolver.ResolveString(-1195689350) + GetNodeSegment2(node.Name) + StringResolver.ResolveString(-1195689390) + GetNodeSegment3(node.Name) + StringResolver.ResolveString(-1195689418) + ValueConverter.ToText(node.Tag) + StringResolver.ResolveString(-1195674986));

                if (row == null)
                {
                    return;
                }

                Cell targetCell = spreadSheet.ActiveSheet.ActiveCell;

                // The row holds one cell-key column per context. If that key points to a different
                // cell, the element is already mapped there for this context, so the user is asked
                // through legacyContextMenu instead.
                Cell mappedCell = FindCellByKey(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702636) + contextName]));
                if (mappedCell != null && !mappedCell.Equals(targetCell))
                {
                    for (int i = 0; i < legacyContextMenu.Items.Count; i++)
                    {
                        // Menu items other than the reserved-tag item and the current context are
                        // shown bold. Those are the contexts the user could choose instead.
                        if (ValueConverter.ToText(legacyContextMenu.Items[i].Tag) != StringResolver.ResolveString(-1195672026) && ValueConverter.ToText(legacyContextMenu.Items[i].Tag) != contextName)
                        {
                            legacyContextMenu.Items[i].Font = new System.Drawing.Font(legacyContextMenu.Items[i].Font, FontStyle.Bold);
                        }
                        else
                        {
                            legacyContextMenu.Items[i].Font = new System.Drawing.Font(legacyContextMenu.Items[i].Font, FontStyle.Regular);
                        }
                    }

                    legacyContextMenu.Show(Cursor.Position);
                    return;
                }
                else
                {
                    // replace is true only when the existing mapping is this same cell. That lets
                    // SetCellFact overwrite it without showing trayMenu.
                    SetCellFact(row, targetCell, this.ContextTree.SelectedNode.Name, mappedCell != null && mappedCell.Equals(targetCell));
                }
            }
        }
        else
        {
            // The context, unit, precision and scale modes each work on every non-null cell of the
            // selected range and use the selected node name of their own tree.
            CellRange range = GetSelectionContaining(spreadSheet.ActiveSheet.ActiveCell);

            for (int rowIndex = range.Row; rowIndex < range.Row + range.RowCount; rowIndex++)
            {
                for (int columnIndex = range.Column; columnIndex < range.Column + range.ColumnCount; columnIndex++)
                {
                    Cell cell = spreadSheet.ActiveSheet.Cells[rowIndex, columnIndex];
                    if (cell != null)
                    {
                        if (Navigator == DragMode.Context)
                        {
                            MoveMappingToCell(this.ContextTree.SelectedNode.Name, cell);
                        }
                        else
                        {
                            if (Navigator == DragMode.Unit)
                            {
                                ApplyUnit(this.ElementTree.SelectedNode.Name, cell);
                            }
                            else
                            {
                                if (Navigator == DragMode.Precision)
                                {
                                    ApplyPrecision(this.PeriodTree.SelectedNode.Name, cell);
                                }
                                else
                                {
                                    if (Navigator == DragMode.Scale)
                                    {
                                        ApplyScale(this.UnitTree.SelectedNode.Name, cell);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Commits pending DetailTable2 changes, so later Select calls and AcceptChanges calls see
        // a clean table.
        DetailTable2.AcceptChanges();
    }

    /// <summary>
    /// Maps the selected navigation node onto a cell under contextTag. A null row is looked up from
    /// the node. An already mapped cell shows trayMenu unless replace is true.
    /// </summary>
    private void SetCellFact(DataRow row, Cell cell, string contextTag, bool replace)
    {
        RadTreeNode node = this.NavigationTree.SelectedNode;
        if (row == null)
        {
            row = FindRow(DataSource, StringResolver.ResolveString(-1195675039) + GetNodeSegment0(node.Name) + StringResolver.ResolveString(-1195674350) + GetNodeSegment1(node.Name) + StringResolver.ResolveString(-1195689350) + GetNodeSegment2(node.Name) + StringResolver.ResolveString(-1195689390) + GetNodeSegment3(node.Name) + StringResolver.ResolveString(-1195689418) + ValueConverter.ToText(node.Tag) + StringResolver.ResolveString(-1195674986));
        }

        if (row == null)
        {
            return;
        }

        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;

        if (tag == null)
        {
            tag = new System.Collections.Hashtable();
        }
        else
        {
            // Without replace, an existing mapping is kept. The context is stored in trayMenu.Tag
            // so that OnMemberMenuItemClicked can finish the choice.
            if (!replace)
            {
                legacyContextMenu.Hide();
                trayMenu.Tag = contextTag;
                trayMenu.Show(Cursor.Position);
                return;
            }

            // On replace, the old fact is removed and its tree node is un-highlighted before the
            // tag entries are overwritten below.
            ClearCellFact(tag);
            HighlightNodeByName(ValueConverter.ToText(tag[StringResolver.ResolveString(-1195702732)]), false);
        }

        // The cell's style is captured only once. Re-mapping a cell therefore keeps its style from
        // before any mapping, and ClearSelectedCells restores that style.
        if (tag[StringResolver.ResolveString(-1195703251)] == null)
        {
            tag[StringResolver.ResolveString(-1195703251)] = CellStyle.Capture(cell);
        }

        tag[StringResolver.ResolveString(-1195690631)] = GetNodeSegment5(node.Name);
        tag[StringResolver.ResolveString(-1195686680)] = GetNodeSegment0(node.Name);
        tag[StringResolver.ResolveString(-1195686015)] = GetNodeSegment1(node.Name);
        tag[StringResolver.ResolveString(-1195703925)] = GetNodeSegment2(node.Name);
        tag[StringResolver.ResolveString(-1195702677)] = GetNodeSegment3(node.Name);
        tag[StringResolver.ResolveString(-1195702661)] = ValueConverter.ToText(node.Tag);
        tag[StringResolver.ResolveString(-1195702732)] = GetNodePath(node);

        // For numeric types, unit, decimals and scale are filled from the ElementTree, PeriodTree
        // and UnitTree selections, but only where empty, so values set on a re-mapped cell
        // survive. Non-numeric types clear decimals and unit.
        string dataType = GetNodeSegment4(node.Name);
        if (TaxonomyLoader.IsNumericType(dataType))
        {
            if (ValueConverter.IsEmpty(tag[StringResolver.ResolveString(-1195686861)]))
            {
                tag[StringResolver.ResolveString(-1195686861)] = Owner.MapTypeName(dataType, ElementTree.SelectedNode.Name);
            }

            if (ValueConverter.IsEmpty(tag[StringResolver.ResolveString(-1195686870)]))
            {
                tag[StringResolver.ResolveString(-1195686870)] = Owner.ResolveDecimals(dataType, ValueConverter.ToInteger(PeriodTree.SelectedNode.Name));
            }

            if (ValueConverter.IsEmpty(tag[StringResolver.ResolveString(-1195702782)]))
            {
                tag[StringResolver.ResolveString(-1195702782)] = ValueConverter.ToInteger(UnitTree.SelectedNode.Name);
            }
        }
        else
        {
            tag[StringResolver.ResolveString(-1195686870)] = DBNull.Value;
            tag[StringResolver.ResolveString(-1195686861)] = string.Empty;
        }

        // The context and the state value are written last. The state value is the one
        // OnCellContextMenuOpening checks to enable the clear item.
        tag[StringResolver.ResolveString(-1195683505)] = contextTag;
        tag[StringResolver.ResolveString(-1195703267)] = StringResolver.ResolveString(-1195685952);

        cell.Tag = tag;

        cell.BackColor = System.Drawing.Color.FromArgb(244, 163, 51);

        HighlightNode(node, true);

        // The field is written with the cell's position and a sheet-qualified key. The detail view
        // is then refreshed so the property editor shows the new mapping at once.
        AssignCellField(row, cell, cell.Row.Index, cell.Column.Index, BuildCellKey(cell, spreadSheet.ActiveSheet.SheetName), contextTag);

        ShowActiveCellDetails();
    }

    /// <summary>
    /// Removes mappings from the selection around the active cell. A selection of a single row or a
    /// single column is cleared at once. For example, 1×5 clears without asking while 2×3 asks
    /// first.
    /// </summary>
    private void ClearSelectedCells()
    {
        CellRange range = GetSelectionContaining(spreadSheet.ActiveSheet.ActiveCell);
        if (range.RowCount == 1 || range.ColumnCount == 1 || Dialogs.AskYesNo(StringResolver.ResolveString(-1195688488)) == System.Windows.Forms.DialogResult.Yes)
        {
            for (int rowIndex = range.Row; rowIndex < range.Row + range.RowCount; rowIndex++)
            {
                for (int columnIndex = range.Column; columnIndex < range.Column + range.ColumnCount; columnIndex++)
                {
                    Cell cell = spreadSheet.ActiveSheet.Cells[rowIndex, columnIndex];
                    if (cell != null)
                    {
                        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
                        if (tag != null)
                        {
                            // The style captured by SetCellFact is put back before the tag is
                            // dropped, so the cell looks as it did before it was mapped.
                            CellStyle.Apply(cell, tag[StringResolver.ResolveString(-1195703251)] as CellStyle);

                            ClearCellFact(tag);
                            HighlightNodeByName(ValueConverter.ToText(tag[StringResolver.ResolveString(-1195702732)]), false);
                            cell.Tag = null;
                        }
                    }
                }
            }
        }

        // Runs whether or not the user agreed, and commits any detail deletions made during the
        // loop.
        DetailTable2.AcceptChanges();
    }

    /// <summary>
    /// Reverses a fact mapping in the data for the context stored in the tag. If DataSource has no
    /// column for that context, nothing is changed, not even the detail rows.
    /// </summary>
    private void ClearCellFact(System.Collections.Hashtable tag)
    {
        string contextTag = ValueConverter.ToText(tag[StringResolver.ResolveString(-1195683505)]);

        if (!DataSource.Columns.Contains(StringResolver.ResolveString(-1195702586) + contextTag))
        {
            return;
        }

        DataRow row = FindRow(DataSource, StringResolver.ResolveString(-1195702586) + contextTag + StringResolver.ResolveString(-1195688575) + ValueConverter.ToText(tag[StringResolver.ResolveString(-1195688124)]) + StringResolver.ResolveString(-1195674986));
        if (row != null)
        {
            row.BeginEdit();

            // Three context-suffixed columns are reset inside one edit, so the row raises one
            // change. The row is then recalculated by its integer key.
            row[StringResolver.ResolveString(-1195702602) + contextTag] = false;
            row[StringResolver.ResolveString(-1195702636) + contextTag] = DBNull.Value;
            row[StringResolver.ResolveString(-1195702538) + contextTag] = DBNull.Value;

            row.EndEdit();

            RecalculateRow(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]), DataSource, string.Empty);
        }

        // Detail rows linked to the tag's ID are deleted. AcceptChanges then removes them from
        // DetailTable2 for good instead of leaving them marked Deleted.
        foreach (DataRow detail in DetailTable2.Select(StringResolver.ResolveString(-1195673160) + SqlEscaper.Escape(ValueConverter.ToText(tag[StringResolver.ResolveString(-1195688124)])) + StringResolver.ResolveString(-1195674986)))
        {
            detail.Delete();
        }

        DetailTable2.AcceptChanges();
    }
}
