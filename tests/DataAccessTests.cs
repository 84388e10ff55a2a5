using System;
using System.Collections;
using System.Data;
using System.IO;
using Xunit;

// The company database made from the template, written and read through DataAccessFactory and IDataGateway
// on the backend that the exe.config selects here.
public class DataAccessTests : IDisposable
{
    private const string Report = "R-1";
    private const string Period = "CY";
    private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "AlsaVelDataAccessTests-" + Guid.NewGuid().ToString("N"));

    public DataAccessTests()
    {
        // What LoadConfiguration reads from an exe.config that selects the backend and overrides no connection.
        AppConfig.SetBackupDirectory(StringResolver.ResolveString(-1195762014));
        AppConfig.SetUserName(string.Empty);
        AppConfig.SetLegacyMode(false);
        AppConfig.SetDataDirectory(dataDirectory);
        AppConfig.SetExportDirectory(CreateCompany("First"));
    }

    public void Dispose()
    {
        Directory.Delete(dataDirectory, true);
    }

    // A new company: its folder under the data directory, with a copy of the template database.
    private static string CreateCompany(string name)
    {
        string folder = Path.Combine(AppConfig.GetDataDirectory(), name);
        Directory.CreateDirectory(folder);
        string database = Path.Combine(folder, AppConfig.GetDefaultServerName());
        File.Copy(AppConfig.GetDefaultBackupDirectory(), database);
        return database;
    }

    private static string R(int id)
    {
        return StringResolver.ResolveString(id);
    }

    private static DataTable MasterTable()
    {
        DataTable master = new DataTable();
        master.Columns.Add(R(-1195702477));
        master.Rows.Add(Report);
        return master;
    }

    private static DataTable Periods()
    {
        DataTable periods = new DataTable();
        periods.Columns.Add(R(-1195675901));
        periods.Rows.Add(Period);
        return periods;
    }

    // The editor's grid of concepts, with the value columns of each period.
    private static DataTable Values()
    {
        DataTable values = new DataTable();
        foreach (int id in new[] { -1195686680, -1195674358, -1195659456, -1195658631, -1195659472, -1195674004, -1195686861 })
        {
            values.Columns.Add(R(id));
        }
        values.Columns.Add(R(-1195686870), typeof(int));
        values.Columns.Add(R(-1195702538) + Period);
        values.Columns.Add(R(-1195702569) + Period);
        values.Columns.Add(R(-1195702586) + Period);
        values.Columns.Add(R(-1195702602) + Period, typeof(bool));
        return values;
    }

    private static void AddValue(DataTable values, string id, string element, string value)
    {
        DataRow row = values.NewRow();
        row[R(-1195686680)] = element;
        row[R(-1195674004)] = "monetaryItemType";
        row[R(-1195686861)] = "INR";
        row[R(-1195686870)] = 2;
        row[R(-1195702538) + Period] = value;
        row[R(-1195702586) + Period] = id;
        row[R(-1195702602) + Period] = value != null;
        values.Rows.Add(row);
    }

    private static IDataGateway Save(DataTable values, DataTable dimensions, DataTable notes, DataTable history)
    {
        IDataGateway database = DataAccessFactory.Create();
        int result = database.SaveTables(MasterTable(), values, dimensions, Periods(), notes, history, null);
        Assert.Equal(string.Empty, database.GetConnectionString());
        Assert.Equal(1, result);
        return database;
    }

    private static DataTable Read(string sql)
    {
        IDataGateway database = DataAccessFactory.Create();
        DataTable table = database.QueryDataTable(sql);
        Assert.Equal(string.Empty, database.GetConnectionString());
        return table;
    }

    [Fact]
    public void SavesTheEditorsTablesIntoTheCompanyDatabase()
    {
        DataTable values = Values();
        AddValue(values, "F1", "Revenue", "1200.50");
        DataTable dimensions = Read("SELECT * FROM DimFacts WHERE ReportID = '" + Report + "'");
        DataRow member = dimensions.Rows.Add();
        member[R(-1195745780)] = "D1";
        member[R(-1195686680)] = "Revenue";
        member[R(-1195683505)] = Period;
        member[R(-1195672010)] = "Segment";
        member[R(-1195686665)] = "300";
        DataTable notes = Read("SELECT * FROM Notes WHERE ReportID = '" + Report + "' AND IsHistory = 0");
        DataRow note = notes.Rows.Add();
        note[R(-1195695556)] = "N1";
        note[R(-1195646483)] = "F1";
        note[R(-1195660153)] = "Audited";
        DataTable history = Read("SELECT * FROM Notes WHERE ReportID = '" + Report + "' AND IsHistory = 1");
        history.Rows.Add()[R(-1195660153)] = "Saved";
        history.Rows[0][R(-1195695556)] = "H1";

        Save(values, dimensions, notes, history);

        DataTable facts = Read("SELECT Element, Period, Unit, Decimals, Value FROM Facts WHERE ReportID = '" + Report + "' AND FactID = 'F1'");
        Assert.Equal(new object[] { "Revenue", Period, "INR", 2L, "1200.50" }, facts.Rows[0].ItemArray);
        Assert.Equal("300", Read("SELECT Value FROM DimFacts WHERE DimFactID = 'D1' AND Category = 'Segment'").Rows[0][0]);
        DataTable saved = Read("SELECT EntryID, LinkID, Note, IsHistory FROM Notes ORDER BY EntryID");
        Assert.Equal(new object[] { "H1", DBNull.Value, "Saved", 1L }, saved.Rows[0].ItemArray);
        Assert.Equal(new object[] { "N1", "F1", "Audited", 0L }, saved.Rows[1].ItemArray);
    }

    [Fact]
    public void SavingAgainUpdatesKeptRowsAndRemovesTheOthers()
    {
        DataTable values = Values();
        AddValue(values, "F1", "Revenue", "100");
        AddValue(values, "F2", "Expenses", "40");
        DataTable dimensions = Read("SELECT * FROM DimFacts");
        DataRow member = dimensions.Rows.Add();
        member[R(-1195745780)] = "D1";
        member[R(-1195686665)] = "5";
        Save(values, dimensions, Read("SELECT * FROM Notes"), null);

        values.Rows[0][R(-1195702538) + Period] = "150";
        values.Rows[1][R(-1195702602) + Period] = false;
        dimensions = Read("SELECT * FROM DimFacts");
        dimensions.Rows[0][R(-1195674720)] = 1;
        Save(values, dimensions, Read("SELECT * FROM Notes"), null);

        DataTable facts = Read("SELECT FactID, Value FROM Facts");
        Assert.Single(facts.Rows);
        Assert.Equal(new object[] { "F1", "150" }, facts.Rows[0].ItemArray);
        Assert.Empty(Read("SELECT * FROM DimFacts").Rows);
    }

    [Fact]
    public void RunsStatementsAndKeepsTheErrorOfTheLastOne()
    {
        IDataGateway database = DataAccessFactory.Create();

        Assert.Equal(1, database.CountRows("INSERT INTO CellValues (ReportID, CellRef, CellValue) VALUES ('" + Report + "', 'A1', 'x')"));
        Assert.Equal(1, database.CountRows("UPDATE CellValues SET CellValue = 'y' WHERE CellRef = 'A1'"));
        Assert.Equal("y", database.GetValue("SELECT CellValue FROM CellValues WHERE CellRef = 'A1'"));

        Assert.Equal(-1, database.CountRows("UPDATE NoSuchTable SET x = 1"));
        Assert.Contains("NoSuchTable", database.GetConnectionString());
        Assert.Null(database.QueryDataTable("SELECT * FROM NoSuchTable"));
        Assert.NotEqual(string.Empty, database.GetConnectionString());

        Assert.Single(database.QueryDataTable("SELECT * FROM CellValues").Rows);
        Assert.Equal(string.Empty, database.GetConnectionString());
    }

    [Fact]
    public void InsertRowsReplacesTheCellsKeptForTheKey()
    {
        IDataGateway database = DataAccessFactory.Create();
        DataTable cells = database.QueryDataTable("SELECT * FROM CellValues WHERE 1 = 0");
        cells.Rows.Add(null, "Sheet1", "Segment", Period, "B2", "10");
        Assert.Equal(1, database.InsertRows(cells, Report, null));
        cells.Rows[0][R(-1195659843)] = "20";
        Assert.Equal(1, database.InsertRows(cells, Report, null));

        DataTable saved = database.QueryDataTable("SELECT ReportID, CellRef, CellValue FROM CellValues");
        Assert.Single(saved.Rows);
        Assert.Equal(new object[] { Report, "B2", "20" }, saved.Rows[0].ItemArray);

        // A row that the database refuses fails the whole replacement, and the cells kept stay.
        database.CountRows("CREATE TRIGGER Refuse BEFORE INSERT ON CellValues WHEN NEW.CellValue = 'refused' BEGIN SELECT RAISE(ABORT, 'refused'); END");
        cells.Rows.Add(null, "Sheet1", "Segment", Period, "B3", "refused");
        Assert.Equal(0, database.InsertRows(cells, Report, null));
        Assert.Equal(saved.Rows[0].ItemArray, database.QueryDataTable("SELECT ReportID, CellRef, CellValue FROM CellValues").Rows[0].ItemArray);
    }

    [Fact]
    public void AnExplicitConnectionStringOpensAnotherCompanysDatabase()
    {
        string other = CreateCompany("Second");
        IDataGateway database = DataAccessFactory.Create(R(-1195751594) + other + R(-1195751633));

        Assert.Equal(1, database.CountRows("INSERT INTO CellValues (ReportID) VALUES ('" + Report + "')"));

        Assert.Equal(1L, database.GetValue("SELECT COUNT(*) FROM CellValues"));
        Assert.Equal(0L, DataAccessFactory.Create().GetValue("SELECT COUNT(*) FROM CellValues"));
    }
}
