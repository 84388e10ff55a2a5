using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

// The dimensional-entry form (ColumnMappingForm) of the report editor, opened as the editor's grid opens it for a
// concept with a dimension (the sample taxonomy's revenue by product), and the details it opens (DetailGridForm).
public partial class DialogTests
{
    private const string ProductRole = "http://www.alsavel.example/taxonomy/2016/role/ProductRevenue";

    // A report that EntryEditForm added for the company; the child program opens its editor with new MainForm3(report, company).
    private static string DimensionalReport()
    {
        return AddReport(CreateCompanyRow("C-1", "First Company"));
    }

    // The steps that open the dimensional form as a user does: the concepts of the revenue by product chosen in the
    // editor's tree, and the Details button that its grid draws on the row of the table clicked, for this year's column.
    private static Func<bool>[] OpenDimensionalForm(MainForm3 editor)
    {
        return new Func<bool>[]
        {
            ChooseConcept(editor, "Revenue by product"),
            () =>
            {
                editor.BeginInvoke(new MethodInvoker(() => ClickCell(editor.MainGrid, "Revenue by product [Table]", "Value_20162017", MouseButtons.Left)));
                return true;
            }
        };
    }

    [Fact]
    public void TheDimensionalFormShowsTheMembersOfTheAxisAndTheSavedColumnWithItsValue()
    {
        string report = DimensionalReport();
        string column = "sample_ProductAxis#sample_ProductBMember";
        DataAccessFactory.Create().CountRows("INSERT INTO DimFacts (DimFactID, ReportID, Period, Element, MemberKey, RowType, Value) VALUES ('D0', '" + report + "', '20162017', 'sample_Revenue', '" + ProductRole + "', 1, '" + column + "')");
        DataAccessFactory.Create().CountRows("INSERT INTO DimFacts (DimFactID, ReportID, Period, Element, Breadcrumb, LabelRole, Category, MemberKey, RowType, Unit, Decimals, Value) VALUES ('D1', '" + report + "', '20162017', 'sample_Revenue', '" + column + "', 'http://www.xbrl.org/2003/role/label', 'sample_Revenue', '" + ProductRole + "', 0, 'INR', 0, '5000')");
        MainForm3 editor = new MainForm3(report, "C-1");
        ColumnMappingForm form = null;
        List<string> members = new List<string>();
        List<string> headerBoxes = null;

        Drive(() => ShowEditor(editor), OpenDimensionalForm(editor).Concat(new Func<bool>[]
            {
                () =>
                {
                    form = Open<ColumnMappingForm>();
                    if (form == null) return false;
                    // Where the screen can be read back whatever windows the tests opened before.
                    form.Location = Point.Empty;
                    AssertDrawn(form);
                    foreach (RadTreeNode node in Field<Dictionary<int, RadTreeView>>(form, "levelTrees")[1].Nodes)
                    {
                        members.Add(node.Text + ": " + string.Join(", ", node.Nodes.Select(n => n.Text)));
                    }
                    headerBoxes = form.DataGrid.Controls.OfType<DataGridView>().Single().Controls.OfType<RadTextBox>().Select(b => b.Text).ToList();
                    return true;
                }
            }).ToArray());

        Assert.Equal("Dimensional Data - Revenue by product", form.Text);
        Assert.Equal("Product [Axis]", Field<Label>(form, "groupTitleLabel1").Text);
        Assert.Equal(new[] { "[Default] Products [Domain]: Product A [Member], Product B [Member]" }, members);
        Assert.Equal(column, form.DataGrid.Columns[form.fixedColumnCount].Name);
        Assert.Equal("5000", form.DataGrid.Rows[0].Cells[column].Value);
        Assert.Contains("Product B [Member], ", headerBoxes);
    }

    [Fact]
    public void AMemberChosenAndTheValueEnteredForItAreSavedWithTheReport()
    {
        string report = DimensionalReport();
        MainForm3 editor = new MainForm3(report, "C-1");
        ColumnMappingForm form = null;
        RadTreeView products = null;
        string chosen = null;
        List<string> questions = new List<string>();

        Drive(() => ShowEditor(editor), OpenDimensionalForm(editor).Concat(new Func<bool>[]
            {
                () =>
                {
                    form = Open<ColumnMappingForm>();
                    if (form == null) return false;
                    products = Field<Dictionary<int, RadTreeView>>(form, "levelTrees")[1];
                    Click(form, "cancelButton");
                    return true;
                },
                () =>
                {
                    if (!Field<RadPanel>(form, "contentPanel").Visible) return false;
                    Field<RadDropDownList>(form, "columnList1").DropDownListElement.Popup.Visible = true;
                    return true;
                },
                () =>
                {
                    // Once the panel of the members has slid open.
                    if (!products.Visible || Field<RadPanel>(form, "headerPanel").Height < 32 + Field<RadPanel>(form, "contentPanel").Height) return false;
                    RadTreeNode productA = products.Nodes[0].Nodes[0];
                    products.SelectedNode = productA;
                    productA.Checked = true;
                    chosen = Field<RadDropDownList>(form, "columnList1").Text;
                    Click(form, "applyButton");
                    return true;
                },
                () =>
                {
                    if (form.DataGrid.Columns.Count == form.fixedColumnCount) return false;
                    form.DataGrid.CurrentRow = form.DataGrid.Rows[0];
                    form.DataGrid.CurrentColumn = form.DataGrid.Columns[form.fixedColumnCount];
                    Assert.True(form.DataGrid.BeginEdit());
                    form.DataGrid.ActiveEditor.Value = 1234m;
                    form.DataGrid.EndEdit();
                    Click(form, "saveButton");
                    return true;
                },
                () =>
                {
                    if (form.Visible) return false;
                    editor.BeginInvoke(new MethodInvoker(editor.Close));
                    return true;
                },
                () => Answer(questions, DialogResult.Yes),
                () => !editor.Visible
            }).ToArray());
        string message;
        List<string> findings;
        string xml = Validate(OpenEditor(report), out message, out findings);

        Assert.Equal("Product A [Member]", chosen);
        Assert.Equal(new[] { "Do you want to save the changes to this report?" }, questions);
        string column = "sample_ProductAxis#sample_ProductAMember";
        Assert.Equal(column, form.DataGrid.Columns[form.fixedColumnCount].Name);
        Assert.Equal(1234, ValueConverter.ToDouble(editor.BaseTable.Select("Breadcrumb = '" + column + "'").Single()["Value"]));
        DataRow[] saved = Query("SELECT RowType, Breadcrumb, Value, Unit FROM DimFacts WHERE ReportID = '" + report + "' AND Element = 'sample_Revenue' AND Period = '20162017' AND MemberKey = '" + ProductRole + "' ORDER BY RowType").Rows.Cast<DataRow>().ToArray();
        Assert.Equal(2, saved.Length);
        Assert.Equal(new object[] { 0L, column, "INR" }, new[] { saved[0]["RowType"], saved[0]["Breadcrumb"], saved[0]["Unit"] });
        Assert.Equal(1234, ValueConverter.ToDouble(saved[0]["Value"]));
        // The columns of the form, which it shows again when it is opened.
        Assert.Equal(new object[] { 1L, column }, new[] { saved[1]["RowType"], saved[1]["Value"] });
        // The instance has the value in a context of the member.
        Assert.Contains("<xbrldi:explicitMember dimension=\"sample:ProductAxis\">sample:ProductAMember</xbrldi:explicitMember>", xml);
        Assert.Matches("<sample:Revenue [^>]*contextRef=\"Dur_20160401_20170331_sample_Revenue_sample_ProductAMember\"[^>]*>1234<", xml);
    }

    [Fact]
    public void TheOccurrencesOfTheConceptOpenFromTheDimensionalForm()
    {
        MainForm3 editor = new MainForm3(DimensionalReport(), "C-1");
        ColumnMappingForm form = null;
        DetailGridForm details = null;
        List<string> rows = new List<string>();

        Drive(() => ShowEditor(editor), OpenDimensionalForm(editor).Concat(new Func<bool>[]
            {
                () =>
                {
                    form = Open<ColumnMappingForm>();
                    if (form == null) return false;
                    DataGridView host = form.DataGrid.Controls.OfType<DataGridView>().Single();
                    form.DataGrid.CurrentColumn = form.DataGrid.Columns["Label"];
                    typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] {
                        new DataGridViewCellMouseEventArgs(host.CurrentCell.ColumnIndex, host.CurrentCell.RowIndex, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)) });
                    return true;
                },
                () =>
                {
                    ContextMenuStrip menu = Field<RadContextMenu>(form, "cellContextMenu").DropDown;
                    if (!menu.Visible) return false;
                    menu.Items[0].PerformClick();
                    return true;
                },
                () =>
                {
                    details = Open<DetailGridForm>();
                    if (details == null) return false;
                    AssertDrawn(details);
                    foreach (GridViewRowInfo row in Field<RadGridView>(details, "gridView").Rows)
                    {
                        rows.Add(row.Cells["Label"].Value + " (" + row.Cells["RoleCode"].Value.ToString().Split('/').Last() + ")");
                    }
                    Click(details, "closeButton");
                    return true;
                },
                () => !details.Visible
            }).ToArray());

        Assert.Equal("Occurrences of Revenue from operations", details.Text);
        Assert.Equal(new[] { "Revenue by product (ProductRevenue)", "Revenue from operations (ProductRevenue)", "Revenue from operations (ProfitLoss)", "Statement of profit and loss (ProfitLoss)" }, rows.OrderBy(r => r));
    }
}
