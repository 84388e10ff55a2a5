using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Telerik.WinControls.UI;
using Xunit;

// A company's reports window (RecordBrowserForm), opened from the dashboard as the user opens a company.
public partial class DialogTests
{
    // A report added for the company as RecordBrowserForm's "Add tag" adds it: EntryEditForm in manager mode.
    private static string AddReport(string companyId, string name = null)
    {
        EntryEditForm form = new EntryEditForm();
        form.SetMode("No");
        form.SetCompanyCode(companyId);
        form.Show();
        Field<RadioButton>(form, "managerModeRadioButton").Checked = true;
        if (name != null)
        {
            Field<RadTextBox>(form, "reportNameTextBox").Text = name;
        }
        string folder = Path.Combine(Application.StartupPath, Field<RadTextBox>(form, "folderTextBox").Text);
        Field<Button>(form, "okButton").PerformClick();
        form.Close();
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
        return ValueConverter.ToText(DataAccessFactory.Create().GetValue("SELECT ReportID FROM Reports ORDER BY CreatedOn DESC, rowid DESC"));
    }

    // A double click on a row of a grid, as its window gets it from the mouse, once the current step has returned.
    private static IAsyncResult DoubleClick(RadGridView grid, int row)
    {
        DataGridView host = grid.Controls.OfType<DataGridView>().Single();
        return host.BeginInvoke(new MethodInvoker(() => typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(host, new object[] { new DataGridViewCellMouseEventArgs(0, row, 2, 2, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) })));
    }

    // Opens the first company of the dashboard's list with a double click, as the user opens it, once the list is shown.
    private static bool OpenFirstCompany(MainForm dashboard)
    {
        RadGridView companies = Field<RadGridView>(dashboard, "recordsGrid");
        if (!dashboard.Visible || companies.Rows.Count == 0) return false;
        DoubleClick(companies, 0);
        return true;
    }

    // Opens the file's folder in the open file dialog, types the file's name and accepts it with its Open or Save button
    // (Mono's dialog refuses a name while the folder it shows, the one it remembers from an earlier run, does not exist).
    private static bool ChooseFile(string path)
    {
        Form dialog = Application.OpenForms.Cast().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
        if (dialog == null) return false;
        object view = typeof(FileDialog).GetField("mwfFileView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Field<CommonDialog>(dialog, "owner"));
        view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Field<CommonDialog>(dialog, "owner"))).Text = path;
        dialog.BeginInvoke(new MethodInvoker(((Button)dialog.AcceptButton).PerformClick));
        return true;
    }

    // Answers the open message box and keeps what it said.
    private static bool Answer(List<string> messages, DialogResult answer = DialogResult.OK)
    {
        Form box = OpenMessageBox();
        if (box == null) return false;
        messages.Add(Field<string>(box, "msgbox_text"));
        box.DialogResult = answer;
        box.Close();
        return true;
    }

    private static GridViewRowInfo ReportRow(RadGridView grid, string reportId)
    {
        return grid.Rows.Cast<GridViewRowInfo>().Single(row => ValueConverter.ToText(row.Cells["Id"].Value) == reportId);
    }

    // The reports window of the company, as the dashboard opens it (RecordBrowserForm, shown over its owner).
    private static RecordBrowserForm ReportsWindow(string company)
    {
        RecordBrowserForm browser = new RecordBrowserForm();
        browser.SetOwnerCode(company);
        browser.SetFolderName("First Company");
        return browser;
    }

    // The import of the reports window's panel of tags: its Import button, the question it asks, the workbook chosen,
    // and the message and log it ends with.
    private static Func<bool>[] ImportSteps(RecordBrowserForm browser, string workbook, List<string> messages)
    {
        return new Func<bool>[]
        {
            () =>
            {
                if (!Field<Button>(browser, "btnImport").Visible) return false;
                Click(browser, "btnImport");
                return true;
            },
            () => Answer(messages, DialogResult.Yes),
            () => ChooseFile(workbook),
            () => Answer(messages),
            () => Answer(messages)
        };
    }

    // A report of the company, with the settings given, into which the reports window imports a copy of a data-entry
    // workbook of the program with the revenue of the year filled in; the revenue's saved row is returned.
    private DataRow ImportedRevenue(string settings, string template, string name, bool fromPanel)
    {
        string company = CreateCompanyRow("C-1", "First Company");
        string report = AddReport(company);
        DataAccessFactory.Create().CountRows("UPDATE Reports SET " + settings + " WHERE ReportID = '" + report + "'");
        ImportRevenue(company, template, name, fromPanel, 5000000);
        return Assert.Single(Query("SELECT Period, Value, Unit FROM Facts WHERE ReportID = '" + report + "' AND Element = 'sample_Revenue'").Rows.Cast<DataRow>());
    }

    // The reports window of the company imports a copy of a data-entry workbook of the program with the revenue of the
    // year filled in, from the View tags button itself, or from the Import button of the panel of tags that it opens.
    private void ImportRevenue(string company, string template, string name, bool fromPanel, double amount)
    {
        string workbook = Path.Combine(dataDirectory, name);
        IWorkbook book;
        using (FileStream file = File.OpenRead(template))
        {
            book = new HSSFWorkbook(file);
        }
        IRow revenue = book.GetSheet("Profit and loss").GetRow(4);
        Assert.Equal("sample_Revenue", revenue.GetCell(ReportExporter.CodeColumn).StringCellValue);
        revenue.CreateCell(ReportExporter.FirstPeriodColumn).SetCellValue(amount);
        using (FileStream file = File.Create(workbook))
        {
            book.Write(file);
        }
        RecordBrowserForm browser = ReportsWindow(company);
        List<string> messages = new List<string>();

        Drive(() => browser.Show(new Form()), new Func<bool>[]
        {
            () =>
            {
                if (!browser.Visible || Field<RadGridView>(browser, "gridView").Rows.Count != 1) return false;
                Click(browser, "radButton6");
                return true;
            }
        }.Concat(ImportSteps(browser, workbook, messages).Skip(fromPanel ? 0 : 1)).ToArray());

        Assert.Equal("The workbook was imported.", messages[1]);
    }

    private static string CreateCompanyRow(string id, string name)
    {
        DataAccessFactory.Create().CountRows("INSERT INTO Company (CompID, CompanyName, CIN) VALUES ('" + id + "', '" + name + "', 'U72200KA2010PTC012345')");
        return id;
    }

    [Fact]
    public void ACompanyOpenedFromTheDashboardListsItsReports()
    {
        string company = CreateCompanyRow("C-1", "First Company");
        string first = AddReport(company);
        MainForm dashboard = new MainForm();
        List<string> reports = new List<string>();
        string title = null;

        Drive(() => dashboard.Show(),
            () => OpenFirstCompany(dashboard),
            () =>
            {
                RecordBrowserForm browser = Open<RecordBrowserForm>();
                if (browser == null) return false;
                AssertDrawn(browser);
                title = browser.Text;
                foreach (GridViewRowInfo row in Field<RadGridView>(browser, "gridView").Rows)
                {
                    reports.Add(row.Cells["Id"].Value + " " + row.Cells["Label"].Value + " " + row.Cells["TableId"].Value);
                }
                return true;
            });

        Assert.Equal("First Company - Reports", title);
        Assert.Equal(new[] { first + " FY 2016-2017 U72200KA2010PTC012345 C-1" }, reports);
    }

    // The mouse over a cell of a grid's window, as the window gets it once the step has returned; what the grid throws is
    // kept in thrown.
    private static bool Mouse(RadGridView grid, Func<DataGridView, DataGridViewCell> target, List<Exception> thrown, params string[] steps)
    {
        DataGridView host = grid.Controls.OfType<DataGridView>().Single();
        DataGridViewCell pointed = target(host);
        System.Drawing.Rectangle cell = host.GetCellDisplayRectangle(pointed.ColumnIndex, pointed.RowIndex, false);
        MouseEventArgs mouse = new MouseEventArgs(steps.Length > 1 ? MouseButtons.Left : MouseButtons.None, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
        host.BeginInvoke(new MethodInvoker(() =>
        {
            try
            {
                foreach (string step in steps)
                {
                    typeof(DataGridView).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { mouse });
                }
            }
            catch (TargetInvocationException e)
            {
                thrown.Add(e.InnerException);
            }
        }));
        return true;
    }

    [Fact]
    public void TheOnlyCompanyOfTheDashboardIsDeletedAndTheNewCompanyFormOpensAfterIt()
    {
        CreateCompanyRow("C-1", "First Company");
        MainForm dashboard = new MainForm();
        RadGridView companies = Field<RadGridView>(dashboard, "recordsGrid");
        List<string> questions = new List<string>();
        List<Exception> thrown = new List<Exception>();
        Func<DataGridView, DataGridViewCell> delete = host => host[host.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Delete").Index, host.RowCount - 1];
        bool newCompanyForm = false;
        bool drawn = false;
        companies.Controls.OfType<DataGridView>().Single().Paint += (sender, e) => drawn = true;

        Drive(() => dashboard.Show(),
            // The grid is drawn, its row buttons formatted, before the mouse can come over it.
            () => drawn && companies.Rows.Count == 1,
            // The mouse comes over the Delete button of the last row, which shows the row's buttons, and presses it.
            () => Mouse(companies, delete, thrown, "OnMouseMove"),
            () => Mouse(companies, delete, thrown, "OnMouseDown", "OnMouseUp", "OnMouseClick"),
            () => Answer(questions, DialogResult.Yes),
            () =>
            {
                if (companies.Rows.Count > 0) return false;
                Assert.True(dashboard.Visible);
                Click(dashboard, "radButton1");
                return true;
            },
            () =>
            {
                EntryForm form = Open<EntryForm>();
                if (form == null) return false;
                newCompanyForm = true;
                form.Close();
                return true;
            });

        Assert.Equal(new[] { "Delete this company? Its folder, its database and all its reports will be removed." }, questions);
        Assert.False(Directory.Exists(Path.GetDirectoryName(companyDatabase)));
        Assert.Empty(thrown);
        Assert.True(newCompanyForm);
    }

    [Fact]
    public void TheDashboardsBackupIsSavedUnderTheNameItProposes()
    {
        CreateCompanyRow("C-1", "First Company");
        string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        Directory.CreateDirectory(desktop);
        string backup = Path.Combine(desktop, "Backup_" + DateTime.Now.ToString("dd-MM-yyyy") + ".zip");
        File.Delete(backup);
        MainForm dashboard = new MainForm();

        // The file dialog is answered with the name it proposes.
        using (DialogCloser dialogs = new DialogCloser())
        {
            Drive(() => dashboard.Show(),
                () =>
                {
                    if (!dashboard.Visible || Field<RadGridView>(dashboard, "recordsGrid").Rows.Count == 0) return false;
                    Click(dashboard, "radButton8");
                    return true;
                },
                () => dialogs.Messages.Count == 2);
            Assert.Equal("Backup completed successfully.", dialogs.Messages[1]);
        }
        Assert.True(File.Exists(backup));
        File.Delete(backup);
    }

    [Fact]
    public void AReportIsOpenedInTheEditorsChildProgramAndTheReportsWindowCloses()
    {
        string company = CreateCompanyRow("C-1", "First Company");
        string report = AddReport(company);
        MainForm dashboard = new MainForm();
        RecordBrowserForm browser = null;
        EmbeddedProcessForm loading = null;

        Drive(() => dashboard.Show(),
            () => OpenFirstCompany(dashboard),
            () =>
            {
                browser = Open<RecordBrowserForm>();
                if (browser == null) return false;
                DoubleClick(Field<RadGridView>(browser, "gridView"), 0);
                return true;
            },
            () => (loading = Open<EmbeddedProcessForm>()) != null,
            () => !loading.Visible && !browser.Visible);

        Process child = Field<Process>(loading, "Process");
        string[] args = CommandLine(child.StartInfo);
        try
        {
            child.Kill();
        }
        catch (InvalidOperationException)
        {
        }
        // The editor's program is the one the dashboard ends when it closes; what it reads is the report's row.
        Assert.Equal(child.Id, AppConfig.StatusCode);
        Assert.Equal(new[] { report, company }, args.Skip(2).Take(2));
        // The company's own database, whatever its name is now.
        Assert.Equal(companyDatabase.Replace(" ", "%20"), args[7]);
        Assert.Equal(new[] { "FY%202016-2017%20U72200KA2010PTC012345", "Standalone" }, args.Skip(5).Take(2));
        Assert.StartsWith("First Company ", dashboard.Text);
        Assert.True(Field<Control>(dashboard, "actionsGroupBox").Enabled);
    }

    [Fact]
    public void AValueExportedToTheWorkbookIsImportedIntoAnotherReport()
    {
        string company = CreateCompanyRow("C-1", "First Company");
        string source = AddReport(company);
        string target = AddReport(company, "Second report");
        DataAccessFactory.Create().CountRows("INSERT INTO CellValues (ReportID, SheetName, Category, Period, CellRef, CellValue) VALUES ('" + source +
            "', 'GroupKPIHomeCurrency', 'GroupKPIHomeCurrency', '20162017', 'GroupKPIHomeCurrency!R6C4', '1250')");
        string workbook = Path.Combine(dataDirectory, "Export.xls");
        RecordBrowserForm browser = ReportsWindow(company);
        RadGridView grid = Field<RadGridView>(browser, "gridView");
        List<string> messages = new List<string>();

        Drive(() => browser.Show(new Form()), new Func<bool>[]
        {
            () =>
            {
                if (!browser.Visible || grid.Rows.Count != 2) return false;
                grid.CurrentRow = ReportRow(grid, source);
                Click(browser, "Instantiate");
                return true;
            },
            () =>
            {
                if (!Field<Button>(browser, "btnExport").Visible) return false;
                Click(browser, "btnExport");
                return true;
            },
            () => Answer(messages),
            () => ChooseFile(workbook),
            () => Answer(messages),
            () =>
            {
                // A row of the group's table, under "Sr. No", filled in by hand.
                IWorkbook book;
                using (FileStream file = File.OpenRead(workbook))
                {
                    book = new HSSFWorkbook(file);
                }
                IRow row = book.GetSheet("GroupKPIHomeCurrency").CreateRow(17);
                row.CreateCell(2).SetCellValue("Item A");
                row.CreateCell(3).SetCellValue(100);
                using (FileStream file = File.Create(workbook))
                {
                    book.Write(file);
                }
                grid.CurrentRow = ReportRow(grid, target);
                Click(browser, "radButton6");
                return true;
            }
        }.Concat(ImportSteps(browser, workbook, messages)).ToArray());

        Assert.Equal("Template exported.", messages[1]);
        Assert.Equal("The workbook was imported.", messages[3]);
        // The value goes back to the cell it came from, and the table's row is read.
        DataRow value = Assert.Single(Query("SELECT CellRef, CellValue, Period FROM CellValues WHERE ReportID = '" + target + "' AND CellValue <> ''").Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "GroupKPIHomeCurrency!R6C4", "1250", "20162017" }, value.ItemArray);
        DataRow tableRow = Assert.Single(Query("SELECT Breadcrumb, Value FROM DimFacts WHERE ReportID = '" + target + "' AND Element = 'sample_Revenue'").Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "Item#Item A", "100" }, tableRow.ItemArray);
    }

    // The dashboard's Cost audit template, saved and filled in; an auditor's report imports it from the button itself.
    [Fact]
    public void TheCostAuditTemplateFilledInIsImportedIntoAnAuditorsReport()
    {
        DataRow fact = ImportedRevenue("IsAuditor = 1", AppConfig.GetTempFilePath(), "Cost audit.xls", false);

        Assert.Equal(new object[] { "20162017", "5000000" }, fact.ItemArray.Take(2));
    }

    // The element sheets are read for the tag of the balance sheet and income statement, which the panel ticks; an
    // amount takes the unit of the report's currency, here the euro.
    [Fact]
    public void TheDataEntryWorkbookFilledInIsImportedIntoADraftReport()
    {
        // The draft keeps the year before as its second period.
        DataAccessFactory.Create().CountRows("INSERT INTO Periods (PeriodID, StartDate, EndDate) VALUES ('20152016', '2015-04-01', '2016-03-31')");
        DataRow fact = ImportedRevenue("IsDraft = 1, CurrencyID = 'EUR'", AppConfig.GetExportFilePath(), "Data entry.xls", true);
        string report = ValueConverter.ToText(Query("SELECT ReportID FROM Reports").Rows[0][0]);
        // Last year's revenue typed in the editor stays through a second import, which replaces the first.
        SavedFact(report, "sample_Revenue", "ProfitLoss", "4000000", "20152016");
        ImportRevenue("C-1", AppConfig.GetExportFilePath(), "Data entry.xls", true, 5250000);

        Assert.Equal(new object[] { "20162017", "5000000", "EUR" }, fact.ItemArray);
        Assert.Equal(new[] { "20152016 4000000", "20162017 5250000" }, Query("SELECT Period, Value FROM Facts WHERE ReportID = '" + report +
            "' AND Element = 'sample_Revenue' ORDER BY Period").Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
    }
}
