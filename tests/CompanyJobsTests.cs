using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

// The company database jobs of the dashboard, run through the forms as the dashboard opens them: a company saved
// by EntryForm (new and edited), a report saved by EntryEditForm (added and edited), the companies of the previous
// version migrated by Bootstrapper, and a company database downloaded as a document and restored into the library
// through FileExportForm, BackupManager and SyncLock.
public class CompanyJobsTests : IDisposable
{
    private const string Cin = "U72200KA2010PTC012345";
    private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "AlsaVelCompanyJobs-" + Guid.NewGuid().ToString("N"));
    private readonly string legacyDirectory = AppConfig.GetDefaultLogDirectory();
    private readonly string desktop = Path.Combine(Path.GetTempPath(), "AlsaVelDesktop-" + Guid.NewGuid().ToString("N"));
    private readonly string desktopSetting = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");

    public CompanyJobsTests()
    {
        // What LoadConfiguration reads from an exe.config that selects the backend and overrides no connection.
        AppConfig.SetBackupDirectory(R(-1195762014));
        AppConfig.SetUserName(string.Empty);
        AppConfig.SetLegacyMode(false);
        AppConfig.SetDataDirectory(dataDirectory);
        AppConfig.SetExportDirectory(null);
        AppConfig.SetEdition(null);
        AppConfig.IsTrialBuild = false;
        AppConfig.IsBetaBuild = false;
        Directory.CreateDirectory(dataDirectory);
        // The desktop, where FileExportForm offers to save a downloaded document.
        Directory.CreateDirectory(desktop);
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
    }

    public void Dispose()
    {
        foreach (Form form in Application.OpenForms.Cast().ToList())
        {
            form.Dispose();
        }
        AppConfig.SetExportDirectory(null);
        AppConfig.IsTrialBuild = false;
        Directory.Delete(dataDirectory, true);
        Directory.Delete(desktop, true);
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktopSetting);
        if (Directory.Exists(legacyDirectory))
        {
            Directory.Delete(legacyDirectory, true);
        }
        foreach (string folder in Directory.GetDirectories(Application.StartupPath, "XBRL *"))
        {
            Directory.Delete(folder, true);
        }
        foreach (string backup in Directory.GetFiles(Application.StartupPath, "Backup_*"))
        {
            File.Delete(backup);
        }
    }

    private static string R(int id)
    {
        return StringResolver.ResolveString(id);
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    private static void Click(object owner, string button)
    {
        Field<Button>(owner, button).PerformClick();
    }

    private static IDataGateway Open(string database)
    {
        return DataAccessFactory.Create(R(-1195751594) + database + R(-1195751633));
    }

    private static DataRow One(DataTable table)
    {
        Assert.Equal(1, table.Rows.Count);
        return table.Rows[0];
    }

    private static DataTable Query(string database, string sql)
    {
        DataTable table = Open(database).QueryDataTable(sql);
        Assert.NotNull(table);
        return table;
    }

    // MainForm.NewEntryButton_Click: a new company from the dashboard's records.
    private EntryForm NewCompanyForm(DataTable records, string name, string cin)
    {
        EntryForm form = new EntryForm();
        form.SetMode(R(-1195819482));
        form.SetEntryTable(records);
        form.Show();
        Field<RadTextBox>(form, "txtRoleUri").Text = name;
        Field<RadTextBox>(form, "txtTaxonomyUrl").Text = cin;
        Field<RadTextBox>(form, "txtFilename").Text = "AAACA1234A";
        Field<RadTextBox>(form, "txtNewTargetNs").Text = "1 Main Road\r\nBangalore";
        Field<RadDropDownList>(form, "cboFilingIndicator").SelectedValue = "INR";
        return form;
    }

    private string NewCompany(DataTable records, string name)
    {
        EntryForm form = NewCompanyForm(records, name, Cin);
        Click(form, "btnOK");
        Assert.False(form.Visible);
        return Path.Combine(dataDirectory, name, AppConfig.GetDefaultServerName());
    }

    // RecordBrowserForm.btnAdd_Click / btnEdit_Click on the company that MainForm opened.
    private EntryEditForm ReportForm(string database, string companyId, string mode, string reportId)
    {
        AppConfig.SetExportDirectory(database);
        EntryEditForm form = new EntryEditForm();
        form.SetMode(mode);
        form.SetCompanyCode(companyId);
        if (reportId != null)
        {
            form.SetRecordId(reportId);
        }
        form.Show();
        return form;
    }

    [Fact]
    public void ANewCompanyGetsItsFolderAnUpgradedDatabaseItsRowAndItsLibraryEntry()
    {
        DataTable records = SqlEscaper.GetRecordTable();
        EntryForm form = NewCompanyForm(records, "Acme Industries Limited", Cin);
        Field<RadDropDownList>(form, "cboDocumentType").SelectedValue = 3L;

        Click(form, "btnOK");

        string database = Path.Combine(dataDirectory, "Acme Industries Limited", AppConfig.GetDefaultServerName());
        Assert.True(File.Exists(database));
        Assert.Equal(database, AppConfig.GetExportDirectory());
        Assert.Equal(AppConfig.ReleaseFileName, Open(database).GetValue(R(-1195796814)));
        Assert.Equal(2, Query(database, "SELECT * FROM Periods WHERE PeriodID IN ('20152016', '20162017')").Rows.Count);
        DataTable company = Query(database, "SELECT CompanyName, CIN, PAN, Address, CurrencyID, Unit, EntityTypeID, IsNew FROM Company");
        Assert.Equal(new object[] { "Acme Industries Limited", Cin, "AAACA1234A", "1 Main Road\r\nBangalore", "INR", "pure", 3L, 0L }, company.Rows[0].ItemArray);
        DataTable library = Query(database, "SELECT PName, FileVarName, FileLocation FROM Library2016");
        Assert.Equal(new object[] { "Acme Industries Limited", Cin, database }, library.Rows[0].ItemArray);
        DataRow record = records.Rows[0];
        Assert.Equal(new object[] { Open(database).GetValue("SELECT CompID FROM Company"), "Acme Industries Limited", Cin, database },
            new[] { record[R(-1195729184)], record[R(-1195689688)], record[R(-1195704107)], record[R(-1195750708)] });
    }

    [Fact]
    public void AnEditedCompanyIsSavedAndItsDashboardRowFollows()
    {
        string database = NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        DataTable records = SqlEscaper.GetRecordTable();
        DataRow row = records.Rows[0];

        // MainForm.RecordsGrid_CommandCellClick, edit column.
        AppConfig.SetExportDirectory((string)row[R(-1195750708)]);
        EntryForm form = new EntryForm();
        form.SetMode(R(-1195687104));
        form.SetUserName((string)row[R(-1195729184)]);
        form.SetEntryTable(records);
        form.Show();
        Assert.Equal("AAACA1234A", Field<RadTextBox>(form, "txtFilename").Text);
        Assert.Equal("INR", Field<RadDropDownList>(form, "cboFilingIndicator").SelectedValue);
        Field<RadTextBox>(form, "txtRoleUri").Text = "Acme Industries (India) Limited";
        Field<RadTextBox>(form, "txtFilename").Text = "AAACA9999Z";
        Click(form, "btnOK");

        DataTable company = Query(database, "SELECT CompanyName, PAN, CIN, Unit FROM Company");
        Assert.Equal(new object[] { "Acme Industries (India) Limited", "AAACA9999Z", Cin, "pure" }, company.Rows[0].ItemArray);
        Assert.Equal("Acme Industries (India) Limited", row[R(-1195750686)]);
    }

    [Fact]
    public void ACompanyWhoseCinIsOnTheDashboardIsNotSavedTwice()
    {
        DataTable records = SqlEscaper.GetRecordTable();
        NewCompany(records, "Acme Industries Limited");

        EntryForm form = NewCompanyForm(records, "Acme Copy Limited", Cin);
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "btnOK");
            Assert.Equal(new[] { "Sorry, the selected Module Entry Point is already imported..." }, dialogs.Messages);
        }
        Assert.False(Directory.Exists(Path.Combine(dataDirectory, "Acme Copy Limited")));
        Assert.Single(records.Rows);
    }

    [Fact]
    public void ACompanyWhoseFolderHoldsADatabaseAlreadyIsRefusedWithTheReason()
    {
        string folder = Path.Combine(dataDirectory, "Acme Industries Limited");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, AppConfig.GetDefaultServerName()), "another company");
        DataTable records = SqlEscaper.GetRecordTable();

        EntryForm form = NewCompanyForm(records, "Acme Industries Limited", Cin);
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "btnOK");
            Assert.Contains(AppConfig.GetDefaultServerName(), Assert.Single(dialogs.Messages));
        }
        Assert.Equal("another company", File.ReadAllText(Path.Combine(folder, AppConfig.GetDefaultServerName())));
        Assert.Empty(records.Rows);
        Assert.True(form.Visible);
    }

    [Fact]
    public void ACinOfFewerThanTwentyCharactersIsRefused()
    {
        EntryForm form = NewCompanyForm(SqlEscaper.GetRecordTable(), "Acme Industries Limited", "U72200KA2010");
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "btnOK");
            Assert.Single(dialogs.Messages);
        }
        Assert.Empty(Directory.GetDirectories(dataDirectory));
    }

    [Fact]
    public void GetFillsTheNameAndAddressThatTheCompanyServiceReturnsForTheCin()
    {
        int port;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string requestBody = null;
        using (HttpListener service = new HttpListener())
        {
            service.Prefixes.Add("http://*:" + port + "/");
            service.Start();
            Thread answer = new Thread(() =>
            {
                HttpListenerContext context = service.GetContext();
                requestBody = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<GetCompanyDetailsResponse xmlns=\"http://www.alsavel.example/services/\"><CompanyName>ACME INDUSTRIES LIMITED</CompanyName>" +
                    "<RegisteredAddress>1 Main Road, Bangalore</RegisteredAddress></GetCompanyDetailsResponse></soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });
            answer.Start();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
            try
            {
                EntryForm form = NewCompanyForm(SqlEscaper.GetRecordTable(), string.Empty, Cin);
                Field<RadTextBox>(form, "txtNewTargetNs").Text = string.Empty;
                Click(form, "btnTest2");

                Assert.Equal("ACME INDUSTRIES LIMITED", Field<RadTextBox>(form, "txtRoleUri").Text);
                Assert.Equal("1 Main Road\r\nBangalore", Field<RadTextBox>(form, "txtNewTargetNs").Text);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
            answer.Join();
        }
        Assert.Contains("<CIN>" + Cin + "</CIN>", requestBody);
    }

    [Fact]
    public void AReportIsAddedForThePeriodsOfTheYearAndEdited()
    {
        string database = NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        string companyId = (string)Open(database).GetValue("SELECT CompID FROM Company");

        EntryEditForm form = ReportForm(database, companyId, "No", null);
        Field<RadioButton>(form, "managerModeRadioButton").Checked = true;
        Assert.Equal("FY 2016-2017 " + Cin, Field<RadTextBox>(form, "reportNameTextBox").Text);
        Field<RadTextBox>(form, "reportNameTextBox").Text = "Manager";
        Click(form, "okButton");

        DataTable report = Query(database, "SELECT ReportID, ReportName, CompID, Template, Folder, Decimals, CurrencyID, Language, IsAuditor, IsDraft FROM Reports");
        string reportId = (string)report.Rows[0]["ReportID"];
        Assert.Equal(new object[] { reportId, "Manager", companyId, AppConfig.GetLicenseTypeName(), "XBRL Acme Industries Limited_2016-2017", 2L, "INR", "English", 0L, 0L },
            report.Rows[0].ItemArray);
        Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "XBRL Acme Industries Limited_2016-2017")));
        Assert.Equal(new[] { "20152016", "20162017" },
            Query(database, "SELECT PeriodID FROM ReportPeriods ORDER BY PeriodID").Rows.Cast<DataRow>().Select(r => (string)r[0]));

        form = ReportForm(database, companyId, "Yes", reportId);
        Assert.Equal("Manager", Field<RadTextBox>(form, "reportNameTextBox").Text);
        Assert.Equal(2, Field<RadGridView>(form, "foldersGridView").Rows.Cast<GridViewRowInfo>().Count(r => ValueConverter.ToBoolean(((DataRowView)r.DataBoundItem)["Selected"])));
        Field<RadTextBox>(form, "reportNameTextBox").Text = "Annual report 2016-2017";
        DataRowView previousYear = Field<RadGridView>(form, "foldersGridView").Rows.Cast<GridViewRowInfo>()
            .Select(r => (DataRowView)r.DataBoundItem).Single(r => (string)r["PeriodID"] == "20152016");
        previousYear["Selected"] = 0;
        Click(form, "okButton");

        Assert.Equal("Annual report 2016-2017", Query(database, "SELECT ReportName FROM Reports").Rows[0][0]);
        Assert.Equal("20162017", One(Query(database, "SELECT PeriodID FROM ReportPeriods"))[0]);
    }

    [Fact]
    public void AReportNameTakenInTheCompanyOrAReportWithoutPeriodIsRefused()
    {
        string database = NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        string companyId = (string)Open(database).GetValue("SELECT CompID FROM Company");
        EntryEditForm form = ReportForm(database, companyId, "No", null);
        Field<RadioButton>(form, "managerModeRadioButton").Checked = true;
        Click(form, "okButton");

        form = ReportForm(database, companyId, "No", null);
        Field<RadioButton>(form, "managerModeRadioButton").Checked = true;
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "okButton");
            Assert.Equal(new[] { "The company already has a report of that name." }, dialogs.Messages);
        }
        Field<RadTextBox>(form, "reportNameTextBox").Text = "Second report";
        foreach (GridViewRowInfo row in Field<RadGridView>(form, "foldersGridView").Rows)
        {
            ((DataRowView)row.DataBoundItem)["Selected"] = 0;
        }
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "okButton");
            Assert.Equal(new[] { "Please select a period." }, dialogs.Messages);
        }
        One(Query(database, "SELECT * FROM Reports"));
    }

    [Fact]
    public void ADraftReportOfATrialKeyGetsTheBalanceDatePeriodAndAWarning()
    {
        string database = NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        string companyId = (string)Open(database).GetValue("SELECT CompID FROM Company");
        AppConfig.IsTrialBuild = true;

        EntryEditForm form = ReportForm(database, companyId, "No", null);
        Assert.Equal("FY 2016-2017 " + Cin + " (Draft)", Field<RadTextBox>(form, "reportNameTextBox").Text);
        Assert.Equal(AppConfig.GetConnectionStringName(), Field<RadTextBox>(form, "importFileTextBox").Text);
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "okButton");
            Assert.Equal(new[] { R(-1195713966) }, dialogs.Messages);
        }

        Assert.Equal(new object[] { 1L, 0L, AppConfig.GetConnectionStringName() },
            Query(database, "SELECT IsDraft, IsAuditor, Template FROM Reports").Rows[0].ItemArray);
        One(Query(database, "SELECT * FROM Periods WHERE StartDate = '2017-03-31' AND EndDate = '2017-03-31'"));
    }

    // The data folder of the previous version: a company database of the template with the rows of last year.
    private string LegacyCompany(string folder, string name, string cin, bool draft)
    {
        string directory = Path.Combine(legacyDirectory, folder);
        Directory.CreateDirectory(directory);
        string database = Path.Combine(directory, AppConfig.GetDefaultClientName());
        File.Copy(AppConfig.GetDefaultBackupDirectory(), database);
        IDataGateway legacy = Open(database);
        foreach (string sql in new[]
        {
            "INSERT INTO Company (CompID, CompanyName, CIN, IsNew) VALUES ('C-OLD', '" + name + "', '" + cin + "', 1)",
            "INSERT INTO Reports (ReportID, ReportName, CompID, Template, FromDate, ToDate, IsAuditor, IsDraft) VALUES " +
                "('R-OLD', 'FY 2015-2016', 'C-OLD', '" + AppConfig.GetRegistryKeyName() + "', '2015-04-01', '2016-03-31', 0, " + (draft ? 1 : 0) + ")",
            "INSERT INTO Periods (PeriodID, StartDate, EndDate) VALUES ('20152016', '2015-04-01', '2016-03-31')",
            "INSERT INTO ReportPeriods (LinkID, ReportID, PeriodID) VALUES ('L-OLD', 'R-OLD', '20152016')",
            "INSERT INTO Facts (FactID, ReportID, Period, Element, Value) VALUES ('F1', 'R-OLD', '20152016', 'sample_Revenue', '1200'), " +
                "('F2', 'R-OLD', '20152016', 'sample_Expenses', '')",
            "INSERT INTO DimFacts (DimFactID, ReportID, Period, Element, Category, Value) VALUES " +
                "('D1', 'R-OLD', '20152016', 'sample_Revenue', 'sample_ProductAxis', '300'), " +
                "('D2', 'R-OLD', '20152016', 'sample_NameOfDirector', 'sample_DirectorDetails', 'A. Director')",
            "INSERT INTO Notes (EntryID, ReportID, Element, Note) VALUES ('N1', 'R-OLD', 'sample_Revenue', 'Audited')",
        })
        {
            Assert.NotEqual(-1, legacy.CountRows(sql));
        }
        return database;
    }

    [Fact]
    public void TheCompaniesOfThePreviousVersionAreMigratedIntoTheirOwnDatabasesForThisYear()
    {
        LegacyCompany("Old Acme", "Acme Industries Limited", Cin, false);
        DataTable records = SqlEscaper.GetRecordTable();

        // MainForm.MigrateButton_Click.
        Bootstrapper bootstrapper = new Bootstrapper();
        Assert.True(bootstrapper.MigrateMatchingDirectories(records));

        string database = Path.Combine(dataDirectory, "Acme Industries Limited", AppConfig.GetDefaultServerName());
        Assert.Equal(new object[] { "C-OLD", Cin, 0L }, Query(database, "SELECT CompID, CIN, IsNew FROM Company").Rows[0].ItemArray);
        DataTable report = Query(database, "SELECT ReportName, FromDate, ToDate, Template FROM Reports");
        Assert.Equal(new object[] { "FY 2015-2016", new DateTime(2016, 4, 1), new DateTime(2017, 3, 31), AppConfig.GetLicenseTypeName() }, report.Rows[0].ItemArray);
        Assert.Equal(new[] { "20152016", "20162017" },
            Query(database, "SELECT PeriodID FROM ReportPeriods ORDER BY PeriodID").Rows.Cast<DataRow>().Select(r => (string)r[0]));
        Assert.Equal(new object[] { "F1", "20152016", "1200" }, One(Query(database, "SELECT FactID, Period, Value FROM Facts")).ItemArray);
        // The dimensional values go on into this year's period, but the amounts of the products are entered again.
        Assert.Equal(new object[] { "D2", "20162017" }, One(Query(database, "SELECT DimFactID, Period FROM DimFacts")).ItemArray);
        One(Query(database, "SELECT * FROM Notes"));

        Assert.False(new Bootstrapper().MigrateMatchingDirectories(SqlEscaper.GetRecordTable()));
        Assert.Single(Directory.GetDirectories(dataDirectory));
    }

    [Fact]
    public void AMigratedReportWhosePeriodIsNotAYearGetsTheNextPeriodAndADraftKeepsItsOwn()
    {
        string legacy = LegacyCompany("Old Acme", "Acme Industries Limited", Cin, false);
        Open(legacy).CountRows("UPDATE Periods SET StartDate = '2015-10-01' WHERE PeriodID = '20152016'");
        LegacyCompany("Old Beta", "Beta Traders Limited", "U51100MH2001PTC054321", true);

        Assert.True(new Bootstrapper().MigrateMatchingDirectories(SqlEscaper.GetRecordTable()));

        string acme = Path.Combine(dataDirectory, "Acme Industries Limited", AppConfig.GetDefaultServerName());
        DataTable next = Query(acme, "SELECT P.StartDate, P.EndDate FROM ReportPeriods L INNER JOIN Periods P ON P.PeriodID = L.PeriodID WHERE L.PeriodID NOT IN ('20152016', '20162017')");
        Assert.Equal(new object[] { new DateTime(2016, 4, 1), new DateTime(2016, 9, 30) }, One(next).ItemArray);
        string beta = Path.Combine(dataDirectory, "Beta Traders Limited", AppConfig.GetDefaultServerName());
        Assert.Equal(new object[] { "D2", "20162017" }, Query(beta, "SELECT DimFactID, Period FROM DimFacts").Rows[0].ItemArray);
        Assert.Equal(AppConfig.GetRegistryKeyName(), Query(beta, "SELECT Template FROM Reports").Rows[0][0]);
    }

    [Fact]
    public void ADatabaseOfNoVersionIsUpgradedOnceWithItsListsItsNewColumnAndTheRenamedElements()
    {
        string folder = Path.Combine(dataDirectory, "Old");
        Directory.CreateDirectory(folder);
        string database = Path.Combine(folder, AppConfig.GetDefaultServerName());
        File.Copy(AppConfig.GetDefaultBackupDirectory(), database);
        IDataGateway old = Open(database);
        old.CountRows("DELETE FROM EntityTypes");
        old.CountRows("ALTER TABLE Reports RENAME TO OldReports");
        old.CountRows("CREATE TABLE Reports (ReportID TEXT PRIMARY KEY, ReportName TEXT, CompID TEXT, Template TEXT, Language TEXT, IsDraft INTEGER)");
        old.CountRows("INSERT INTO Reports (ReportID, ReportName, Template) VALUES ('R1', 'Old', '" + AppConfig.GetRegistryKeyName() + "')");
        old.CountRows("INSERT INTO Facts (FactID, ReportID, Element, Value) VALUES ('F1', 'R1', 'sample_Turnover', '10')");
        old.CountRows("INSERT INTO DimFacts (DimFactID, ReportID, Element, Value) VALUES ('D1', 'R1', 'sample_Turnover', '5')");
        IDataGateway library = DataAccessFactory.Create(R(-1195751594) + AppConfig.GetDefaultArchiveDirectory() + R(-1195751633));
        Assert.Equal(1, library.CountRows("INSERT INTO ChangeLog (ChangeType, OldElement, NewElement) VALUES ('RENAME', 'sample_Turnover', 'sample_Revenue')"));
        try
        {
            AppConfig.SetExportDirectory(database);
            new Bootstrapper().EnsureUpgraded();
        }
        finally
        {
            library.CountRows("DELETE FROM ChangeLog");
        }

        Assert.Equal(AppConfig.ReleaseFileName, One(Query(database, "SELECT VersionNo FROM Version"))[0]);
        Assert.Equal(4, Query(database, "SELECT * FROM EntityTypes").Rows.Count);
        Assert.Equal(new object[] { AppConfig.GetLicenseTypeName(), "English", 0L }, Query(database, "SELECT Template, Language, CreatePackage FROM Reports").Rows[0].ItemArray);
        Assert.Equal("sample_Revenue", Query(database, "SELECT Element FROM Facts").Rows[0][0]);
        Assert.Equal("sample_Turnover", Query(database, "SELECT Element FROM DimFacts").Rows[0][0]);

        old.CountRows("DELETE FROM EntityTypes");
        new Bootstrapper().EnsureUpgraded();
        Assert.Empty(Query(database, "SELECT * FROM EntityTypes").Rows);
    }

    // MainForm.ExportFilesButton_Click: the company databases offered for download, one saved as a document.
    private string Download(string companyName)
    {
        FileExportForm form = new FileExportForm();
        form.LoadNodes(AppConfig.GetExportDirectory(), string.Empty);
        form.Show();
        RadTreeView tree = Field<RadTreeView>(form, "LibraryTreeView");
        tree.SelectedNode = tree.Nodes.Cast<RadTreeNode>().Single(n => n.Text == companyName);
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "saveButton");
            Assert.Equal(new[] { "Save XBRL Document to:", "Your XBRL document downloaded successfully." }, dialogs.Messages);
        }
        return Assert.Single(Directory.GetFiles(desktop, "*_XbrlDocument.ixbrl"));
    }

    // MainForm.RestoreButton_Click: the library tree of the document, its entry saved into the library.
    private FileExportForm Restore(string document, string companyName)
    {
        FileExportForm form = new FileExportForm();
        form.LoadNodes(document, R(-1195751795));
        form.Show();
        RadTreeView tree = Field<RadTreeView>(form, "LibraryTreeView");
        tree.SelectedNode = tree.Nodes.Cast<RadTreeNode>().Single(n => n.Text == companyName);
        return form;
    }

    [Fact]
    public void ACompanyDownloadedAsADocumentIsRestoredOverItselfAfterItsBackup()
    {
        string database = NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        string document = Download("Acme Industries Limited");
        Open(database).CountRows("UPDATE Company SET PAN = 'CHANGED'");

        FileExportForm form = Restore(document, "Acme Industries Limited");
        using (DialogCloser dialogs = new DialogCloser(DialogResult.Yes))
        {
            Click(form, "saveButton");
            Assert.Equal(new[] { "Document exists", Cin + " override successfully." }, dialogs.Messages);
        }

        Assert.Equal(DialogResult.Yes, form.DialogResult);
        Assert.Equal("AAACA1234A", Open(database).GetValue("SELECT PAN FROM Company"));
        string backup = Assert.Single(Directory.GetFiles(Application.StartupPath, "Backup_2016_Acme Industries Limited *.zip"));
        Assert.True(new FileInfo(backup).Length > 0);
    }

    [Fact]
    public void ARestoredCompanyIsSavedAsANewFolderOrTheRestoreIsCancelled()
    {
        NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        string document = Download("Acme Industries Limited");

        FileExportForm form = Restore(document, "Acme Industries Limited");
        using (DialogCloser dialogs = new DialogCloser(DialogResult.Abort))
        {
            Click(form, "saveButton");
            Assert.Equal(new[] { "Document exists", "Save operation cancelled." }, dialogs.Messages);
        }
        Assert.Single(Directory.GetDirectories(dataDirectory));

        form = Restore(document, "Acme Industries Limited");
        using (DialogCloser dialogs = new DialogCloser(DialogResult.No))
        {
            Click(form, "saveButton");
        }
        string copy = Path.Combine(dataDirectory, "Acme Industries Limited_TemporaryName_1", AppConfig.GetDefaultServerName());
        Assert.Equal(Cin, Open(copy).GetValue("SELECT CIN FROM Company"));
        Assert.Equal("Acme Industries Limited", Open(copy).GetValue("SELECT ParentID FROM Library2016 WHERE PName = 'Acme Industries Limited_TemporaryName_1'"));
        Assert.Equal(2, SqlEscaper.GetRecordTable().Rows.Count);
    }

    [Fact]
    public void ACompanyNoLongerInTheLibraryIsRestoredAtItsPlace()
    {
        string database = NewCompany(SqlEscaper.GetRecordTable(), "Acme Industries Limited");
        string document = Download("Acme Industries Limited");
        Directory.Delete(Path.GetDirectoryName(database), true);

        FileExportForm form = Restore(document, "Acme Industries Limited");
        using (DialogCloser dialogs = new DialogCloser())
        {
            Click(form, "saveButton");
            Assert.Equal(new[] { Cin + " saved at selection location." }, dialogs.Messages);
        }

        Assert.Equal(Cin, Open(database).GetValue("SELECT CIN FROM Company"));
        Assert.Single(SqlEscaper.GetRecordTable().Rows);
    }
}
