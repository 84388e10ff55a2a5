using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls.UI;
using Xunit;

// Copies of a tuple (the sample taxonomy's details of directors) in the report editor: added and deleted from the
// concept tree's context menu, entered in the grid, saved and generated.
public partial class DialogTests
{
    // A name of a director saved in the given copy of the tuple, as the editor saves it.
    private static void SavedDirector(string report, int copy, string name)
    {
        DataAccessFactory.Create().CountRows("INSERT INTO Facts (FactID, ReportID, Period, Element, TuplePath, LabelRole, Prefix, ParentTuple, Decimals, Unit, Value) VALUES ('" +
            Guid.NewGuid() + "', '" + report + "', '20162017', 'sample_NameOfDirector', 'Copy " + copy + ":sample_DirectorDetails', 'http://www.xbrl.org/2003/role/label', " +
            "'http://www.alsavel.example/taxonomy/2016/role/Directors', 'sample_DirectorDetails', 0, '', '" + name + "')");
    }

    private static List<RadTreeNode> TupleCopies(MainForm3 editor)
    {
        return Descendants(ConceptNode(editor, "Directors")).Where(n => n.Text == "Details of directors").ToList();
    }

    // The names of the directors in the grid, in the order it shows its rows and their child rows.
    private static List<string> GridDirectors(MainForm3 editor)
    {
        return GridRows(editor.MainGrid.MasterTemplate.DataView).Where(r => ValueConverter.ToText(r.Cells["Label"].Value) == "Name of director").Select(r => ValueConverter.ToText(r.Cells["Value_20162017"].Value)).ToList();
    }

    private static IEnumerable<GridViewRowInfo> GridRows(IEnumerable<GridViewRowInfo> rows)
    {
        return rows.SelectMany(r => new[] { r }.Concat(GridRows(r.ChildRows)));
    }

    private static List<string> SavedDirectors(string report)
    {
        return Query("SELECT TuplePath, Value FROM Facts WHERE ReportID = '" + report + "' AND Element = 'sample_NameOfDirector' ORDER BY TuplePath").Rows.Cast<DataRow>()
            .Select(r => r[0] + " " + r[1]).ToList();
    }

    // Keys typed into the active cell of a sheet, as its window gets them (a character message each): the first opens
    // the cell's editor, the others go on into it, and Enter ends the edit.
    private static void TypeInSheet(FarPoint.Win.Spread.FpSpread spread, string text)
    {
        MethodInfo windowProcedure = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        Control target = spread;
        foreach (char key in text)
        {
            windowProcedure.Invoke(target, new object[] { Message.Create(target.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) });
            target = spread.Controls.OfType<TextBox>().Single(c => c.Visible);
        }
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { new KeyEventArgs(Keys.Enter) });
    }

    // A right click on the given copy of the tuple in the concept tree, as the tree's window gets it, once the editor is
    // shown; the context menu it opens is returned, or null while the editor is not shown yet.
    private static ContextMenuStrip RightClick(MainForm3 editor, int copy)
    {
        if (!editor.Visible) return null;
        RadTreeNode node = TupleCopies(editor)[copy];
        TreeView tree = Field<RadTreeView>(editor, "NavigationTree").Controls.OfType<TreeView>().Single();
        TreeNode peer = Peers(tree.Nodes).Single(n => n.Tag == node);
        peer.EnsureVisible();
        MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, peer.Bounds.X + 5, peer.Bounds.Y + 5, 0);
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { click });
        typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { click });
        return Field<RadContextMenu>(editor, "GridContextMenu").DropDown;
    }

    private static string TreePath(RadTreeNode node)
    {
        return (node.Parent == null ? string.Empty : TreePath(node.Parent) + ".") + node.Index;
    }

    private static IEnumerable<TreeNode> Peers(TreeNodeCollection nodes)
    {
        return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Peers(n.Nodes)));
    }

    // The menu's "Add copies" > "1".
    private static bool AddOneCopy(ContextMenuStrip menu)
    {
        if (!menu.Visible) return false;
        ((ToolStripMenuItem)menu.Items[1]).DropDownItems[0].PerformClick();
        return true;
    }

    [Fact]
    public void ATupleRepeatedFromTheConceptTreeIsSavedAndGeneratedAsASecondTuple()
    {
        string report = EditorReport();
        SavedDirector(report, 1, "A. Kumar");
        MainForm3 editor = OpenEditor(report);
        ContextMenuStrip menu = null;
        List<string> grid = null;
        List<string> messages = new List<string>();

        Drive(() => ShowEditor(editor),
            () => (menu = RightClick(editor, 0)) != null,
            () => AddOneCopy(menu),
            () =>
            {
                Field<RadTreeView>(editor, "NavigationTree").SelectedNode = TupleCopies(editor)[1].Nodes[0];
                return true;
            },
            () =>
            {
                editor.MainGrid.CurrentColumn = editor.MainGrid.Columns["Value_20162017"];
                Assert.True(editor.MainGrid.BeginEdit());
                editor.MainGrid.ActiveEditor.Value = "B. Singh";
                editor.MainGrid.EndEdit();
                grid = GridDirectors(editor);
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(messages));

        Assert.Equal(new[] { "Copy 1:sample_DirectorDetails", "Copy 2:sample_DirectorDetails" }, TupleCopies(editor).Select(n => n.Tag));
        Assert.Equal(new[] { "A. Kumar", "B. Singh" }, grid);
        Assert.Equal(new[] { "The report has been saved." }, messages);
        Assert.Equal(new[] { "Copy 1:sample_DirectorDetails A. Kumar", "Copy 2:sample_DirectorDetails B. Singh" }, SavedDirectors(report));

        string message;
        List<string> findings;
        XmlDocument instance = new XmlDocument();
        instance.LoadXml(Validate(OpenEditor(report), out message, out findings));
        XmlNamespaceManager ns = new XmlNamespaceManager(instance.NameTable);
        ns.AddNamespace("sample", "http://www.alsavel.example/taxonomy/2016/sample");
        Assert.Equal("No errors were found in the report.", message);
        Assert.Equal(new[] { "A. Kumar", "B. Singh" }, instance.SelectNodes("//sample:DirectorDetails/sample:NameOfDirector", ns).Cast<XmlNode>().Select(n => n.InnerText).OrderBy(s => s));
        Assert.Equal(2, instance.SelectNodes("//sample:DirectorDetails", ns).Count);
    }

    [Fact]
    public void ACopyOfATupleIsDeletedAndTheCopiesAfterItMoveUp()
    {
        string report = EditorReport();
        SavedDirector(report, 1, "A. Kumar");
        SavedDirector(report, 2, "B. Singh");
        SavedDirector(report, 3, "C. Rao");
        MainForm3 editor = OpenEditor(report);
        ContextMenuStrip menu = null;
        List<string> grid = null;
        List<string> messages = new List<string>();

        Drive(() => ShowEditor(editor),
            () => (menu = RightClick(editor, 1)) != null,
            () =>
            {
                if (!menu.Visible) return false;
                Assert.Equal("Delete copy", menu.Items[2].Text);
                menu.Items[2].PerformClick();
                grid = GridDirectors(editor);
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(messages));

        Assert.Equal(new[] { "Copy 1:sample_DirectorDetails", "Copy 3:sample_DirectorDetails" }, TupleCopies(editor).Select(n => n.Tag));
        Assert.Equal(new[] { "A. Kumar", "C. Rao" }, grid);
        // The copy left has the place of its node in the tree.
        Assert.Equal(TreePath(TupleCopies(editor)[1]), editor.DataSource.Select("Element = 'sample_DirectorDetails' AND TuplePath = 'Copy 3:sample_DirectorDetails'").Single()["NodePath"]);
        Assert.Equal(new[] { "The report has been saved." }, messages);
        Assert.Equal(new[] { "Copy 1:sample_DirectorDetails A. Kumar", "Copy 3:sample_DirectorDetails C. Rao" }, SavedDirectors(report));
    }

    [Fact]
    public void ACopyAddedBeforeAnotherMovesItDownInTheGrid()
    {
        string report = EditorReport();
        SavedDirector(report, 1, "A. Kumar");
        SavedDirector(report, 2, "B. Singh");
        MainForm3 editor = OpenEditor(report);
        ContextMenuStrip menu = null;
        List<string> grid = null;

        Drive(() => ShowEditor(editor),
            () => (menu = RightClick(editor, 0)) != null,
            () => AddOneCopy(menu) && (grid = GridDirectors(editor)) != null);

        Assert.Equal(new[] { "Copy 1:sample_DirectorDetails", "Copy 3:sample_DirectorDetails", "Copy 2:sample_DirectorDetails" }, TupleCopies(editor).Select(n => n.Tag));
        Assert.Equal(new[] { "A. Kumar", "", "B. Singh" }, grid);
    }

    [Fact]
    public void ANameEnteredInTheSheetOfTheTuplesCopiesLandsInItsCopy()
    {
        string report = EditorReport();
        SavedDirector(report, 1, "A. Kumar");
        SavedDirector(report, 2, "B. Singh");
        MainForm3 editor = OpenEditor(report);
        ContextMenuStrip menu = null;
        SpreadsheetForm copies = null;
        FarPoint.Win.Spread.SheetView sheet = null;
        List<string> shown = null;
        List<string> grid = null;
        List<string> messages = new List<string>();

        Drive(() => ShowEditor(editor),
            () => (menu = RightClick(editor, 0)) != null,
            () =>
            {
                if (!menu.Visible) return false;
                menu.Items[0].PerformClick();
                return true;
            },
            () =>
            {
                copies = Open<SpreadsheetForm>();
                if (copies == null) return false;
                AssertDrawn(copies);
                sheet = Field<FarPoint.Win.Spread.FpSpread>(copies, "spread").ActiveSheet;
                // The copies side by side, two columns (this year and the last) each, from column L on; the name is in row 6.
                shown = Enumerable.Range(11, 4).Select(c => sheet.Cells[3, c].Value + " " + sheet.Cells[5, c].Value).ToList();
                FarPoint.Win.Spread.FpSpread spread = Field<FarPoint.Win.Spread.FpSpread>(copies, "spread");
                sheet.SetActiveCell(5, 13, true);
                TypeInSheet(spread, "B. K. Singh");
                // An identification number that begins with noughts, typed into its text cell, stays as it is typed.
                sheet.SetActiveCell(6, 13, true);
                TypeInSheet(spread, "00123456");
                Click(copies, "applyButton");
                return true;
            },
            () =>
            {
                if (copies.Visible) return false;
                grid = GridDirectors(editor);
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(messages));

        Assert.Equal("Tuple copies - Details of directors", copies.Text);
        Assert.Equal(new[] { "Copy 1 A. Kumar", " ", "Copy 2 B. Singh", " " }, shown);
        Assert.Equal(new[] { "A. Kumar", "B. K. Singh" }, grid);
        Assert.Equal(new[] { "The report has been saved." }, messages);
        Assert.Equal(new[] { "Copy 1:sample_DirectorDetails A. Kumar", "Copy 2:sample_DirectorDetails B. K. Singh" }, SavedDirectors(report));
        Assert.Equal("00123456", Query("SELECT Value FROM Facts WHERE ReportID = '" + report + "' AND Element = 'sample_DirectorIdentificationNumber' AND TuplePath = 'Copy 2:sample_DirectorDetails'").Rows[0][0]);
    }
}
