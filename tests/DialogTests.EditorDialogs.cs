using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

// The dialogs of the report editor's buttons: the decimals of the report, the change of one of its periods and the
// values entered in it.
public partial class DialogTests
{
    // The steps that click one of the buttons of the editor's status panel, which its help button shows.
    private static Func<bool>[] ClickOnStatusPanel(MainForm3 editor, string button)
    {
        return new Func<bool>[]
        {
            () =>
            {
                if (!editor.Visible) return false;
                Click(editor, "helpButton");
                return true;
            },
            () =>
            {
                if (!Field<Control>(editor, "StatusPanel").Visible) return false;
                Click(editor, button);
                return true;
            }
        };
    }

    [Fact]
    public void TheDecimalsChosenForAllStatementsAreSetOnTheReportAndItsAmounts()
    {
        string report = EditorReport();
        MainForm3 editor = OpenEditor(report);
        List<string> messages = new List<string>();

        Drive(() => ShowEditor(editor), ClickOnStatusPanel(editor, "okButton").Concat(new Func<bool>[]
            {
                () =>
                {
                    SelectionForm dialog = Open<SelectionForm>();
                    if (dialog == null) return false;
                    AssertDrawn(dialog);
                    RadDropDownList list = Field<RadDropDownList>(dialog, "valueDropDown");
                    list.SelectedIndex = list.Items.IndexOf(list.Items.First(i => i.Text == "-3 (Thousands)"));
                    Click(dialog, "okButton");
                    return true;
                },
                () => Answer(messages, DialogResult.Yes),
                () =>
                {
                    if (Open<SelectionForm>() != null) return false;
                    Click(editor, "exitButton");
                    return true;
                },
                () => Answer(messages, DialogResult.No),
                () => !editor.Visible
            }).ToArray());

        Assert.Equal("The decimals of every value of the report will change. Continue?", messages[0]);
        Assert.Equal(2, messages.Count);
        Assert.Equal(-3, ValueConverter.ToInteger(Query("SELECT Decimals FROM Reports WHERE ReportID = '" + report + "'").Rows[0][0]));
        DataRow[] amounts = editor.DataSource.Select("DataType = 'monetaryItemType'");
        Assert.NotEmpty(amounts);
        Assert.All(amounts, r => Assert.Equal(-3, ValueConverter.ToInteger(r["Decimals"])));
    }

    [Fact]
    public void TheDecimalsChosenForTheTickedStatementsAreSetOnTheirAmountsOnly()
    {
        string report = EditorReport();
        MainForm3 editor = OpenEditor(report);
        List<string> statements = null;

        Drive(() => ShowEditor(editor), ClickOnStatusPanel(editor, "okButton").Concat(new Func<bool>[]
            {
                () =>
                {
                    SelectionForm dialog = Open<SelectionForm>();
                    if (dialog == null) return false;
                    Field<RadRadioButton>(dialog, "selectedItemsRadio").PerformClick();
                    RadTreeView tree = Field<RadTreeView>(dialog, "itemsTree");
                    statements = tree.Nodes.Select(n => n.Text).ToList();
                    tree.Nodes.First(n => n.Text == "Balance sheet").Checked = true;
                    RadDropDownList list = Field<RadDropDownList>(dialog, "valueDropDown");
                    list.SelectedIndex = list.Items.IndexOf(list.Items.First(i => i.Text == "-3 (Thousands)"));
                    Click(dialog, "okButton");
                    return true;
                },
                () =>
                {
                    if (Open<SelectionForm>() != null) return false;
                    Click(editor, "exitButton");
                    return true;
                },
                () => Answer(new List<string>(), DialogResult.No),
                () => !editor.Visible
            }).ToArray());

        Assert.Contains("Statement of profit and loss", statements);
        Assert.Equal(-3, ValueConverter.ToInteger(editor.DataSource.Select("Element = 'sample_ShareCapital'")[0]["Decimals"]));
        Assert.NotEqual(-3, ValueConverter.ToInteger(editor.DataSource.Select("Element = 'sample_Expenses'")[0]["Decimals"]));
        Assert.NotEqual(-3, ValueConverter.ToInteger(Query("SELECT Decimals FROM Reports WHERE ReportID = '" + report + "'").Rows[0][0]));
    }

    [Fact]
    public void APeriodOfTheReportIsReplacedWithTheChosenOneWithItsValues()
    {
        string report = EditorReport();
        SavedFact(report, "sample_Expenses", "ProfitLoss", "4200000");
        DataAccessFactory.Create().CountRows("INSERT INTO Periods (PeriodID, StartDate, EndDate) VALUES ('20142015', '2014-04-01', '2015-03-31')");
        MainForm3 editor = OpenEditor(report);
        List<string> messages = new List<string>();
        List<string> periods = null;
        List<string> others = null;

        Drive(() => ShowEditor(editor), ClickOnStatusPanel(editor, "cancelButton").Concat(new Func<bool>[]
            {
                () =>
                {
                    SelectionForm2 dialog = Open<SelectionForm2>();
                    if (dialog == null) return false;
                    AssertDrawn(dialog);
                    RadDropDownList reportPeriods = Field<RadDropDownList>(dialog, "comboPl");
                    RadDropDownList otherPeriods = Field<RadDropDownList>(dialog, "radDropDownList1");
                    periods = reportPeriods.Items.Select(i => i.Text).ToList();
                    others = otherPeriods.Items.Select(i => i.Text).ToList();
                    reportPeriods.SelectedIndex = periods.IndexOf("01-04-2016 - 31-03-2017");
                    otherPeriods.SelectedIndex = others.IndexOf("01-04-2014 - 31-03-2015");
                    Click(dialog, "radButton1");
                    return true;
                },
                () => Answer(messages, DialogResult.Yes),
                () => !Answer(messages, DialogResult.OK) && messages.Count > 1 && Open<SelectionForm2>() == null && !editor.Visible
            }).ToArray());

        Assert.Equal(new[] { "01-04-2016 - 31-03-2017", "01-04-2015 - 31-03-2016" }, periods);
        Assert.Contains("01-04-2014 - 31-03-2015", others);
        Assert.DoesNotContain("01-04-2016 - 31-03-2017", others);
        Assert.Equal("Confirm to apply or not?", messages[0]);
        Assert.Equal("Update Successful.", messages.Last());
        Assert.Equal(new[] { "20142015", "20152016" }, Query("SELECT PeriodID FROM ReportPeriods WHERE ReportID = '" + report + "' ORDER BY PeriodID").Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.Equal(new[] { "sample_Expenses 20142015" }, Query("SELECT Element, Period FROM Facts WHERE ReportID = '" + report + "'").Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
    }

    [Fact]
    public void TheResultsListTheValuesEnteredInTheReport()
    {
        string report = EditorReport();
        SavedFact(report, "sample_Expenses", "ProfitLoss", "4200000");
        MainForm3 editor = OpenEditor(report);
        List<string> values = new List<string>();
        string count = null;

        Drive(() => ShowEditor(editor), ClickOnStatusPanel(editor, "refreshButton").Concat(new Func<bool>[]
            {
                () =>
                {
                    ResultsForm results = Open<ResultsForm>();
                    if (results == null) return false;
                    AssertDrawn(results);
                    foreach (GridViewRowInfo row in Field<RadGridView>(results, "valuesGridView").Rows)
                    {
                        values.Add(string.Join(" | ", row.Cells.Cast<GridViewCellInfo>().Select(c => ValueConverter.ToText(c.Value))));
                    }
                    count = Field<RadLabel>(results, "countLabel").Text;
                    results.Close();
                    return true;
                }
            }).ToArray());

        Assert.Equal(new[] { "Total expenses | sample_Expenses | 01-04-2016 - 31-03-2017 | 4200000" }, values);
        Assert.Equal("Values entered: 1", count);
    }
}
