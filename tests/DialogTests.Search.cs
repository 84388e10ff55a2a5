using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Telerik.WinControls.UI;
using Xunit;

// Finding concepts in the report editor, going back to them, and the editor's data as a workbook.
public partial class DialogTests
{
    private static string CurrentGridLabel(MainForm3 editor)
    {
        return ValueConverter.ToText(editor.MainGrid.CurrentRow.Cells["Label"].Value);
    }

    [Fact]
    public void ASearchedConceptIsListedAndShownInTheTreeAndTheGrid()
    {
        MainForm3 editor = OpenEditor(EditorReport());
        List<string> results = null;
        string selected = null;
        string gridRow = null;

        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                Field<RadTextBox>(editor, "filePathBox").Text = "reserves";
                Click(editor, "browseButton");
                return true;
            },
            () =>
            {
                RadDropDownList list = Field<RadDropDownList>(editor, "periodList");
                if (list.Items.Count == 0) return false;
                results = list.Items.Select(i => i.Text).ToList();
                selected = Field<RadTreeView>(editor, "NavigationTree").SelectedNode.Text;
                gridRow = CurrentGridLabel(editor);
                return true;
            });

        Assert.Equal(new[] { "[1]    Reserves and surplus" }, results);
        Assert.Equal("Reserves and surplus", selected);
        Assert.Equal("Reserves and surplus", gridRow);
    }

    [Fact]
    public void ASearchThatFindsNothingSaysSo()
    {
        MainForm3 editor = OpenEditor(EditorReport());
        List<string> messages = new List<string>();

        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                Field<RadTextBox>(editor, "filePathBox").Text = "goodwill";
                Click(editor, "browseButton");
                return true;
            },
            () => Answer(messages));

        Assert.Equal(new[] { "No result found" }, messages);
        Assert.Empty(Field<RadDropDownList>(editor, "periodList").Items);
    }

    [Fact]
    public void BackAndForwardReturnToTheConceptsSelectedBefore()
    {
        MainForm3 editor = OpenEditor(EditorReport());
        RadTreeView tree = Field<RadTreeView>(editor, "NavigationTree");
        List<string> visited = new List<string>();
        IAsyncResult pressed = null;

        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                tree.SelectedNode = ConceptNode(editor, "Share capital");
                tree.SelectedNode = ConceptNode(editor, "Reserves and surplus");
                pressed = Click(editor, "backButton");
                return true;
            },
            () =>
            {
                if (!pressed.IsCompleted) return false;
                visited.Add(tree.SelectedNode.Text + " / " + CurrentGridLabel(editor));
                pressed = Click(editor, "forwardButton");
                return true;
            },
            () =>
            {
                if (!pressed.IsCompleted) return false;
                visited.Add(tree.SelectedNode.Text + " / " + CurrentGridLabel(editor));
                return true;
            });

        Assert.Equal(new[] { "Share capital / Share capital", "Reserves and surplus / Reserves and surplus" }, visited);
    }

    [Fact]
    public void TheGridIsExportedToAWorkbookWithItsConceptsAndValues()
    {
        string report = EditorReport();
        SavedFact(report, "sample_ShareCapital", "BalanceSheet", "1500000");
        MainForm3 editor = OpenEditor(report);
        DateTime start = DateTime.Now.AddSeconds(-1);
        string workbook = null;

        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                Click(editor, "printButton");
                return true;
            },
            () =>
            {
                workbook = Directory.GetFiles(Path.GetTempPath(), "ReportData_*.xls").SingleOrDefault(f => File.GetLastWriteTime(f) >= start);
                return workbook != null;
            });

        List<string> rows = new List<string>();
        using (FileStream stream = File.OpenRead(workbook))
        {
            ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row != null)
                {
                    rows.Add(string.Join("|", row.Cells.Select(c => c.ToString().Trim())));
                }
            }
        }
        File.Delete(workbook);
        Assert.Equal("First Company", rows[0]);
        Assert.Equal("Description|20162017|20152016|Decimals|Unit", rows[1]);
        Assert.Contains("Share capital|1500000||2 (Two decimal places)|INR", rows);
    }
}
