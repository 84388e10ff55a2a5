using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MSDN.Html.Editor;
using Telerik.WinControls.UI;
using Xunit;

// Text blocks and notes of the report editor (MainForm3): the HTML of a text-block concept written in HtmlEditorForm, and
// a note of a value written in DetailForm, each saved with the report.
public partial class DialogTests
{
    // A mouse click of the grid's window in the cell of the row with the label and the column given, near its left edge
    // (where a cell's button is).
    private static void ClickCell(RadGridView grid, string label, string column, MouseButtons button)
    {
        DataGridView host = grid.Controls.OfType<DataGridView>().Single();
        int row = Enumerable.Range(0, host.RowCount).First(r => grid.Rows[r].Cells["Label"].Value.ToString().Trim() == label);
        host.FirstDisplayedScrollingRowIndex = row;
        Rectangle cell = host.GetCellDisplayRectangle(host.Columns[column].Index, row, false);
        Point point = new Point(6, cell.Height / 2);
        MouseEventArgs mouse = new MouseEventArgs(button, 1, cell.X + point.X, cell.Y + point.Y, 0);
        foreach (string name in new[] { "OnCellMouseDown", "OnCellMouseUp", "OnCellMouseClick" })
        {
            typeof(DataGridView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DataGridViewCellMouseEventArgs) }, null)
                .Invoke(host, new object[] { new DataGridViewCellMouseEventArgs(host.Columns[column].Index, row, point.X, point.Y, mouse) });
            // The grid draws itself again between the press and the release, as it does on the screen.
            host.Refresh();
        }
    }

    [Fact]
    public void TheHtmlOfATextBlockWrittenInItsEditorIsSavedWithTheReport()
    {
        string report = EditorReport();
        MainForm3 editor = OpenEditor(report);
        string title = null;
        List<string> questions = new List<string>();

        Drive(() => ShowEditor(editor),
            ChooseConcept(editor, "General information"),
            () =>
            {
                AssertDrawn(editor);
                editor.BeginInvoke(new MethodInvoker(() => ClickCell(editor.MainGrid, "Significant accounting policies", "Value_20162017", MouseButtons.Left)));
                return true;
            },
            () =>
            {
                HtmlEditorForm html = Open<HtmlEditorForm>();
                if (html == null) return false;
                AssertDrawn(html);
                title = html.Text;
                Field<HtmlEditorControl>(html, "txtFootnote").InnerHtml = "<p>Revenue is recognised <b>on delivery</b>.</p>";
                Click(html, "btnApply");
                return true;
            },
            () => Open<HtmlEditorForm>() == null,
            () =>
            {
                editor.BeginInvoke(new MethodInvoker(editor.Close));
                return true;
            },
            () => Answer(questions, DialogResult.Yes),
            () => !editor.Visible);

        Assert.Equal("Text block - Significant accounting policies", title);
        Assert.Equal(new[] { "Do you want to save the changes to this report?" }, questions);
        Assert.Equal("<p>Revenue is recognised <b>on delivery</b>.</p>",
            ValueConverter.ToText(DataAccessFactory.Create().GetValue("SELECT Value FROM Facts WHERE ReportID = '" + report + "' AND Element = 'sample_AccountingPolicies' AND Period = '20162017'")));
    }

    [Fact]
    public void ANoteAddedToAValueIsSavedWithTheReport()
    {
        string report = EditorReport();
        MainForm3 editor = OpenEditor(report);
        RadDropDownMenu menu = Field<RadContextMenu>(editor, "CellContextMenu").DropDown;
        List<string> messages = new List<string>();

        Drive(() => ShowEditor(editor), TypeShareCapital(editor, "1500000").Concat(new Func<bool>[]
        {
            () =>
            {
                ClickCell(editor.MainGrid, "Share capital", "Value_20162017", MouseButtons.Right);
                return true;
            },
            () =>
            {
                if (!menu.Visible) return false;
                ToolStripItem footnotes = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Footnotes...");
                Assert.True(footnotes.Enabled);
                editor.BeginInvoke(new MethodInvoker(footnotes.PerformClick));
                return true;
            },
            () =>
            {
                DetailForm notes = Open<DetailForm>();
                if (notes == null) return false;
                AssertDrawn(notes);
                Field<RadTextBox>(notes, "noteTextBox").Text = "Includes 50,000 shares issued in March.";
                Field<RadButton>(notes, "addButton").PerformClick();
                Click(notes, "closeButton");
                return true;
            },
            () =>
            {
                if (Open<DetailForm>() != null) return false;
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(messages)
        }).ToArray());

        Assert.Equal(new[] { "The report has been saved." }, messages);
        Assert.Equal(new[] { "sample_ShareCapital 20162017 Includes 50,000 shares issued in March." },
            Query("SELECT Facts.Element, Facts.Period, Notes.Note FROM Notes JOIN Facts ON Facts.FactID = Notes.LinkID WHERE Notes.ReportID = '" + report + "' AND Notes.IsHistory = 0")
                .Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
    }
}
