/*
 * Builds the form's navigation tree from a table of hierarchical rows, then flattens that tree
 * into the DataSource table with per-column values and sorted views; it also holds several
 * form-level event handlers. RebuildNodeTree makes one root per selected row, skipping some types
 * according to settings in the first MasterTable row. AddChildNodes recursively attaches children
 * and fills SeenKeys and NodeLookup. A second phase places the nodes listed in NodeNames in
 * repeated passes, waiting until each ancestor is in PlacedNodes. RebuildNodeViews then numbers
 * nodes depth-first through CollectNodeRows, AddNodeRow and FillNodeFields, which read back the
 * fields packed into each node's Name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class MainForm3 : RadForm
{
    /// <summary>
    /// Answers each screen-tip request with a newly built Office 2007-style element, so no layout
    /// settings carry over from one item to the next. The caption comes from a resolved string and
    /// the main text is set to empty.
    /// </summary>
    private void OnScreenTipNeeded(object e, ScreenTipNeededEventArgs @as)
    {
        // Sets the wait before the tip appears for this request.
        @as.Delay = 100;
        RadOffice2007ScreenTipElement screenTipElement = new RadOffice2007ScreenTipElement();
        screenTipElement.CaptionLabel.Margin = new Padding(3);
        screenTipElement.MainTextLabel.ImageAlignment = ContentAlignment.MiddleCenter;
        screenTipElement.MainTextLabel.Margin = new Padding(1, 0, 1, 0);
        screenTipElement.MainTextLabel.Padding = new Padding(0, 0, 0, 3);
        String text = StringResolver.ResolveString(-1195701543);
        screenTipElement.CaptionLabel.Text = text;
        screenTipElement.MainTextLabel.Text = String.Empty;
        // With custom size off, the element sizes itself to its content rather than to a fixed
        // size.
        screenTipElement.EnableCustomSize = false;
        @as.Item.ScreenTip = screenTipElement;
    }

    /// <summary>
    /// Looks up six rows in the owner's fact index table, each with a criterion from a resolved
    /// string, and overwrites the same three columns in each one. A lookup that finds no row is
    /// skipped without error, so the method can run on a table that holds only some of these rows.
    /// </summary>
    private void SeedDefaultRows()
    {
        DataTable bl;
        DataRow dataRow;
        bl = Owner.GetFactIndexTable();
        dataRow = FindRow(bl, StringResolver.ResolveString(-1195700664));
        if (dataRow != null)
        {
            // This first row gets a different pattern from the five below. Its second column
            // receives the value that the later rows put in their third column, and its third
            // column repeats the first column's value.
            dataRow[StringResolver.ResolveString(-1195684606)] = StringResolver.ResolveString(-1195700551);
            dataRow[StringResolver.ResolveString(-1195674742)] = StringResolver.ResolveString(-1195700383);
            dataRow[StringResolver.ResolveString(-1195675298)] = StringResolver.ResolveString(-1195700551);
        }

        dataRow = FindRow(bl, StringResolver.ResolveString(-1195700472));
        if (dataRow != null)
        {
            dataRow[StringResolver.ResolveString(-1195684606)] = StringResolver.ResolveString(-1195700551);
            // In rows two to six the first and third columns always get the same pair of values;
            // only the second column differs from row to row.
            dataRow[StringResolver.ResolveString(-1195674742)] = StringResolver.ResolveString(-1195701146);
            dataRow[StringResolver.ResolveString(-1195675298)] = StringResolver.ResolveString(-1195700383);
        }

        dataRow = FindRow(bl, StringResolver.ResolveString(-1195701002));
        if (dataRow != null)
        {
            dataRow[StringResolver.ResolveString(-1195684606)] = StringResolver.ResolveString(-1195700551);
            dataRow[StringResolver.ResolveString(-1195674742)] = StringResolver.ResolveString(-1195700882);
            dataRow[StringResolver.ResolveString(-1195675298)] = StringResolver.ResolveString(-1195700383);
        }

        dataRow = FindRow(bl, StringResolver.ResolveString(-1195700744));
        if (dataRow != null)
        {
            dataRow[StringResolver.ResolveString(-1195684606)] = StringResolver.ResolveString(-1195700551);
            dataRow[StringResolver.ResolveString(-1195674742)] = StringResolver.ResolveString(-1195691421);
            dataRow[StringResolver.ResolveString(-1195675298)] = StringResolver.ResolveString(-1195700383);
        }

        dataRow = FindRow(bl, StringResolver.ResolveString(-1195691508));
        if (dataRow != null)
        {
            dataRow[StringResolver.ResolveString(-1195684606)] = StringResolver.ResolveString(-1195700551);
            dataRow[StringResolver.ResolveString(-1195674742)] = StringResolver.ResolveString(-1195691149);
            dataRow[StringResolver.ResolveString(-1195675298)] = StringResolver.ResolveString(-1195700383);
        }

        dataRow = FindRow(bl, StringResolver.ResolveString(-1195691240));
        if (dataRow != null)
        {
            dataRow[StringResolver.ResolveString(-1195684606)] = StringResolver.ResolveString(-1195700551);
            dataRow[StringResolver.ResolveString(-1195674742)] = StringResolver.ResolveString(-1195691916);
            dataRow[StringResolver.ResolveString(-1195675298)] = StringResolver.ResolveString(-1195700383);
        }
    }

    /// <summary>
    /// Picks the pane state from spreadSheet.Visible, not from the pane's current state. When the
    /// sheet is visible, the split panel opens, the detail page is shown and selected, and
    /// ShowActiveCellDetails fills it. Otherwise the panel collapses and EmptyPage is selected, so
    /// a hidden detail page is never left as the selected page.
    /// </summary>
    private void ToggleDetailPane()
    {
        if (spreadSheet.Visible)
        {
            DetailSplitPanel.Collapsed = false;
            DetailPage.Item.Visibility = ElementVisibility.Visible;
            // The settings page is hidden only when the form is not locked; when it is locked, its
            // visibility is left as it was.
            if (!IsLocked)
            {
                SettingsPage.Item.Visibility = ElementVisibility.Collapsed;
            }
            PageView.SelectedPage = DetailPage;
            ShowActiveCellDetails();
        }
        else
        {
            DetailSplitPanel.Collapsed = true;
            DetailPage.Item.Visibility = ElementVisibility.Collapsed;
            PageView.SelectedPage = EmptyPage;
        }
    }

    private void OnFormLayout(object e, System.EventArgs @as)
    {
        // A form whose top edge lies more than 500 pixels above the screen origin is moved back to
        // the top, so it stays reachable.
        if (Top < -500)
            Top = 0;

        if (WindowState == FormWindowState.Minimized)
            Focus();
    }

    /// <summary>
    /// Runs in a fixed order: the property editor is disposed, then unsaved changes are handled,
    /// then the helper windows are closed. Because disposal comes first, the editor is gone and
    /// PropertyEditor is null even when the user cancels the close.
    /// </summary>
    private void OnFormClosing(object e, System.Windows.Forms.FormClosingEventArgs @as)
    {
        @as.Cancel = false;
        if (PropertyEditor != null)
        {
            try
            {
                PropertyEditor.Dispose();
            }
            catch (System.Exception _e) { }
            PropertyEditor = null;
        }
        // With unsaved changes, Yes saves through SyncData(true) and keeps the form open if that
        // save returns false. No closes without saving. Cancel keeps the form open. Either early
        // return skips closing the helper windows.
        if (IsDirty2)
        {
            DialogResult r = Dialogs.AskYesNoCancel(StringResolver.ResolveString(-1195692006));
            if (r == DialogResult.Yes)
            {
                if (!SyncData(true))
                {
                    @as.Cancel = true;
                    return;
                }
            }
            else if (r == DialogResult.Cancel)
            {
                @as.Cancel = true;
                return;
            }
        }
        // Walks OpenForms from the end, because closing a form removes it from the collection and
        // would shift the indices of forms not yet visited in a forward loop.
        for (int i = (Application.OpenForms.Count - 1); i >= 0; i--)
        {
            if ((Application.OpenForms[i] is ColumnMappingForm))
            {
                Application.OpenForms[i].Close();
            }
            else if ((Application.OpenForms[i] is HtmlEditorForm))
            {
                Application.OpenForms[i].Close();
            }
            else if ((Application.OpenForms[i] is DetailGridForm))
            {
                Application.OpenForms[i].Close();
            }
            else if ((Application.OpenForms[i] is ResultsForm))
            {
                Application.OpenForms[i].Close();
            }
            else if ((Application.OpenForms[i] is HelpForm))
            {
                Application.OpenForms[i].Close();
            }
        }
    }

    private void OnContextMenuDisplaying(object e, Telerik.WinControls.UI.Docking.ContextMenuDisplayingEventArgs @as)
    {
        // Cancelling here stops the docking context menu from appearing at all.
        @as.Cancel = true;
    }

    private void HideZoomTrackBar(object e, EventArgs @as)
    {
        zoomTrackBar.Visible = false;
    }

    private void HideStatusPanel(object e, System.EventArgs @as)
    {
        StatusPanel.Visible = false;
    }

    private void HideFilterPanel(object e, System.EventArgs @as)
    {
        FilterPanel.Visible = false;
    }

    /// <summary>
    /// Builds the root nodes and their subtrees, then places the nodes listed in NodeNames, then
    /// rebuilds the flat views and selects the first root. MasterTable must have at least one row,
    /// because its first row is read at once as the settings row.
    /// </summary>
    private void RebuildNodeTree(DataTable table)
    {
        DataRow settings = MasterTable.Rows[0];
        string separator = StringResolver.ResolveString(-1195673950);
        // The rows chosen by this filter expression become the root candidates; their descendants
        // are reached through AddChildNodes.
        foreach (DataRow row in table.Select(StringResolver.ResolveString(-1195691817)))
        {
            // The type and every value it is compared with are lowercased, so all of these
            // comparisons ignore case.
            string nodeType = ValueConverter.ToText(row[StringResolver.ResolveString(-1195684606)]).ToLower();
            bool skip = false;
            // Each branch hides one node type when one setting in the settings row has a given
            // value. The last four branches share one setting and each accepts two values. One
            // value (the second in each pair) hides all six types in those branches. The other
            // value hides either the first pair and the single type, or the second pair and the
            // other single type.
            if (nodeType == StringResolver.ResolveString(-1195691844).ToLower())
            {
                skip = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195691665)]).ToLower() == StringResolver.ResolveString(-1195691684).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195691755).ToLower())
            {
                skip = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195691665)]).ToLower() == StringResolver.ResolveString(-1195691554).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195691631).ToLower())
            {
                skip = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195690407)]).ToLower() == StringResolver.ResolveString(-1195690418).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195690440).ToLower())
            {
                skip = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195690407)]).ToLower() == StringResolver.ResolveString(-1195690263).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195690286).ToLower() || nodeType == StringResolver.ResolveString(-1195690357).ToLower())
            {
                string consolidation = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195690184)]).ToLower();
                skip = consolidation == StringResolver.ResolveString(-1195690199).ToLower() || consolidation == StringResolver.ResolveString(-1195690235).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195690000).ToLower() || nodeType == StringResolver.ResolveString(-1195690065).ToLower())
            {
                string consolidation = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195690184)]).ToLower();
                skip = consolidation == StringResolver.ResolveString(-1195690926).ToLower() || consolidation == StringResolver.ResolveString(-1195690235).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195690936).ToLower())
            {
                string consolidation = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195690184)]).ToLower();
                skip = consolidation == StringResolver.ResolveString(-1195690199).ToLower() || consolidation == StringResolver.ResolveString(-1195690235).ToLower();
            }
            else if (nodeType == StringResolver.ResolveString(-1195690773).ToLower())
            {
                string consolidation = ValueConverter.ToText(settings[StringResolver.ResolveString(-1195690184)]).ToLower();
                skip = consolidation == StringResolver.ResolveString(-1195690926).ToLower() || consolidation == StringResolver.ResolveString(-1195690235).ToLower();
            }
            if (skip)
            {
                continue;
            }

            // Rows whose flag column is true are drawn in dark grey; the same flag decides below
            // whether an empty root is kept.
            RadTreeNode node = new RadTreeNode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195685930)]));
            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195690872)]))
            {
                node.ForeColor = Color.FromArgb(55, 55, 55);
            }
            // Packs the row's fields into Name, joined by separator, for later reading by
            // position. Unlike child names, this list has no field from the column child names
            // hold at position 11. The three counters after position 7 are fixed at zero, and a
            // different resolved string comes before the last two fields.
            node.Name = string.Concat(new object[]
            {
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195685980)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195686015)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195684606)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195702677)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]), separator,
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195690631)]), separator,
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195690872)]), separator,
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195675227)]), separator,
                0, separator,
                0, separator,
                0, StringResolver.ResolveString(-1195690653),
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195671928)])
            });
            // Every root uses image 3, whatever its type.
            node.ImageIndex = 3;
            // Children are found by this row's code column. The path starts empty, so only
            // descendants with the path flag add segments.
            AddChildNodes(node, table, ValueConverter.ToText(row[StringResolver.ResolveString(-1195674742)]), string.Empty);
            // A root with the grey flag is kept only if it received children; any other root is
            // always added and counted in AddedNodeCount.
            if (!ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195690872)]) || node.Nodes.Count > 0)
            {
                AddedNodeCount++;
                NavigationTree.Nodes.Add(node);
            }
        }
        table.EndLoadData();

        // Builds a table of NodeNames keys ordered by a numeric position taken from each key, so
        // that the placement passes handle keys in that order.
        string pathSeparator = StringResolver.ResolveString(-1195682260);
        string indexSeparator = StringResolver.ResolveString(-1195682236);
        bool done = false;
        int attempts = 0;
        DataTable order = new DataTable();
        order.Columns.Add(StringResolver.ResolveString(-1195690666));
        order.Columns.Add(StringResolver.ResolveString(-1195690681), typeof(int));
        order.Columns.Add(StringResolver.ResolveString(-1195690678), typeof(int));
        foreach (string key in NodeNames.Keys)
        {
            string position = key;
            if (position.Contains(pathSeparator))
            {
                position = position.Substring(position.LastIndexOf(pathSeparator) + 1);
            }
            if (position.Contains(indexSeparator))
            {
                position = position.Substring(0, position.IndexOf(indexSeparator));
            }
            position = position.Replace(StringResolver.ResolveString(-1195690695), string.Empty).Trim();
            // Each row stores the key, its numeric position and its length; the sort below uses a
            // resolved string over these columns.
            order.Rows.Add(new object[] { key, ValueConverter.ToInteger(position), key.Length });
        }
        order.DefaultView.Sort = StringResolver.ResolveString(-1195690708);
        order = order.DefaultView.ToTable();

        // Repeats passes until one pass ends with no key left waiting. attempts grows by one for
        // each waiting key and is checked only between passes. Once it reaches 750, the loop ends
        // and any keys still waiting are not placed.
        while (!done && attempts < 750)
        {
            done = true;
            for (int i = 0; i < order.Rows.Count; i++)
            {
                string key = ValueConverter.ToText(order.Rows[i][StringResolver.ResolveString(-1195690666)]);
                // Keys whose NodeNames value is not in NodeLookup are skipped; NodeLookup is
                // filled only for rows with the path flag in AddChildNodes.
                if (!NodeLookup.ContainsKey(NodeNames[key]))
                {
                    continue;
                }
                RadTreeNode source = NodeLookup[NodeNames[key]];
                // A key already in PlacedNodes is skipped, so later passes do not copy it again.
                if (source == null || PlacedNodes.ContainsKey(key))
                {
                    continue;
                }

                // Trims the key one path segment at a time. The key waits if any ancestor has a
                // segment that is neither empty nor a resolved sentinel and is not yet in
                // PlacedNodes. Every ancestor segment must contain the index separator, because
                // Substring with the -1 that IndexOf returns throws.
                string ancestor = key;
                bool waiting = false;
                while (ancestor.Contains(pathSeparator))
                {
                    ancestor = ancestor.Substring(0, ancestor.LastIndexOf(pathSeparator));
                    string segment = ancestor;
                    if (segment.Contains(pathSeparator))
                    {
                        segment = segment.Substring(segment.LastIndexOf(pathSeparator) + 1);
                    }
                    segment = segment.Substring(0, segment.IndexOf(indexSeparator));
                    if (segment != StringResolver.ResolveString(-1195690752) && segment != string.Empty && !PlacedNodes.ContainsKey(ancestor))
                    {
                        done = false;
                        waiting = true;
                        attempts++;
                        break;
                    }
                }
                if (waiting)
                {
                    continue;
                }

                // The parent is the placed node for the key minus its last segment. It stays null
                // for a key with no path separator, or when that parent key was let through as
                // empty or the sentinel.
                RadTreeNode parent = null;
                if (key.Contains(pathSeparator))
                {
                    string parentKey = key.Substring(0, key.LastIndexOf(pathSeparator));
                    if (PlacedNodes.ContainsKey(parentKey))
                    {
                        parent = PlacedNodes[parentKey];
                    }
                }
                if (parent != null)
                {
                    // If the parent already has a child whose Tag is the parent's Tag plus the
                    // joiner plus this node's first Name segment, that child is used as the source
                    // instead of the looked-up node.
                    for (int j = 0; j < parent.Nodes.Count; j++)
                    {
                        if (ValueConverter.ToText(parent.Nodes[j].Tag) == ValueConverter.ToText(parent.Tag) + StringResolver.ResolveString(-1195690506) + GetNodeSegment0(source.Name))
                        {
                            source = parent.Nodes[j];
                            break;
                        }
                    }
                }
                // Stores into the CurrentNode field the sibling found for this key's label, then
                // stores InsertCopy's result under the key. That entry in PlacedNodes is what
                // releases later keys waiting on this one.
                CurrentNode = FindNodeAtLevel(source, ExtractNodeLabel(key, GetNodeSegment0(source.Name)));
                PlacedNodes[key] = InsertCopy(key, parent);
            }
        }
        RebuildNodeViews();
        if (NavigationTree.Nodes.Count > 0)
        {
            NavigationTree.Nodes[0].Selected = true;
        }
    }

    public void AddChildNodes(RadTreeNode parent, DataTable table, string parentCode, string path)
    {
        string separator = StringResolver.ResolveString(-1195673950);
        // FindRows searches by the table's DefaultView sort, so that sort must be on the
        // parent-code column before this runs. Codes must form a tree: nothing here tracks visited
        // codes, so a cycle would recurse without end.
        DataRowView[] rows = table.DefaultView.FindRows(parentCode);
        // Holds group keys for this parent only. When several rows of either grouped kind share a
        // group key, only the first becomes a node; the rest are skipped, and they are not added
        // to SeenKeys either.
        Dictionary<string, bool> seenGroups = new Dictionary<string, bool>();
        for (int i = 0; i < rows.Length; i++)
        {
            DataRowView row = rows[i];
            // Only the left-hand values are lowercased, so these comparisons match only when the
            // resolved strings are already lowercase.
            if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]).ToLower() == StringResolver.ResolveString(-1195690520) || ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]).ToLower() == StringResolver.ResolveString(-1195690553))
            {
                string groupKey = row[StringResolver.ResolveString(-1195672600)].ToString();
                if (seenGroups.ContainsKey(groupKey))
                {
                    continue;
                }
                seenGroups[groupKey] = true;
            }
            SeenKeys[row[StringResolver.ResolveString(-1195690522)].ToString()] = true;

            RadTreeNode child = new RadTreeNode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195685930)]));
            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195690872)]))
            {
                child.ForeColor = Color.FromArgb(55, 55, 55);
            }
            int first = 0;
            int second = 0;
            int third = 0;
            // Relation counts are looked up only when both flags are false, and stay 0 otherwise
            // or when no relation row exists. Rows.Find needs a primary key on the relation table.
            if (!ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675212)]) && !ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675227)]))
            {
                DataRow relation = Owner.GetRelationTable().Rows.Find((object)ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195690631)]));
                if (relation != null)
                {
                    first = ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195675221)]);
                    second = ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195675259)]);
                    third = ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195690573)]);
                }
            }
            // Fourteen fields, all joined by separator. AddNodeRow reads them back by position:
            // for example, position 5 is the relation id and positions 11 to 13 fill the matching
            // columns. Reordering fields means changing those reads as well.
            child.Name = string.Concat(new object[]
            {
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195685980)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195686015)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195684606)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195702677)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]), separator,
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195690631)]), separator,
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195690872)]), separator,
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195675227)]), separator,
                first, separator,
                second, separator,
                third, separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195682996)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]), separator,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195671928)])
            });

            // The first matching test wins. For example, a row with the grey flag and nonzero
            // first and second counts gets image 3, not 7, because the flag is tested earlier.
            if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)]).ToLower() == StringResolver.ResolveString(-1195690520))
            {
                child.ImageIndex = 12;
            }
            else if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]).ToLower() == StringResolver.ResolveString(-1195690553))
            {
                child.ImageIndex = 10;
            }
            else if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195702713)]).ToLower() == StringResolver.ResolveString(-1195690586))
            {
                child.ImageIndex = 9;
            }
            else if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195690872)]))
            {
                child.ImageIndex = 3;
            }
            else if (ValueConverter.ToBoolean(first) && ValueConverter.ToBoolean(second))
            {
                child.ImageIndex = 7;
            }
            else if (ValueConverter.ToBoolean(first))
            {
                child.ImageIndex = 2;
            }
            else if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675227)]))
            {
                child.ImageIndex = 4;
            }
            else if (third > 0)
            {
                child.ImageIndex = 6;
            }
            else
            {
                child.ImageIndex = 5;
            }

            // Only rows with the path flag add a segment; other rows pass their parent's path on
            // unchanged. Trim removes '>' characters from both ends of the joined path.
            string childPath = path;
            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675227)]))
            {
                childPath = childPath + StringResolver.ResolveString(-1195690506) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195685980)]);
                childPath = childPath.Trim('>');
                // Indexes the node by its type, a resolved joiner and its code; RebuildNodeTree
                // looks nodes up here through NodeNames values.
                NodeLookup[ValueConverter.ToText(row[StringResolver.ResolveString(-1195684606)]) + StringResolver.ResolveString(-1195674818) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195685980)])] = child;
            }
            // Tag holds the path. RebuildNodeTree matches on it when placing nodes, and AddNodeRow
            // copies it into a row column.
            child.Tag = childPath;
            // The subtree is built before the child is attached to its parent, and AddedNodeCount
            // increases after the child's descendants have been counted.
            AddChildNodes(child, table, ValueConverter.ToText(row[StringResolver.ResolveString(-1195674742)]), childPath);
            parent.Nodes.Add(child);
            AddedNodeCount++;
        }
    }

    /// <summary>
    /// Walks forward from start through the siblings that share its first Name segment and returns
    /// the first one whose position is greater than the target, or the last one in that run. With
    /// positions 1, 3 and 5 and a target of 4, the walk reaches 5 and stops there. A target of 9
    /// also returns 5, because there is no next node.
    /// </summary>
    public RadTreeNode FindNodeAtLevel(RadTreeNode start, string label)
    {
        string segment = GetNodeSegment0(start.Name);
        int target = ValueConverter.ToInteger(label.Replace(StringResolver.ResolveString(-1195690695), string.Empty).Trim());
        RadTreeNode current = start;
        while (true)
        {
            // The position is checked on the current node, so start itself is returned when its
            // own position is already greater than the target.
            int position = ValueConverter.ToInteger(ExtractNodeLabel(ValueConverter.ToText(current.Tag), segment).Replace(StringResolver.ResolveString(-1195690695), string.Empty).Trim());
            if (position > target || current.NextNode == null || GetNodeSegment0(current.NextNode.Name) != segment)
            {
                break;
            }
            current = current.NextNode;
        }
        return current;
    }

    /// <summary>
    /// Appends one row per tree node to DataSource inside a bulk-load block, then replaces the four
    /// sorted views over it. Nothing here clears DataSource, so rows are added to whatever it
    /// already holds. Each root starts with parent sequence -1 and passes its Name segment 2 as the
    /// root code to every descendant.
    /// </summary>
    private void RebuildNodeViews()
    {
        DataSource.BeginLoadData();
        NodeSequence = 0;
        for (int i = 0; i < NavigationTree.Nodes.Count; i++)
        {
            CollectNodeRows(NavigationTree.Nodes[i], -1, GetNodeSegment2(NavigationTree.Nodes[i].Name), DataSource, true);
        }
        DataSource.EndLoadData();
        ItemView = new DataView(DataSource);
        ItemView.Sort = StringResolver.ResolveString(-1195690606);
        DimensionView = new DataView(DataSource);
        DimensionView.Sort = StringResolver.ResolveString(-1195673245);
        ItemsByParent = new DataView(DataSource);
        ItemsByParent.Sort = StringResolver.ResolveString(-1195671954);
        ColumnView = new DataView(DataSource);
        ColumnView.Sort = StringResolver.ResolveString(-1195675164);
    }

    private void CollectNodeRows(RadTreeNode node, int parentSequence, string rootCode, DataTable target, bool lookup)
    {
        // A node text seen before has its path added to the existing entry after a resolved
        // separator, so TextPaths maps each text to every path that carries it.
        if (TextPaths.ContainsKey(node.Text))
        {
            TextPaths[node.Text] = TextPaths[node.Text] + StringResolver.ResolveString(-1195690624) + GetNodePath(node);
        }
        else
        {
            TextPaths[node.Text] = GetNodePath(node);
        }
        // Numbers nodes in pre-order. The local copy is needed because the recursion keeps
        // advancing NodeSequence: a root gets 1, its first child 2, that child's child 3, and the
        // root's second child 4 with parent 1.
        NodeSequence = NodeSequence + 1;
        AddNodeRow(node, NodeSequence, parentSequence, rootCode, target, lookup);
        int sequence = NodeSequence;
        for (int i = 0; i < node.Nodes.Count; i++)
        {
            CollectNodeRows(node.Nodes[i], sequence, rootCode, target, lookup);
        }
    }

    private void AddNodeRow(RadTreeNode node, int sequence, int parentSequence, string rootCode, DataTable target, bool lookup)
    {
        DataRow row = target.NewRow();
        row[StringResolver.ResolveString(-1195682983)] = sequence;
        // Roots arrive with -1, so their parent column is never written and keeps its default.
        if (parentSequence > 0)
        {
            row[StringResolver.ResolveString(-1195675298)] = parentSequence;
        }
        row[StringResolver.ResolveString(-1195685930)] = node.Text;
        row[StringResolver.ResolveString(-1195686680)] = GetNodeSegment0(node.Name);
        row[StringResolver.ResolveString(-1195675164)] = rootCode;
        row[StringResolver.ResolveString(-1195703908)] = GetNodeSegment5(node.Name);
        row[StringResolver.ResolveString(-1195686015)] = GetNodeSegment1(node.Name);
        row[StringResolver.ResolveString(-1195703925)] = GetNodeSegment2(node.Name);
        row[StringResolver.ResolveString(-1195675212)] = GetNodeSegment6(node.Name);
        row[StringResolver.ResolveString(-1195675227)] = GetNodeSegment7(node.Name);
        row[StringResolver.ResolveString(-1195702677)] = GetNodeSegment3(node.Name);
        row[StringResolver.ResolveString(-1195682996)] = GetNodeSegment11(node.Name);
        row[StringResolver.ResolveString(-1195702661)] = ValueConverter.ToText(node.Tag);
        row[StringResolver.ResolveString(-1195674004)] = GetNodeSegment4(node.Name);
        row[StringResolver.ResolveString(-1195702713)] = GetNodeSegment12(node.Name);
        row[StringResolver.ResolveString(-1195671928)] = GetNodeSegment13(node.Name);
        row[StringResolver.ResolveString(-1195675180)] = node.Level;
        row[StringResolver.ResolveString(-1195675196)] = node.Index;
        row[StringResolver.ResolveString(-1195702732)] = GetNodePath(node);
        // As in AddChildNodes, relation data is copied only when both flags are false. Two of the
        // copied values are the relation's text with this node's Tag path appended.
        if (!ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675212)]) && !ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675227)]))
        {
            DataRow relation = Owner.GetRelationTable().Rows.Find((object)ValueConverter.ToInteger(GetNodeSegment5(node.Name)));
            if (relation != null)
            {
                row[StringResolver.ResolveString(-1195702747)] = relation[StringResolver.ResolveString(-1195702747)];
                row[StringResolver.ResolveString(-1195671954)] = ValueConverter.ToText(relation[StringResolver.ResolveString(-1195671954)]) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)]);
                row[StringResolver.ResolveString(-1195673245)] = string.Concat(relation[StringResolver.ResolveString(-1195673245)], (object)ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)]));
                row[StringResolver.ResolveString(-1195671901)] = relation[StringResolver.ResolveString(-1195671901)];
                row[StringResolver.ResolveString(-1195675221)] = ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195675221)]);
                row[StringResolver.ResolveString(-1195675259)] = ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195675259)]);
                row[StringResolver.ResolveString(-1195671982)] = relation[StringResolver.ResolveString(-1195671982)];
                row[StringResolver.ResolveString(-1195702753)] = ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195702753)]);
            }
        }
        FillNodeFields(row, lookup);
        target.Rows.Add(row);
    }

    /// <summary>
    /// For each row in ChildTable, fills the fields named by a prefix plus that row's code, then
    /// records the fill flag, highlights the node and registers the id in ChildCodes. A flagged row
    /// with a blank value column and a type other than one resolved value returns at once and gets
    /// no per-code fields.
    /// </summary>
    private void FillNodeFields(DataRow row, bool lookup)
    {
        if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675212)]) || ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195675227)]))
        {
            if (ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195682996)]) && ValueConverter.ToText(row[StringResolver.ResolveString(-1195689355)]).ToLower() != StringResolver.ResolveString(-1195690586))
            {
                return;
            }
        }
        for (int i = 0; i < ChildTable.Rows.Count; i++)
        {
            DataRow column = ChildTable.Rows[i];
            string code = ValueConverter.ToText(column[StringResolver.ResolveString(-1195675901)]);
            DataRow match = null;
            // Without lookup, match stays null and every code takes the new-entry branch.
            if (lookup)
            {
                // Every row value in the filter is escaped by SqlEscaper before it goes into the
                // filter text.
                match = FindRow(LookupTable, string.Concat(new string[]
                {
                    StringResolver.ResolveString(-1195675039),
                    SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)])),
                    StringResolver.ResolveString(-1195674350),
                    SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195686015)])),
                    StringResolver.ResolveString(-1195689350),
                    SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)])),
                    StringResolver.ResolveString(-1195689390),
                    SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702677)])),
                    StringResolver.ResolveString(-1195689418),
                    SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)])),
                    StringResolver.ResolveString(-1195674869),
                    SqlEscaper.Escape(code),
                    StringResolver.ResolveString(-1195674986)
                }));
            }

            if (match != null)
            {
                row[StringResolver.ResolveString(-1195702586) + code] = match[StringResolver.ResolveString(-1195686777)];
                row[StringResolver.ResolveString(-1195702636) + code] = match[StringResolver.ResolveString(-1195703206)];
                row[StringResolver.ResolveString(-1195702655) + code] = match[StringResolver.ResolveString(-1195703244)];
                row[StringResolver.ResolveString(-1195702646) + code] = match[StringResolver.ResolveString(-1195703234)];
                // A match with a blank value column gets its stored value copied. Token types go
                // to a separate prefix, and an empty stored value gives null. The fill flag is set
                // true in all three cases.
                if (ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195682996)]))
                {
                    if (ValueConverter.IsBlank(match[StringResolver.ResolveString(-1195675500)]))
                    {
                        row[StringResolver.ResolveString(-1195702538) + code] = DBNull.Value;
                    }
                    else if (TaxonomyLoader.IsTokenType(ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)])))
                    {
                        row[StringResolver.ResolveString(-1195702569) + code] = match[StringResolver.ResolveString(-1195675500)];
                    }
                    else
                    {
                        row[StringResolver.ResolveString(-1195702538) + code] = match[StringResolver.ResolveString(-1195675500)];
                    }
                    row[StringResolver.ResolveString(-1195702602) + code] = true;
                    row[StringResolver.ResolveString(-1195686861)] = match[StringResolver.ResolveString(-1195686861)];
                    row[StringResolver.ResolveString(-1195686870)] = match[StringResolver.ResolveString(-1195686870)];
                }
                else
                {
                    string dataType = ValueConverter.ToText(row[StringResolver.ResolveString(-1195674158)]);
                    if (TaxonomyLoader.IsNumericType(dataType))
                    {
                        if (ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195686861)]))
                        {
                            row[StringResolver.ResolveString(-1195686861)] = Owner.MapTypeName(dataType, DefaultCode);
                        }
                        if (ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195686870)]))
                        {
                            row[StringResolver.ResolveString(-1195686870)] = Owner.ResolveDecimals(dataType, DefaultLength);
                        }
                    }
                }
            }
            else
            {
                // An unmatched code gets a new GUID as its id, with the flag false and the value
                // null, until the period evaluation below supplies a value.
                row[StringResolver.ResolveString(-1195702586) + code] = Guid.NewGuid().ToString();
                row[StringResolver.ResolveString(-1195702602) + code] = false;
                row[StringResolver.ResolveString(-1195702538) + code] = DBNull.Value;
                string dataType = ValueConverter.ToText(row[StringResolver.ResolveString(-1195674158)]);
                if (TaxonomyLoader.IsNumericType(dataType))
                {
                    if (ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195686861)]))
                    {
                        row[StringResolver.ResolveString(-1195686861)] = Owner.MapTypeName(dataType, DefaultCode);
                    }
                    if (ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195686870)]))
                    {
                        row[StringResolver.ResolveString(-1195686870)] = Owner.ResolveDecimals(dataType, DefaultLength);
                    }
                }
                DataRow company = CompanyInfo.Rows[0];
                DataRow master = MasterTable.Rows[0];
                if (ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195682996)]))
                {
                    Owner.OnPeriodEvaluated(row, company, master, code, ValueConverter.ToDateTime(column[StringResolver.ResolveString(-1195684474)]), ValueConverter.ToDateTime(column[StringResolver.ResolveString(-1195675875)]), CascadeSetting);
                }
                // The fill flag turns on only if OnPeriodEvaluated, or an earlier step, left a
                // non-empty value for this code.
                if (!ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195702538) + code]))
                {
                    row[StringResolver.ResolveString(-1195702602) + code] = true;
                }
            }

            // When the owner does not accept the file, this flag is set and the value, the token
            // value and the fill flag are cleared, overriding anything filled above.
            row[StringResolver.ResolveString(-1195702620) + code] = !Owner.AcceptsFile(ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(row[StringResolver.ResolveString(-1195675164)]), code == CurrentKey);
            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702620) + code]))
            {
                row[StringResolver.ResolveString(-1195702538) + code] = DBNull.Value;
                row[StringResolver.ResolveString(-1195702569) + code] = DBNull.Value;
                row[StringResolver.ResolveString(-1195702602) + code] = false;
            }
            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + code]))
            {
                HighlightNodeByName(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702732)]), true);
            }
            // ChildCodes is keyed by the id field, which is either copied from the match or newly
            // generated, and maps it to the row's sequence number, the code and the node text.
            ChildCodes[ValueConverter.ToText(row[StringResolver.ResolveString(-1195702586) + code])] = new string[]
            {
                ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]).ToString(),
                code,
                ValueConverter.ToText(row[StringResolver.ResolveString(-1195685930)])
            };
        }
    }
}
