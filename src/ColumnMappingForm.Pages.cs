/*
 * Loads and saves tree views for the column mapping form from the shared DataStore tables.
 * LoadNodes reads a '|'-split list from BaseTable into flat nodes. When it had to fall back to a
 * row that ignores the current filter, it calls SaveNodes to store a copy under that filter.
 * BuildChildNodes grows a tree recursively from lookupTable. InitializePageData copies one root
 * row of DataSource and its descendants into PageTable and links them through a self-relation.
 */
using System;
using System.Data;




using Telerik.WinControls.UI;
using System.ComponentModel;
using System.Linq;
using System.Xml.Xsl;


public sealed partial class ColumnMappingForm : RadForm
{
    private void LoadNodes(RadTreeView treeView, string name)
    {
        bool isNew = false;

        TaxonomyLoader loader = dataAccess;
        DataTable table = DataStore.BaseTable;
        // The first lookup matches name, Key and FilterText.
        DataRow row = loader.FindFirstRow(table, string.Concat(new string[] { StringResolver.ResolveString(-1195675039), SqlEscaper.Escape(name), StringResolver.ResolveString(-1195674862), SqlEscaper.Escape(Key), StringResolver.ResolveString(-1195674869), SqlEscaper.Escape(FilterText), StringResolver.ResolveString(-1195675425) }));

        if (row == null)
        {
            isNew = true;

            // The fallback ignores FilterText, so a hit here means the filtered row is missing and
            // isNew makes the method save one at the end.
            row = dataAccess.FindFirstRow(DataStore.BaseTable, string.Concat(new string[] { StringResolver.ResolveString(-1195675039), SqlEscaper.Escape(name), StringResolver.ResolveString(-1195674862), SqlEscaper.Escape(Key), StringResolver.ResolveString(-1195675472) }));
        }

        if (row == null)
        {
            return;
        }

        // For example, a cell holding "A| |B " yields nodes A and B, because the blank middle
        // entry is skipped after trimming. Nodes are appended, so any nodes already in the tree
        // stay.
        string[] items = ValueConverter.ToText(row[StringResolver.ResolveString(-1195675500)]).Split(new char[] { '|' });

        for (int i = 0; i < items.Length; i++)
        {
            items[i] = items[i].Trim();

            if (!ValueConverter.IsBlank(items[i]))
            {
                RadTreeNode node = new RadTreeNode(items[i]);
                node.Name = items[i];
                node.Tag = true;

                if (treeView.CheckBoxes)
                {
                    node.CheckType = CheckType.CheckBox;
                }

                treeView.Nodes.Add(node);
            }
        }

        if (isNew)
        {
            // SaveNodes finds its row through the tree's Tag, so Tag must be set first. The row it
            // creates carries FilterText, so the next LoadNodes call matches on its first lookup.
            treeView.Tag = name;
            SaveNodes(treeView);
        }
    }

    private void SaveNodes(RadTreeView treeView)
    {
        // The store is marked changed even when the stored value ends up unchanged.
        DataStore.IsDirty2 = true;

        string value = string.Empty;

        DataRow row = dataAccess.FindFirstRow(DataStore.BaseTable, string.Concat(new string[] { StringResolver.ResolveString(-1195675039), SqlEscaper.Escape(ValueConverter.ToText(treeView.Tag)), StringResolver.ResolveString(-1195675053), SqlEscaper.Escape(FilterText), StringResolver.ResolveString(-1195684427), SqlEscaper.Escape(Key), StringResolver.ResolveString(-1195675425) }));

        if (row == null)
        {
            row = DataStore.BaseTable.NewRow();
            // The new row is added to the table before its columns are filled with a fresh Guid,
            // the tree's Tag, Key, the current user and FilterText.
            DataStore.BaseTable.Rows.Add(row);

            row[StringResolver.ResolveString(-1195675061)] = Guid.NewGuid().ToString();
            row[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(treeView.Tag);
            row[StringResolver.ResolveString(-1195675077)] = 2;
            row[StringResolver.ResolveString(-1195675116)] = Key;
            row[StringResolver.ResolveString(-1195675131)] = DataStore.CurrentUser;
            row[StringResolver.ResolveString(-1195683505)] = FilterText;
        }

        for (int i = 0; i < treeView.Nodes.Count; i++)
        {
            // Each name is followed by the separator, and the trim below strips '|' from both
            // ends. An empty tree stores an empty string.
            value = string.Concat(new string[] { value, treeView.Nodes[i].Name, StringResolver.ResolveString(-1195674890) });
        }

        value = value.Trim(new char[] { '|' });
        row[StringResolver.ResolveString(-1195686665)] = value;
    }

    private void BuildChildNodes(RadTreeView treeView, RadTreeNode parentNode, string parentId)
    {
        DataRow[] rows = lookupTable.Select(StringResolver.ResolveString(-1195674725) + SqlEscaper.Escape(parentId) + StringResolver.ResolveString(-1195675496));

        for (int i = 0; i < rows.Length; i++)
        {
            RadTreeNode node = new RadTreeNode(ValueConverter.ToText(rows[i][StringResolver.ResolveString(-1195685930)]));
            node.Name = ValueConverter.ToText(rows[i][StringResolver.ResolveString(-1195685980)]);
            node.Tag = ValueConverter.ToBoolean(rows[i][StringResolver.ResolveString(-1195675405)]);

            // Rows whose flag is false get no checkbox but stay in the tree, and their children
            // are still built.
            if (treeView.CheckBoxes && !ValueConverter.ToBoolean(rows[i][StringResolver.ResolveString(-1195675405)]))
            {
                node.CheckType = CheckType.None;
            }

            parentNode.Nodes.Add(node);

            // The recursion is depth-first on the row's own id. It stops only when a level selects
            // no rows, so the rows must not form a loop.
            this.BuildChildNodes(treeView, node, ValueConverter.ToText(rows[i][StringResolver.ResolveString(-1195674742)]));
        }
    }

    private void InitializePageData()
    {
        // Clone copies only the schema, so PageTable starts empty and Rows[0] below is the row
        // imported next.
        this.PageTable = this.DataStore.DataSource.Clone();
        this.PageTable.BeginLoadData();

        DataRow row = dataAccess.FindFirstRow(DataStore.DataSource, string.Concat(new string[] { StringResolver.ResolveString(-1195675039), SqlEscaper.Escape(this.Description), StringResolver.ResolveString(-1195675290), SqlEscaper.Escape(this.Label), StringResolver.ResolveString(-1195674986) }));

        // The lookups narrow from Description with Label, to Description with Key, to Description
        // alone.
        if (row == null)
        {
            row = dataAccess.FindFirstRow(DataStore.DataSource, string.Concat(new string[] { StringResolver.ResolveString(-1195675039), SqlEscaper.Escape(this.Description), StringResolver.ResolveString(-1195675290), SqlEscaper.Escape(this.Key), StringResolver.ResolveString(-1195674986) }));
        }
        
        if (row == null)
        {
            row = dataAccess.FindFirstRow(DataStore.DataSource, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(this.Description) + StringResolver.ResolveString(-1195684526));
        }

        this.PageTable.ImportRow(row);
        // Clearing the parent column makes the root a top-level row, so the relation added below
        // does not need a parent that PageTable lacks.
        this.PageTable.Rows[0][StringResolver.ResolveString(-1195675298)] = DBNull.Value;

        ImportChildRows(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195682983)]));

        this.PageTable.EndLoadData();
        // The key is set after loading. It throws if imported ids repeat, and it gives the
        // relation the unique parent column it needs.
        this.PageTable.PrimaryKey = new DataColumn[] { this.PageTable.Columns[StringResolver.ResolveString(-1195682983)] };

        this.dataSet = new DataSet();
        this.dataSet.Tables.Add(this.PageTable);

        this.dataSet.Relations.Add(new DataRelation(StringResolver.ResolveString(-1195675313), this.PageTable.Columns[StringResolver.ResolveString(-1195682983)], this.PageTable.Columns[StringResolver.ResolveString(-1195675298)]));
    }

    private void ImportChildRows(int parentId)
    {
        // Imports each row under parentId whose category matches, followed by its descendants, in
        // depth-first order.
        DataRow[] rows = DataStore.DataSource.Select(string.Concat(new object[] { StringResolver.ResolveString(-1195675331), parentId, StringResolver.ResolveString(-1195675347), SqlEscaper.Escape(this.Category), StringResolver.ResolveString(-1195675391) }));

        for (int i = 0; i < rows.Length; i++)
        {
            PageTable.ImportRow(rows[i]);
            ImportChildRows(ValueConverter.ToInteger(rows[i][StringResolver.ResolveString(-1195682983)]));
        }
    }
}
