using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

internal static partial class SqlEscaper
{
    // The folder of a company under the data directory, named after it.
    public static string BuildFolderPath(string name, string key)
    {
        return Path.Combine(AppConfig.GetDataDirectory(), ToFolderName(name));
    }

    // Creates the folder and the database of a new company from the template database, upgraded to this
    // version and entered in the library. On success result is the new database file, on failure the reason.
    public static bool RetrieveTargetNamespace(string name, string key, out string result)
    {
        string folder = BuildFolderPath(name, key);
        string databasePath = Path.Combine(folder, AppConfig.GetDefaultServerName());
        try
        {
            Directory.CreateDirectory(folder);
            File.Copy(AppConfig.GetDefaultBackupDirectory(), databasePath);
        }
        catch (Exception ex)
        {
            result = ex.Message;
            return false;
        }
        AppConfig.SetExportDirectory(databasePath);
        new Bootstrapper().EnsureUpgraded();
        DataAccessFactory.Create().CountRows("INSERT INTO Library" + AppConfig.GetUpdateUrl() + " (PName, Inputfile, FileVarName, FileLocation) VALUES ('" +
            Escape(name) + "', 1, '" + Escape(key) + "', '" + Escape(databasePath) + "')");
        result = databasePath;
        return true;
    }

    // The companies of the dashboard: the company rows of every company database, each with its database file.
    public static DataTable GetRecordTable()
    {
        string databaseColumn = StringResolver.ResolveString(-1195750708);
        DataTable records = new DataTable();
        // The company's key, name and CIN (the dashboard and EntryForm read the name under three ids and the key under two).
        records.Columns.Add(StringResolver.ResolveString(-1195729184));
        records.Columns.Add(StringResolver.ResolveString(-1195683374));
        records.Columns.Add(StringResolver.ResolveString(-1195704107));
        records.Columns.Add(databaseColumn);
        foreach (string databasePath in GetCompanyDatabases())
        {
            IDataGateway gateway = DataAccessFactory.Create(StringResolver.ResolveString(-1195751594) + databasePath + StringResolver.ResolveString(-1195751633));
            DataTable companies = gateway.QueryDataTable(StringResolver.ResolveString(-1195801408));
            if (companies == null)
            {
                continue;
            }
            foreach (DataRow company in companies.Rows)
            {
                DataRow row = records.NewRow();
                foreach (DataColumn column in companies.Columns)
                {
                    if (!records.Columns.Contains(column.ColumnName))
                    {
                        records.Columns.Add(column.ColumnName, column.DataType);
                    }
                    row[column.ColumnName] = company[column];
                }
                row[databaseColumn] = databasePath;
                records.Rows.Add(row);
            }
        }
        return records;
    }

    // The documents offered for download: one row per company database.
    public static DataTable CreateDefaultTable()
    {
        DataTable table = new DataTable();
        table.Columns.Add("PName");
        table.Columns.Add("FileVarName");
        table.Columns.Add("filePath");
        foreach (string databasePath in GetCompanyDatabases())
        {
            string folderName = Path.GetFileName(Path.GetDirectoryName(databasePath));
            table.Rows.Add(folderName, folderName, databasePath);
        }
        return table;
    }

    // The documents of the library: the entries of every company database, each with the database it was saved as.
    public static DataTable GetDataTable()
    {
        DataTable library = new DataTable();
        library.Columns.Add("PName");
        library.Columns.Add("Inputfile", typeof(bool));
        library.Columns.Add("FileLocation");
        foreach (string databasePath in GetCompanyDatabases())
        {
            IDataGateway gateway = DataAccessFactory.Create(StringResolver.ResolveString(-1195751594) + databasePath + StringResolver.ResolveString(-1195751633));
            DataTable entries = gateway.QueryDataTable(StringResolver.ResolveString(-1195735812));
            if (entries != null)
            {
                library.Merge(entries, false, MissingSchemaAction.Add);
            }
        }
        return library;
    }

    private static string ToFolderName(string value)
    {
        string text = value ?? string.Empty;
        foreach (char invalid in Path.GetInvalidFileNameChars())
        {
            text = text.Replace(invalid, '_');
        }
        return text.Trim();
    }

    private static IEnumerable<string> GetCompanyDatabases()
    {
        DirectoryInfo dataDirectory = new DirectoryInfo(AppConfig.GetDataDirectory());
        foreach (DirectoryInfo folder in dataDirectory.GetDirectories())
        {
            string databasePath = Path.Combine(folder.FullName, AppConfig.GetDefaultServerName());
            if (File.Exists(databasePath))
            {
                yield return databasePath;
            }
        }
    }
}
