using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using FarPoint.Win.Spread;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Telerik.WinControls.UI;
using Xunit;

// The cells of an Excel workbook mapped in the report editor: the workbook opened beside the report, a concept
// dragged from the concept tree onto a cell, and the mapped cell shown and changed in the property grid.
public partial class DialogTests
{
    // A workbook of one sheet, "Balance", with a label in A1 and a number in B1, whose cells have a fill without a
    // pattern (a bare <patternFill/>, as openpyxl writes it).
    private string MappingWorkbook()
    {
        string path = Path.Combine(dataDirectory, "Balance sheet.xlsx");
        IWorkbook workbook = new XSSFWorkbook();
        IRow row = workbook.CreateSheet("Balance").CreateRow(0);
        row.CreateCell(0).SetCellValue("Share capital");
        row.CreateCell(1).SetCellValue(1500000);
        using (FileStream stream = File.Create(path))
        {
            workbook.Write(stream);
        }
        using (ZipArchive package = ZipFile.Open(path, ZipArchiveMode.Update))
        {
            ZipArchiveEntry styles = package.GetEntry("xl/styles.xml");
            string xml;
            using (StreamReader reader = new StreamReader(styles.Open()))
            {
                xml = reader.ReadToEnd().Replace("<patternFill patternType=\"none\"/>", "<patternFill/>");
            }
            styles.Delete();
            using (StreamWriter writer = new StreamWriter(package.CreateEntry("xl/styles.xml").Open()))
            {
                writer.Write(xml);
            }
        }
        return path;
    }

    // The steps that open the workbook in the editor: its Workbook tab, its Open workbook button and the file dialog.
    private static Func<bool>[] OpenWorkbook(MainForm3 editor, string path)
    {
        FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
        return new Func<bool>[]
        {
            () =>
            {
                if (!editor.Visible) return false;
                Field<Control>(editor, "documentTabs").Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Workbook").PerformClick();
                Click(editor, "runButton");
                return true;
            },
            () => ChooseFile(path),
            () => spread.Visible && spread.ActiveSheet.SheetName == "Balance"
        };
    }

    // A click on a cell of the workbook, where the workbook draws it.
    private static void ClickCell(FpSpread spread, int row, int column)
    {
        SheetView sheet = spread.ActiveSheet;
        MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 45 + Enumerable.Range(0, column).Sum(c => (int)sheet.Columns[c].Width),
            5 + (int)sheet.ColumnHeader.Rows[0].Height + Enumerable.Range(0, row).Sum(r => (int)sheet.Rows[r].Height), 0);
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(spread, new object[] { click });
        typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(spread, new object[] { click });
    }

    // A concept of the tree dragged onto a cell of the workbook, the cell clicked first: the left button goes down on
    // the concept, the drag enters the workbook over its row numbers, moves over it and is dropped, each raising the
    // handlers it raises in the program.
    private static void MapConcept(MainForm3 editor, string concept, int row, int column)
    {
        RadTreeView tree = Field<RadTreeView>(editor, "NavigationTree");
        FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
        RadTreeNode node = ConceptNode(editor, concept);
        tree.SelectedNode = node;
        ClickCell(spread, row, column);
        FieldInfo buttons = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", BindingFlags.Static | BindingFlags.NonPublic);
        buttons.SetValue(null, MouseButtons.Left);
        ((Delegate)typeof(RadTreeView).GetField("NodeMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree))
            .DynamicInvoke(tree, new RadTreeViewMouseEventArgs(node, tree, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        buttons.SetValue(null, MouseButtons.None);
        Cursor.Position = spread.PointToScreen(new Point(5, spread.Height / 2));
        DragEventArgs drop = new DragEventArgs(new DataObject(node), 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Move, DragDropEffects.Move);
        foreach (string raise in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
        {
            if (raise == "OnDragDrop")
            {
                // The button is released over the workbook only if the label that follows the pointer is not under it.
                RadLabel label = Field<RadLabel>(editor, "dragLabel");
                Assert.False(label.RectangleToScreen(label.ClientRectangle).Contains(Cursor.Position), "the dragged label is under the pointer");
            }
            typeof(Control).GetMethod(raise, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(spread, new object[] { drop });
        }
    }

    // A click on the first node of a tree with the text, where the tree draws it: the left button goes down and comes up on
    // its text, or on its expander.
    private static void ClickNode(RadTreeView tree, string text, bool onExpander = false)
    {
        TreeView view = tree.Controls.OfType<TreeView>().Single();
        Func<TreeNodeCollection, IEnumerable<TreeNode>> all = null;
        all = nodes => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
        Rectangle bounds = all(view.Nodes).First(n => n.Text == text).Bounds;
        int y = bounds.Y + bounds.Height / 2;
        int x = onExpander ? Enumerable.Range(0, bounds.X).First(i => view.HitTest(i, y).Location == TreeViewHitTestLocations.PlusMinus) : bounds.X + 5;
        MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        foreach (string raise in new[] { "OnMouseDown", "OnMouseUp" })
        {
            typeof(Control).GetMethod(raise, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { click });
        }
    }

    private static AlsaVel.FieldInfo ShownField(MainForm3 editor)
    {
        return (AlsaVel.FieldInfo)Field<PropertyGrid>(editor, "PropertyEditor2").SelectedObject;
    }

    private static string Describe(AlsaVel.FieldInfo field)
    {
        return string.Join(" | ", field.ElementName, field.Location, field.Period.Text, field.Unit.Text, field.Precision.Text, field.Scale.Text);
    }

    // Closes the editor, not saving what it holds.
    private static Func<bool>[] CloseUnsaved(MainForm3 editor)
    {
        return new Func<bool>[]
        {
            () => { editor.BeginInvoke(new MethodInvoker(editor.Close)); return true; },
            () => Answer(new List<string>(), DialogResult.No)
        };
    }

    // The period of the mapping chosen first in the period list with the mouse.
    [Fact]
    public void AConceptDraggedOntoACellOfTheWorkbookTakesTheValueOfTheCell()
    {
        string path = MappingWorkbook();
        MainForm3 editor = OpenEditor(EditorReport());
        string shown = null;

        Drive(() => ShowEditor(editor), OpenWorkbook(editor, path).Concat(new Func<bool>[]
        {
            () =>
            {
                ClickNode(Field<RadTreeView>(editor, "ContextTree"), "01-04-2015 - 31-03-2016");
                MapConcept(editor, "Share capital", 0, 1);
                shown = Describe(ShownField(editor));
                return true;
            }
        }).Concat(CloseUnsaved(editor)).ToArray());

        DataRow fact = editor.DataSource.Select("Element = 'sample_ShareCapital'").Single();
        Assert.Equal(1500000, ValueConverter.ToDouble(fact["Value_20152016"]));
        Assert.Equal("Balance!R1C2", fact["CellRef_20152016"]);
        Assert.Equal("ShareCapital | Balance!R1C2 | 01-04-2015 - 31-03-2016 | Indian rupee | 2 (Two decimal places) | Actual", shown);
    }

    [Fact]
    public void AMappingSavedWithTheReportComesBackWhenTheWorkbookIsOpenedAgain()
    {
        string report = EditorReport();
        string path = MappingWorkbook();
        MainForm3 editor = OpenEditor(report);
        List<string> messages = new List<string>();
        Drive(() => ShowEditor(editor), OpenWorkbook(editor, path).Concat(new Func<bool>[]
        {
            () =>
            {
                MapConcept(editor, "Share capital", 0, 1);
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(messages),
            () =>
            {
                Click(editor, "applyButton");
                return true;
            },
            () => Field<FpSpread>(editor, "spreadSheet").Sheets.Find("XBRL_Facts") != null
        }).ToArray());
        MainForm3 reopened = OpenEditor(report);
        FpSpread spread = Field<FpSpread>(reopened, "spreadSheet");
        Color colour = Color.Empty;
        string shown = null;

        Drive(() => ShowEditor(reopened), OpenWorkbook(reopened, path).Concat(new Func<bool>[]
        {
            () =>
            {
                colour = spread.ActiveSheet.Cells[0, 1].BackColor;
                ClickCell(spread, 0, 1);
                shown = Describe(ShownField(reopened));
                return true;
            }
        }).ToArray());
        // The workbook saved after the report, in the same session, with its own sheet of the report's values, the
        // mapped one marked as taken from its cell.
        IWorkbook saved;
        using (FileStream stream = File.OpenRead(path))
        {
            saved = new XSSFWorkbook(stream);
        }
        IRow mapped = Enumerable.Range(0, saved.GetSheet("XBRL_Facts").LastRowNum + 1).Select(r => saved.GetSheet("XBRL_Facts").GetRow(r))
            .Single(r => r.GetCell(3).StringCellValue == "sample_ShareCapital");

        Assert.Equal(new[] { "The report has been saved." }, messages);
        Assert.Equal(Color.FromArgb(244, 163, 51), colour);
        Assert.StartsWith("ShareCapital | Balance!R1C2 | 01-04-2016 - 31-03-2017 | Indian rupee | 2 (Two decimal places) | ", shown);
        Assert.Equal("Balance!R1C2", reopened.DataSource.Select("Element = 'sample_ShareCapital'").Single()["CellRef_20162017"]);
        Assert.Equal("Cell", mapped.GetCell(14).StringCellValue);
    }

    // The property grid's drop-down list, as the user picks an entry of it.
    private sealed class ListPick : IWindowsFormsEditorService
    {
        private readonly string text;

        public ListPick(string text)
        {
            this.text = text;
        }

        public void DropDownControl(Control control)
        {
            ListBox list = (ListBox)control;
            list.SelectedItem = list.Items.Cast<AlsaVel.IPropertyListItem>().Single(i => i.Text == text);
        }

        public void CloseDropDown()
        {
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return DialogResult.None;
        }
    }

    [Fact]
    public void AUnitChosenForAMappedCellInThePropertyGridIsTheUnitOfItsFact()
    {
        string path = MappingWorkbook();
        MainForm3 editor = OpenEditor(EditorReport());
        string shown = null;

        Drive(() => ShowEditor(editor), OpenWorkbook(editor, path).Concat(new Func<bool>[]
        {
            () =>
            {
                MapConcept(editor, "Share capital", 0, 1);
                PropertyGrid grid = Field<PropertyGrid>(editor, "PropertyEditor2");
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                GridItem unit = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(i => i.Label == "Unit");
                grid.SelectedGridItem = unit;
                unit.GetType().GetMethod("EditValue").Invoke(unit, new object[] { new ListPick("US dollar") });
                shown = Describe(ShownField(editor));
                return true;
            }
        }).Concat(CloseUnsaved(editor)).ToArray());

        Assert.Equal("ShareCapital | Balance!R1C2 | 01-04-2016 - 31-03-2017 | US dollar | 2 (Two decimal places) | Actual", shown);
        Assert.Equal("USD", editor.DataSource.Select("Element = 'sample_ShareCapital'").Single()["Unit"]);
    }

    // A report whose value was mapped to a cell of a sheet that the workbook opened now does not have.
    [Fact]
    public void AWorkbookWithoutTheSheetOfAMappedCellOpensWithoutAnError()
    {
        string report = EditorReport();
        DataAccessFactory.Create().CountRows("INSERT INTO Facts (FactID, ReportID, Period, Element, TuplePath, LabelRole, Prefix, ParentTuple, Decimals, Unit, Value, CellRef, RowNo, ColumnNo) VALUES ('" +
            Guid.NewGuid() + "', '" + report + "', '20162017', 'sample_ShareCapital', '', 'http://www.xbrl.org/2003/role/label', 'http://www.alsavel.example/taxonomy/2016/role/BalanceSheet', '', 2, 'INR', '1500000', 'Accounts!R1C2', 1, 2)");
        string path = MappingWorkbook();
        MainForm3 editor = OpenEditor(report);
        bool error = true;

        Drive(() => ShowEditor(editor), OpenWorkbook(editor, path).Concat(new Func<bool>[]
        {
            () =>
            {
                error = OpenMessageBox() != null;
                return true;
            }
        }).ToArray());

        Assert.False(error);
        Assert.Equal("Accounts!R1C2", editor.DataSource.Select("Element = 'sample_ShareCapital'").Single()["CellRef_20162017"]);
    }
}
