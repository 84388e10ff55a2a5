/*
 * Upgrades the application's data store when the release number is newer than the stored version,
 * applies fixed content changes on every run, and copies per-company data from older client store
 * files into new per-company store files. EnsureUpgraded and UpgradeAllDirectories both run
 * DeleteTablesLogic, then ResetTableKeys, DeleteTableRows and InsertIntoTables only when
 * UpdateNeeded returns true, then ChangesToTableContentForAllVersions. UpdateNeeded must run
 * before InsertIntoTables because it fills _storedVersion, which InsertIntoTables reads.
 * MigrateMatchingDirectories hands each client file it finds to UpdateLocationReportDataTNA, which
 * uses GetCommonColumns, AddTrialPeriodIfMissing and InsertLevelDefinitions to fill each new
 * target store. A static dictionary keyed by export directory stops EnsureUpgraded from repeating
 * its work within one process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

/// <summary>
/// The only per-instance state is the gateway and the last version read by UpdateNeeded. The
/// skip-list dictionary is static and shared by every instance.
/// </summary>
internal sealed class Bootstrapper
{
    /// <summary>
    /// Created once per instance by a field initializer. All upgrade steps run through this
    /// gateway. Migration opens its own source and target gateways instead.
    /// </summary>
    IDataGateway _database = DataAccessFactory.Create();
    /// <summary>
    /// The stored version split on '.', set by UpdateNeeded and read by InsertIntoTables. Both
    /// methods treat fewer than three parts, including this initial empty array, as a missing
    /// version.
    /// </summary>
    string[] _storedVersion = new string[0];

    /// <summary>
    /// Empty, because all setup happens in the field initializers above.
    /// </summary>
    public Bootstrapper()
    {
    }

    /// <summary>
    /// Only the keys matter; the values are always empty strings. A key is added only after every
    /// step of EnsureUpgraded has returned, so if a step throws, the next call for that directory
    /// runs all steps again. The default string comparer is ordinal and case-sensitive, so the same
    /// path written in different casing counts as a separate directory.
    /// </summary>
    static Dictionary<string, string> _gendictionary = new Dictionary<string, string>();

    /// <summary>
    /// Runs the whole upgrade once per export directory per process. Unlike UpgradeAllDirectories,
    /// it also runs ApplyAdditionalChanges and records the directory.
    /// </summary>
    public void EnsureUpgraded()
    {
        // With no export directory set, it returns without touching the store or the dictionary.
        if (ValueConverter.IsEmpty(AppConfig.GetExportDirectory()))
        {
            return;
        }

        // A directory already recorded by an earlier call in this process is skipped. The
        // dictionary is static, so this holds across all Bootstrapper instances.
        if (_gendictionary.ContainsKey(AppConfig.GetExportDirectory()))
        {
            return;
        }

        //call functione for updating database, if update needed
        DeleteTablesLogic();
        // UpdateNeeded also stores the version parts that InsertIntoTables checks inside this
        // block, so the call order here matters.
        if (UpdateNeeded())
        {
            ResetTableKeys();
            DeleteTableRows();
            InsertIntoTables();
        }
        // Runs on every call, whether or not the version check found an upgrade.
        ChangesToTableContentForAllVersions();
        // This method is called only from here. UpgradeAllDirectories does not run it.
        ApplyAdditionalChanges();

        //Add in dictionary for suppressing multiple updates
        _gendictionary[AppConfig.GetExportDirectory()] = string.Empty;
    }

    /// <summary>
    /// Repeats the core upgrade steps for each immediate subdirectory of the data directory that
    /// holds the server-named file. It does not read or update _gendictionary.
    /// </summary>
    public void UpgradeAllDirectories()
    {
        //Get all dirs at solution path
        DirectoryInfo dirsrc = new DirectoryInfo(AppConfig.GetDataDirectory());
        string tanapath;
        foreach (DirectoryInfo dir in dirsrc.GetDirectories())
        {
            // Example: data directory D:\Data with subdirectory A gives D:\Data\A followed by the
            // configured server name. GetDirectories is not recursive, so only first-level folders
            // are checked.
            tanapath = Path.Combine(dir.FullName, AppConfig.GetDefaultServerName());
            if (File.Exists(tanapath))
            {
                // This changes the global export directory as a side effect. After the loop, it
                // stays set to the last matching file.
                AppConfig.SetExportDirectory(tanapath);
                DeleteTablesLogic();
                if (UpdateNeeded())
                {
                    ResetTableKeys();
                    DeleteTableRows();
                    InsertIntoTables();
                }
                ChangesToTableContentForAllVersions();
            }
        }
    }

    /// <summary>
    /// Returns true when the release number in AppConfig.ReleaseFileName is newer than the version
    /// read from the store, compared part by part on the first three dot-separated parts.
    /// </summary>
    private bool UpdateNeeded()
    {
        string datastoreversion = AppConfig.ReleaseFileName;
        // Split always yields at least one element. The release name needs a second and third part
        // only when the earlier parts equal the stored ones, because only then are those indexes
        // read.
        string[] currentdatastoreversion = datastoreversion.Split('.');

        string query = StringResolver.ResolveString(-1195796814);
        string latestTanaDatastoreNumber = ValueConverter.ToText(_database.GetValue(query));
        // The split result is kept in a field for InsertIntoTables. This assignment is the only
        // place it is set.
        _storedVersion = latestTanaDatastoreNumber.Split('.');

        // The comparison checks major, then minor, then patch. Example: release 2.3.1 against
        // stored 2.2.9 gives equal majors and 3 > 2, so the result is true. Against stored 2.3.1
        // every part is equal, so false. Against stored 3.0.0 the result is false, so an older
        // release never triggers an upgrade. A stored value with fewer than three parts always
        // returns true, and parts after the third are ignored.
        if (_storedVersion.Length < 3 || ValueConverter.ToInteger(currentdatastoreversion[0]) > ValueConverter.ToInteger(_storedVersion[0]) ||
            (ValueConverter.ToInteger(currentdatastoreversion[0]) == ValueConverter.ToInteger(_storedVersion[0]) && ValueConverter.ToInteger(currentdatastoreversion[1]) > ValueConverter.ToInteger(_storedVersion[1])) ||
            (ValueConverter.ToInteger(currentdatastoreversion[0]) == ValueConverter.ToInteger(_storedVersion[0]) && ValueConverter.ToInteger(currentdatastoreversion[1]) == ValueConverter.ToInteger(_storedVersion[1]) && ValueConverter.ToInteger(currentdatastoreversion[2]) > ValueConverter.ToInteger(_storedVersion[2])))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs before the version check in both callers, so its statements run on every upgrade pass.
    /// </summary>
    private void DeleteTablesLogic()
    {
        string query = StringResolver.ResolveString(-1195751565) + AppConfig.GetUpdateUrl();
        DataTable usertable = _database.QueryDataTable(query);

        // Only a null result triggers the extra statement. An empty but non-null table does not.
        // The statement text includes the update URL between two resolved fragments.
        if (usertable == null)
        {
            query = StringResolver.ResolveString(-1195795299) + AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195795088);
            _database.CountRows(query);
        }

        // These seven statements run whatever the probe returned, and the counts CountRows returns
        // are discarded.
        query = StringResolver.ResolveString(-1195795854);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195801998);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795893);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195802060);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795956);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195802111);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795501);
        _database.CountRows(query);
    }

    private void ResetTableKeys()
    {
    }

    /// <summary>
    /// Uses the same probe-then-fallback pattern as DeleteTablesLogic. Four of its resolved
    /// statements have the same ids as statements in that method, so on an upgrade pass those run
    /// twice.
    /// </summary>
    private void DeleteTableRows()
    {
        string query = StringResolver.ResolveString(-1195796840);
        DataTable usertable = _database.QueryDataTable(query);

        if (usertable == null)
        {
            query = StringResolver.ResolveString(-1195796627);
            _database.CountRows(query);
        }

        query = StringResolver.ResolveString(-1195795854);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795893);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795956);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795770);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795809);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795628);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795667);
        _database.CountRows(query);
        // The only statement here built from a configured value: the release file name is placed
        // between two resolved fragments.
        query = StringResolver.ResolveString(-1195795709) + AppConfig.ReleaseFileName + StringResolver.ResolveString(-1195753255);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195795501);
        _database.CountRows(query);
    }

    private void InsertIntoTables()
    {
        // && binds tighter than ||, so this reads: missing version, or 1.0.x with x at most 4.
        // Example: stored 1.0.3 runs the four statements, while 1.0.5 or 1.1.0 skips them.
        // Short-circuiting keeps the index reads safe when the array has fewer than three parts.
        if (_storedVersion.Length < 3 || ValueConverter.ToInteger(_storedVersion[0]) == 1 && ValueConverter.ToInteger(_storedVersion[1]) == 0 && ValueConverter.ToInteger(_storedVersion[2]) <= 4)
        {
            string query = StringResolver.ResolveString(-1195795540);
            _database.CountRows(query);
            query = StringResolver.ResolveString(-1195796375);
            _database.CountRows(query);
            query = StringResolver.ResolveString(-1195796422);
            _database.CountRows(query);
            query = StringResolver.ResolveString(-1195796469);
            _database.CountRows(query);
        }
    }

    /// <summary>
    /// Runs on every upgrade pass. It executes seven fixed statements, then three probe-and-insert
    /// pairs, then two final statements.
    /// </summary>
    private void ChangesToTableContentForAllVersions()
    {
        DataTable usertable;
        string query = StringResolver.ResolveString(-1195801913);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195801760);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195801856);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195801695);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195802554);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195802374);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195802491);
        _database.CountRows(query);

        query = StringResolver.ResolveString(-1195802310);
        usertable = _database.QueryDataTable(query);
        // The follow-up statement runs only when the probe returns no rows. The next probe works
        // the same way.
        if (usertable.Rows.Count == 0)
        {
            query = StringResolver.ResolveString(-1195802119);
            _database.CountRows(query);
        }

        query = StringResolver.ResolveString(-1195802229);
        usertable = _database.QueryDataTable(query);
        if (usertable.Rows.Count == 0)
        {
            query = StringResolver.ResolveString(-1195801010);
            _database.CountRows(query);
        }

        query = StringResolver.ResolveString(-1195800895);
        usertable = _database.QueryDataTable(query);
        // Unlike the two probes above, this one also treats a null table as empty.
        if (usertable == null || usertable.Rows.Count <= 0)
        {
            query = StringResolver.ResolveString(-1195800718);
            _database.CountRows(query);
        }

        query = StringResolver.ResolveString(-1195800807);
        // The returned table is discarded.
        _database.QueryDataTable(query);

        // This last statement runs only when the main gateway reports a connection string that
        // differs from string.Empty.
        if (_database.GetConnectionString() != string.Empty)
        {
            query = StringResolver.ResolveString(-1195800607);
            _database.CountRows(query);
        }
    }

    /// <summary>
    /// Returns true if any client file under the log directory's first-level subfolders led to at
    /// least one migrated row. Every folder is processed, with no early exit after the first
    /// success.
    /// </summary>
    public bool MigrateMatchingDirectories(DataTable temppEnforceSaveList)
    {
        //Get all solution folder available
        DirectoryInfo dirsrc = new DirectoryInfo(AppConfig.GetDefaultLogDirectory());
        bool bistna = false;
        string tanapath;
        foreach (DirectoryInfo dir in dirsrc.GetDirectories())
        {
            // The path is built by plain concatenation with a resolved separator, not Path.Combine
            // as in UpgradeAllDirectories.
            tanapath = dir.FullName + StringResolver.ResolveString(-1195682220) + AppConfig.GetDefaultClientName();
            // Because && short-circuits, migration is attempted only for files that exist.
            if (File.Exists(tanapath) && UpdateLocationReportDataTNA(temppEnforceSaveList, tanapath))
            {
                bistna = true;
            }
        }
        return bistna;
    }

    /// <summary>
    /// For each row of the source that is not in the enforce-save list, creates a folder, copies a
    /// template store into it, and fills it from the source. It returns true once any row is
    /// migrated.
    /// </summary>
    private bool UpdateLocationReportDataTNA(DataTable temppEnforceSaveList, string sourcePath)
    {
        string query = StringResolver.ResolveString(-1195801408);
        string connection = StringResolver.ResolveString(-1195751594) + sourcePath + StringResolver.ResolveString(-1195751633);
        // Opens a separate gateway per source file, using the same connection-string template as
        // the targets below.
        IDataGateway source = DataAccessFactory.Create(connection);
        DataTable dbl = source.QueryDataTable(query);
        bool migrated = false;

        foreach (DataRow dr in dbl.Rows)
        {
            // DataTable.Select filters the caller's list by the row's value after
            // SqlEscaper.Escape. Any match skips the row, and a skipped row does not set migrated.
            if (temppEnforceSaveList.Select(StringResolver.ResolveString(-1195783528) + SqlEscaper.Escape(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195704107)])) + StringResolver.ResolveString(-1195674986)).Length > 0)
            {
                continue;
            }

            string folder = SqlEscaper.BuildFolderPath(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195750686)]), ValueConverter.ToText(dr[StringResolver.ResolveString(-1195704107)]));
            // Directory.CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(folder);
            string targetPath = Path.Combine(folder, AppConfig.GetDefaultServerName());
            // The two-argument File.Copy does not overwrite. If a file already exists at
            // targetPath, it throws IOException, which ends the whole migration call.
            File.Copy(AppConfig.GetDefaultBackupDirectory(), targetPath);
            IDataGateway target = DataAccessFactory.Create(StringResolver.ResolveString(-1195751594) + targetPath + StringResolver.ResolveString(-1195751633));
            string columns;
            // Holds the company key as returned by ToSqlText. It filters the first copy below and
            // the entity query.
            string companyKey = ValueConverter.ToSqlText(dr[StringResolver.ResolveString(-1195750691)]);

            // Each copy uses only the columns present in both stores, listed twice in the
            // statement. The statement runs on the source gateway with targetPath written into its
            // text, and a follow-up statement then runs on the target.
            columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195801439));
            query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195801223) + columns +
                    StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195801303) + companyKey +
                    StringResolver.ResolveString(-1195674986);
            source.CountRows(query);
            query = StringResolver.ResolveString(-1195801110);
            target.CountRows(query);

            columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195768292));
            query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195801142) + columns +
                    StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195801188);
            source.CountRows(query);
            query = StringResolver.ResolveString(-1195799959);
            target.CountRows(query);

            columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195768018));
            query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195799987) + columns +
                    StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195800021);
            source.CountRows(query);
            query = StringResolver.ResolveString(-1195799816);
            target.CountRows(query);

            // The fourth table copy has no follow-up statement on the target.
            columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195769665));
            query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195799842) + columns +
                    StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195799903);
            source.CountRows(query);

            // Two target statements that include the trial start and end dates, formatted with the
            // same resolved format string. The first also includes the license type name and the
            // second the database name.
            query = StringResolver.ResolveString(-1195799694) + AppConfig.GetTrialStartDate().ToString(StringResolver.ResolveString(-1195753229)) +
                    StringResolver.ResolveString(-1195712809) + AppConfig.GetTrialEndDate().ToString(StringResolver.ResolveString(-1195753229)) +
                    StringResolver.ResolveString(-1195799764) + AppConfig.GetLicenseTypeName() + StringResolver.ResolveString(-1195799801);
            target.CountRows(query);

            query = StringResolver.ResolveString(-1195799694) + AppConfig.GetTrialStartDate().ToString(StringResolver.ResolveString(-1195753229)) +
                    StringResolver.ResolveString(-1195712809) + AppConfig.GetTrialEndDate().ToString(StringResolver.ResolveString(-1195753229)) +
                    StringResolver.ResolveString(-1195799764) + AppConfig.GetDatabaseName() + StringResolver.ResolveString(-1195799588);
            target.CountRows(query);

            DataTable entities = source.QueryDataTable(StringResolver.ResolveString(-1195799632) + companyKey + StringResolver.ResolveString(-1195674986));
            foreach (DataRow entity in entities.Rows)
            {
                // Each entity's id, together with the period id and fixed-period flag read from
                // the source, filters the four per-entity copies that follow.
                string entityId = ValueConverter.ToSqlText(entity[StringResolver.ResolveString(-1195702477)]);
                string periodId = ValueConverter.ToSqlText(source.GetValue(StringResolver.ResolveString(-1195799668) + entityId + StringResolver.ResolveString(-1195800200)));
                bool isFixedPeriod = ValueConverter.ToBoolean(source.GetValue(StringResolver.ResolveString(-1195800231) + entityId + StringResolver.ResolveString(-1195674986)));

                columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195769439));
                query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195800294) + columns +
                        StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195800106) + entityId +
                        StringResolver.ResolveString(-1195800192) + periodId + StringResolver.ResolveString(-1195674986);
                source.CountRows(query);

                columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195798918));
                query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195798957) + columns +
                        StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195799002) + entityId +
                        StringResolver.ResolveString(-1195798805) + periodId + StringResolver.ResolveString(-1195798835);
                source.CountRows(query);

                columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195768799));
                query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195798699) + columns +
                        StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195798727) + entityId +
                        StringResolver.ResolveString(-1195675053) + periodId + StringResolver.ResolveString(-1195674986);
                source.CountRows(query);

                columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195768945));
                // This copy is filtered by entityId alone, not by periodId.
                query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195798557) + columns +
                        StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195798603) + entityId +
                        StringResolver.ResolveString(-1195753255);
                source.CountRows(query);

                bool periodCreated = false;
                string periodKey = string.Empty;
                // If the target has no row for periodId, that period is copied from the source and
                // the target is queried again. Columns are fetched first because the copy needs
                // them.
                DataTable periods = target.QueryDataTable(StringResolver.ResolveString(-1195752574) + periodId + StringResolver.ResolveString(-1195674986));
                columns = GetCommonColumns(target, source, StringResolver.ResolveString(-1195769282));
                if (periods.Rows.Count <= 0)
                {
                    query = StringResolver.ResolveString(-1195801456) + targetPath + StringResolver.ResolveString(-1195799426) + columns +
                            StringResolver.ResolveString(-1195801274) + columns + StringResolver.ResolveString(-1195799482) + periodId +
                            StringResolver.ResolveString(-1195674986);
                    source.CountRows(query);
                    periods = target.QueryDataTable(StringResolver.ResolveString(-1195752574) + periodId + StringResolver.ResolveString(-1195674986));
                }

                // Only non-fixed periods with a row in the target can get a follow-on period.
                // Otherwise the trial period is used.
                if (!isFixedPeriod && periods != null && periods.Rows.Count > 0)
                {
                    DataRow period = periods.Rows[0];
                    // nextStart is the day after the date column it is read from. The period
                    // length in days is that column minus the other date column, plus one.
                    // Example: 2023-01-01 to 2023-12-31 gives a 364-day span, so periodDays is 365
                    // and nextStart is 2024-01-01.
                    DateTime nextStart = ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195675875)]).AddDays(1d);
                    TimeSpan length = ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195675875)]) - ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195684474)]);
                    int periodDays = length.Days + 1;

                    // Compares calendar dates only, ignoring time of day, against the trial start
                    // date.
                    bool otherStart = nextStart.Year != AppConfig.GetTrialStartDate().Year ||
                                      nextStart.Month != AppConfig.GetTrialStartDate().Month ||
                                      nextStart.Day != AppConfig.GetTrialStartDate().Day;

                    // A new period is made when it would not start on the trial start date, or
                    // when it is not 365 or 366 days long. Example: with periodDays 365 and trial
                    // start 2024-01-01, neither condition holds, so no period is made and the
                    // trial period is used instead.
                    if (otherStart || (periodDays != 365 && periodDays != 366))
                    {
                        periodCreated = true;
                        // Keeps the same inclusive length. Example: nextStart 2024-01-01 plus 364
                        // days gives 2024-12-30.
                        DateTime nextEnd = nextStart.AddDays((double)periodDays - 1);
                        string newKey = DateRangeDialog.CreateUniqueKey();
                        periodKey = newKey;
                        DataTable existing = target.QueryDataTable(StringResolver.ResolveString(-1195799539) + nextStart.ToString(StringResolver.ResolveString(-1195753229)) +
                                                                 StringResolver.ResolveString(-1195799329) + nextEnd.ToString(StringResolver.ResolveString(-1195753229)) +
                                                                 StringResolver.ResolveString(-1195799371));
                        // A row already in the target with the same start and end is reused, and
                        // its key replaces the new one.
                        if (existing.Rows.Count > 0)
                        {
                            periodKey = ValueConverter.ToSqlText(existing.Rows[0][StringResolver.ResolveString(-1195675901)]);
                        }
                        else
                        {
                            query = StringResolver.ResolveString(-1195799364) + newKey + StringResolver.ResolveString(-1195753463) +
                                    nextStart.ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753235) +
                                    nextEnd.ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195720655);
                            target.CountRows(query);
                        }
                    }
                }

                // Fallback path. It makes sure the trial period row exists and uses its key, which
                // is the start year and end year joined. Example: 2024 and 2025 give "20242025",
                // the same key AddTrialPeriodIfMissing writes.
                if (!periodCreated)
                {
                    AddTrialPeriodIfMissing(target);
                    periodKey = AppConfig.GetTrialStartDate().Year.ToString() + AppConfig.GetTrialEndDate().Year;
                }

                // Linking is skipped when the key is empty.
                if (periodKey != string.Empty)
                {
                    // Each link row gets a fresh GUID plus the entity id and period key.
                    query = StringResolver.ResolveString(-1195799251) + Guid.NewGuid().ToString() + StringResolver.ResolveString(-1195689162) +
                            entityId + StringResolver.ResolveString(-1195689162) + periodKey + StringResolver.ResolveString(-1195753255);
                    target.CountRows(query);
                    // A boolean column on the entity chooses which definition set
                    // InsertLevelDefinitions applies.
                    InsertLevelDefinitions(ValueConverter.ToBoolean(entity[StringResolver.ResolveString(-1195799095)]), entityId, periodKey, periodId, target);
                }
            }

            // Runs once per migrated company after the entity loop. It is the only trial-period
            // insert when the company has no entities.
            AddTrialPeriodIfMissing(target);
            migrated = true;
        }
        return migrated;
    }

    /// <summary>
    /// Inserts the trial period only when a query on the trial start and end dates returns no rows.
    /// The key is the two years concatenated, matching what UpdateLocationReportDataTNA uses in its
    /// fallback.
    /// </summary>
    private static void AddTrialPeriodIfMissing(IDataGateway target)
    {
        string query = StringResolver.ResolveString(-1195799174) + AppConfig.GetTrialStartDate().ToString(StringResolver.ResolveString(-1195753229)) +
                       StringResolver.ResolveString(-1195799241) + AppConfig.GetTrialEndDate().ToString(StringResolver.ResolveString(-1195753229)) +
                       StringResolver.ResolveString(-1195674986);
        if (target.QueryDataTable(query).Rows.Count <= 0)
        {
            query = StringResolver.ResolveString(-1195799364) + AppConfig.GetTrialStartDate().Year + AppConfig.GetTrialEndDate().Year +
                    StringResolver.ResolveString(-1195753463) + AppConfig.GetTrialStartDate().ToString(StringResolver.ResolveString(-1195753229)) +
                    StringResolver.ResolveString(-1195753235) + AppConfig.GetTrialEndDate().ToString(StringResolver.ResolveString(-1195753229)) +
                    StringResolver.ResolveString(-1195720655);
            target.CountRows(query);
        }
    }

    /// <summary>
    /// Builds the list of columns the two stores share for tableName, in the source's column order,
    /// skipping one resolved column name. Returns an empty string if either query returns null.
    /// </summary>
    private string GetCommonColumns(IDataGateway target, IDataGateway source, string tableName)
    {
        string columns = string.Empty;
        // The whole table is queried to read its schema, so its rows are loaded as well.
        DataTable targetTable = target.QueryDataTable(StringResolver.ResolveString(-1195799109) + tableName);
        DataTable sourceTable = source.QueryDataTable(StringResolver.ResolveString(-1195799109) + tableName);
        if (targetTable != null && sourceTable != null)
        {
            for (int i = 0; i < sourceTable.Columns.Count; i++)
            {
                string columnName = sourceTable.Columns[i].ColumnName;
                // The source name is lowercased before being compared with the excluded name.
                if (targetTable.Columns.Contains(columnName) && columnName.ToLower() != StringResolver.ResolveString(-1195799140))
                {
                    columns = columns + StringResolver.ResolveString(-1195729038) + columnName + StringResolver.ResolveString(-1195799165);
                }
            }
        }
        // Removes any spaces or commas at either end of the joined text.
        return columns.Trim(' ', ',');
    }

    /// <summary>
    /// For each entry in the chosen definition set, runs one statement scoped to periodKey and
    /// periodId, plus up to two follow-ups that use the same condition.
    /// </summary>
    private void InsertLevelDefinitions(bool useExclusions, string entityId, string periodKey, string periodId, IDataGateway target)
    {
        // useExclusions picks ExclusionLists definitions; otherwise LookupTables2 level
        // definitions are used. Both are keyed by int, and only the inner dictionaries are read.
        Dictionary<int, Dictionary<string, string>> definitions = useExclusions ? ExclusionLists.GetDefinitions() : LookupTables2.GetLevelDefinitions();
        Dictionary<string, string> definition;
        string query, condition;
        foreach (int key in definitions.Keys)
        {
            definition = definitions[key];
            query = StringResolver.ResolveString(-1195799158) + periodKey + StringResolver.ResolveString(-1195789736) + periodId + StringResolver.ResolveString(-1195789774);
            // The condition always filters on entityId and one definition value. A second
            // definition value adds a clause only when it is non-empty.
            condition = StringResolver.ResolveString(-1195789791) + entityId + StringResolver.ResolveString(-1195789794) +
                        definition[StringResolver.ResolveString(-1195672010)] + StringResolver.ResolveString(-1195674986);
            if (!ValueConverter.IsEmpty(definition[StringResolver.ResolveString(-1195675116)]))
            {
                condition = condition + StringResolver.ResolveString(-1195789578) + definition[StringResolver.ResolveString(-1195675116)] + StringResolver.ResolveString(-1195684526);
            }
            // The condition is kept separately so that both follow-up statements below target the
            // same rows as this one.
            query += condition;
            target.CountRows(query);

            // Each optional follow-up runs only when its definition value is non-empty. The two
            // differ only in their middle fragment and value.
            if (!ValueConverter.IsEmpty(definition[StringResolver.ResolveString(-1195810852)]))
            {
                query = StringResolver.ResolveString(-1195789588) + condition + StringResolver.ResolveString(-1195789642) +
                        definition[StringResolver.ResolveString(-1195810852)] + StringResolver.ResolveString(-1195674766);
                target.CountRows(query);
            }
            if (!ValueConverter.IsEmpty(definition[StringResolver.ResolveString(-1195675712)]))
            {
                query = StringResolver.ResolveString(-1195789588) + condition + StringResolver.ResolveString(-1195789656) +
                        definition[StringResolver.ResolveString(-1195675712)] + StringResolver.ResolveString(-1195674766);
                target.CountRows(query);
            }
        }
    }

    /// <summary>
    /// Called only from EnsureUpgraded. It runs fixed statements, then, only if a probe returns
    /// rows, applies change records read from the shared gateway, then runs more fixed statements.
    /// </summary>
    private void ApplyAdditionalChanges()
    {
        // The first statement includes the license type name and the registry key name.
        string query = StringResolver.ResolveString(-1195789682) + AppConfig.GetLicenseTypeName() + StringResolver.ResolveString(-1195789473) +
                       AppConfig.GetRegistryKeyName() + StringResolver.ResolveString(-1195674986);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195789344);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195790247);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195790119);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195789997);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195788722);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195789214);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195788874);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195787933);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195786360);
        _database.CountRows(query);

        // If this probe returns no rows, the method returns early, skipping the change records and
        // every statement after the loop.
        if (_database.QueryDataTable(StringResolver.ResolveString(-1195786900)).Rows.Count <= 0)
        {
            return;
        }

        // Change records come from a separate gateway created with the true argument, but they are
        // applied to _database.
        IDataGateway shared = DataAccessFactory.Create(true);
        query = StringResolver.ResolveString(-1195786982);
        DataTable changes = shared.QueryDataTable(query);
        DataTable rows;
        foreach (DataRow change in changes.Rows)
        {
            // The type is uppercased before being compared with four resolved constants. Records
            // matching none of them are ignored.
            string changeType = ValueConverter.ToText(change[StringResolver.ResolveString(-1195786781)]).ToUpper();
            // The first change type runs two statements, each built from the same two record
            // values.
            if (changeType == StringResolver.ResolveString(-1195786797))
            {
                query = StringResolver.ResolveString(-1195786812) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195786856) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
                query = StringResolver.ResolveString(-1195793824) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195793865) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
            }
            else if (changeType == StringResolver.ResolveString(-1195793879))
            {
                // Prefix-rewrite branch. String.Replace swaps every occurrence of oldPrefix in a
                // value, not only a leading one. Two tables are rewritten row by row, each update
                // keyed by the row's id column.
                string oldPrefix = ValueConverter.ToText(change[StringResolver.ResolveString(-1195793725)]) + StringResolver.ResolveString(-1195674818);
                string newPrefix = ValueConverter.ToText(change[StringResolver.ResolveString(-1195793744)]) + StringResolver.ResolveString(-1195674818);

                query = StringResolver.ResolveString(-1195793902) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793725)]) + StringResolver.ResolveString(-1195695091);
                rows = _database.QueryDataTable(query);
                foreach (DataRow row in rows.Rows)
                {
                    string value = ValueConverter.ToText(row[StringResolver.ResolveString(-1195692380)]).Replace(oldPrefix, newPrefix);
                    query = StringResolver.ResolveString(-1195793759) + ValueConverter.ToSqlText(value) + StringResolver.ResolveString(-1195793551) +
                            ValueConverter.ToText(row[StringResolver.ResolveString(-1195745780)]) + StringResolver.ResolveString(-1195674986);
                    _database.CountRows(query);
                }

                query = StringResolver.ResolveString(-1195793557) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793725)]) + StringResolver.ResolveString(-1195695091);
                rows = _database.QueryDataTable(query);
                foreach (DataRow row in rows.Rows)
                {
                    string value = ValueConverter.ToText(row[StringResolver.ResolveString(-1195675500)]).Replace(oldPrefix, newPrefix);
                    query = StringResolver.ResolveString(-1195793648) + ValueConverter.ToSqlText(value) + StringResolver.ResolveString(-1195793551) +
                            ValueConverter.ToText(row[StringResolver.ResolveString(-1195745780)]) + StringResolver.ResolveString(-1195674986);
                    _database.CountRows(query);
                }

                // The same statement template, with the same two record values, also ends the
                // third branch and starts the second half of the fourth.
                query = StringResolver.ResolveString(-1195793434) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195793484) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
            }
            else if (changeType == StringResolver.ResolveString(-1195793490))
            {
                // The third change type runs two statements with the same two record values and
                // the same middle fragment.
                query = StringResolver.ResolveString(-1195793434) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195793484) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
                query = StringResolver.ResolveString(-1195793517) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195793484) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
            }
            else if (changeType == StringResolver.ResolveString(-1195794330))
            {
                // The fourth change type ends its second statement with a different closing
                // fragment from the other uses of that template.
                query = StringResolver.ResolveString(-1195794326) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195794376) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
                query = StringResolver.ResolveString(-1195793434) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195786837)]) +
                        StringResolver.ResolveString(-1195793484) + ValueConverter.ToSqlText(change[StringResolver.ResolveString(-1195793805)]) +
                        StringResolver.ResolveString(-1195794414);
                _database.CountRows(query);
            }
        }

        // These run after all change records have been applied.
        query = StringResolver.ResolveString(-1195794185);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195792529);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195793316);
        _database.CountRows(query);

        // Each row whose value is non-empty and does not already contain the resolved marker is
        // trimmed, has one substring replaced, gets a suffix appended, and is written back by its
        // id.
        query = StringResolver.ResolveString(-1195793106);
        rows = _database.QueryDataTable(query);
        foreach (DataRow row in rows.Rows)
        {
            if (!ValueConverter.ToText(row[StringResolver.ResolveString(-1195675500)]).Contains(StringResolver.ResolveString(-1195791755)) &&
                !ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195675500)]))
            {
                string value = ValueConverter.ToText(row[StringResolver.ResolveString(-1195675500)]).Trim()
                                   .Replace(StringResolver.ResolveString(-1195674890), StringResolver.ResolveString(-1195791803)) +
                               StringResolver.ResolveString(-1195791842);
                query = StringResolver.ResolveString(-1195791664) + ValueConverter.ToSqlText(value) + StringResolver.ResolveString(-1195791725) +
                        ValueConverter.ToText(row[StringResolver.ResolveString(-1195745780)]) + StringResolver.ResolveString(-1195674986);
                _database.CountRows(query);
            }
        }

        // Final fixed statements. The last one passes its resolved string directly, without going
        // through query.
        query = StringResolver.ResolveString(-1195791517);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195792169);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195790775);
        _database.CountRows(query);
        query = StringResolver.ResolveString(-1195790419);
        _database.CountRows(query);
        _database.CountRows(StringResolver.ResolveString(-1195791093));
    }
}
