/*
 * Builds a FarPoint workbook from a loaded taxonomy, reads a filled-in workbook back into
 * DataTables that a data gateway saves, and writes stored values into a report workbook that is
 * finished through COM automation. BuildSpreadsheet adds hidden helper sheets, then
 * AddElementSheets and AddElementRows recurse over the element rows, collecting references that
 * ApplyVersionFormulas turns into formulas once every sheet exists. ImportWorkbook checks a stamp,
 * turns value cells into element or breadcrumb rows and passes group sheets to UploadGroupSheets
 * before saving. TryExportTemplate reloads stored tables, fills sheets and records each written
 * cell through RegisterChangedCell, and WriteWithAutomation replays those cells. Row counters,
 * sheet bounds and version strings are instance fields that later steps depend on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Excel;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

/// <summary>
/// Instances keep per-run state in fields. BuildSpreadsheet and TryExportTemplate reset part of
/// that state on entry, but fields such as columnValueCache and breadcrumbColumn keep their values
/// across calls on the same instance.
/// </summary>
internal sealed class ReportExporter
{
    #region Constants

    //Common Columns
    public static int FirstSheetIndex = 7;
    /// <summary>
    /// Sheet index at which ImportWorkbook (unless blnc), SaveTemplateCopy and FillReportSheets
    /// start scanning an opened workbook. It differs from FirstSheetIndex (7), which
    /// HideTechnicalColumns applies to a workbook built by BuildSpreadsheet; there, index 7 is the
    /// first element sheet after the index, breadcrumb cells, merge, fixed formula, common formula,
    /// version and elements sheets.
    /// </summary>
    public static int FirstReportSheetIndex = 9;

    //Column Index
    public static int CodeColumn = 0;
    /// <summary>
    /// Column layout shared by the built element sheets, the import and the export. Columns 0 to 9
    /// hold technical values that HideTechnicalColumns hides unless showHidden is set.
    /// DescriptionColumn holds the visible label, and period values start at FirstPeriodColumn.
    /// </summary>
    public static int NameColumn = 1;
    public static int TypeColumn = 2;
    public static int ValueColumn = 3;
    public static int FormatColumn = 4;
    /// <summary>
    /// For rows with a positive level, AddElementRows writes a formula here that sums the row's
    /// period cells, and ApplyVersionFormulas writes level totals into the default row.
    /// ImportWorkbook reads the computed value to decide whether a flagged row carries data.
    /// </summary>
    public static int FormulaColumn = 5;
    /// <summary>
    /// AddElementRows sets this to 1 on default-version and linked rows. Outside blnc mode,
    /// ImportWorkbook skips such rows when the FormulaColumn value is not above zero.
    /// </summary>
    public static int FlagColumn = 6;
    /// <summary>
    /// Receives the status text that AddElementRows assembles from the description, the format, the
    /// matching version definitions and the two file-acceptance checks.
    /// </summary>
    public static int StatusColumn = 7;
    public static int ReservedColumn = 8;
    public static int SpareColumn = 9;
    public static int DescriptionColumn = 10;
    /// <summary>
    /// Period values sit in column pairs starting here, first period then second. Pair n covers
    /// FirstPeriodColumn + 2n and the column after it, so pair 0 is columns 11 and 12 and pair 3 is
    /// columns 17 and 18. UnlockPeriodCells relies on pairs starting at an odd index.
    /// </summary>
    public static int FirstPeriodColumn = 11;
    /// <summary>
    /// Second column of the first pair. On plain sheets, values for the second version are written
    /// here directly. Elsewhere, the import tells the two periods apart by the header text above
    /// each column rather than by this index.
    /// </summary>
    public static int SecondPeriodColumn = 12;

    //Common Rows
    public static int FirstDataRow = 3;

    //Dimensions
    public static int MaxPeriodPairs = 100;
    /// <summary>
    /// Breadcrumb sheets get FirstPeriodColumn + 500 = 511 columns. AddBreadcrumbRows draws
    /// MaxRowCount / 2 = 250 merged pairs across them, which use columns 11 to 510.
    /// </summary>
    public static int MaxRowCount = 500;
    public static int MaxNameLength = 256;
    /// <summary>
    /// Cap used when building a row's sum formula: only period columns with an index below 100 are
    /// added. On a cumulative sheet with 211 columns, the sum therefore covers columns 11 to 99.
    /// </summary>
    public static int MaxColumnIndex = 100;

    /// <summary>
    /// Raw flag values cast to the FarPoint enums. The import open, template open, report open and
    /// template save each use their own value, so changing one affects only that call.
    /// </summary>
    private const ExcelOpenFlags ImportOpenFlags = (ExcelOpenFlags)1024;
    private const ExcelOpenFlags TemplateOpenFlags = (ExcelOpenFlags)512;
    private const ExcelOpenFlags ReportOpenFlags = (ExcelOpenFlags)1;
    private const ExcelSaveFlags TemplateSaveFlags = (ExcelSaveFlags)2048;
    #endregion

    #region Members

    /// <summary>
    /// Source for every lookup of elements, dimensions, relations and type names. The parameterised
    /// constructor builds and loads it, Initialize replaces it, and the parameterless constructor
    /// leaves it null until Initialize or the caller sets it.
    /// </summary>
    public TaxonomyLoader Repository;
    /// <summary>
    /// Workbook that every helper reads and writes. BuildSpreadsheet, SaveTemplateCopy and
    /// TryExportTemplate create a new one; ImportWorkbook does so only when given an output path;
    /// Initialize takes one from the caller.
    /// </summary>
    private FpSpread spread;

    /// <summary>
    /// Key: the text of a bool ("True" or "False", produced by C# string concatenation) followed by
    /// an element id. Value: a GetCellReference-style reference to that row's first period cell.
    /// ApplyVersionFormulas resolves these references with FindCell once all sheets exist.
    /// </summary>
    private Dictionary<string, string> defaultVersionCells = new Dictionary<string, string>();
    /// <summary>
    /// Maps "False" plus an element id to the index-sheet cell reference that AddIndexEntry returns
    /// for a linked row. ApplyVersionFormulas later writes the link text into that index cell.
    /// </summary>
    private Dictionary<string, string> defaultLinkCells = new Dictionary<string, string>();
    /// <summary>
    /// For each bool-plus-level key, accumulates one term per contributing row, holding the row's
    /// weight and its 1-based row number. The terms contain a resolved placeholder that
    /// ApplyVersionFormulas replaces with each period column's label.
    /// </summary>
    private Dictionary<string, string> levelFormulas = new Dictionary<string, string>();
    /// <summary>
    /// BuildSpreadsheet seeds this with empty values under both prefixes for each selected relation
    /// row. AddElementRows overwrites only keys already present, and only outside breadcrumb
    /// sheets, with a reference to the row it is writing.
    /// </summary>
    private Dictionary<string, string> versionLinks = new Dictionary<string, string>();
    /// <summary>
    /// For each level key, accumulates the FormulaColumn addresses of contributing rows, joined by
    /// a resolved separator. ApplyVersionFormulas trims the result into the FormulaColumn formula
    /// of the level's default row.
    /// </summary>
    private Dictionary<string, string> levelTotals = new Dictionary<string, string>();

    /// <summary>
    /// Next row to write on the sheet being built. Before recursing into a new sheet,
    /// AddElementRows saves this value, sets it to 0 and restores it afterwards, because
    /// AddElementSheets restarts it at row 2.
    /// </summary>
    private int currentRow;
    /// <summary>
    /// Next free row on the index sheet; AddIndexEntry grows that sheet when this value reaches its
    /// row count.
    /// </summary>
    private int indexRow;
    /// <summary>
    /// Next free row on the merge list sheet written by AddMergeEntry.
    /// </summary>
    private int mergeRow;
    /// <summary>
    /// Next free row on the sheet written by AddVersionEntry.
    /// </summary>
    private int versionRow;
    /// <summary>
    /// Next free row on the element list. BuildSpreadsheet sets it to 3 after the two title rows,
    /// and RegisterSheet advances it once per created sheet.
    /// </summary>
    private int elementsRow;
    /// <summary>
    /// Next free row on the common formula sheet written by AddCommonFormula.
    /// </summary>
    private int formulaRow;
    /// <summary>
    /// Next free row on the shared range sheet; BuildSpreadsheet uses it to trim that sheet before
    /// adding it to the workbook.
    /// </summary>
    private int sharedRangeRow;

    /// <summary>
    /// Used for every query and save. versionGateway, created with true, serves only the version
    /// definition query in BuildSpreadsheet.
    /// </summary>
    private IDataGateway gateway = DataAccessFactory.Create();
    private IDataGateway versionGateway = DataAccessFactory.Create(true);

    /// <summary>
    /// Loaded at the start of BuildSpreadsheet. AddElementRows selects from it by element code to
    /// add version definitions to the status text.
    /// </summary>
    private DataTable versionDefinitionTable;

    /// <summary>
    /// Created in BuildSpreadsheet but added to the workbook last, after every element sheet.
    /// ImportWorkbook looks it up again by the same resolved name.
    /// </summary>
    private SheetView sharedRangeSheet;

    /// <summary>
    /// Set by the constructor. When set, ImportWorkbook requires the consolidation stamp in the
    /// version sheet.
    /// </summary>
    private bool isConsolidation;
    /// <summary>
    /// When true, helper sheets and technical columns stay visible and sheets are left unprotected.
    /// AddElementSheets also stops a level once the parent index passes 500.
    /// </summary>
    private bool showHidden;

    /// <summary>
    /// Receives progress lines during import; ImportWorkbook replaces it with the caller's log when
    /// one is passed.
    /// </summary>
    private ExportLog log = new ExportLog();
    /// <summary>
    /// Name of the most recently created breadcrumb sheet. AddElementRows reads it right after its
    /// recursive call so it can link its row to that sheet.
    /// </summary>
    private string lastBreadcrumbSheet = string.Empty;
    private string pendingText = string.Empty;

    /// <summary>
    /// Next row in the current breadcrumb list column. AddBreadcrumbRows resets it to 2 or 3 for
    /// each item, and WriteBreadcrumbTree advances it.
    /// </summary>
    private int breadcrumbListRow;
    /// <summary>
    /// Column of the breadcrumb list being written. It advances by one for each breadcrumb item
    /// that has a reference element, and BuildSpreadsheet does not reset it.
    /// </summary>
    private int breadcrumbColumn;
    /// <summary>
    /// When set before import, LoadDocumentTables moves the second version into draftVersion, keeps
    /// only one document row and selects notes for the draft.
    /// </summary>
    public bool IsDraft;
    private string targetDocumentName = string.Empty;
    /// <summary>
    /// Version text from the first document row. It is used as the suffix of element value columns
    /// and as the version for first-period values.
    /// </summary>
    private string firstVersion = string.Empty;
    /// <summary>
    /// Version text from the second document row. It is empty when there is only one row or in
    /// draft mode, and an empty value makes the import skip second-period columns.
    /// </summary>
    private string secondVersion;
    /// <summary>
    /// Holds what would be the second version in draft mode. Its presence changes the notes query
    /// and adds firstVersion to summary rows.
    /// </summary>
    private string draftVersion;

    /// <summary>
    /// Tables loaded by LoadDocumentTables, Initialize or TryExportTemplate. The import fills the
    /// value, notes and link tables, and the export reads them back.
    /// </summary>
    private DataTable accessTable = new DataTable();
    private DataTable toFileTable = new DataTable();
    private DataTable documentTable = new DataTable();
    private DataTable accessPathTable = new DataTable();
    private DataTable codePrefixTable = new DataTable();
    private DataTable notesTable = new DataTable();
    private DataTable fcfTable = new DataTable();
    /// <summary>
    /// One row per imported element row. It has eight fixed columns plus four per document row
    /// (value, id, presence flag, linked text), whose names end in that row's version text.
    /// </summary>
    private DataTable elementValuesTable = new DataTable();
    /// <summary>
    /// Holds breadcrumb-sheet values, group-sheet values and one summary row per sheet with the
    /// joined paths.
    /// </summary>
    private DataTable breadcrumbValuesTable = new DataTable();
    /// <summary>
    /// Cell-by-cell copies of key and value cells from group sheets. ImportWorkbook saves them, and
    /// FillGroupSheets replays them into group sheets on export.
    /// </summary>
    private DataTable groupLinksTable = new DataTable();

    /// <summary>
    /// Status value copied into numeric value rows next to the mapped type name.
    /// </summary>
    private int targetStatus;
    /// <summary>
    /// Bounds of the group sheet being processed. They must be set in a fixed order because several
    /// finders read earlier results: key end scans from key start, data end from data start, and
    /// link rows depend on data rows.
    /// </summary>
    private int valueColumnStart, valueColumnEnd, dataRowStart, dataRowEnd, keyColumnStart, keyColumnEnd, linkRowStart, linkRowEnd;

    /// <summary>
    /// Caches ColumnHasValues results by sheet name plus column index. Nothing in the class clears
    /// it, so results persist across imports on the same instance.
    /// </summary>
    private Dictionary<string, bool> columnValueCache = new Dictionary<string, bool>();
    /// <summary>
    /// Written cells in the order they were first registered, each stored as sheet name, column
    /// label, column index and row index. WriteWithAutomation replays them and switches worksheets
    /// whenever the sheet name differs from the previous entry.
    /// </summary>
    private List<string[]> changedCells = new List<string[]>();
    /// <summary>
    /// Case-insensitive set of sheet, row and column keys, so each cell is registered once even
    /// when it is written several times.
    /// </summary>
    private Dictionary<string, string> changedCellKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Sheet-plus-column keys whose columns UnlockPeriodCells has already handled;
    /// WriteWithAutomation resets it at the start of each run.
    /// </summary>
    private Dictionary<string, bool> unlockedColumns = new Dictionary<string, bool>();

    /// <summary>
    /// 55 resolved strings. FillReportSheets splits each on a comma into two column indexes. Entry
    /// n-1 is chosen for a key whose text after the first space is n; a number outside 1 to 55
    /// throws inside that method's per-link try, which skips the link.
    /// </summary>
    private string[] periodColumnPairs = new string[] {
        StringResolver.ResolveString(-1195773188), StringResolver.ResolveString(-1195773216), StringResolver.ResolveString(-1195773228), StringResolver.ResolveString(-1195773224), StringResolver.ResolveString(-1195773236),
        StringResolver.ResolveString(-1195773264), StringResolver.ResolveString(-1195773276), StringResolver.ResolveString(-1195773272), StringResolver.ResolveString(-1195773284), StringResolver.ResolveString(-1195773312),
        StringResolver.ResolveString(-1195773068), StringResolver.ResolveString(-1195773064), StringResolver.ResolveString(-1195773076), StringResolver.ResolveString(-1195773104), StringResolver.ResolveString(-1195773116),
        StringResolver.ResolveString(-1195773112), StringResolver.ResolveString(-1195773124), StringResolver.ResolveString(-1195773152), StringResolver.ResolveString(-1195773164), StringResolver.ResolveString(-1195773160),
        StringResolver.ResolveString(-1195773172), StringResolver.ResolveString(-1195772944), StringResolver.ResolveString(-1195772956), StringResolver.ResolveString(-1195772952), StringResolver.ResolveString(-1195772964),
        StringResolver.ResolveString(-1195772992), StringResolver.ResolveString(-1195773004), StringResolver.ResolveString(-1195773000), StringResolver.ResolveString(-1195773012), StringResolver.ResolveString(-1195773040),
        StringResolver.ResolveString(-1195773052), StringResolver.ResolveString(-1195773048), StringResolver.ResolveString(-1195773828), StringResolver.ResolveString(-1195773856), StringResolver.ResolveString(-1195773868),
        StringResolver.ResolveString(-1195773864), StringResolver.ResolveString(-1195773876), StringResolver.ResolveString(-1195773904), StringResolver.ResolveString(-1195773916), StringResolver.ResolveString(-1195773912),
        StringResolver.ResolveString(-1195773924), StringResolver.ResolveString(-1195773952), StringResolver.ResolveString(-1195773708), StringResolver.ResolveString(-1195773704), StringResolver.ResolveString(-1195773716),
        StringResolver.ResolveString(-1195773741), StringResolver.ResolveString(-1195773759), StringResolver.ResolveString(-1195773769), StringResolver.ResolveString(-1195773787), StringResolver.ResolveString(-1195773781),
        StringResolver.ResolveString(-1195773799), StringResolver.ResolveString(-1195773809), StringResolver.ResolveString(-1195773571), StringResolver.ResolveString(-1195773597), StringResolver.ResolveString(-1195773615) };
    #endregion

    #region Constructor

    /// <summary>
    /// Leaves Repository and the tables at their defaults; Initialize or the public fields must
    /// supply them before any method that reads them.
    /// </summary>
    public ReportExporter()
    {
    }

    /// <summary>
    /// Selects the user profile, builds the rules object for reportType and loads its taxonomy. The
    /// path actually loaded always comes from AppConfig. The caller's value only decides, by
    /// whether it contains a resolved token, between the import and cache file paths, and
    /// consolidation replaces either with the database path.
    /// </summary>
    public ReportExporter(string reportType, string datafilepath, bool consolidate)
    {
        if (consolidate)
        {
            isConsolidation = true;
            AppConfig.SetProfile(AppConfig.UserProfile.Consolidation);
        }
        else
        {
            AppConfig.SetSessionActive(true);
            AppConfig.SetProfile(AppConfig.UserProfile.Standard);
        }

        Repository = ReportFactory.CreateRules(reportType);

        datafilepath = datafilepath == string.Empty ? AppConfig.GetCacheFilePath() : datafilepath;
        // Prefixes the startup folder when the path lacks a resolved token. This runs before the
        // token test below, so the folder text also takes part in that test.
        if (!datafilepath.Contains(StringResolver.ResolveString(-1195704299)))
        {
            datafilepath = Application.StartupPath + StringResolver.ResolveString(-1195682220) + datafilepath;
        }

        if (datafilepath.Contains(StringResolver.ResolveString(-1195773625)))
        {
            datafilepath = AppConfig.GetImportFilePath();
        }
        else
        {
            datafilepath = AppConfig.GetCacheFilePath();
        }

        if (consolidate)
        {
            datafilepath = AppConfig.GetDatabaseFilePath();
        }
        Repository.LoadTaxonomy(datafilepath);
        Repository.BuildRelations(isConsolidation);

        // These sort orders decide the order in which BuildSpreadsheet creates sheets and rows,
        // because it copies the fact table's default view.
        Repository.GetFactTable().DefaultView.Sort = StringResolver.ResolveString(-1195702921);
        Repository.GetFactIndexTable().DefaultView.Sort = StringResolver.ResolveString(-1195702934);
    }
    #endregion

    #region Methods

    /// <summary>
    /// Builds the template workbook from scratch. It resets counters and dictionaries, then adds
    /// seven sheets in a fixed order (index, breadcrumb cells, merge, fixed formula, common
    /// formula, version, elements) so element sheets start at FirstSheetIndex. It then creates
    /// element sheets, resolves cross-sheet formulas, hides technical columns, appends the shared
    /// range sheet and saves to a fixed resolved path.
    /// </summary>
    public void BuildSpreadsheet()
    {
        // Clears a static list held by another class before the build starts.
        LookupTables2.SingleNameList = new string[] { };
        spread = new FpSpread();
        defaultVersionCells = new Dictionary<string, string>();
        versionLinks = new Dictionary<string, string>();
        levelFormulas = new Dictionary<string, string>();
        levelTotals = new Dictionary<string, string>();
        defaultLinkCells = new Dictionary<string, string>();
        currentRow = 0;
        indexRow = 0;
        mergeRow = 0;
        versionRow = 0;
        formulaRow = 0;
        elementsRow = 0;
        sharedRangeRow = 0;
        // Version definitions are loaded before any row is written, because AddElementRows selects
        // from them for every element.
        versionDefinitionTable = versionGateway.QueryDataTable(StringResolver.ResolveString(-1195742610));
        // A copy of the sorted default view; every parent and child selection below runs against
        // this copy.
        DataTable dtElements = Repository.GetFactTable().DefaultView.ToTable();

        // Helper sheets are hidden unless showHidden is set. Their row counts are preset, and
        // AddIndexEntry, AddCommonFormula and AddSharedRangeEntry grow them when needed.
        SheetView svIndex = new SheetView(StringResolver.ResolveString(-1195773621));

        svIndex.Visible = showHidden;
        svIndex.RowCount = 750;
        spread.Sheets.Add(svIndex);
        SheetView svBreadCrumbCells = new SheetView(StringResolver.ResolveString(-1195773638));
        svBreadCrumbCells.Visible = showHidden;
        spread.Sheets.Add(svBreadCrumbCells);
        SheetView svFixedCellMergeBremcrum = new SheetView(StringResolver.ResolveString(-1195773655));
        svFixedCellMergeBremcrum.Visible = showHidden;
        spread.Sheets.Add(svFixedCellMergeBremcrum);
        // Created now so AddSharedRangeEntry can write to it during the build. It is added to the
        // workbook only at the end, so it comes after every element sheet.
        sharedRangeSheet = new SheetView(StringResolver.ResolveString(-1195773669));
        sharedRangeSheet.RowCount = 750;
        sharedRangeSheet.Visible = showHidden;

        SheetView svFixedCellFormula = new SheetView(StringResolver.ResolveString(-1195773686));
        svFixedCellFormula.RowCount = 1500;
        svFixedCellFormula.Visible = showHidden;
        spread.Sheets.Add(svFixedCellFormula);

        // Copies one column from each row of a query into column 0 of the fixed formula sheet, row
        // for row.
        string q = StringResolver.ResolveString(-1195703659);
        DataTable dt1 = gateway.QueryDataTable(q);

        for (int a = 0; a < dt1.Rows.Count; a++)
        {
            svFixedCellFormula.Cells[a, 0].Value = ValueConverter.ToText(dt1.Rows[a][StringResolver.ResolveString(-1195773468)]);
        }

        SheetView svCommonCellFormulas = new SheetView(StringResolver.ResolveString(-1195773482));
        svCommonCellFormulas.RowCount = 1500;
        svCommonCellFormulas.Visible = showHidden;
        spread.Sheets.Add(svCommonCellFormulas);

        // Version list sheet. AddBreadcrumbRows writes one column into it per breadcrumb item that
        // has a reference element.
        SheetView svVersion = new SheetView(StringResolver.ResolveString(-1195683037));
        svVersion.RowCount = 2500;
        svVersion.Visible = showHidden;
        spread.Sheets.Add(svVersion);
        SheetView svElements = new SheetView(StringResolver.ResolveString(-1195690263));
        spread.Sheets.Add(svElements);

        int y;
        // Only the first two columns of the element list stay visible: the title and the sheet
        // name that RegisterSheet writes.
        for (y = 2; y < svElements.Columns.Count; y++)
        {
            svElements.Columns[y].Visible = false;
        }

        svElements.Cells[0, 0].ColumnSpan = 2;
        svElements.Rows[0].Height = 25;
        // Row 0 is a blank band, row 1 the title and row 2 the year range; RegisterSheet starts
        // listing sheets at row 3.
        elementsRow = 1;

        svElements.Cells[elementsRow, 0].ColumnSpan = 2;
        svElements.Cells[elementsRow, 0].Value = StringResolver.ResolveString(-1195773501);
        svElements.Cells[elementsRow, 0].Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
        svElements.Rows[elementsRow].HorizontalAlignment = CellHorizontalAlignment.Center;
        svElements.Rows[elementsRow].VerticalAlignment = CellVerticalAlignment.Center;
        svElements.Rows[elementsRow].BackColor = Color.FromArgb(188, 204, 228);
        svElements.Rows[elementsRow].Height = 28;

        elementsRow = 2;
        svElements.Cells[elementsRow, 0].ColumnSpan = 2;
        // Title text built from the trial start and end years in AppConfig, joined by resolved
        // text.
        svElements.Cells[elementsRow, 0].Value = StringResolver.ResolveString(-1195773532) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year;
        svElements.Cells[elementsRow, 0].Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
        svElements.Rows[elementsRow].HorizontalAlignment = CellHorizontalAlignment.Center;
        svElements.Rows[elementsRow].VerticalAlignment = CellVerticalAlignment.Center;
        svElements.Rows[elementsRow].BackColor = Color.FromArgb(188, 204, 228);
        svElements.Rows[elementsRow].Height = 22;
        elementsRow = 3;
        // Seeds versionLinks with an empty entry for each selected relation row under both "True"
        // and "False" prefixes, so AddElementRows records links only for these ids.
        DataRow[] drVersions = Repository.GetRelationTable().Select(StringResolver.ResolveString(-1195773522));
        for (int i = 0; i < drVersions.Length; i++)
        {
            versionLinks[true + ValueConverter.ToText(drVersions[i][StringResolver.ResolveString(-1195671982)])] = string.Empty;
            versionLinks[false + ValueConverter.ToText(drVersions[i][StringResolver.ResolveString(-1195671982)])] = string.Empty;
        }

        // Starts the recursion with the top-level parent rows chosen by a resolved filter, in
        // plain mode (neither cumulative nor breadcrumb).
        AddElementSheets(dtElements.Select(StringResolver.ResolveString(-1195691817)), dtElements, false, false, string.Empty, string.Empty, string.Empty);
        // Must run after every sheet exists, because the stored references point at cells on
        // sheets created anywhere in the recursion.
        ApplyVersionFormulas();
        // Runs before sharedRangeSheet is added, so that sheet is not affected by the column
        // changes.
        HideTechnicalColumns();

        svElements.Columns[0].Width = 575;

        // Trims the shared range sheet to the rows actually used, plus one.
        sharedRangeSheet.RowCount = sharedRangeRow + 1;
        spread.Sheets.Add(sharedRangeSheet);

        spread.SaveExcel(StringResolver.ResolveString(-1195773544));
    }

    /// <summary>
    /// Creates one sheet per parent row that has at least one child, in one of three modes: plain,
    /// cumulative (100 period pairs plus an optional version combo row) or breadcrumb (rows from
    /// AddBreadcrumbRows). Each sheet gets the marker in cell (0,0) that import and fill code test,
    /// a title at row 2, a header row, an optional version row, then element rows from
    /// AddElementRows. Cumulative and breadcrumb calls come from AddElementRows with a single
    /// parent, which saves currentRow around the call.
    /// </summary>
    private void AddElementSheets(DataRow[] drParents, DataTable dtElements, bool cumulative, bool breadcrumb, string breadcrumbName, string elementKey, string headerText)
    {
        for (int i = 0; i < drParents.Length; i++)
        {
            DataRow drParent = drParents[i];

            // Applies only when showHidden is set: the whole level stops once the parent index
            // passes 500.
            if (showHidden && i > 500)
            {
                return;
            }

            // Parents without any child in the fact table get no sheet.
            if (dtElements.Select(StringResolver.ResolveString(-1195772303) + SqlEscaper.Escape(ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195674742)])) + StringResolver.ResolveString(-1195674986)).Length > 0)
            {
                string sheetName = string.Empty;
                // Cumulative sheets are named from a different field than plain ones, and
                // breadcrumb sheets from a resolved prefix plus the header text. MakeSheetName
                // keeps each name unique within the workbook.
                if (cumulative)
                {
                    sheetName = MakeSheetName(ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195682961)]));
                }
                else if (breadcrumb)
                {
                    sheetName = MakeSheetName(StringResolver.ResolveString(-1195772317) + headerText);
                    // Remembered so the calling AddElementRows can link its row to this sheet
                    // after the recursion returns.
                    lastBreadcrumbSheet = sheetName;
                }
                else
                {
                    sheetName = MakeSheetName(ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195685930)]));
                }
                SheetView sv = new SheetView(sheetName);

                // Registers the sheet in the element list before it is added; RegisterSheet needs
                // only its name.
                RegisterSheet(sv, breadcrumb ? headerText : ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195685930)]), cumulative, breadcrumb);
                spread.Sheets.Add(sv);

                // Marker that tells ImportWorkbook, SaveTemplateCopy and FillReportSheets whether
                // this is a breadcrumb sheet or a plain one; sheets with neither value are skipped
                // there.
                sv.Cells[0, 0].Value = breadcrumb ? StringResolver.ResolveString(-1195772351) : StringResolver.ResolveString(-1195772330);

                // Plain sheets have 13 columns, one period pair; cumulative and breadcrumb sheets
                // are widened below.
                sv.ColumnCount = SecondPeriodColumn + 1;

                sv.RowCount = 7500;

                sv.Columns[DescriptionColumn].Width = 650;

                sv.Rows[0].Height = 25;
                sv.Rows[1].Height = 25;
                // Rows 0 and 1 are bands above the title row at 2. The breadcrumb name goes in (1,
                // CodeColumn) and the element key in (2, CodeColumn); CreateBreadcrumbRow and
                // FillReportSheets read both back.
                currentRow = 2;

                sv.Rows[currentRow].Locked = true;
                sv.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;

                sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 12.0F, FontStyle.Bold);
                sv.Cells[currentRow, DescriptionColumn].Value = ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195685930)]);
                // Breadcrumb titles use the header text instead, word-wrapped in a single column,
                // and the row height is then grown to fit it.
                if (breadcrumb)
                {
                    sv.Cells[currentRow, DescriptionColumn].Value = headerText;

                    EditBaseCellType tbct = new EditBaseCellType();
                    tbct.WordWrap = true;

                    sv.Cells[currentRow, DescriptionColumn].CellType = tbct;
                    sv.Cells[currentRow, DescriptionColumn].ColumnSpan = 1;

                    sv.Cells[1, CodeColumn].Value = breadcrumbName;
                }
                sv.Cells[currentRow, DescriptionColumn].HorizontalAlignment = CellHorizontalAlignment.Center;
                sv.Rows[currentRow].Height = 28;

                if (cumulative)
                {
                    sv.Rows[currentRow].BackColor = Color.FromArgb(215, 228, 188);
                }
                else
                {
                    sv.Rows[currentRow].BackColor = Color.FromArgb(197, 217, 241);
                }

                // Rows 0 and 1 take the title row's colour, so the three rows form one band.
                sv.Rows[currentRow - 1].BackColor = sv.Rows[currentRow].BackColor;
                sv.Rows[currentRow - 2].BackColor = sv.Rows[currentRow].BackColor;
                if (breadcrumb)
                {
                    sv.Rows[currentRow].Height = sv.Rows[currentRow].GetPreferredHeight() + 10;
                }
                if (!breadcrumb)
                {
                    sv.Cells[currentRow, DescriptionColumn].ColumnSpan = 3;
                }
                sv.Cells[currentRow, CodeColumn].Value = elementKey;
                currentRow++;
                if (cumulative)
                {
                    sv.Rows[currentRow].Locked = true;
                    sv.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                    sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9.0F, FontStyle.Bold);

                    LineBorder lb = new LineBorder(Color.Black, 2);

                    // 11 + 99 * 2 + 1 + 1 = 211 columns, enough for 100 pairs in columns 11 to
                    // 210; pair 99 uses columns 209 and 210.
                    sv.ColumnCount = FirstPeriodColumn + (MaxPeriodPairs - 1) * 2 + 1 + 1;
                    // Combo items for the version row, one per pair label.
                    string[] arrDates = new string[MaxPeriodPairs];
                    for (int i1 = 0; i1 < MaxPeriodPairs; i1++)
                    {
                        arrDates[i1] = StringResolver.ResolveString(-1195688982) + (i1 + 1);
                    }

                    // Each pair gets a merged, bordered label on currentRow and per-column
                    // sub-labels on the next row. When the parent carries the version flag, a
                    // combo is added two rows down and the sheet is recorded in the version list.
                    for (int i1 = 0; i1 < MaxPeriodPairs; i1++)
                    {
                        sv.Cells[currentRow, FirstPeriodColumn + i1 * 2].Border = lb;
                        sv.Cells[currentRow, FirstPeriodColumn + i1 * 2].BackColor = Color.FromArgb(197, 217, 241);
                        sv.Cells[currentRow, FirstPeriodColumn + i1 * 2].ColumnSpan = 2;
                        sv.Cells[currentRow, FirstPeriodColumn + i1 * 2].Value = StringResolver.ResolveString(-1195688982) + (i1 + 1);
                        sv.Cells[currentRow, FirstPeriodColumn + i1 * 2].HorizontalAlignment = CellHorizontalAlignment.Center;
                        sv.Cells[currentRow + 1, FirstPeriodColumn + i1 * 2].Value = StringResolver.ResolveString(-1195772368);
                        sv.Cells[currentRow + 1, FirstPeriodColumn + i1 * 2 + 1].Value = StringResolver.ResolveString(-1195772371);
                        sv.Cells[currentRow + 1, FirstPeriodColumn + i1 * 2].HorizontalAlignment = CellHorizontalAlignment.Right;
                        sv.Cells[currentRow + 1, FirstPeriodColumn + i1 * 2 + 1].HorizontalAlignment = CellHorizontalAlignment.Right;

                        sv.Columns[FirstPeriodColumn + i1 * 2].Width = 125;
                        sv.Columns[FirstPeriodColumn + i1 * 2 + 1].Width = 125;

                        if (ValueConverter.ToBoolean(drParent[StringResolver.ResolveString(-1195688165)]))
                        {
                            sv.Cells[currentRow + 2, FirstPeriodColumn + i1 * 2].Border = lb;
                            sv.Cells[currentRow + 2, FirstPeriodColumn + i1 * 2].ColumnSpan = 2;
                            sv.Cells[currentRow + 2, FirstPeriodColumn + i1 * 2].Value = StringResolver.ResolveString(-1195772391);
                            sv.Cells[currentRow + 2, FirstPeriodColumn + i1 * 2].HorizontalAlignment = CellHorizontalAlignment.Center;
                            ComboBoxCellType cbctRole = new ComboBoxCellType();
                            cbctRole.Items = arrDates;
                            sv.Cells[currentRow + 2, FirstPeriodColumn + i1 * 2].CellType = cbctRole;
                            // Recorded only for the first pair, so each sheet appears once in that
                            // list.
                            if (i1 == 0)
                            {
                                AddVersionEntry(sv.SheetName);
                            }
                        }
                    }
                    // Advances only one row. The row holding the sub-labels becomes the column
                    // header row styled below, and the combo row becomes the version row written
                    // after it.
                    currentRow++;
                }
                else if (breadcrumb)
                {
                    sv.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                    sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9.0F, FontStyle.Bold);

                    // 11 + 500 = 511 columns for the 250 pairs that AddBreadcrumbRows draws.
                    sv.ColumnCount = FirstPeriodColumn + MaxRowCount;

                    AddBreadcrumbRows(sv, breadcrumbName);
                }
                // Column header row. The labels written at FirstPeriodColumn and
                // SecondPeriodColumn are what the import compares against to tell first-period
                // columns from second-period ones.
                sv.Rows[currentRow].Locked = true;
                sv.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                sv.Rows[currentRow].BackColor = Color.FromArgb(79, 129, 189);
                sv.Rows[currentRow].ForeColor = Color.White;
                sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9.0F, FontStyle.Bold);
                sv.Cells[currentRow, CodeColumn].Value = StringResolver.ResolveString(-1195686680);
                sv.Cells[currentRow, TypeColumn].Value = StringResolver.ResolveString(-1195686015);

                sv.Cells[currentRow, NameColumn].Value = StringResolver.ResolveString(-1195703925);
                sv.Cells[currentRow, ValueColumn].Value = StringResolver.ResolveString(-1195702677);
                sv.Cells[currentRow, FormatColumn].Value = StringResolver.ResolveString(-1195674004);
                sv.Cells[currentRow, DescriptionColumn].Value = StringResolver.ResolveString(-1195698428);
                sv.Cells[currentRow, FirstPeriodColumn].Value = StringResolver.ResolveString(-1195772368);
                sv.Cells[currentRow, SecondPeriodColumn].Value = StringResolver.ResolveString(-1195772371);
                sv.Cells[currentRow, FirstPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                sv.Cells[currentRow, SecondPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                sv.Rows[currentRow].Height = 24;

                currentRow++;

                // Parents with the version flag get an extra row holding a resolved code, the
                // parent's value in ValueColumn and a resolved description.
                if (ValueConverter.ToBoolean(drParent[StringResolver.ResolveString(-1195688165)]))
                {
                    sv.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                    sv.Cells[currentRow, CodeColumn].Value = StringResolver.ResolveString(-1195772402);
                    sv.Cells[currentRow, ValueColumn].Value = ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195702677)]);

                    sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 8.0F, FontStyle.Bold);
                    sv.Cells[currentRow, DescriptionColumn].Value = StringResolver.ResolveString(-1195772187);
                    currentRow++;
                }

                // Children start at level 0; AddElementRows recurses to deeper levels itself.
                AddElementRows(sv, dtElements, ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195674742)]), 0, cumulative, breadcrumb, breadcrumbName);

                sv.Columns[FirstPeriodColumn].Width = 125;
                sv.Columns[SecondPeriodColumn].Width = 125;
                // Protection is turned off only when showHidden is set.
                sv.Protect = !showHidden;
            }
        }
    }

    /// <summary>
    /// Adds one orange row for each child item under the first dimension row named breadcrumbName
    /// that has child items. Each row gets 250 merged, editable period pairs, and the sub-label row
    /// is written under the last item. Items linked to a reference element also get a column in the
    /// version list sheet: row 0 holds their row's address, row 1 the item name, then an optional
    /// row 2, then the reference element's tree from WriteBreadcrumbTree.
    /// </summary>
    private void AddBreadcrumbRows(SheetView sv, string breadcrumbName)
    {
        string breadcrumbsheet = sv.SheetName;
        // The single-pair columns used by plain sheets are hidden; values go into the 250 pairs
        // drawn below.
        sv.Columns[FirstPeriodColumn].Visible = false;
        sv.Columns[SecondPeriodColumn].Visible = false;

        // The version list sheet, found by the same resolved name as svVersion in
        // BuildSpreadsheet.
        SheetView svBreadcrumbList = spread.Sheets[StringResolver.ResolveString(-1195683037)];
        DataTable dtBreadCrumb = Repository.GetDimensionTable();
        DataRow[] drBCs = dtBreadCrumb.Select(StringResolver.ResolveString(-1195674730) + SqlEscaper.Escape(breadcrumbName) + StringResolver.ResolveString(-1195674986));

        if (drBCs.Length < 1)
        {
            return;
        }

        DataRow[] drBCrumbItems = null;

        // Takes the child list of the first matching dimension row that has any children; later
        // matches are ignored.
        for (int i = 0; i < drBCs.Length; i++)
        {
            drBCrumbItems = dtBreadCrumb.Select(StringResolver.ResolveString(-1195674725) + SqlEscaper.Escape(ValueConverter.ToText(drBCs[i][StringResolver.ResolveString(-1195674742)])) + StringResolver.ResolveString(-1195675547));
            if (drBCrumbItems.Length > 0)
            {
                break;
            }
        }

        // drBCs is not empty here, so drBCrumbItems holds the last Select result. That result may
        // be empty, in which case no rows are added.
        for (int i = 0; i < drBCrumbItems.Length; i++)
        {
            sv.Rows[currentRow].Locked = true;
            // Whether a reference element exists decides whether pair labels are written and
            // whether the item is listed in the version sheet.
            DataRow drBCRefElement = Repository.FindFirstRow(dtBreadCrumb, StringResolver.ResolveString(-1195674725) + SqlEscaper.Escape(ValueConverter.ToText(drBCrumbItems[i][StringResolver.ResolveString(-1195674742)])) + StringResolver.ResolveString(-1195675576));
            sv.Cells[currentRow, CodeColumn].Value = ValueConverter.ToText(drBCrumbItems[i][StringResolver.ResolveString(-1195685980)]);

            // FormatColumn gets a resolved marker. FillReportSheets walks up from the header row
            // while column 4 holds this marker, to find the breadcrumb rows.
            sv.Cells[currentRow, FormatColumn].Value = StringResolver.ResolveString(-1195683037);
            sv.Cells[currentRow, TypeColumn].Value = ValueConverter.ToText(drBCrumbItems[i][StringResolver.ResolveString(-1195675608)]);
            sv.Cells[currentRow, DescriptionColumn].Value = ValueConverter.ToText(drBCrumbItems[i][StringResolver.ResolveString(-1195685930)]);

            sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9.0F, FontStyle.Bold);
            sv.Rows[currentRow].BackColor = Color.Orange;

            // The reference element's name, with a resolved prefix, is shown only when both of its
            // flags are set.
            if (drBCRefElement != null && ValueConverter.ToBoolean(drBCRefElement[StringResolver.ResolveString(-1195675405)]) && ValueConverter.ToBoolean(drBCRefElement[StringResolver.ResolveString(-1195772226)]))
            {
                sv.Cells[currentRow, ValueColumn].Value = StringResolver.ResolveString(-1195674946) + ValueConverter.ToText(drBCRefElement[StringResolver.ResolveString(-1195685930)]);
            }

            // j runs from 0 to 249, so pairs start at columns 11, 13 … 509 and the last pair ends
            // at column 510, inside the 511 columns set by the caller.
            for (int j = 0; j < MaxRowCount / 2; j++)
            {
                sv.Cells[currentRow, FirstPeriodColumn + j * 2].Border = new LineBorder(Color.Black, 2);
                sv.Cells[currentRow, FirstPeriodColumn + j * 2].ColumnSpan = 2;

                // Unlinked items get a numbered pair label (1 to 250); linked items leave the
                // label blank.
                if (drBCRefElement == null)
                {
                    sv.Cells[currentRow, FirstPeriodColumn + j * 2].Value = StringResolver.ResolveString(-1195672513) + (j + 1);
                }
                sv.Cells[currentRow, FirstPeriodColumn + j * 2].Locked = false;
                sv.Cells[currentRow, FirstPeriodColumn + j * 2].HorizontalAlignment = CellHorizontalAlignment.Right;
                // Only after the last item are sub-labels written on the following row.
                // AddElementSheets then styles that row as the column header row, because
                // currentRow points at it.
                if (i == drBCrumbItems.Length - 1)
                {
                    sv.Cells[currentRow + 1, FirstPeriodColumn + j * 2].Value = StringResolver.ResolveString(-1195772368);
                    sv.Cells[currentRow + 1, FirstPeriodColumn + j * 2 + 1].Value = StringResolver.ResolveString(-1195772371);
                    sv.Cells[currentRow + 1, FirstPeriodColumn + j * 2].HorizontalAlignment = CellHorizontalAlignment.Right;
                    sv.Cells[currentRow + 1, FirstPeriodColumn + j * 2 + 1].HorizontalAlignment = CellHorizontalAlignment.Right;
                }
                sv.Columns[FirstPeriodColumn + j * 2].Width = 125;
                sv.Columns[FirstPeriodColumn + j * 2 + 1].Width = 125;
            }

            // Reset for each item; raised to 3 when the reference element's two flags put an extra
            // line in row 2.
            breadcrumbListRow = 2;
            if (drBCRefElement == null)
            {
                currentRow++;
            }
            else
            {
                // Row 0 of the item's column holds a row reference to this sheet row (1-based),
                // and row 1 holds the item name.
                svBreadcrumbList.Cells[0, breadcrumbColumn].Value = breadcrumbsheet + StringResolver.ResolveString(-1195695603) + (currentRow + 1);
                svBreadcrumbList.Cells[1, breadcrumbColumn].Value = ValueConverter.ToText(drBCrumbItems[i][StringResolver.ResolveString(-1195685930)]);
                if (ValueConverter.ToBoolean(drBCRefElement[StringResolver.ResolveString(-1195675418)]) && ValueConverter.ToBoolean(drBCRefElement[StringResolver.ResolveString(-1195654760)]))
                {
                    svBreadcrumbList.Cells[2, breadcrumbColumn].Value = StringResolver.ResolveString(-1195674946) + ValueConverter.ToText(drBCRefElement[StringResolver.ResolveString(-1195685930)]);
                    breadcrumbListRow = 3;
                }
                // Writes the reference element's descendants from breadcrumbListRow downward in
                // the same column, before moving on to the next column.
                WriteBreadcrumbTree(svBreadcrumbList, ValueConverter.ToText(drBCRefElement[StringResolver.ResolveString(-1195674742)]), 0);
                breadcrumbColumn++;
                currentRow++;
            }
        }
    }

    /// <summary>
    /// Depth-first walk over dimension rows whose parent field matches srno. Flagged rows are
    /// written one per line with 15 spaces of indent per level, and every child is recursed into,
    /// flagged or not. Example: a flagged grandchild at indent 2 is written after 30 spaces, below
    /// its parent's line.
    /// </summary>
    private void WriteBreadcrumbTree(SheetView svBreadcrumbList, string srno, int indent)
    {
        DataTable dtBreadCrumb = Repository.GetDimensionTable();
        DataRow[] drbc = dtBreadCrumb.Select(StringResolver.ResolveString(-1195674725) + SqlEscaper.Escape(srno) + StringResolver.ResolveString(-1195675496));
        for (int i = 0; i < drbc.Length; i++)
        {
            if (ValueConverter.ToBoolean(drbc[i][StringResolver.ResolveString(-1195675405)]))
            {
                svBreadcrumbList.Cells[breadcrumbListRow++, breadcrumbColumn].Value = new string(' ', 15 * indent) + ValueConverter.ToText(drbc[i][StringResolver.ResolveString(-1195685930)]);
            }
            WriteBreadcrumbTree(svBreadcrumbList, ValueConverter.ToText(drbc[i][StringResolver.ResolveString(-1195674742)]), indent + 1);
        }
    }

    /// <summary>
    /// Writes the child rows of parentSrno onto sv from currentRow, then recurses into each written
    /// row's children with sourcelevel + 1. For each row it sets the style by level, the
    /// description, the status text, the locking of period cells, the identification columns and a
    /// type-specific cell type. Link rows instead create a breadcrumb or cumulative sheet and point
    /// to it. The dictionaries and helper sheet counters updated here are read later by
    /// ApplyVersionFormulas and the import.
    /// </summary>
    private void AddElementRows(SheetView sv, DataTable dtElements, string parentSrno, int sourcelevel, bool cumulative, bool breadcrumb, string breadcrumbName)
    {
        DataRow[] dr = null;

        // On breadcrumb sheets, the children are also filtered by breadcrumbName.
        if (breadcrumb)
        {
            dr = dtElements.Select(StringResolver.ResolveString(-1195772303) + SqlEscaper.Escape(parentSrno) + StringResolver.ResolveString(-1195772265) + SqlEscaper.Escape(breadcrumbName) + StringResolver.ResolveString(-1195675391));
        }
        else
        {
            dr = dtElements.Select(StringResolver.ResolveString(-1195772303) + SqlEscaper.Escape(parentSrno) + StringResolver.ResolveString(-1195674986));
        }

        for (int i = 0; i < dr.Length; i++)
        {
            DataRow drRow = dr[i];
            sv.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;

            // Rows carrying this flag are shaded and shown in bold at every level.
            if (ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675212)]))
            {
                sv.Rows[currentRow].BackColor = Color.FromArgb(197, 217, 241);
            }
            // Font size falls with depth: 11, 10 and 9 points for levels 0 to 2, and 8.5 below
            // that.
            if (sourcelevel == 0)
            {
                sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 11.0F, ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675212)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            else if (sourcelevel == 1)
            {
                sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 10.0F, ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675212)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            else if (sourcelevel == 2)
            {
                sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9.0F, ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675212)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            else
            {
                sv.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 8.5F, ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675212)]) ? FontStyle.Bold : FontStyle.Regular);
            }

            sv.Cells[currentRow, DescriptionColumn].Value = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685930)]);

            // Indent grows by 15 per level, so a level-3 row is indented 45.
            sv.Cells[currentRow, DescriptionColumn].TextIndent = sourcelevel * 15;

            EditBaseCellType tbct = new EditBaseCellType();
            tbct.WordWrap = true;
            sv.Cells[currentRow, DescriptionColumn].CellType = tbct;
            // Row height is the wrapped text's preferred height plus 5, but at least 20.
            sv.Rows[currentRow].Height = sv.Rows[currentRow].GetPreferredHeight() + 5;
            sv.Rows[currentRow].Height = sv.Rows[currentRow].Height < 20 ? 20 : sv.Rows[currentRow].Height;
            // Version definitions are matched on the element code after three resolved text
            // replacements.
            DataRow[] drval = versionDefinitionTable.Select(StringResolver.ResolveString(-1195687958) + SqlEscaper.Escape(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]).Replace(StringResolver.ResolveString(-1195687994), StringResolver.ResolveString(-1195688011)).Replace(StringResolver.ResolveString(-1195688008), StringResolver.ResolveString(-1195688023)).Replace(StringResolver.ResolveString(-1195688034), StringResolver.ResolveString(-1195688052))) + StringResolver.ResolveString(-1195674986));

            // Status text is built from pieces: the description, the format (on rows without the
            // section flag), the version definitions found, and markers for the two acceptance
            // checks below.
            string exttalink = string.Empty;
            if (!ValueConverter.IsBlank(drRow[StringResolver.ResolveString(-1195698428)]))
            {
                exttalink = exttalink + StringResolver.ResolveString(-1195687937) + ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195698428)]) + StringResolver.ResolveString(-1195674683);
            }

            if (!ValueConverter.IsBlank(drRow[StringResolver.ResolveString(-1195674004)]) && !ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675212)]))
            {
                exttalink = exttalink + StringResolver.ResolveString(-1195772278) + ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195674004)]) + StringResolver.ResolveString(-1195674683);
            }
            if (drval.Length > 0)
            {
                exttalink += StringResolver.ResolveString(-1195688846);
            }

            for (int i1 = 0; i1 < drval.Length; i1++)
            {
                exttalink = exttalink + ValueConverter.ToText(drval[i1][StringResolver.ResolveString(-1195688853)]) + StringResolver.ResolveString(-1195672521);
            }

            bool htmqdvd = false;
            bool htmqdf = false;
            // Locking applies only to rows that have neither of the two flags tested here. htmqdvd
            // locks the first column of each pair and htmqdf the second, with blnok alternating
            // per column. Example: htmqdvd true and htmqdf false lock and grey columns 11, 13, 15
            // … and leave 12, 14 … editable. Cells are only locked here, never unlocked.
            if (!ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195690872)]) && !ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675227)]))
            {
                htmqdvd = !Repository.AcceptsFile(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]), ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195684606)]), true);
                htmqdf = !Repository.AcceptsFile(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]), ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195684606)]), false);
                // Outside breadcrumb sheets, a non-blank value in this field locks both columns of
                // every pair.
                if (!breadcrumb && !ValueConverter.IsBlank(drRow[StringResolver.ResolveString(-1195682996)]))
                {
                    htmqdvd = true;
                    htmqdf = true;
                }
                bool blnok = false;
                for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                {
                    if (blnok && htmqdf != false)
                    {
                        sv.Cells[currentRow, j].Locked = true;
                    }
                    else if (!blnok)
                    {
                        if (htmqdvd)
                        {
                            sv.Cells[currentRow, j].Locked = true;
                        }
                    }
                    if (sv.Cells[currentRow, j].Locked)
                    {
                        sv.Cells[currentRow, j].BackColor = Color.FromArgb(191, 191, 191);
                    }
                    blnok = !blnok;
                }
            }

            if (htmqdvd)
            {
                exttalink += StringResolver.ResolveString(-1195772060);
            }
            if (htmqdf)
            {
                exttalink += StringResolver.ResolveString(-1195772087);
            }

            // The status text is stored whether or not the row's cells are locked.
            sv.Cells[currentRow, StatusColumn].Value = exttalink;
            sv.Cells[currentRow, DescriptionColumn].Locked = true;
            // Identification columns that the import reads back to build the stored row: code,
            // type, name, value and format.
            sv.Cells[currentRow, CodeColumn].Value = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]);
            sv.Cells[currentRow, TypeColumn].Value = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195686015)]);
            sv.Cells[currentRow, NameColumn].Value = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195684606)]);
            sv.Cells[currentRow, ValueColumn].Value = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195702677)]);
            sv.Cells[currentRow, FormatColumn].Value = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195674004)]);
            if (breadcrumb)
            {
                // On breadcrumb sheets, ValueColumn instead lists the names of dimension rows
                // given in a pipe-separated field. Example: " |12|7| " trims to "12|7" and splits
                // into 12 and 7. Each name found is appended with a resolved separator; ids with
                // no match are left out.
                string[] elementSrnos = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195671928)]).Trim(new char[] { ' ', '|' }).Split(new char[] { '|' });
                string biElementsName = string.Empty;
                for (int i1 = 0; i1 < elementSrnos.Length; i1++)
                {
                    elementSrnos[i1] = elementSrnos[i1].Trim();
                    if (elementSrnos[i1] == string.Empty)
                    {
                        continue;
                    }
                    DataRow dtr = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195674730) + SqlEscaper.Escape(elementSrnos[i1]) + StringResolver.ResolveString(-1195674986));

                    if (dtr != null)
                    {
                        biElementsName = biElementsName + ValueConverter.ToText(dtr[StringResolver.ResolveString(-1195685930)]) + StringResolver.ResolveString(-1195674890);
                    }
                }
                sv.Cells[currentRow, ValueColumn].Value = biElementsName.Trim(new char[] { '|' });
            }
            // Rows whose type equals this resolved value are breadcrumb links: they get their own
            // breadcrumb sheet and a link cell instead of value cells.
            if (ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195702713)]).ToLower() == StringResolver.ResolveString(-1195690586))
            {
                string finalsrnoorelementname = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195684606)]);
                // Up to four lookups find the dimension row: two with the full name, then two with
                // its last character dropped. Only a match from the second lookup replaces the
                // name used as the element key.
                DataRow drsro = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195684483) + ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]) + StringResolver.ResolveString(-1195684506) + finalsrnoorelementname + StringResolver.ResolveString(-1195684526));
                if (drsro == null)
                {
                    drsro = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)])) + StringResolver.ResolveString(-1195684539) + SqlEscaper.Escape(finalsrnoorelementname) + StringResolver.ResolveString(-1195684548));
                    if (drsro == null)
                    {
                        drsro = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)])) + StringResolver.ResolveString(-1195772131) + SqlEscaper.Escape(finalsrnoorelementname.Substring(0, finalsrnoorelementname.Length - 1)) + StringResolver.ResolveString(-1195684526));
                        if (drsro == null)
                        {
                            drsro = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)])) + StringResolver.ResolveString(-1195684539) + SqlEscaper.Escape(finalsrnoorelementname.Substring(0, finalsrnoorelementname.Length - 1)) + StringResolver.ResolveString(-1195684548));
                            if (drsro == null)
                            {
                                // With no match, the row is dropped without advancing currentRow,
                                // so the next sibling is written on the same row.
                                continue;
                            }
                        }
                    }
                    else
                    {
                        finalsrnoorelementname = ValueConverter.ToText(drsro[StringResolver.ResolveString(-1195684606)]);
                    }
                }
                // currentRow is saved and zeroed while the breadcrumb sheet is built, then
                // restored for this sheet.
                int cux1 = currentRow;
                currentRow = 0;

                DataRow[] drchildren = dtElements.Select(StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(ValueConverter.ToText(drsro[StringResolver.ResolveString(-1195684361)])) + StringResolver.ResolveString(-1195674986));
                // Uses the child whose name field equals this row's name, falling back to the
                // first child.
                DataRow drchild = drchildren[0];
                for (int i11 = 0; i11 < drchildren.Length; i11++)
                {
                    if (ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195684606)]) == ValueConverter.ToText(drchildren[i11][StringResolver.ResolveString(-1195645568)]))
                    {
                        drchild = drchildren[i11];
                        break;
                    }
                }

                AddElementSheets(new DataRow[] { drchild }, dtElements, false, true, ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]), finalsrnoorelementname, ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685930)]));
                currentRow = cux1;
                // The index sheet records a link from this row's first period cell to the sheet
                // just created.
                AddIndexEntry(sv.Cells[currentRow, FirstPeriodColumn], StringResolver.ResolveString(-1195695207), lastBreadcrumbSheet);

                sv.Cells[currentRow, FirstPeriodColumn].Value = lastBreadcrumbSheet;
                sv.Rows[currentRow].BackColor = Color.Orange;
                currentRow++;
                // Breadcrumb link rows advance the row themselves and skip the recursion into
                // their children.
                continue;
            }
            // Rows with this flag are shaded and locked as a whole.
            if (ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195690872)]))
            {
                sv.Rows[currentRow].BackColor = Color.FromArgb(234, 234, 234);
                sv.Rows[currentRow].Locked = true;
            }
            else if (ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675227)]))
            {
                // Cumulative link rows get their own cumulative sheet. The name is computed here
                // before that sheet exists. It matches the name AddElementSheets picks for the
                // same text, because nothing is added to the workbook in between.
                sv.Rows[currentRow].BackColor = Color.FromArgb(215, 228, 188);
                string tempgubbin = MakeSheetName(ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195682961)]));
                AddIndexEntry(sv.Cells[currentRow, FirstPeriodColumn], StringResolver.ResolveString(-1195772149), tempgubbin);
                sv.Cells[currentRow, FirstPeriodColumn].ColumnSpan = 2;
                sv.Cells[currentRow, FirstPeriodColumn].Value = tempgubbin;
                sv.Cells[currentRow, FirstPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Center;
                sv.Rows[currentRow].Locked = true;
                int cux1 = currentRow;
                currentRow = 0;
                AddElementSheets(new DataRow[] { drRow }, dtElements, true, false, string.Empty, string.Empty, string.Empty);
                currentRow = cux1;
            }
            else
            {
                // Relation row found by primary key; without one, the row only gets its
                // type-specific cell type.
                DataRow drElements = Repository.GetRelationTable().Rows.Find(ValueConverter.ToInteger(drRow[StringResolver.ResolveString(-1195690631)]));
                bool blnok = false;
                if (drElements != null)
                {
                    // Only ids seeded in BuildSpreadsheet are recorded. The value points at this
                    // row (1-based), with a resolved prefix and separator.
                    if (!breadcrumb && versionLinks.ContainsKey(breadcrumb + ValueConverter.ToText(drElements[StringResolver.ResolveString(-1195671954)])))
                    {
                        versionLinks[breadcrumb + ValueConverter.ToText(drElements[StringResolver.ResolveString(-1195671954)])] = StringResolver.ResolveString(-1195674986) + sv.SheetName + StringResolver.ResolveString(-1195771905) + (currentRow + 1);
                    }
                    // Rows with a positive level add a weighted term to their level's formula and
                    // their FormulaColumn address to its totals. They also get a FormulaColumn
                    // formula summing their own period cells.
                    if (ValueConverter.ToInteger(drElements[StringResolver.ResolveString(-1195673245)]) > 0)
                    {
                        string levelKey = breadcrumb + ValueConverter.ToText(drElements[StringResolver.ResolveString(-1195673245)]);
                        string cs = string.Empty;
                        levelFormulas.TryGetValue(levelKey, out cs);
                        // Example: weight 1 at row index 20 appends a term for row 21, holding the
                        // placeholder that ApplyVersionFormulas later replaces with each column
                        // label.
                        levelFormulas[levelKey] = ValueConverter.ToText(cs) + StringResolver.ResolveString(-1195674758) + ValueConverter.ToDouble(drElements[StringResolver.ResolveString(-1195671901)]) + StringResolver.ResolveString(-1195771935) + (currentRow + 1) + StringResolver.ResolveString(-1195771928);
                        levelTotals.TryGetValue(levelKey, out cs);
                        levelTotals[levelKey] = ValueConverter.ToText(cs) + sv.Columns[FormulaColumn].Label + (currentRow + 1) + StringResolver.ResolveString(-1195674555);

                        string f = string.Empty;
                        // Only columns below MaxColumnIndex join the sum; on a 13-column plain
                        // sheet that means columns 11 and 12.
                        for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                        {
                            if (j < MaxColumnIndex)
                            {
                                f = f + StringResolver.ResolveString(-1195771939) + sv.Columns[j].Label + (currentRow + 1) + StringResolver.ResolveString(-1195771962);
                            }
                        }
                        f = f.Trim(new char[] { '+', ' ' });
                        sv.Cells[currentRow, FormulaColumn].Formula = f;
                    }
                    // Default-version rows record their first period cell for ApplyVersionFormulas
                    // and get FlagColumn 1. Apart from number cells, they skip the type-specific
                    // cell types. When one flag is set they stay editable with a pink style;
                    // otherwise they are cyan and locked.
                    if (ValueConverter.ToBoolean(drElements[StringResolver.ResolveString(-1195675221)]))
                    {
                        defaultVersionCells[breadcrumb + ValueConverter.ToText(drElements[StringResolver.ResolveString(-1195671954)])] = sv.SheetName + StringResolver.ResolveString(-1195695590) + (currentRow + 1) + StringResolver.ResolveString(-1195685515) + (FirstPeriodColumn + 1);
                        sv.Cells[currentRow, FlagColumn].Value = 1;
                        blnok = true;
                        if (ValueConverter.ToBoolean(drElements[StringResolver.ResolveString(-1195675259)]))
                        {
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                sv.Cells[currentRow, j].Border = new LineBorder(Color.FromArgb(179, 92, 131), 1, false, true, false, false);
                                sv.Cells[currentRow, j].BackColor = Color.FromArgb(254, 236, 244);
                            }
                        }
                        else
                        {
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                sv.Cells[currentRow, j].Border = new LineBorder(Color.DarkCyan, 1, false, true, false, false);
                                sv.Cells[currentRow, j].BackColor = Color.LightCyan;
                            }
                            sv.Rows[currentRow].Locked = true;
                        }
                    }
                    // Linked rows also record their first period cell under the "False" key,
                    // replacing any entry written just above. They add an index entry for the
                    // description cell, whose address becomes the defaultLinkCells value, and the
                    // row is locked with grey period cells.
                    if (ValueConverter.ToInteger(drElements[StringResolver.ResolveString(-1195702753)]) > 0)
                    {
                        sv.Cells[currentRow, FlagColumn].Value = 1;
                        defaultVersionCells[false + ValueConverter.ToText(drElements[StringResolver.ResolveString(-1195671954)])] = sv.SheetName + StringResolver.ResolveString(-1195695590) + (currentRow + 1) + StringResolver.ResolveString(-1195685515) + (FirstPeriodColumn + 1);
                        defaultLinkCells[false + ValueConverter.ToText(drElements[StringResolver.ResolveString(-1195671954)])] = AddIndexEntry(sv.Cells[currentRow, DescriptionColumn], StringResolver.ResolveString(-1195694383), string.Empty);
                        sv.Rows[currentRow].Locked = true;
                        sv.Cells[currentRow, FirstPeriodColumn].BackColor = Color.FromArgb(234, 234, 234);
                        sv.Cells[currentRow, SecondPeriodColumn].BackColor = Color.FromArgb(234, 234, 234);
                    }
                }
                if (!blnok)
                {
                    // Cell types for rows not handled above, chosen from the element's data type.
                    string datatype = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195674158)]);

                    if (TaxonomyLoader.IsAnyNumericType(datatype))
                    {
                        if (TaxonomyLoader.IsNumericType(datatype))
                        {
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                NumberCellType nct = new NumberCellType();
                                // Two decimal places. Integer and percent types are held between 0
                                // and 100, other numbers within ±9999999999999.99.
                                nct.DecimalPlaces = 2;
                                if (TaxonomyLoader.IsIntegerType(datatype) || TaxonomyLoader.IsPercentType(datatype))
                                {
                                    nct.MaximumValue = 100;
                                    nct.MinimumValue = 0;
                                }
                                else
                                {
                                    nct.MaximumValue = 9999999999999.99;
                                    nct.MinimumValue = -9999999999999.99;
                                }
                                sv.Cells[currentRow, j].CellType = nct;
                            }
                        }
                        else if (TaxonomyLoader.IsYesFlag(datatype))
                        {
                            // Types for which IsYesFlag holds get a two-item combo in every period
                            // column.
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                ComboBoxCellType cct = new ComboBoxCellType();
                                cct.Items = new string[] { StringResolver.ResolveString(-1195674033), StringResolver.ResolveString(-1195674064) };
                                sv.Cells[currentRow, j].CellType = cct;
                            }
                        }
                        else if (TaxonomyLoader.IsNoFlag(datatype))
                        {
                            // Types for which IsNoFlag holds get a date cell with a resolved
                            // user-defined format.
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                DateTimeCellType datetime = new DateTimeCellType();
                                datetime.DateTimeFormat = DateTimeFormat.UserDefined;
                                datetime.UserDefinedFormat = StringResolver.ResolveString(-1195675018);
                                sv.Cells[currentRow, j].CellType = datetime;
                            }
                        }
                        else if (TaxonomyLoader.IsTokenType(datatype))
                        {
                            // Token types keep their text outside the sheet. Each unlocked period
                            // cell gets a shared-range entry, holds a reference to that entry's
                            // column 2 cell and is locked. On import, CollectLinkedValues follows
                            // the reference and joins the cells to its right.
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                if (!sv.Cells[currentRow, j].Locked)
                                {
                                    Cell c = AddSharedRangeEntry(sv.Cells[currentRow, j], ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195685980)]));
                                    sv.Cells[currentRow, j].Value = GetCellReference(c, true);
                                    sv.Cells[currentRow, j].Locked = true;
                                    AddIndexEntry(sv.Cells[currentRow, j], StringResolver.ResolveString(-1195771959), GetRowReference(c));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other types are looked up in the simple type table. Only lists with a
                        // total marker, or one special type, get cells here.
                        DataRow drList = FindRow(Repository.GetSimpleTypeTable(), StringResolver.ResolveString(-1195673864) + datatype + StringResolver.ResolveString(-1195674986));
                        if (drList != null && (TaxonomyLoader.ContainsTotalMarker(ValueConverter.ToText(drList[StringResolver.ResolveString(-1195673877)])) || datatype == StringResolver.ResolveString(-1195673915)))
                        {
                            string[] strs = ValueConverter.ToText(drList[StringResolver.ResolveString(-1195673921)]).Split(new string[] { StringResolver.ResolveString(-1195673950) }, StringSplitOptions.None);
                            for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                            {
                                // The special type is recorded in the common formula sheet instead
                                // of getting a combo.
                                if (datatype == StringResolver.ResolveString(-1195673915))
                                {
                                    AddCommonFormula(sv.Cells[currentRow, j], datatype);
                                    continue;
                                }
                                ComboBoxCellType cct = new ComboBoxCellType();
                                cct.Items = strs;
                                sv.Cells[currentRow, j].CellType = cct;
                                // Lists whose items, joined with a resolved separator, exceed 254
                                // characters are also recorded in the common formula sheet, in
                                // addition to the combo.
                                if (ValueConverter.ToText(drList[StringResolver.ResolveString(-1195673921)]).Replace(StringResolver.ResolveString(-1195673950), StringResolver.ResolveString(-1195681293)).Length > 254)
                                {
                                    AddCommonFormula(sv.Cells[currentRow, j], datatype);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For rows handled as default versions above, only numeric types get a cell
                    // type.
                    string datatype = ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195674158)]);
                    if (TaxonomyLoader.IsNumericType(datatype))
                    {
                        for (int j = FirstPeriodColumn; j < sv.ColumnCount; j++)
                        {
                            NumberCellType nct = new NumberCellType();
                            nct.DecimalPlaces = 2;
                            if (TaxonomyLoader.IsIntegerType(datatype) || TaxonomyLoader.IsPercentType(datatype))
                            {
                                nct.MaximumValue = 100;
                                nct.MinimumValue = 0;
                            }
                            else
                            {
                                nct.MaximumValue = 9999999999999.99;
                                nct.MinimumValue = -9999999999999.99;
                            }
                            sv.Cells[currentRow, j].CellType = nct;
                        }
                    }
                }
            }
            // Rows that are not cumulative links recurse into their children on the same sheet;
            // cumulative links have already received their own sheet.
            currentRow++;
            if (!ValueConverter.ToBoolean(drRow[StringResolver.ResolveString(-1195675227)]))
            {
                AddElementRows(sv, dtElements, ValueConverter.ToText(drRow[StringResolver.ResolveString(-1195674742)]), sourcelevel + 1, cumulative, breadcrumb, breadcrumbName);
            }
        }
    }

    /// <summary>
    /// Adds one line to the element list: column 0 holds the title, with a resolved prefix for
    /// cumulative and breadcrumb sheets and coloured by mode, and column 1 the sheet name.
    /// Cumulative sheets also record their row-3 description cell in the merge list.
    /// </summary>
    private void RegisterSheet(SheetView pro, string title, bool cumulative, bool breadcrumb)
    {
        SheetView svElements = spread.Sheets[StringResolver.ResolveString(-1195690263)];
        svElements.Rows[elementsRow].Font = new Font(FontFamily.GenericSansSerif, 10F, FontStyle.Bold);
        svElements.Rows[elementsRow].Locked = true;
        svElements.Rows[elementsRow].Height = 25;
        svElements.Rows[elementsRow].VerticalAlignment = CellVerticalAlignment.Center;
        if (cumulative)
        {
            svElements.Cells[elementsRow, 0].Value = StringResolver.ResolveString(-1195771975) + title;
            AddMergeEntry(pro.Cells[3, DescriptionColumn]);
            svElements.Cells[elementsRow, 0].ForeColor = Color.Green;
        }
        else if (breadcrumb)
        {
            svElements.Cells[elementsRow, 0].Value = StringResolver.ResolveString(-1195771975) + title;
            svElements.Cells[elementsRow, 0].ForeColor = Color.DarkMagenta;
        }
        else
        {
            svElements.Cells[elementsRow, 0].Value = title;
            svElements.Cells[elementsRow, 0].ForeColor = Color.FromArgb(37, 64, 129);
        }
        svElements.Cells[elementsRow, 1].Value = pro.SheetName;
        elementsRow++;
    }

    /// <summary>
    /// Writes one index line (source cell's row-style reference, kind, target sheet name), growing
    /// the index sheet when full. It returns a reference to the target-name cell so a caller can
    /// write into it later, as ApplyVersionFormulas does through defaultLinkCells.
    /// </summary>
    private string AddIndexEntry(Cell c, string funname, string sheetname)
    {
        SheetView sv = spread.Sheets[StringResolver.ResolveString(-1195773621)];
        if (indexRow >= sv.RowCount)
        {
            sv.RowCount = indexRow + 1;
        }
        sv.Cells[indexRow, 0].Value = GetRowReference(c);
        sv.Cells[indexRow, 1].Value = funname;
        sv.Cells[indexRow, 2].Value = sheetname;
        Cell ec = sv.Cells[indexRow, 2];
        indexRow++;
        return GetCellReference(ec, true);
    }

    /// <summary>
    /// Appends a row-style reference of the cell to the merge list; unlike the other writers, it
    /// does not grow the sheet.
    /// </summary>
    private void AddMergeEntry(Cell c)
    {
        SheetView sv = spread.Sheets[StringResolver.ResolveString(-1195773638)];
        sv.Cells[mergeRow, 0].Value = GetRowReference(c);
        mergeRow++;
    }

    /// <summary>
    /// Appends a sheet name to the version list sheet.
    /// </summary>
    private void AddVersionEntry(string s)
    {
        SheetView sv = spread.Sheets[StringResolver.ResolveString(-1195773655)];
        sv.Cells[versionRow, 0].Value = s;
        versionRow++;
    }

    /// <summary>
    /// Records a cell's reference and a data type in the common formula sheet, growing it when
    /// full.
    /// </summary>
    private void AddCommonFormula(Cell c, string s)
    {
        SheetView sv = spread.Sheets[StringResolver.ResolveString(-1195773482)];

        if (formulaRow >= sv.RowCount)
        {
            sv.RowCount = formulaRow + 1;
        }
        sv.Cells[formulaRow, 0].Value = GetRowReference(c);
        sv.Cells[formulaRow, 1].Value = s;
        formulaRow++;
    }

    /// <summary>
    /// Adds a shared-range line: column 0 holds the code and column 1 the source cell's reference.
    /// It returns the empty column-2 cell, where WriteSharedRangeValue later starts writing chunks.
    /// </summary>
    private Cell AddSharedRangeEntry(Cell c, string s)
    {
        if (sharedRangeRow >= sharedRangeSheet.RowCount)
        {
            sharedRangeSheet.RowCount = sharedRangeRow + 1;
        }
        sharedRangeSheet.Cells[sharedRangeRow, 0].Value = s;
        sharedRangeSheet.Cells[sharedRangeRow, 1].Value = GetRowReference(c);
        Cell ec = sharedRangeSheet.Cells[sharedRangeRow, 2];
        sharedRangeRow++;
        return ec;
    }

    /// <summary>
    /// Turns the references collected during the build into formulas in two passes. The first
    /// writes each default row's level formula into every period column, with the placeholder
    /// replaced by that column's label, and its level totals into FormulaColumn. The second, for
    /// each selected relation row, writes the versionLinks text into the default row's period and
    /// FormulaColumn cells and, with a resolved token removed, into its index link cell.
    /// </summary>
    private void ApplyVersionFormulas()
    {
        foreach (KeyValuePair<string, string> c in defaultVersionCells)
        {
            Cell c1 = FindCell(c.Value);
            if (c1 != null)
            {
                SheetView sv = c1.Parent.Parent as SheetView;
                // An empty formula leaves the period cells as the build wrote them.
                string formula = LookupValue(levelFormulas, c.Key).Trim(new char[] { ' ', '+' });
                if (formula != string.Empty)
                {
                    for (int col = FirstPeriodColumn; col < sv.ColumnCount; col++)
                    {
                        sv.Cells[c1.Row.Index, col].Formula = formula.Replace(StringResolver.ResolveString(-1195674818), sv.Columns[col].Label);
                    }
                }
                formula = LookupValue(levelTotals, c.Key).Trim(new char[] { '+', ' ' });
                if (formula != string.Empty)
                {
                    sv.Cells[c1.Row.Index, FormulaColumn].Formula = formula;
                }
            }
        }

        foreach (DataRow drVersion in Repository.GetRelationTable().Select(StringResolver.ResolveString(-1195773522)))
        {
            Cell c1 = FindCell(LookupValue(defaultVersionCells, false + ValueConverter.ToText(drVersion[StringResolver.ResolveString(-1195671954)])));
            Cell c2 = FindCell(LookupValue(defaultLinkCells, false + ValueConverter.ToText(drVersion[StringResolver.ResolveString(-1195671954)])));

            if (c1 != null)
            {
                SheetView sv = c1.Parent.Parent as SheetView;

                string hs = LookupValue(versionLinks, false + ValueConverter.ToText(drVersion[StringResolver.ResolveString(-1195671982)]));
                if (hs != string.Empty)
                {
                    if (c2 != null)
                    {
                        // The link cell gets the text with the description column's label
                        // substituted and a resolved token removed.
                        c2.Value = hs.Replace(StringResolver.ResolveString(-1195674818), sv.Columns[DescriptionColumn].Label).Replace(StringResolver.ResolveString(-1195674986), string.Empty);
                    }
                    for (int col = FirstPeriodColumn; col < sv.ColumnCount; col++)
                    {
                        sv.Cells[c1.Row.Index, col].Formula = hs.Replace(StringResolver.ResolveString(-1195674818), sv.Columns[col].Label);
                        sv.Cells[c1.Row.Index, FormulaColumn].Formula = hs.Replace(StringResolver.ResolveString(-1195674818), sv.Columns[FormulaColumn].Label);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For every sheet from FirstSheetIndex on, sets exactly 300 columns. Columns 0 to 9 and those
    /// after SecondPeriodColumn are hidden unless showHidden is set; the description and first pair
    /// stay visible.
    /// </summary>
    private void HideTechnicalColumns()
    {
        for (int n = FirstSheetIndex; n < spread.Sheets.Count; n++)
        {
            SheetView sv = spread.Sheets[n];

            sv.ColumnCount = 300;
            for (int i = 0; i < DescriptionColumn; i++)
            {
                sv.Columns[i].Visible = showHidden;
            }

            for (int i = SecondPeriodColumn + 1; i < sv.Columns.Count; i++)
            {
                sv.Columns[i].Visible = showHidden;
            }
        }
    }

    /// <summary>
    /// Loads the stored tables for one document before import: access rows, document rows
    /// (versions), code prefixes with three fixed rows inserted at the top, access paths, target
    /// file, notes, fixed formulas and group links. It then rebuilds elementValuesTable and
    /// breadcrumbValuesTable and sets the repository's period end and report area. Row 0 of the
    /// document and target file results is read unconditionally, so both queries must return rows.
    /// </summary>
    private void LoadDocumentTables(string documentPath, string documentName)
    {
        string dtString = StringResolver.ResolveString(-1195771985) + SqlEscaper.Escape(documentPath) + StringResolver.ResolveString(-1195696400);
        accessTable = gateway.QueryDataTable(dtString);
        dtString = StringResolver.ResolveString(-1195772718) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195696304);
        documentTable = gateway.QueryDataTable(dtString);
        firstVersion = ValueConverter.ToText(documentTable.Rows[0][StringResolver.ResolveString(-1195675901)]);

        if (documentTable.Rows.Count > 1)
        {
            secondVersion = ValueConverter.ToText(documentTable.Rows[1][StringResolver.ResolveString(-1195675901)]);
        }
        else
        {
            secondVersion = string.Empty;
        }
        // In draft mode, the second version becomes draftVersion, and the second document row is
        // deleted and accepted, so saving sees only one version.
        if (IsDraft)
        {
            draftVersion = secondVersion;
            secondVersion = string.Empty;
            if (documentTable.Rows.Count > 1)
            {
                documentTable.Rows[1].Delete();
            }
            documentTable.AcceptChanges();
        }
        dtString = StringResolver.ResolveString(-1195772623);
        codePrefixTable = gateway.QueryDataTable(dtString);

        // Three rows with fixed values 100, 0 and 2 are inserted at positions 0, 1 and 2, before
        // the queried prefixes.
        DataRow dr = codePrefixTable.NewRow();
        dr[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696158);
        dr[StringResolver.ResolveString(-1195671949)] = 100;
        codePrefixTable.Rows.InsertAt(dr, 0);
        dr = codePrefixTable.NewRow();
        dr[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696163);
        dr[StringResolver.ResolveString(-1195671949)] = 0;
        codePrefixTable.Rows.InsertAt(dr, 1);
        dr = codePrefixTable.NewRow();
        dr[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696196);
        dr[StringResolver.ResolveString(-1195671949)] = 2;
        codePrefixTable.Rows.InsertAt(dr, 2);

        dtString = StringResolver.ResolveString(-1195696238);
        accessPathTable = gateway.QueryDataTable(dtString);
        dtString = StringResolver.ResolveString(-1195696976) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195674986);
        toFileTable = gateway.QueryDataTable(dtString);

        // Without a draft, all notes come from one query; with a draft, the results of two queries
        // filtered by document and draft version are merged.
        if (string.IsNullOrEmpty(draftVersion))
        {
            dtString = StringResolver.ResolveString(-1195772479);
            notesTable = gateway.QueryDataTable(dtString);
        }
        else
        {
            dtString = StringResolver.ResolveString(-1195772538) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195771298) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(ValueConverter.ToText(draftVersion)) + StringResolver.ResolveString(-1195753255);
            notesTable = gateway.QueryDataTable(dtString);
            dtString = StringResolver.ResolveString(-1195772538) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195771145) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(ValueConverter.ToText(draftVersion)) + StringResolver.ResolveString(-1195753255);
            DataTable t = gateway.QueryDataTable(dtString);
            notesTable.Merge(t);
        }
        dtString = StringResolver.ResolveString(-1195703659);
        fcfTable = gateway.QueryDataTable(dtString);
        dtString = StringResolver.ResolveString(-1195771220);
        groupLinksTable = gateway.QueryDataTable(dtString);
        targetDocumentName = ValueConverter.ToText(toFileTable.Rows[0][StringResolver.ResolveString(-1195704213)]);
        targetStatus = ValueConverter.ToInteger(toFileTable.Rows[0][StringResolver.ResolveString(-1195704255)]);

        elementValuesTable = new DataTable();
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195686680));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195702661));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195686861));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195686870));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195686015));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195703925));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195702677));
        elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195674004));

        // For each document row, adds value, id, a bool presence flag and linked text columns,
        // named by resolved prefixes plus that row's field; the import addresses them as prefix
        // plus version text.
        for (int i = 0; i < documentTable.Rows.Count; i++)
        {
            DataRow drAccess = documentTable.Rows[i];
            elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195702538) + ValueConverter.ToText(drAccess[StringResolver.ResolveString(-1195702555)]));
            elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(drAccess[StringResolver.ResolveString(-1195702555)]));
            elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195702602) + ValueConverter.ToText(drAccess[StringResolver.ResolveString(-1195702555)]), typeof(bool));
            elementValuesTable.Columns.Add(StringResolver.ResolveString(-1195702569) + ValueConverter.ToText(drAccess[StringResolver.ResolveString(-1195702555)]));
        }
        breadcrumbValuesTable = new DataTable();
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195745780));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195686680));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195674667));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195686015));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195683505));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195686870));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195686861));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195686665));
        // Two columns are typed int; the rest hold text.
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195675077), typeof(int));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195672010));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195675116));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195745502));
        breadcrumbValuesTable.Columns.Add(StringResolver.ResolveString(-1195674720), typeof(int));

        if (documentTable.Rows.Count > 0)
        {
            Repository.PeriodEnd = ValueConverter.ToText(documentTable.Rows[0][StringResolver.ResolveString(-1195675901)]);
        }
        // Every load sets the report area to standalone.
        Repository.ReportArea = ReportFactory.ConsolidationLevel.Standalone;
    }

    /// <summary>
    /// Supplies the workbook, repository and tables directly instead of LoadDocumentTables, then
    /// derives the first and second versions and the target values the same way. dtAllowedValues
    /// becomes notesTable and dtVersions becomes elementValuesTable. No draft handling or table
    /// reshaping is done here.
    /// </summary>
    public void Initialize(FpSpread wbprofile, TaxonomyLoader pro, DataTable dtAccess, DataTable dtToFile, DataTable dtDocument, DataTable dtAccessPath, DataTable dtCodePrefix, DataTable dtAllowedValues, DataTable dtFCF, DataTable dtVersions)
    {
        spread = wbprofile;
        Repository = pro;
        accessTable = dtAccess;
        toFileTable = dtToFile;
        documentTable = dtDocument;
        accessPathTable = dtAccessPath;
        codePrefixTable = dtCodePrefix;
        notesTable = dtAllowedValues;
        fcfTable = dtFCF;
        elementValuesTable = dtVersions;
        firstVersion = ValueConverter.ToText(documentTable.Rows[0][StringResolver.ResolveString(-1195675901)]);
        if (documentTable.Rows.Count > 1)
        {
            secondVersion = ValueConverter.ToText(documentTable.Rows[1][StringResolver.ResolveString(-1195675901)]);
        }
        else
        {
            secondVersion = string.Empty;
        }

        targetDocumentName = ValueConverter.ToText(toFileTable.Rows[0][StringResolver.ResolveString(-1195704213)]);
        targetStatus = ValueConverter.ToInteger(toFileTable.Rows[0][StringResolver.ResolveString(-1195704255)]);
    }

    /// <summary>
    /// Reads a filled workbook into elementValuesTable and breadcrumbValuesTable and saves them.
    /// Given a path, it opens a copy of the file, or the file itself on the server. It then checks
    /// the version sheet stamp, loads the stored tables unless blnc, scans marked sheets from
    /// FirstReportSheetIndex (or 0 with blnc), adds group sheets through UploadGroupSheets and
    /// saves through the gateway unless blnc. With blnc, existing element rows are looked up and
    /// edited instead of new ones being created.
    /// </summary>
    public void ImportWorkbook(ExportLog server, string doutputpath, bool isthisserver, string poFilePath, string srchDocumentName, bool blnc, string exludedsheetslist, string grouplist, string baseclientpath, List<int> processerrrowelements, Hashtable sparams)
    {
        if (server != null)
        {
            log = server;
        }
        else
        {
            log = new ExportLog();
        }
        // Both lists are wrapped in a resolved delimiter on each side, so checks for delimiter +
        // name + delimiter match whole entries, including the first and last.
        exludedsheetslist = StringResolver.ResolveString(-1195681293) + exludedsheetslist + StringResolver.ResolveString(-1195681293);
        grouplist = StringResolver.ResolveString(-1195681293) + grouplist + StringResolver.ResolveString(-1195681293);

        log.Write(StringResolver.ResolveString(-1195771037) + DateTime.Now.ToString(StringResolver.ResolveString(-1195763255)) + StringResolver.ResolveString(-1195771070));
        if (doutputpath != string.Empty)
        {
            log.Write(StringResolver.ResolveString(-1195771084));
            // Copy target in the temp folder, named with a timestamp.
            string s = Path.GetTempPath() + StringResolver.ResolveString(-1195771113) + DateTime.Now.ToString(StringResolver.ResolveString(-1195781489)) + StringResolver.ResolveString(-1195682104);
            if (!isthisserver)
            {
                // A failed copy is swallowed, and OpenExcel then runs on the temp path regardless.
                try
                {
                    log.Write(StringResolver.ResolveString(-1195771129) + s);
                    File.Copy(doutputpath, s, true);
                }
                catch
                {
                }
            }
            else
            {
                log.Write(StringResolver.ResolveString(-1195770884));
                s = doutputpath;
            }

            ExcelWarningList e = new ExcelWarningList();
            spread = new FpSpread();
            spread.OpenExcel(s, ImportOpenFlags, e);
            log.Write(StringResolver.ResolveString(-1195770923));
        }

        // Breadcrumb values are always cleared; element values only outside blnc mode, because
        // blnc edits existing rows.
        breadcrumbValuesTable.Clear();
        if (!blnc)
        {
            elementValuesTable.Clear();
        }

        SheetView svVersion = spread.Sheets.Find(StringResolver.ResolveString(-1195770960));

        // The version sheet stamp in (0,1) must equal the update address plus one of the accepted
        // resolved suffixes. Any other value is logged and rejected with an exception before any
        // sheet is read.
        string ww = ValueConverter.ToText(svVersion.Cells[0, 1].Value);

        // Consolidation imports also require a resolved value in cell (0,2), and accept only their
        // own suffix.
        if (isConsolidation && ValueConverter.ToText(svVersion.Cells[0, 2].Value) != StringResolver.ResolveString(-1195701701))
        {
            log.Write(StringResolver.ResolveString(-1195770963));
            throw new Exception(StringResolver.ResolveString(-1195770982));
        }
        if (isConsolidation)
        {
            if (ww != AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195771835))
            {
                log.Write(StringResolver.ResolveString(-1195771828) + ww + StringResolver.ResolveString(-1195674766));
                throw new Exception(StringResolver.ResolveString(-1195771872));
            }
        }
        else if (ww != AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195771893) && ww != AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195771662))
        {
            log.Write(StringResolver.ResolveString(-1195771828) + ww + StringResolver.ResolveString(-1195674766));
            throw new Exception(StringResolver.ResolveString(-1195771872));
        }

        SheetView svElements = spread.Sheets.Find(StringResolver.ResolveString(-1195690263));

        string s1 = ValueConverter.ToText(svElements.Cells[1, 0].Value);
        // Takes the element list title from its last resolved marker onward, without the update
        // address and a resolved token.
        s1 = s1.Substring(s1.LastIndexOf(StringResolver.ResolveString(-1195682301))).Replace(AppConfig.GetUpdateUrl().ToString(), string.Empty).Trim().Replace(StringResolver.ResolveString(-1195697387), string.Empty);

        sharedRangeSheet = spread.Sheets.Find(StringResolver.ResolveString(-1195773669));

        log.Write(StringResolver.ResolveString(-1195771675));
        // In blnc mode, the caller's tables, set through Initialize, are used as they are.
        if (!blnc)
        {
            LoadDocumentTables(poFilePath, srchDocumentName);
        }

        log.Write(StringResolver.ResolveString(-1195771683));
        // Paired with EndLoadData after the group sheets, so rows added in between are loaded with
        // notifications, index maintenance and constraints suspended.
        elementValuesTable.BeginLoadData();
        breadcrumbValuesTable.BeginLoadData();

        log.Write(StringResolver.ResolveString(-1195771719));
        try
        {
            for (int i = blnc ? 0 : FirstReportSheetIndex; i < spread.Sheets.Count; i++)
            {
                SheetView sv = spread.Sheets[i];

                log.Write(StringResolver.ResolveString(-1195771745) + sv.SheetName);

                // Only sheets whose cell (0,0) holds the plain or breadcrumb marker written by
                // AddElementSheets are read.
                if (ValueConverter.ToText(sv.Cells[0, 0].Value) != StringResolver.ResolveString(-1195772330) && ValueConverter.ToText(sv.Cells[0, 0].Value) != StringResolver.ResolveString(-1195772351))
                {
                    log.Write(StringResolver.ResolveString(-1195771541));
                    continue;
                }
                // In blnc mode, only sheets named in the list are read.
                if (blnc && !exludedsheetslist.Contains(StringResolver.ResolveString(-1195681293) + sv.SheetName + StringResolver.ResolveString(-1195681293)))
                {
                    continue;
                }

                if (!blnc)
                {
                    // When the list is not empty after trimming commas, each named sheet below is
                    // read only if its own resolved token is absent from the list and the common
                    // token is present. Other sheets need the common token unless they are the
                    // shared range sheet. An empty list reads every marked sheet.
                    if (exludedsheetslist.Trim(new char[] { ',' }) != string.Empty)
                    {
                        string commonEntity = StringResolver.ResolveString(-1195771646);
                        bool include;
                        if (sv.SheetName == StringResolver.ResolveString(-1195771577))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195771614)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195771402))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195771427)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195771464))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195771516)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770266))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770291)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770323))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770360)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770155))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195771516)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770192))
                        {
                            include = !(exludedsheetslist.Contains(StringResolver.ResolveString(-1195770209)) || exludedsheetslist.Contains(StringResolver.ResolveString(-1195770011))) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770022))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770079)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770100))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195769879)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195769920))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195769938)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195769982))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770770)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770802))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770859)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770635))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770671)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195770704))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770721)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else if (sv.SheetName == StringResolver.ResolveString(-1195771764))
                        {
                            include = !exludedsheetslist.Contains(StringResolver.ResolveString(-1195770556)) && exludedsheetslist.Contains(commonEntity);
                        }
                        else
                        {
                            include = IsSharedRangeSheet(sv.SheetName) || exludedsheetslist.Contains(commonEntity);
                        }
                        if (!include)
                        {
                            continue;
                        }
                    }
                }

                bool blnbreadcrumb = ValueConverter.ToText(sv.Cells[0, 0].Value) == StringResolver.ResolveString(-1195772351);

                // Breadcrumb sheets and blnc imports find their header row by text
                // (FindValueHeaderRow, -1 when absent). Plain sheets use FirstDataRow, where
                // AddElementSheets puts the header on a sheet without period header rows.
                int startRowCount = blnbreadcrumb || blnc ? FindValueHeaderRow(sv) : FirstDataRow;
                string breadcrumb = StringResolver.ResolveString(-1195674890);
                // Rows are read from below the header until the first row with an empty code.
                for (int j = startRowCount + 1; j < sv.RowCount; j++)
                {
                    try
                    {
                        // The path accumulator restarts at the first data row of each breadcrumb
                        // sheet.
                        if (blnbreadcrumb && j == startRowCount + 1)
                        {
                            breadcrumb = StringResolver.ResolveString(-1195674890);
                        }
                        if (ValueConverter.IsEmpty(sv.Cells[j, CodeColumn].Value))
                        {
                            // On the terminating empty row, a breadcrumb sheet adds one summary
                            // row holding every distinct path seen.
                            if (blnbreadcrumb && breadcrumb != string.Empty)
                            {
                                CreateBreadcrumbSummaryRow(sv, breadcrumb);
                            }
                            break;
                        }
                        // Default and linked rows (FlagColumn set) are read only when their
                        // FormulaColumn value is positive.
                        if (!blnc && ValueConverter.ToBoolean(sv.Cells[j, FlagColumn].Value) && ValueConverter.ToInteger(sv.Cells[j, FormulaColumn].Value) <= 0)
                        {
                            continue;
                        }
                        // Rows with no format, hidden rows and rows whose first period cell holds
                        // a resolved value are skipped as carrying no data.
                        string elementdatatype = ValueConverter.ToText(sv.Cells[j, FormatColumn].Value);
                        if (ValueConverter.IsBlank(elementdatatype))
                        {
                            continue;
                        }
                        if (!sv.Rows[j].Visible)
                        {
                            continue;
                        }
                        if (ValueConverter.ToText(sv.Cells[j, FirstPeriodColumn].Value) == StringResolver.ResolveString(-1195770568))
                        {
                            continue;
                        }

                        // dr0 is declared per sheet row, so the row created for the first-period
                        // column is reused for the second-period column.
                        DataRow dr0 = null;
                        for (int i1 = FirstPeriodColumn; i1 < sv.NonEmptyColumnCount; i1++)
                        {
                            string conkey = ValueConverter.ToText(sv.Cells[j, i1].Value);
                            // In visible token-type columns, the cell holds a reference to
                            // shared-range cells, and the joined text found there replaces the
                            // reference.
                            if (sv.Columns[i1].Visible && TaxonomyLoader.IsTokenType(elementdatatype))
                            {
                                conkey = CollectLinkedValues(ValueConverter.ToText(sv.Cells[j, i1].Value));
                            }
                            // Breadcrumb sheets read only visible columns; on plain sheets, the
                            // first hidden column ends the scan.
                            if (!blnbreadcrumb || sv.Columns[i1].Visible)
                            {
                                // On the shared range sheet, columns with no usable value anywhere
                                // below the header are skipped.
                                if (IsSharedRangeSheet(sv.SheetName))
                                {
                                    if (!ColumnHasValues(sv, i1, startRowCount + 1))
                                    {
                                        continue;
                                    }
                                }
                                else if (blnbreadcrumb && ValueConverter.IsBlank(conkey))
                                {
                                    continue;
                                }
                                else if (!blnbreadcrumb && !sv.Columns[i1].Visible)
                                {
                                    break;
                                }

                                string fu = string.Empty;
                                // Breadcrumb columns are tied to the path that BuildRoleFilter
                                // builds from the breadcrumb rows above; a second-period column
                                // uses its pair's first column. Columns with an empty path are
                                // skipped.
                                if (blnbreadcrumb && ValueConverter.ToText(sv.Cells[startRowCount, i1].Value) == StringResolver.ResolveString(-1195772368))
                                {
                                    fu = BuildRoleFilter(sv, startRowCount, i1);
                                    if (ValueConverter.IsEmpty(fu))
                                    {
                                        continue;
                                    }
                                }
                                else if (blnbreadcrumb && ValueConverter.ToText(sv.Cells[startRowCount, i1].Value) == StringResolver.ResolveString(-1195772371))
                                {
                                    fu = BuildRoleFilter(sv, startRowCount, i1 - 1);
                                    if (ValueConverter.IsEmpty(fu))
                                    {
                                        continue;
                                    }
                                }
                                // The header text above the column picks the version. The
                                // first-period label gives firstVersion and a new row; any other
                                // label gives secondVersion, and the column is skipped when there
                                // is none.
                                string versionRef = firstVersion;
                                if (ValueConverter.ToText(sv.Cells[startRowCount, i1].Value) == StringResolver.ResolveString(-1195772368))
                                {
                                    versionRef = firstVersion;
                                    if (blnbreadcrumb)
                                    {
                                        dr0 = CreateBreadcrumbRow(j, startRowCount, versionRef, sv);
                                        dr0[StringResolver.ResolveString(-1195674667)] = fu;
                                    }
                                    else if (blnc)
                                    {
                                        // In blnc mode, the existing row is found by code, type,
                                        // name, value and a composite id built from
                                        // baseclientpath, the column's upper header and the value.
                                        dr0 = FindRow(elementValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[j, CodeColumn].Value)) + StringResolver.ResolveString(-1195674350) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[j, TypeColumn].Value)) + StringResolver.ResolveString(-1195689350) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[j, NameColumn].Value)) + StringResolver.ResolveString(-1195689390) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[j, ValueColumn].Value)) + StringResolver.ResolveString(-1195689418) + SqlEscaper.Escape((baseclientpath == string.Empty ? string.Empty : baseclientpath + StringResolver.ResolveString(-1195682260)) + ValueConverter.ToText(sv.Cells[startRowCount - 1, i1].Value) + StringResolver.ResolveString(-1195682236) + ValueConverter.ToText(sv.Cells[j, ValueColumn].Value)) + StringResolver.ResolveString(-1195674986));
                                    }
                                    else
                                    {
                                        dr0 = CreateElementRow(j, versionRef, sv);
                                    }
                                }
                                else if (secondVersion == string.Empty)
                                {
                                    continue;
                                }
                                else
                                {
                                    versionRef = secondVersion;
                                    if (blnbreadcrumb)
                                    {
                                        dr0 = CreateBreadcrumbRow(j, startRowCount, versionRef, sv);
                                        dr0[StringResolver.ResolveString(-1195674667)] = fu;
                                    }
                                    else if (!blnc)
                                    {
                                        // Adds the second-version id to the row created for the
                                        // first-period column of the same sheet row, so one
                                        // DataRow holds both versions.
                                        dr0[StringResolver.ResolveString(-1195702586) + versionRef] = Guid.NewGuid().ToString();
                                    }
                                }
                                // Token values store the joined shared-range text and flag the
                                // version as present when that text is not blank.
                                if (TaxonomyLoader.IsTokenType(elementdatatype))
                                {
                                    if (blnbreadcrumb)
                                    {
                                        dr0[StringResolver.ResolveString(-1195686665)] = conkey;
                                    }
                                    else
                                    {
                                        dr0[StringResolver.ResolveString(-1195702569) + versionRef] = conkey;
                                        dr0[StringResolver.ResolveString(-1195702602) + versionRef] = !ValueConverter.IsBlank(dr0[StringResolver.ResolveString(-1195702569) + versionRef]);
                                    }
                                }
                                else if (!ValueConverter.IsBlank(sv.Cells[j, i1].Value) || blnc)
                                {
                                    // Other types are stored only when the cell is non-blank, or
                                    // always in blnc mode, so cleared cells overwrite the stored
                                    // value.
                                    if (blnbreadcrumb)
                                    {
                                        if (ValueConverter.IsBlank(sv.Cells[j, i1].Value))
                                        {
                                            dr0[StringResolver.ResolveString(-1195686665)] = DBNull.Value;
                                        }
                                        else if (TaxonomyLoader.IsNoFlag(elementdatatype))
                                        {
                                            // Dates are formatted with a resolved format. Text
                                            // containing either of two resolved separators is
                                            // split on '-' or '/' as day, month, year. Example:
                                            // "05/03/2021" gives parts 05, 03 and 2021, and the
                                            // date 5 March 2021. Text that fails to parse leaves
                                            // the value unset.
                                            if (sv.Cells[j, i1].Value is DateTime)
                                            {
                                                dr0[StringResolver.ResolveString(-1195686665)] = ((DateTime)sv.Cells[j, i1].Value).ToString(StringResolver.ResolveString(-1195673635));
                                            }
                                            else if ((sv.Cells[j, i1].Value).ToString() != string.Empty && ((sv.Cells[j, i1].Value).ToString().Contains(StringResolver.ResolveString(-1195674547)) || (sv.Cells[j, i1].Value).ToString().Contains(StringResolver.ResolveString(-1195682212))))
                                            {
                                                try
                                                {
                                                    string[] parts = (sv.Cells[j, i1].Value).ToString().Split(new char[] { '-', '/' });
                                                    DateTime thisdt = new DateTime(ValueConverter.ToInteger(parts[2]), ValueConverter.ToInteger(parts[1]), ValueConverter.ToInteger(parts[0]));
                                                    dr0[StringResolver.ResolveString(-1195686665)] = thisdt.ToString(StringResolver.ResolveString(-1195673635));
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        else if (TaxonomyLoader.IsNumericType(elementdatatype))
                                        {
                                            // Numbers are rounded to two places away from zero, so
                                            // 2.345 becomes 2.35 and -2.345 becomes -2.35; a
                                            // resolved trailing text is then removed.
                                            dr0[StringResolver.ResolveString(-1195686665)] = decimal.Round(ValueConverter.ToDecimal(sv.Cells[j, i1].Value), 2, MidpointRounding.AwayFromZero).ToString();
                                            if (ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195686665)]).EndsWith(StringResolver.ResolveString(-1195770581)))
                                            {
                                                dr0[StringResolver.ResolveString(-1195686665)] = ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195686665)]).Replace(StringResolver.ResolveString(-1195770581), string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            dr0[StringResolver.ResolveString(-1195686665)] = ValueConverter.ToText(sv.Cells[j, i1].Value);
                                        }
                                        // Any cell note is stored against the row's id.
                                        AddNote(ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195745780)]), sv.Cells[j, i1].Note);
                                    }
                                    else
                                    {
                                        // The presence flag records whether the cell had a value,
                                        // which decides below whether the row is added.
                                        if (!ValueConverter.IsBlank(sv.Cells[j, i1].Value))
                                        {
                                            dr0[StringResolver.ResolveString(-1195702602) + versionRef] = true;
                                        }
                                        else
                                        {
                                            dr0[StringResolver.ResolveString(-1195702602) + versionRef] = false;
                                        }
                                        if (ValueConverter.IsBlank(sv.Cells[j, i1].Value))
                                        {
                                            dr0[StringResolver.ResolveString(-1195702538) + versionRef] = DBNull.Value;
                                        }
                                        else if (TaxonomyLoader.IsNoFlag(elementdatatype))
                                        {
                                            if (sv.Cells[j, i1].Value is DateTime)
                                            {
                                                dr0[StringResolver.ResolveString(-1195702538) + versionRef] = ((DateTime)sv.Cells[j, i1].Value).ToString(StringResolver.ResolveString(-1195673635));
                                            }
                                            else if ((sv.Cells[j, i1].Value).ToString() != string.Empty && ((sv.Cells[j, i1].Value).ToString().Contains(StringResolver.ResolveString(-1195674547)) || (sv.Cells[j, i1].Value).ToString().Contains(StringResolver.ResolveString(-1195682212))))
                                            {
                                                try
                                                {
                                                    string[] parts = (sv.Cells[j, i1].Value).ToString().Split(new char[] { '-', '/' });
                                                    DateTime thisdt = new DateTime(ValueConverter.ToInteger(parts[2]), ValueConverter.ToInteger(parts[1]), ValueConverter.ToInteger(parts[0]));
                                                    dr0[StringResolver.ResolveString(-1195702538) + versionRef] = thisdt.ToString(StringResolver.ResolveString(-1195673635));
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        else if (TaxonomyLoader.IsNumericType(elementdatatype))
                                        {
                                            dr0[StringResolver.ResolveString(-1195702538) + versionRef] = decimal.Round(ValueConverter.ToDecimal(sv.Cells[j, i1].Value), 2, MidpointRounding.AwayFromZero).ToString();
                                            if (ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195702538) + versionRef]).EndsWith(StringResolver.ResolveString(-1195770581)))
                                            {
                                                dr0[StringResolver.ResolveString(-1195702538) + versionRef] = ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195702538) + versionRef]).Replace(StringResolver.ResolveString(-1195770581), string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            dr0[StringResolver.ResolveString(-1195702538) + versionRef] = ValueConverter.ToText(sv.Cells[j, i1].Value);
                                        }
                                        AddNote(ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195702586) + versionRef]), sv.Cells[j, i1].Note);
                                    }
                                }
                                if (!blnbreadcrumb)
                                {
                                    // A row is added once: after the first-period column when
                                    // there is no second version, otherwise after the
                                    // second-period column. It is added only when either version
                                    // is flagged present. In blnc mode the row already belongs to
                                    // the table, so it is only put into edit mode.
                                    if ((secondVersion == string.Empty || ValueConverter.ToText(sv.Cells[startRowCount, i1].Value) == StringResolver.ResolveString(-1195772371))
                                        && (ValueConverter.ToBoolean(dr0[StringResolver.ResolveString(-1195702602) + firstVersion]) || (secondVersion != string.Empty && ValueConverter.ToBoolean(dr0[StringResolver.ResolveString(-1195702602) + secondVersion]))))
                                    {
                                        if (blnc)
                                        {
                                            dr0.BeginEdit();
                                        }
                                        else
                                        {
                                            elementValuesTable.Rows.Add(dr0);
                                        }
                                    }
                                }
                                // Each distinct path is appended once, followed by the separator,
                                // for the summary row.
                                if (blnbreadcrumb && !breadcrumb.Contains(StringResolver.ResolveString(-1195674890) + fu + StringResolver.ResolveString(-1195674890)))
                                {
                                    breadcrumb = breadcrumb + fu + StringResolver.ResolveString(-1195674890);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
        catch (Exception)
        {
            throw;
        }

        log.Write(StringResolver.ResolveString(-1195770595));
        // The wrapped sheet list is passed as the group list, so group sheets named there are read
        // after the element sheets.
        UploadGroupSheets(exludedsheetslist);
        elementValuesTable.EndLoadData();
        breadcrumbValuesTable.EndLoadData();

        log.Write(StringResolver.ResolveString(-1195770370));
        if (sparams == null)
        {
            sparams = new Hashtable();
        }
        // Draft state reaches the save call through sparams, which is created if the caller passed
        // none.
        sparams[StringResolver.ResolveString(-1195746709)] = IsDraft;
        sparams[StringResolver.ResolveString(-1195746749)] = draftVersion;
        if (!blnc)
        {
            // Element, breadcrumb, document and notes tables are saved together with the target
            // file table, only outside blnc mode.
            gateway.SaveTables(toFileTable, elementValuesTable, breadcrumbValuesTable, documentTable, notesTable, null, sparams);
        }
        // Group link rows are inserted under the id from the first target file row; this also runs
        // in blnc mode.
        if (groupLinksTable.Rows.Count > 0)
        {
            gateway.InsertRows(groupLinksTable, ValueConverter.ToText(toFileTable.Rows[0][StringResolver.ResolveString(-1195702477)]), sparams);
        }

        log.Write(StringResolver.ResolveString(-1195770413) + DateTime.Now.ToString(StringResolver.ResolveString(-1195763255)) + StringResolver.ResolveString(-1195771070));
    }

    /// <summary>
    /// Reads each group sheet named in the list, skipping blanks, one resolved name and the shared
    /// range sheet. After finding the key and value columns and the data and link rows, it copies
    /// every key-to-value cell of link rows with values into groupLinksTable. Each value cell of
    /// data rows with values becomes a breadcrumbValuesTable row through CreateGroupRow, carrying a
    /// path built from the key columns. One summary row per sheet keeps the distinct paths.
    /// </summary>
    private void UploadGroupSheets(string grouplist)
    {
        log.Write(StringResolver.ResolveString(-1195770435));
        string[] ws = grouplist.Trim(new char[] { ',' }).Split(new char[] { ',' });
        for (int i1 = 0; i1 < ws.Length; i1++)
        {
            ws[i1] = ws[i1].Trim();
            if (ws[i1] == string.Empty || ws[i1].ToLower() == StringResolver.ResolveString(-1195770468) || IsSharedRangeSheet(ws[i1]))
            {
                continue;
            }
            SheetView sv = spread.Sheets.Find(ws[i1]);

            if (sv != null)
            {
                log.Write(StringResolver.ResolveString(-1195770490) + sv.SheetName);
                keyColumnStart = FindKeyColumnStart(sv);
                keyColumnEnd = FindKeyColumnEnd(sv);
                valueColumnStart = FindValueColumnStart(sv);
                valueColumnEnd = FindValueColumnEnd(sv);
                dataRowStart = FindDataRowStart(sv);
                dataRowEnd = FindDataRowEnd(sv);
                linkRowStart = FindLinkRowStart(sv);
                linkRowEnd = FindLinkRowEnd(sv);
                // Two named sheets extend dataRowEnd by dataRowStart - 1 (start 6 and end 9 give
                // end 14) and use the data rows as link rows.
                if (ws[i1].ToLower() == StringResolver.ResolveString(-1195777419).ToLower() || ws[i1].ToLower() == StringResolver.ResolveString(-1195777429).ToLower())
                {
                    dataRowEnd += dataRowStart - 1;
                    linkRowStart = dataRowStart;
                    linkRowEnd = dataRowEnd;
                }
                // Four named sheets start their data one row earlier and use the data rows as link
                // rows.
                if (ws[i1].ToLower() == StringResolver.ResolveString(-1195777464).ToLower() || ws[i1].ToLower() == StringResolver.ResolveString(-1195777490).ToLower() || ws[i1].ToLower() == StringResolver.ResolveString(-1195777521).ToLower() || ws[i1].ToLower() == StringResolver.ResolveString(-1195777300).ToLower())
                {
                    dataRowStart -= 1;
                    linkRowStart = dataRowStart;
                    linkRowEnd = dataRowEnd;
                }
                // Header rows are addressed relative to uu (1). Row 1 holds the sheet codes in
                // columns 0 and 1 and the per-column codes; row 2 a per-column descriptor, also
                // scanned for key markers; row 3 the key labels; row 4 the value types.
                int uu = 1;
                string vv = firstVersion;

                // Sheet names containing or ending in resolved tokens take the second version.
                if (ws[i1].ToLower().Contains(StringResolver.ResolveString(-1195777332)) || ws[i1].ToLower().EndsWith(StringResolver.ResolveString(-1195777351)))
                {
                    vv = secondVersion;
                }
                // Each link row with values contributes one groupLinksTable row per cell, holding
                // its GetCellReference address and text, which FillGroupSheets later replays.
                for (int j = linkRowStart; j <= linkRowEnd; j++)
                {
                    if (HasRowValues(sv, j))
                    {
                        for (int m = keyColumnStart; m <= valueColumnEnd; m++)
                        {
                            DataRow dr = groupLinksTable.NewRow();
                            dr[StringResolver.ResolveString(-1195703206)] = GetCellReference(sv.Cells[j, m], true);
                            dr[StringResolver.ResolveString(-1195777365)] = ValueConverter.ToText(sv.Cells[j, m].Value);
                            dr[StringResolver.ResolveString(-1195745941)] = sv.SheetName;
                            dr[StringResolver.ResolveString(-1195672010)] = ValueConverter.ToText(sv.Cells[uu, 0].Value);
                            dr[StringResolver.ResolveString(-1195683505)] = vv;
                            groupLinksTable.Rows.Add(dr);
                        }
                    }
                }

                string st = string.Empty;
                for (int j = dataRowStart; j <= dataRowEnd; j++)
                {
                    if (HasRowValues(sv, j))
                    {
                        string test = string.Empty;
                        // Path text is built from key labels and resolved key values. Geography
                        // sheets use the first key column, plus one more when a token is in the
                        // list. Other non-alternate sheets use all key columns, prefixed by the
                        // column before them unless the sheet is a debtor or status sheet.
                        if (!IsAlternateSheet(sv))
                        {
                            if (IsGeographySheet(sv))
                            {
                                // Runs once, for keyColumnStart only.
                                for (int m = keyColumnStart; m <= keyColumnStart; m++)
                                {
                                    test = test + ValueConverter.ToText(sv.Cells[uu + 2, m].Value) + StringResolver.ResolveString(-1195674818) + ResolveLabel(ValueConverter.ToText(sv.Cells[uu + 2, m].Value), ValueConverter.ToText(sv.Cells[j, m].Value), ValueConverter.ToText(sv.Cells[uu, 1].Value));
                                }
                                if (grouplist.Contains(StringResolver.ResolveString(-1195777381)))
                                {
                                    test = test + StringResolver.ResolveString(-1195682260) + ValueConverter.ToText(sv.Cells[uu + 2, keyColumnStart + 2].Value) + StringResolver.ResolveString(-1195674818) + ResolveLabel(ValueConverter.ToText(sv.Cells[uu + 2, keyColumnStart + 2].Value), ValueConverter.ToText(sv.Cells[j, keyColumnStart + 2].Value), ValueConverter.ToText(sv.Cells[uu, 1].Value));
                                }
                            }
                            else
                            {
                                if (!IsDebtorSheet(sv) && !IsStatusSheet(sv))
                                {
                                    test = ValueConverter.ToText(sv.Cells[uu + 2, keyColumnStart - 1].Value) + StringResolver.ResolveString(-1195674818) + ValueConverter.ToText(sv.Cells[uu, 2].Value) + StringResolver.ResolveString(-1195682260);
                                }
                                for (int m = keyColumnStart; m <= keyColumnEnd; m++)
                                {
                                    test = test + ValueConverter.ToText(sv.Cells[uu + 2, m].Value) + StringResolver.ResolveString(-1195674818) + ResolveLabel(ValueConverter.ToText(sv.Cells[uu + 2, m].Value), ValueConverter.ToText(sv.Cells[j, m].Value), ValueConverter.ToText(sv.Cells[uu, 1].Value)) + StringResolver.ResolveString(-1195682260);
                                }
                                // Trims '>' and '#' from both ends.
                                test = test.Trim(new char[] { '>' }).Trim(new char[] { '#' }).Trim(new char[] { '>' });
                            }
                        }
                        for (int m = valueColumnStart; m <= valueColumnEnd; m++)
                        {
                            DataRow dr = CreateGroupRow(uu, m, vv, sv);
                            // Geography is checked first; because IsGeographySheet and
                            // IsDebtorSheet share a token, such sheets take the geography path.
                            if (IsGeographySheet(sv))
                            {
                                dr[StringResolver.ResolveString(-1195674667)] = test;
                            }
                            else if (IsAlternateSheet(sv))
                            {
                                dr[StringResolver.ResolveString(-1195674667)] = ValueConverter.ToText(sv.Cells[uu + 2, keyColumnEnd + 1].Value) + StringResolver.ResolveString(-1195674818) + ValueConverter.ToText(sv.Cells[uu + 2, m].Value);
                            }
                            else if (IsDebtorSheet(sv))
                            {
                                dr[StringResolver.ResolveString(-1195674667)] = test + StringResolver.ResolveString(-1195682260) + ValueConverter.ToText(sv.Cells[uu + 2, keyColumnEnd + 1].Value) + StringResolver.ResolveString(-1195674818) + ValueConverter.ToText(sv.Cells[uu + 2, m].Value);
                            }
                            else
                            {
                                dr[StringResolver.ResolveString(-1195674667)] = test.Trim(new char[] { '#' }).Trim(new char[] { '>' });
                            }
                            dr[StringResolver.ResolveString(-1195674667)] = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674667)]).Trim(new char[] { '#', '>' });
                            // Paths are added to the summary once, checked by substring.
                            if (!st.Contains(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674667)])))
                            {
                                st = st + ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674667)]) + StringResolver.ResolveString(-1195674890);
                            }
                            string activetype = ValueConverter.ToText(sv.Cells[uu + 3, m].Value);
                            // Columns with no type in row 4 default to a resolved type.
                            activetype = activetype == string.Empty ? StringResolver.ResolveString(-1195777168) : activetype;

                            if (ValueConverter.IsBlank(sv.Cells[j, m].Value))
                            {
                                dr[StringResolver.ResolveString(-1195686665)] = DBNull.Value;
                            }
                            else if (TaxonomyLoader.IsNoFlag(activetype))
                            {
                                // Dates in years up to 1900 are stored as null; a non-date value
                                // in a date column leaves the value unset.
                                if (sv.Cells[j, m].Value is DateTime)
                                {
                                    DateTime dt = (DateTime)sv.Cells[j, m].Value;
                                    if (dt.Date.Year > 1900)
                                    {
                                        dr[StringResolver.ResolveString(-1195686665)] = ((DateTime)sv.Cells[j, m].Value).ToString(StringResolver.ResolveString(-1195673635));
                                    }
                                    else
                                    {
                                        dr[StringResolver.ResolveString(-1195686665)] = DBNull.Value;
                                    }
                                }
                            }
                            else if (TaxonomyLoader.IsNumericType(activetype))
                            {
                                dr[StringResolver.ResolveString(-1195686665)] = decimal.Round(ValueConverter.ToDecimal(sv.Cells[j, m].Value), 2, MidpointRounding.AwayFromZero).ToString();
                                if (ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686665)]).EndsWith(StringResolver.ResolveString(-1195770581)))
                                {
                                    dr[StringResolver.ResolveString(-1195686665)] = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686665)]).Replace(StringResolver.ResolveString(-1195770581), string.Empty);
                                }
                            }
                            else
                            {
                                dr[StringResolver.ResolveString(-1195686665)] = ValueConverter.ToText(sv.Cells[j, m].Value);
                            }
                            AddNote(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195745780)]), sv.Cells[j, m].Note);
                        }
                    }
                }
                // A summary row is kept per sheet, found by its two codes; an existing one has its
                // old paths appended after the new ones.
                string gp = st.Trim(new char[] { '|' });
                if (gp != string.Empty)
                {
                    DataRow dr = Repository.FindFirstRow(breadcrumbValuesTable, StringResolver.ResolveString(-1195777175) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[uu, 0].Value)) + StringResolver.ResolveString(-1195684427) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[uu, 1].Value)) + StringResolver.ResolveString(-1195674986));
                    if (dr == null)
                    {
                        dr = breadcrumbValuesTable.NewRow();
                        dr[StringResolver.ResolveString(-1195745780)] = Guid.NewGuid().ToString();
                        dr[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(sv.Cells[uu, 0].Value);
                        dr[StringResolver.ResolveString(-1195675116)] = ValueConverter.ToText(sv.Cells[uu, 1].Value);
                        if (!ValueConverter.IsBlank(draftVersion))
                        {
                            dr[StringResolver.ResolveString(-1195692507)] = firstVersion;
                        }
                        dr[StringResolver.ResolveString(-1195675077)] = 1;
                        breadcrumbValuesTable.Rows.Add(dr);
                    }
                    else
                    {
                        gp = gp + StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(dr[StringResolver.ResolveString(-1195675500)]);
                        gp = gp.Trim(new char[] { '|' });
                    }
                    dr[StringResolver.ResolveString(-1195686665)] = gp;
                }
            }
        }
        log.Write(StringResolver.ResolveString(-1195777225));
    }

    /// <summary>
    /// Returns the row before the first blank key cell from dataRowStart on, or 0 when none is
    /// blank. Example: start 6 and a blank at row 10 give 9.
    /// </summary>
    private int FindDataRowEnd(SheetView sv)
    {
        for (int i = dataRowStart; i < sv.RowCount; i++)
        {
            if (ValueConverter.IsBlank(sv.Cells[i, keyColumnStart].Value))
            {
                return i - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Status sheets start data at row 10. Others start one row after the first row whose column 0
    /// contains a resolved token, or at 0 when none does.
    /// </summary>
    private int FindDataRowStart(SheetView sv)
    {
        if (IsStatusSheet(sv))
        {
            return 10;
        }
        for (int i = 1; i < sv.RowCount; i++)
        {
            if (ValueConverter.ToText(sv.Cells[i, 0].Value).ToLower().Contains(StringResolver.ResolveString(-1195777262)))
            {
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the last column before the first blank in row 1, starting at valueColumnStart; 0
    /// when none is blank.
    /// </summary>
    private int FindValueColumnEnd(SheetView sv)
    {
        for (int i = valueColumnStart; i < sv.ColumnCount; i++)
        {
            if (ValueConverter.IsBlank(sv.Cells[1, i].Value))
            {
                return i - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first non-blank column in row 1 between 3 and 19, or 0.
    /// </summary>
    private int FindValueColumnStart(SheetView sv)
    {
        for (int i = 3; i < 20; i++)
        {
            if (!ValueConverter.IsBlank(sv.Cells[1, i].Value))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first column whose row-2 text, lower-cased, equals the key marker, or 0.
    /// </summary>
    private int FindKeyColumnStart(SheetView sv)
    {
        for (int i = 0; i < sv.ColumnCount; i++)
        {
            if (ValueConverter.ToText(sv.Cells[2, i].Value).ToLower() == StringResolver.ResolveString(-1195777280))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Key columns run contiguously from keyColumnStart; returns the column before the first one
    /// without the marker.
    /// </summary>
    private int FindKeyColumnEnd(SheetView sv)
    {
        for (int i = keyColumnStart; i < sv.ColumnCount; i++)
        {
            if (ValueConverter.ToText(sv.Cells[2, i].Value).ToLower() != StringResolver.ResolveString(-1195777280))
            {
                return i - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Link rows end before the first blank in column 1 (debtor sheets) or column 3, scanning up to
    /// dataRowStart. Status sheets reuse dataRowEnd; 0 when no blank is found.
    /// </summary>
    private int FindLinkRowEnd(SheetView sv)
    {
        int n = 1;
        if (!IsDebtorSheet(sv))
        {
            n = 3;
        }
        if (IsStatusSheet(sv))
        {
            return dataRowEnd;
        }
        for (int j = linkRowStart; j < dataRowStart; j++)
        {
            if (ValueConverter.IsBlank(sv.Cells[j, n].Value))
            {
                return j - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Link rows start at the first non-blank in column 1 from row 3 (debtor sheets), or in column
    /// 3 from row 4, before dataRowStart. Status sheets use row 10.
    /// </summary>
    private int FindLinkRowStart(SheetView sv)
    {
        int n = 1;
        int m = 3;
        if (!IsDebtorSheet(sv))
        {
            n = 3;
            m = 4;
        }
        if (IsStatusSheet(sv))
        {
            return 10;
        }
        for (int j = m; j < dataRowStart; j++)
        {
            if (!ValueConverter.IsBlank(sv.Cells[j, n].Value))
            {
                return j;
            }
        }
        return 0;
    }

    /// <summary>
    /// True when any value column of row i holds a non-zero number. Debtor, alternate client and
    /// seller sheets also count the same row of a companion sheet whose name swaps two resolved
    /// tokens, when that sheet exists.
    /// </summary>
    private bool HasRowValues(SheetView sv, int i)
    {
        SheetView sv2 = null;
        if (IsDebtorSheet(sv) || IsAlternateClientSheet(sv) || IsSellerSheet(sv))
        {
            sv2 = spread.Sheets.Find(sv.SheetName.Replace(sv.SheetName.Contains(StringResolver.ResolveString(-1195644035)) ? StringResolver.ResolveString(-1195644035) : StringResolver.ResolveString(-1195644273), sv.SheetName.Contains(StringResolver.ResolveString(-1195644035)) ? StringResolver.ResolveString(-1195644273) : StringResolver.ResolveString(-1195644035)));
        }
        bool blnvd = true;
        bool blnf = true;
        for (int j = valueColumnStart; j <= valueColumnEnd; j++)
        {
            if (ValueConverter.ToDouble(sv.Cells[i, j].Value) != 0)
            {
                blnvd = false;
            }
            if (sv2 != null && ValueConverter.ToDouble(sv2.Cells[i, j].Value) != 0)
            {
                blnf = false;
            }
        }
        if (sv2 == null)
        {
            return !blnvd;
        }
        return (!blnvd || !blnf);
    }

    /// <summary>
    /// Scans col from stpos until a row with no format or a hidden row. Reports whether any cell
    /// text is non-empty after removing two resolved substrings and trimming, and does not contain
    /// a third. The result is cached per sheet and column.
    /// </summary>
    private bool ColumnHasValues(SheetView sv, int col, int stpos)
    {
        if (columnValueCache.ContainsKey(sv.SheetName + col))
        {
            return columnValueCache[sv.SheetName + col];
        }
        bool bln = false;
        for (int j = stpos; j <= sv.RowCount; j++)
        {
            string eletype = ValueConverter.ToText(sv.Cells[j, FormatColumn].Value);
            if (ValueConverter.IsBlank(eletype) || !sv.Rows[j].Visible)
            {
                break;
            }
            if (ValueConverter.ToText(sv.Cells[j, col].Value).Replace(StringResolver.ResolveString(-1195672026), string.Empty).Replace(StringResolver.ResolveString(-1195697387), string.Empty).Trim().Length > 0 && !ValueConverter.ToText(sv.Cells[j, col].Value).Contains(StringResolver.ResolveString(-1195777036)))
            {
                bln = true;
                break;
            }
        }
        columnValueCache[sv.SheetName + col] = bln;
        return bln;
    }

    /// <summary>
    /// Whole-entry membership test of the sheet name against a fixed resolved list.
    /// </summary>
    private bool IsExceptionSheet(string sheetname)
    {
        string excption = StringResolver.ResolveString(-1195777050);
        return excption.ToLower().Contains(StringResolver.ResolveString(-1195681293) + sheetname.ToLower() + StringResolver.ResolveString(-1195681293));
    }

    /// <summary>
    /// The sheet classifiers below compare the lower-cased sheet name with resolved tokens, by
    /// substring or, where shown, exact match; one name can satisfy several classifiers.
    /// </summary>
    private bool IsDebtorSheet(SheetView sv)
    {
        if (sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195669396)) || sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776147)) || sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776167)) || sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776181)) || sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776219)))
        {
            return true;
        }
        return false;
    }

    private bool IsStatusSheet(SheetView sv)
    {
        if (sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776234)))
        {
            return true;
        }
        return false;
    }

    private bool IsSellerSheet(SheetView sv)
    {
        if (sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776244)) || sv.SheetName.ToLower() == StringResolver.ResolveString(-1195776001).ToLower() || sv.SheetName.ToLower() == StringResolver.ResolveString(-1195776044).ToLower() || sv.SheetName.ToLower() == StringResolver.ResolveString(-1195776052).ToLower() || sv.SheetName.ToLower() == StringResolver.ResolveString(-1195776090).ToLower())
        {
            return true;
        }
        return false;
    }

    private bool IsAlternateClientSheet(SheetView sv)
    {
        if (sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776101)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Exact, lower-cased match.
    /// </summary>
    private bool IsSharedRangeSheet(string sheetname)
    {
        if (sheetname.ToLower() == StringResolver.ResolveString(-1195776907))
        {
            return true;
        }
        return false;
    }

    private bool IsAlternateSheet(SheetView sv)
    {
        if (sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776913)))
        {
            return true;
        }
        return false;
    }

    private bool IsGeographySheet(SheetView sv)
    {
        if (sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776167)) || sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776932).ToLower()) ||
            sv.SheetName.ToLower().Contains(StringResolver.ResolveString(-1195776946)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Creates a new element row without adding it; the caller adds it after both period columns
    /// are read. Numeric formats also get the mapped type name and targetStatus.
    /// </summary>
    private DataRow CreateElementRow(int i, string version, SheetView sv)
    {
        DataRow dr0 = elementValuesTable.NewRow();
        dr0[StringResolver.ResolveString(-1195702586) + version] = Guid.NewGuid().ToString();
        dr0[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(sv.Cells[i, CodeColumn].Value);
        dr0[StringResolver.ResolveString(-1195686015)] = ValueConverter.ToText(sv.Cells[i, TypeColumn].Value);
        dr0[StringResolver.ResolveString(-1195703925)] = ValueConverter.ToText(sv.Cells[i, NameColumn].Value);
        dr0[StringResolver.ResolveString(-1195702677)] = ValueConverter.ToText(sv.Cells[i, ValueColumn].Value);
        string s11 = ValueConverter.ToText(sv.Cells[i, FormatColumn].Value);

        dr0[StringResolver.ResolveString(-1195674004)] = s11;
        if (TaxonomyLoader.IsNumericType(s11))
        {
            dr0[StringResolver.ResolveString(-1195686861)] = Repository.MapTypeName(s11, targetDocumentName);
            dr0[StringResolver.ResolveString(-1195686870)] = targetStatus;
        }
        return dr0;
    }

    /// <summary>
    /// Unlike the element row, the breadcrumb row is added immediately, once per column read.
    /// Sheet-level codes come from (1,0) and (2,0), and a descriptor from the row above the header.
    /// </summary>
    private DataRow CreateBreadcrumbRow(int i, int headerRow, string version, SheetView sv)
    {
        DataRow dr0 = breadcrumbValuesTable.NewRow();
        breadcrumbValuesTable.Rows.Add(dr0);
        dr0[StringResolver.ResolveString(-1195745780)] = Guid.NewGuid().ToString();
        dr0[StringResolver.ResolveString(-1195683505)] = version;
        dr0[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(sv.Cells[i, CodeColumn].Value);
        dr0[StringResolver.ResolveString(-1195686015)] = ValueConverter.ToText(sv.Cells[i, TypeColumn].Value);
        dr0[StringResolver.ResolveString(-1195672010)] = ValueConverter.ToText(sv.Cells[1, CodeColumn].Value);
        dr0[StringResolver.ResolveString(-1195675116)] = ValueConverter.ToText(sv.Cells[2, CodeColumn].Value);
        dr0[StringResolver.ResolveString(-1195745502)] = ValueConverter.ToText(sv.Cells[headerRow - 1, TypeColumn].Value);

        string s7 = ValueConverter.ToText(sv.Cells[i, FormatColumn].Value);
        if (TaxonomyLoader.IsNumericType(s7))
        {
            dr0[StringResolver.ResolveString(-1195686861)] = Repository.MapTypeName(s7, targetDocumentName);
            dr0[StringResolver.ResolveString(-1195686870)] = targetStatus;
        }
        return dr0;
    }

    /// <summary>
    /// Group value row for column j, added immediately. Row i holds the code and row i+1 a type
    /// (defaulting to a resolved value); columns 0 and 1 hold the sheet codes; row i+3 holds the
    /// value type.
    /// </summary>
    private DataRow CreateGroupRow(int i, int j, string version, SheetView sv)
    {
        string s6 = ValueConverter.ToText(sv.Cells[i + 1, j].Value);
        s6 = ValueConverter.IsBlank(s6) ? StringResolver.ResolveString(-1195642393) : s6;
        DataRow dr0 = breadcrumbValuesTable.NewRow();
        breadcrumbValuesTable.Rows.Add(dr0);
        dr0[StringResolver.ResolveString(-1195745780)] = Guid.NewGuid().ToString();
        dr0[StringResolver.ResolveString(-1195683505)] = version;
        dr0[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(sv.Cells[i, j].Value);
        dr0[StringResolver.ResolveString(-1195686015)] = s6;
        dr0[StringResolver.ResolveString(-1195672010)] = ValueConverter.ToText(sv.Cells[i, 0].Value);
        dr0[StringResolver.ResolveString(-1195675116)] = ValueConverter.ToText(sv.Cells[i, 1].Value);
        string s7 = ValueConverter.ToText(sv.Cells[i + 3, j].Value);
        s7 = s7 == string.Empty ? StringResolver.ResolveString(-1195777168) : s7;
        if (TaxonomyLoader.IsNumericType(s7))
        {
            dr0[StringResolver.ResolveString(-1195686861)] = Repository.MapTypeName(s7, targetDocumentName);
            dr0[StringResolver.ResolveString(-1195686870)] = targetStatus;
        }
        return dr0;
    }

    /// <summary>
    /// Scans from the row above header row j up to FirstDataRow. For each breadcrumb row it
    /// prepends the code, a resolved separator and the resolved label from column k, so the result
    /// reads top to bottom. A blank in column k empties the result and stops the scan. Example:
    /// breadcrumb rows 5 and 6 give row 5's part followed by row 6's part.
    /// </summary>
    private string BuildRoleFilter(SheetView sv, int j, int k)
    {
        string url = string.Empty;
        for (int i = j - 1; i >= FirstDataRow; i--)
        {
            if (ValueConverter.ToText(sv.Cells[i, FormatColumn].Value).ToLower().Trim() == StringResolver.ResolveString(-1195776985))
            {
                if (ValueConverter.IsBlank(sv.Cells[i, k].Value))
                {
                    url = string.Empty;
                    break;
                }

                url = ValueConverter.ToText(sv.Cells[i, CodeColumn].Value) + StringResolver.ResolveString(-1195674818) + ResolveLabel(ValueConverter.ToText(sv.Cells[i, CodeColumn].Value), ValueConverter.ToText(sv.Cells[i, k].Value), ValueConverter.ToText(sv.Cells[2, CodeColumn].Value)) + StringResolver.ResolveString(-1195682260) + url;
            }
        }
        return url.Trim(new char[] { '>' });
    }

    /// <summary>
    /// Returns l unchanged when dimension row c has a value in a certain field. Otherwise it cleans
    /// l and looks up a dimension row by it, first together with s and then alone, returning that
    /// row's field, or the cleaned l when nothing matches.
    /// </summary>
    private string ResolveLabel(string c, string l, string s)
    {
        l = l.Trim();
        c = c.Trim();
        DataRow dr0 = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195674730) + SqlEscaper.Escape(c) + StringResolver.ResolveString(-1195674986));
        if (dr0 != null && !ValueConverter.IsBlank(dr0[StringResolver.ResolveString(-1195675608)]))
        {
            return l;
        }
        l = l.Replace(StringResolver.ResolveString(-1195674986), StringResolver.ResolveString(-1195671718)).Replace(StringResolver.ResolveString(-1195674946), string.Empty).Trim();
        DataRow drLink = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195776984) + SqlEscaper.Escape(l) + StringResolver.ResolveString(-1195777020) + SqlEscaper.Escape(s) + StringResolver.ResolveString(-1195674986));
        if (drLink == null)
        {
            drLink = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195776984) + SqlEscaper.Escape(l) + StringResolver.ResolveString(-1195684526));
        }
        if (drLink != null)
        {
            return ValueConverter.ToText(drLink[StringResolver.ResolveString(-1195672600)]);
        }
        return l;
    }

    /// <summary>
    /// Adds one summary row with the sheet's two codes, level 1 and the joined paths, plus
    /// firstVersion in draft mode. Returns null without adding anything when the paths are empty.
    /// </summary>
    private DataRow CreateBreadcrumbSummaryRow(SheetView sv, string breadcrumb)
    {
        breadcrumb = breadcrumb.Trim(new char[] { '|' });
        if (breadcrumb != string.Empty)
        {
            DataRow dr0 = breadcrumbValuesTable.NewRow();
            dr0[StringResolver.ResolveString(-1195745780)] = Guid.NewGuid().ToString();
            dr0[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(sv.Cells[1, CodeColumn].Value);
            dr0[StringResolver.ResolveString(-1195675116)] = ValueConverter.ToText(sv.Cells[2, CodeColumn].Value);
            dr0[StringResolver.ResolveString(-1195675077)] = 1;
            if (!ValueConverter.IsBlank(draftVersion))
            {
                dr0[StringResolver.ResolveString(-1195692507)] = firstVersion;
            }
            dr0[StringResolver.ResolveString(-1195686665)] = breadcrumb;
            breadcrumbValuesTable.Rows.Add(dr0);
            return dr0;
        }
        return null;
    }

    /// <summary>
    /// Searches rows 3 to 15 for the header text in the description column; returns -1 when it is
    /// not found.
    /// </summary>
    private int FindValueHeaderRow(SheetView sv)
    {
        for (int i = FirstDataRow; i <= 15; i++)
        {
            if (ValueConverter.ToText(sv.Cells[i, DescriptionColumn].Value).ToLower().Trim() == StringResolver.ResolveString(-1195776783))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Adds dr0's row number to the list when an element value row for the same id has a name not
    /// in the sheet list. Ids that are empty or equal a resolved value are skipped.
    /// </summary>
    private void CollectErrorRows(DataRow dr0, string sheetname, List<int> processerrrowelements)
    {
        string elementid = ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195671954)]);
        if (elementid == string.Empty || elementid == StringResolver.ResolveString(-1195672026))
        {
            return;
        }
        DataRow[] drs = elementValuesTable.Select(StringResolver.ResolveString(-1195776797) + elementid + StringResolver.ResolveString(-1195674986));
        for (int j = 0; j < drs.Length; j++)
        {
            if (!sheetname.Contains(StringResolver.ResolveString(-1195681293) + ValueConverter.ToText(drs[j][StringResolver.ResolveString(-1195703925)]) + StringResolver.ResolveString(-1195681293)))
            {
                processerrrowelements.Add(ValueConverter.ToInteger(dr0[StringResolver.ResolveString(-1195682983)]));
                return;
            }
        }
    }

    /// <summary>
    /// Follows a cell reference and joins the values from that cell rightwards, each trimmed of
    /// '|', until a blank cell; these are the chunks WriteSharedRangeValue writes from column 2.
    /// </summary>
    private string CollectLinkedValues(string s)
    {
        string gp = string.Empty;
        Cell c = FindCell(s);
        if (c != null)
        {
            while (!ValueConverter.IsBlank(c.Value))
            {
                gp = gp + ValueConverter.ToText(c.Value).Trim(new char[] { '|' });
                c = (c.Parent.Parent as SheetView).Cells[c.Row.Index, c.Column.Index + 1];
            }
        }
        return gp;
    }

    /// <summary>
    /// Blank notes and notes containing a resolved text are not stored; others get a new id and
    /// their trimmed text.
    /// </summary>
    private void AddNote(string splitid, string note)
    {
        if (ValueConverter.IsBlank(note) || ValueConverter.ToText(note).ToLower().Contains(StringResolver.ResolveString(-1195776813).ToLower()))
        {
            return;
        }
        DataRow dr0 = notesTable.NewRow();
        dr0[StringResolver.ResolveString(-1195695556)] = Guid.NewGuid().ToString();
        dr0[StringResolver.ResolveString(-1195646483)] = splitid;
        dr0[StringResolver.ResolveString(-1195660153)] = note.Trim();
        notesTable.Rows.Add(dr0);
    }

    /// <summary>
    /// Copies the bundled template to a timestamped temp file and opens it. It writes stored first-
    /// and second-version values into the period columns of each plain sheet whose header is at
    /// FirstDataRow, saves over the same temp file and returns its path. Sheets with the header one
    /// row lower are skipped, and a failed copy is swallowed.
    /// </summary>
    public string SaveTemplateCopy()
    {
        string s = Path.GetTempPath() + StringResolver.ResolveString(-1195771113) + DateTime.Now.ToString(StringResolver.ResolveString(-1195781489)) + StringResolver.ResolveString(-1195682104);
        try
        {
            File.Copy(Application.StartupPath + StringResolver.ResolveString(-1195776822), s, true);
        }
        catch
        {
        }

        spread = new FpSpread();
        spread.OpenExcel(s, TemplateOpenFlags);
        for (int i = FirstReportSheetIndex; i < spread.Sheets.Count; i++)
        {
            SheetView sv = spread.Sheets[i];
            if (ValueConverter.ToText(sv.Cells[0, 0].Value) != StringResolver.ResolveString(-1195772330))
            {
                continue;
            }
            bool blnchk = false;
            if (ValueConverter.ToText(sv.Cells[FirstDataRow, DescriptionColumn].Value) == StringResolver.ResolveString(-1195698428))
            {
                blnchk = false;
            }
            else if (ValueConverter.ToText(sv.Cells[FirstDataRow + 1, DescriptionColumn].Value) == StringResolver.ResolveString(-1195698428))
            {
                blnchk = true;
            }
            else
            {
                continue;
            }
            if (!blnchk)
            {
                int y = blnchk ? FirstDataRow + 1 : FirstDataRow;
                for (int i1 = y + 1; i1 < sv.RowCount; i1++)
                {
                    if (ValueConverter.IsEmpty(sv.Cells[i1, DescriptionColumn].Value))
                    {
                        break;
                    }
                    string s3 = ValueConverter.ToText(sv.Cells[i1, CodeColumn].Value);
                    string s4 = ValueConverter.ToText(sv.Cells[i1, NameColumn].Value);
                    string s5 = ValueConverter.ToText(sv.Cells[i1, TypeColumn].Value);
                    string s2 = ValueConverter.ToText(sv.Cells[i1, ValueColumn].Value);
                    DataRow dr = FindRow(elementValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(s3) + StringResolver.ResolveString(-1195674350) + SqlEscaper.Escape(s5) + StringResolver.ResolveString(-1195689350) + SqlEscaper.Escape(s4) + StringResolver.ResolveString(-1195689390) + SqlEscaper.Escape(s2) + StringResolver.ResolveString(-1195684526));
                    // Rows with either of the two flags get no values.
                    if (dr != null && !ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675212)]) && !ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675227)]))
                    {
                        if (elementValuesTable.Columns.Contains(StringResolver.ResolveString(-1195702538) + firstVersion) && ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195702602) + firstVersion]))
                        {
                            sv.Cells[i1, FirstPeriodColumn].Value = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195702538) + firstVersion]);
                        }
                        if (secondVersion != string.Empty && elementValuesTable.Columns.Contains(StringResolver.ResolveString(-1195702538) + secondVersion) && ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195702602) + secondVersion]))
                        {
                            sv.Cells[i1, SecondPeriodColumn].Value = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195702538) + secondVersion]);
                        }
                    }
                }
            }
        }
        spread.SaveExcel(s, TemplateSaveFlags);
        return s;
    }

    /// <summary>
    /// Returns the first row matching the filter, or null.
    /// </summary>
    private DataRow FindRow(DataTable dt, string filter)
    {
        DataRow[] drs = dt.Select(filter);
        if (drs != null && drs.Length > 0)
        {
            return drs[0];
        }
        return null;
    }

    /// <summary>
    /// Removes two resolved texts and trims. Names over 31 characters keep their first 24 and last
    /// 3 characters around a resolved joiner. Duplicates get a counter, so "Data" becomes "Data1",
    /// then "Data2"; bases longer than 29 characters are cut to 28 before the counter.
    /// </summary>
    public string MakeSheetName(string s)
    {
        s = s.Replace(StringResolver.ResolveString(-1195729038), string.Empty).Replace(StringResolver.ResolveString(-1195702308), string.Empty).Trim();
        string s1 = string.Empty;
        if (s.Length <= 31)
        {
            s1 = s;
        }
        else
        {
            s1 = s.Substring(0, 24) + StringResolver.ResolveString(-1195686728) + s.Substring(s.Length - 3);
        }
        int c = 0;
        string nsn = s1;
        while (spread.Sheets.Find(nsn) != null)
        {
            c = c + 1;
            if (s1.Length > 29)
            {
                nsn = s1.Substring(0, 28) + c;
            }
            else
            {
                nsn = s1 + c;
            }
        }
        return nsn;
    }

    /// <summary>
    /// Row-style reference: sheet name, a resolved separator, the column label and the 1-based row
    /// number.
    /// </summary>
    private string GetRowReference(Cell c)
    {
        string s = (c.Parent.Parent as SheetView).SheetName;
        return s + StringResolver.ResolveString(-1195695603) + c.Column.Label + (c.Row.Index + 1);
    }

    /// <summary>
    /// Numeric reference: sheet name, a resolved separator, the 1-based row, another separator and
    /// the 1-based column; FindCell parses this form back. includecolumn does not change the
    /// result.
    /// </summary>
    private string GetCellReference(Cell c, bool includecolumn)
    {
        string s = (c.Parent.Parent as SheetView).SheetName;
        return s + StringResolver.ResolveString(-1195695590) + (c.Row.Index + 1) + StringResolver.ResolveString(-1195685515) + (c.Column.Index + 1);
    }

    /// <summary>
    /// Returns the text before the first sheet separator, or empty when there is none.
    /// </summary>
    private string GetSheetName(string s)
    {
        string s1 = s;
        if (s1.Contains(StringResolver.ResolveString(-1195695603)))
        {
            s1 = s1.Substring(0, s1.IndexOf(StringResolver.ResolveString(-1195695603)));

            return s1;
        }
        return string.Empty;
    }

    /// <summary>
    /// Parses a GetCellReference reference back into a cell. It strips the sheet part and a
    /// resolved marker, then reads the row before the column separator and the column after it,
    /// both 1-based. Example: row index 4 and column index 11 encode as 5 and 12 and decode back to
    /// cell (4, 11). An unknown sheet or non-positive numbers give null.
    /// </summary>
    private Cell FindCell(string s)
    {
        string s1 = GetSheetName(s);
        if (ValueConverter.IsEmpty(s1))
        {
            return null;
        }
        SheetView sv = spread.Sheets.Find(s1);
        if (sv != null)
        {
            s = s.Replace(s1 + StringResolver.ResolveString(-1195695603), string.Empty).Replace(StringResolver.ResolveString(-1195695371), string.Empty);
            int row = ValueConverter.ToInteger(s.Substring(0, s.IndexOf(StringResolver.ResolveString(-1195685515)))) - 1;
            s = s.Substring(s.IndexOf(StringResolver.ResolveString(-1195685515)) + 1);
            int c = ValueConverter.ToInteger(s) - 1;
            if (row >= 0 && c >= 0)
            {
                return sv.Cells[row, c];
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// An empty key gives empty; a missing key gives whatever ValueConverter.ToText returns for
    /// null.
    /// </summary>
    public string LookupValue(Dictionary<string, string> dic, string s)
    {
        if (s == string.Empty)
        {
            return string.Empty;
        }
        string a = string.Empty;
        dic.TryGetValue(s, out a);
        return ValueConverter.ToText(a);
    }

    /// <summary>
    /// Returns pro when a dimension row matches s and pro in the first form; the matched row's name
    /// for the second form; otherwise empty.
    /// </summary>
    private string ResolveCustomValue(string s, string pro)
    {
        DataTable dtAll = Repository.GetDimensionTable();
        DataRow dr0 = Repository.FindFirstRow(dtAll, StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(s.Trim(new char[] { '|' })) + StringResolver.ResolveString(-1195684506) + SqlEscaper.Escape(pro) + StringResolver.ResolveString(-1195684526));
        if (dr0 == null)
        {
            dr0 = Repository.FindFirstRow(dtAll, StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(s.Trim(new char[] { '|' })) + StringResolver.ResolveString(-1195684539) + SqlEscaper.Escape(pro) + StringResolver.ResolveString(-1195684548));
            if (dr0 == null)
            {
                return string.Empty;
            }
            return ValueConverter.ToText(dr0[StringResolver.ResolveString(-1195684606)]);
        }
        return pro;
    }

    /// <summary>
    /// Loads the stored tables for one document and copies the report file to poFilePath. It fills
    /// the report sheets (only when groupList contains either of two resolved tokens) and the group
    /// sheets, then writes the changed cells through WriteWithAutomation. Any exception ends the
    /// export with false and its message; otherwise it returns true.
    /// </summary>
    public bool TryExportTemplate(string documentName, string documentPath, string groupList, string excelFilePath, string poFilePath, bool blnc, out string message)
    {
        // Change tracking starts empty for each export.
        changedCells = new List<string[]>();
        changedCellKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        message = string.Empty;
        string dtQuery = StringResolver.ResolveString(-1195776880) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195684526);
        accessTable = gateway.QueryDataTable(dtQuery);
        dtQuery = StringResolver.ResolveString(-1195776657) + SqlEscaper.Escape(documentName) + StringResolver.ResolveString(-1195684526);
        toFileTable = gateway.QueryDataTable(dtQuery);
        dtQuery = StringResolver.ResolveString(-1195776732) + SqlEscaper.Escape(documentPath) + StringResolver.ResolveString(-1195684526);
        breadcrumbValuesTable = gateway.QueryDataTable(dtQuery);
        dtQuery = StringResolver.ResolveString(-1195776517) + SqlEscaper.Escape(documentPath) + StringResolver.ResolveString(-1195684526);
        elementValuesTable = gateway.QueryDataTable(dtQuery);
        dtQuery = StringResolver.ResolveString(-1195776577) + SqlEscaper.Escape(documentPath) + StringResolver.ResolveString(-1195684526);
        groupLinksTable = gateway.QueryDataTable(dtQuery);
        dtQuery = StringResolver.ResolveString(-1195775370) + SqlEscaper.Escape(documentPath) + StringResolver.ResolveString(-1195684526);
        notesTable = gateway.QueryDataTable(dtQuery);
        dtQuery = StringResolver.ResolveString(-1195772718) + SqlEscaper.Escape(documentPath) + StringResolver.ResolveString(-1195696304);
        documentTable = gateway.QueryDataTable(dtQuery);
        // Needs at least one document row; the second row, if present, supplies secondVersion.
        firstVersion = ValueConverter.ToText(documentTable.Rows[0][StringResolver.ResolveString(-1195675901)]);
        if (documentTable.Rows.Count > 1)
        {
            secondVersion = ValueConverter.ToText(documentTable.Rows[1][StringResolver.ResolveString(-1195675901)]);
        }
        else
        {
            secondVersion = string.Empty;
        }

        string s = AppConfig.GetReportFilePath();
        string s2 = poFilePath;
        try
        {
            File.Copy(s, s2, true);

            ExcelWarningList e = new ExcelWarningList();
            spread = new FpSpread();
            spread.OpenExcel(s2, ReportOpenFlags, e);
            if (groupList.Contains(StringResolver.ResolveString(-1195832120)) || groupList.Contains(StringResolver.ResolveString(-1195770468)))
            {
                try
                {
                    FillReportSheets(spread, s2, groupList);
                }
                catch (Exception xe)
                {
                    message = xe.Message;
                    return false;
                }
            }
            try
            {
                FillGroupSheets(spread, groupList, excelFilePath);
            }
            catch (Exception xe)
            {
                message = xe.Message;
                return false;
            }
            WriteWithAutomation(poFilePath, spread);
        }
        catch (Exception xe1)
        {
            message = xe1.Message;
            return false;
        }
        return true;
    }

    /// <summary>
    /// On Unix, the FarPoint workbook is saved directly. Otherwise the report file is copied to a
    /// temp path and opened through a COM object created from a resolved ProgID, with two
    /// properties switched off. Each registered cell is written into its worksheet in list order,
    /// notes become comments and period columns are unlocked once. The result is saved to a second
    /// temp path, the COM object is closed, the file is copied over uploadexcel and the temp files
    /// are deleted.
    /// </summary>
    public void WriteWithAutomation(string uploadexcel, FpSpread dnpFPSpread)
    {
        unlockedColumns = new Dictionary<string, bool>();
        if (Environment.OSVersion.Platform == PlatformID.Unix)
        {
            dnpFPSpread.SaveExcel(uploadexcel);
            return;
        }

        string temppath = uploadexcel + StringResolver.ResolveString(-1195775416);
        // Any leftover output from an earlier run is removed first.
        if (File.Exists(temppath + StringResolver.ResolveString(-1195650350)))
        {
            File.Delete(temppath + StringResolver.ResolveString(-1195650350));
        }
        File.Copy(AppConfig.GetReportFilePath(), temppath, true);
        Type excelAppType = Type.GetTypeFromProgID(StringResolver.ResolveString(-1195775425));
        object excelApp = Activator.CreateInstance(excelAppType);

        SetComProperty(excelApp, StringResolver.ResolveString(-1195775465), false);
        SetComProperty(excelApp, StringResolver.ResolveString(-1195775483), false);

        object[] xlsParams = new object[] { temppath };
        object workbooks = GetComProperty(excelApp, StringResolver.ResolveString(-1195775247));
        object xlsWorkbook = InvokeComMethod(workbooks, StringResolver.ResolveString(-1195675682), xlsParams);
        InvokeComMethodWithArg(xlsWorkbook, StringResolver.ResolveString(-1195775263), string.Empty);
        object worksheets = GetComProperty(xlsWorkbook, StringResolver.ResolveString(-1195775279));
        object worksheet = GetComItem(worksheets, StringResolver.ResolveString(-1195775296), StringResolver.ResolveString(-1195770960));
        // Writes a resolved value into row 3 (1-based) of the version sheet before the cells are
        // replayed.
        SetCellValue(3, StringResolver.ResolveString(-1195685611), StringResolver.ResolveString(-1195775307), worksheet);
        try
        {
            SetComProperty(xlsWorkbook, StringResolver.ResolveString(-1195775302), false);
        }
        catch
        {
        }
        // This property is set to -4135 while cells are written and to -4105 afterwards.
        SetComProperty(excelApp, StringResolver.ResolveString(-1195655007), -4135);

        SheetView svLinkvalues = null;
        Dictionary<string, bool> touchedSheets = new Dictionary<string, bool>();
        for (int index = 0; index < changedCells.Count; index++)
        {
            // The worksheet is fetched only when the sheet name changes from the previous entry.
            // If that fails, entries are skipped until the next change.
            if (index == 0 || changedCells[index][0] != changedCells[index - 1][0])
            {
                try
                {
                    worksheet = GetComItem(worksheets, StringResolver.ResolveString(-1195775296), changedCells[index][0]);
                    svLinkvalues = dnpFPSpread.Sheets.Find(changedCells[index][0]);
                    InvokeComMethodWithArg(worksheet, StringResolver.ResolveString(-1195775263), string.Empty);
                    touchedSheets[svLinkvalues.SheetName] = true;
                }
                catch
                {
                    worksheet = null;
                    svLinkvalues = null;
                }
            }

            if (worksheet != null && svLinkvalues != null)
            {
                int colIndex = ValueConverter.ToInteger(changedCells[index][2]);
                int rowIndex = ValueConverter.ToInteger(changedCells[index][3]);

                string columnLabel = changedCells[index][1];
                try
                {
                    Cell thisCell = svLinkvalues.Cells[rowIndex, colIndex];
                    // The COM side is 1-based, so the row index is increased by one; the column is
                    // addressed by its label.
                    SetCellValue(rowIndex + 1, columnLabel, thisCell.Value, worksheet);
                    if (!ValueConverter.IsBlank(thisCell.Note))
                    {
                        object cells = GetComProperty(worksheet, StringResolver.ResolveString(-1195775331));
                        object range = GetComRange(cells, StringResolver.ResolveString(-1195775296), rowIndex + 1, colIndex + 1);
                        object comment = InvokeComMethod(range, StringResolver.ResolveString(-1195775359), null);
                        InvokeComMethodWithArg(comment, StringResolver.ResolveString(-1195735206), thisCell.Note);
                    }
                    UnlockPeriodCells(xlsWorkbook, worksheet, svLinkvalues.SheetName, rowIndex, colIndex);
                }
                catch
                {
                }
            }
        }
        SetComProperty(excelApp, StringResolver.ResolveString(-1195655007), -4105);
        foreach (KeyValuePair<string, bool> keyAndSheet in touchedSheets)
        {
            worksheet = GetComItem(worksheets, StringResolver.ResolveString(-1195775296), keyAndSheet.Key);
            if (worksheet != null)
            {
                InvokeComMethodWithArg(worksheet, StringResolver.ResolveString(-1195775120), string.Empty);
            }
        }

        // A resolved property is parsed as a number: 10 gives a ten-slot argument array and
        // anything else nine. Slot 0 holds the output path, slot 1 the value 56, and the rest
        // Missing.
        switch ((int)float.Parse((string)GetComProperty(excelApp, StringResolver.ResolveString(-1195775130))))
        {
            case 9: xlsParams = new object[9]; break;
            case 10: xlsParams = new object[10]; break;
            default: xlsParams = new object[9]; break;
        }

        InvokeComMethodWithArg(xlsWorkbook, StringResolver.ResolveString(-1195775120), string.Empty);
        xlsParams[0] = temppath + StringResolver.ResolveString(-1195650350);
        xlsParams[1] = 56;
        for (int i = 2; i < xlsParams.Length; i++)
        {
            xlsParams[i] = Missing.Value;
        }
        SetComProperty(excelApp, StringResolver.ResolveString(-1195775483), false);
        try
        {
            SetComProperty(xlsWorkbook, StringResolver.ResolveString(-1195775302), false);
        }
        catch
        {
        }
        try
        {
            InvokeComMethod(worksheet, StringResolver.ResolveString(-1195775148), xlsParams);
        }
        catch
        {
        }

        // Three arguments, all Missing except slot 0, which stays null.
        xlsParams = new object[3];
        for (int i = 1; i < xlsParams.Length; i++)
        {
            xlsParams[i] = Missing.Value;
        }
        InvokeComMethod(xlsWorkbook, StringResolver.ResolveString(-1195697855), xlsParams);
        SetComProperty(excelApp, StringResolver.ResolveString(-1195775483), true);
        InvokeComMethod(excelApp, StringResolver.ResolveString(-1195775141), null);
        // The output file replaces uploadexcel; failures to delete the temp files are ignored.
        File.Copy(temppath + StringResolver.ResolveString(-1195650350), uploadexcel, true);
        try
        {
            File.Delete(temppath);
        }
        catch
        {
        }
        try
        {
            File.Delete(temppath + StringResolver.ResolveString(-1195650350));
        }
        catch
        {
        }
    }

    /// <summary>
    /// The range is addressed by column label plus row, and the value is written only when a
    /// resolved property of that range reads false.
    /// </summary>
    public void SetCellValue(int row, string column, object value, object worksheet)
    {
        if (worksheet == null)
        {
            return;
        }
        object range = GetComRange(worksheet, StringResolver.ResolveString(-1195775156), column + row.ToString(), Missing.Value);
        if (!ValueConverter.ToBoolean(GetComProperty(range, StringResolver.ResolveString(-1195775184))))
        {
            SetComProperty(range, StringResolver.ResolveString(-1195686665), value);
        }
    }

    /// <summary>
    /// Late-bound COM helpers: setters and method calls let exceptions through, while the three
    /// getters return null on any failure.
    /// </summary>
    private void SetComProperty(object target, string name, object value)
    {
        object[] args = new object[] { value };
        target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, args);
    }

    private object GetComItem(object target, string name, object key)
    {
        try
        {
            object[] args = new object[] { key };
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, args);
        }
        catch
        {
        }
        return null;
    }

    private object GetComRange(object target, string name, object first, object second)
    {
        try
        {
            object[] args = new object[] { first, second };
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, args);
        }
        catch
        {
        }
        return null;
    }

    private object GetComProperty(object target, string name)
    {
        try
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
        }
        catch
        {
        }
        return null;
    }

    private object InvokeComMethod(object target, string name, object[] args)
    {
        return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
    }

    private object InvokeComMethodWithArg(object target, string name, object value)
    {
        object[] args = new object[] { value };
        return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
    }

    /// <summary>
    /// Runs once per sheet and column, and only when the sheet's first cell holds the breadcrumb
    /// marker. It takes the column objects of both cells of the period pair, switches one resolved
    /// property off and sets another to 25. Example: zero-based column 11 or 12 both resolve to the
    /// pair 11 and 12, because pairs start at odd indexes. Errors are ignored.
    /// </summary>
    private void UnlockPeriodCells(object workbook, object worksheet, string sheetName, int row, int column)
    {
        if (unlockedColumns.ContainsKey(sheetName + column))
        {
            return;
        }
        try
        {
            unlockedColumns[sheetName + column] = true;
            object cells = GetComProperty(worksheet, StringResolver.ResolveString(-1195775331));
            object firstCell = GetComRange(cells, StringResolver.ResolveString(-1195775296), 1, 1);
            if (firstCell != null && ValueConverter.ToText(GetComProperty(firstCell, StringResolver.ResolveString(-1195686665))) == StringResolver.ResolveString(-1195772351))
            {
                object valueColumn, factColumn;
                if (column % 2 == 0)
                {
                    factColumn = GetComProperty(GetComRange(cells, StringResolver.ResolveString(-1195775296), row + 1, column + 1), StringResolver.ResolveString(-1195775193));
                    valueColumn = GetComProperty(GetComRange(cells, StringResolver.ResolveString(-1195775296), row + 1, column), StringResolver.ResolveString(-1195775193));
                }
                else
                {
                    factColumn = GetComProperty(GetComRange(cells, StringResolver.ResolveString(-1195775296), row + 1, column + 2), StringResolver.ResolveString(-1195775193));
                    valueColumn = GetComProperty(GetComRange(cells, StringResolver.ResolveString(-1195775296), row + 1, column + 1), StringResolver.ResolveString(-1195775193));
                }
                InvokeComMethodWithArg(workbook, StringResolver.ResolveString(-1195775263), string.Empty);
                InvokeComMethodWithArg(worksheet, StringResolver.ResolveString(-1195775263), string.Empty);
                SetComProperty(valueColumn, StringResolver.ResolveString(-1195775216), false);
                SetComProperty(factColumn, StringResolver.ResolveString(-1195775216), false);
                SetComProperty(valueColumn, StringResolver.ResolveString(-1195775225), 25);
                SetComProperty(factColumn, StringResolver.ResolveString(-1195775225), 25);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Fills each sheet from FirstReportSheetIndex with stored values. Breadcrumb sheets take every
    /// distinct stored path for their breadcrumb name, first code and element key. Each path's
    /// labels go above the header in the next free pair, or in the pair named by a numbered key,
    /// and FillBreadcrumbValues fills that pair. Plain sheets with the header at FirstDataRow get
    /// first- and second-version values, notes and shared-range text. Errors on a sheet or link are
    /// swallowed so the rest continue.
    /// </summary>
    public void FillReportSheets(FpSpread vcSpread, string filePath, string groupList)
    {
        for (int n = FirstReportSheetIndex; n < vcSpread.Sheets.Count; n++)
        {
            SheetView sv = vcSpread.Sheets[n];
            sv.SheetName = sv.SheetName;
            int headerRow = 0;
            bool isBreadcrumb = ValueConverter.ToText(sv.Cells[0, 0].Value) == StringResolver.ResolveString(-1195772351);
            try
            {
                if (isBreadcrumb)
                {
                    string breadcrumbName = ValueConverter.ToText(sv.Cells[1, 0].Value);
                    headerRow = isBreadcrumb ? FindValueHeaderRow(sv) : FirstDataRow;
                    List<string> processedLinks = new List<string>();
                    // Walks upward from the header while column 4 holds the breadcrumb marker
                    // written by AddBreadcrumbRows, to find the first breadcrumb row.
                    int firstBreadcrumbRow = headerRow - 2;
                    for (int k = headerRow - 1; k >= 0; k--)
                    {
                        if (ValueConverter.ToText(sv.Cells[k, 4].Value) != StringResolver.ResolveString(-1195683037))
                        {
                            break;
                        }
                        firstBreadcrumbRow = k;
                    }
                    List<string> breadcrumbCodes = new List<string>();
                    for (int k = firstBreadcrumbRow; k < headerRow; k++)
                    {
                        if (ValueConverter.ToText(sv.Cells[k, 4].Value) == StringResolver.ResolveString(-1195683037))
                        {
                            breadcrumbCodes.Add(ValueConverter.ToText(sv.Cells[k, 0].Value));
                        }
                    }
                    DataRow[] linkRows = null;
                    // Stored rows are matched by breadcrumb name, the first breadcrumb row's code
                    // and the element key in (2,0).
                    linkRows = breadcrumbValuesTable.Select(StringResolver.ResolveString(-1195774991) + SqlEscaper.Escape(breadcrumbName) + StringResolver.ResolveString(-1195774995) + SqlEscaper.Escape(ValueConverter.ToText(breadcrumbCodes[0])) + StringResolver.ResolveString(-1195775040) + SqlEscaper.Escape(ValueConverter.ToText(sv.Cells[2, 0].Value)) + StringResolver.ResolveString(-1195684548));
                    DataRow labelRow = null;
                    if (linkRows != null)
                    {
                        // Pairs are handed out from columns 11 and 12 upward, two columns per path
                        // used.
                        int valueColumn = FirstPeriodColumn;
                        int factColumn = SecondPeriodColumn;
                        processedLinks.Clear();
                        for (int k = 0; k < linkRows.Length; k++)
                        {
                            try
                            {
                                bool used = false;
                                // Each path is processed once, even when several stored rows share
                                // it.
                                if (processedLinks.IndexOf(ValueConverter.ToText(linkRows[k][StringResolver.ResolveString(-1195639574)])) != -1)
                                {
                                    continue;
                                }
                                // A path like "a#x>b#y" has two segments. When their labels are
                                // found, they go on headerRow - 2 and headerRow - 1, one row per
                                // segment, ending just above the header.
                                string[] links = ValueConverter.ToText(linkRows[k][StringResolver.ResolveString(-1195639574)]).Split(new char[] { '>' });
                                int targetRow = headerRow - links.Length;
                                processedLinks.Add(ValueConverter.ToText(linkRows[k][StringResolver.ResolveString(-1195639574)]));
                                for (int l = 0; l < links.Length; l++)
                                {
                                    string key = links[l].Split(new char[] { '#' })[1];
                                    used = true;
                                    if (!key.Contains(StringResolver.ResolveString(-1195682260)))
                                    {
                                        // A segment whose key names a dimension row of this
                                        // breadcrumb writes its label into the next pair.
                                        // Otherwise the key's number picks a fixed pair from
                                        // periodColumnPairs.
                                        labelRow = Repository.FindFirstRow(Repository.GetDimensionTable(), StringResolver.ResolveString(-1195674730) + SqlEscaper.Escape(key) + StringResolver.ResolveString(-1195744148) + SqlEscaper.Escape(breadcrumbName) + StringResolver.ResolveString(-1195674986));
                                        if (labelRow != null)
                                        {
                                            if (l == 0)
                                            {
                                                sv.Columns[valueColumn].Visible = true;
                                                sv.Columns[factColumn].Visible = true;
                                            }
                                            sv.Cells[targetRow, valueColumn].Value = labelRow[StringResolver.ResolveString(-1195674504)];
                                            RegisterChangedCell(sv.Cells[targetRow, valueColumn]);
                                            sv.Cells[targetRow, valueColumn].ColumnSpan = 2;
                                            sv.Cells[targetRow, valueColumn].Border = new LineBorder(Color.Black, 2);
                                            targetRow++;
                                            FillBreadcrumbValues(sv, breadcrumbName, ValueConverter.ToText(linkRows[k][StringResolver.ResolveString(-1195639574)]), valueColumn, factColumn, headerRow);
                                        }
                                        else
                                        {
                                            int pairIndex = ValueConverter.ToInteger(key.Split(new char[] { ' ' })[1]) - 1;
                                            string[] pair = ValueConverter.ToText(periodColumnPairs[pairIndex]).Split(new char[] { ',' });
                                            sv.Columns[ValueConverter.ToInteger(pair[0])].Visible = true;
                                            sv.Columns[ValueConverter.ToInteger(pair[1])].Visible = true;
                                            sv.Cells[targetRow, ValueConverter.ToInteger(pair[0])].Value = key;
                                            RegisterChangedCell(sv.Cells[targetRow, ValueConverter.ToInteger(pair[0])]);
                                            FillBreadcrumbValues(sv, breadcrumbName, links[l], ValueConverter.ToInteger(pair[0]), ValueConverter.ToInteger(pair[1]), headerRow);
                                        }
                                    }
                                }
                                // The next pair is used only when the path had at least one
                                // segment.
                                if (used)
                                {
                                    valueColumn += 2;
                                    factColumn += 2;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    if (ValueConverter.ToText(sv.Cells[0, 0].Value) != StringResolver.ResolveString(-1195772330))
                    {
                        continue;
                    }
                    bool blnchk = false;
                    if (ValueConverter.ToText(sv.Cells[FirstDataRow, DescriptionColumn].Value) == StringResolver.ResolveString(-1195698428))
                    {
                        blnchk = false;
                    }
                    else if (ValueConverter.ToText(sv.Cells[FirstDataRow + 1, DescriptionColumn].Value) == StringResolver.ResolveString(-1195698428))
                    {
                        blnchk = true;
                    }
                    else
                    {
                        continue;
                    }
                    // Sheets whose header is one row lower are skipped.
                    if (blnchk)
                    {
                        continue;
                    }
                    headerRow = blnchk ? FirstDataRow + 1 : FirstDataRow;
                    for (int row = headerRow + 1; row < sv.NonEmptyRowCount; row++)
                    {
                        if (ValueConverter.IsEmpty(sv.Cells[row, DescriptionColumn].Value))
                        {
                            break;
                        }
                        string code = ValueConverter.ToText(sv.Cells[row, CodeColumn].Value);
                        string datatype = ValueConverter.ToText(sv.Cells[row, FormatColumn].Value).ToLower();
                        // Rows whose code contains a resolved token are skipped. Codes containing
                        // a second token are shared-range values, written through
                        // WriteSharedRangeValue at the address the period cell holds.
                        if (code.Contains(StringResolver.ResolveString(-1195675212)))
                        {
                            continue;
                        }
                        if (code.Contains(StringResolver.ResolveString(-1195771959)))
                        {
                            DataRow firstRow = FindRow(elementValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(firstVersion) + StringResolver.ResolveString(-1195674986));
                            if (firstRow != null)
                            {
                                WriteSharedRangeValue(vcSpread, code, ValueConverter.ToText(sv.Cells[row, FirstPeriodColumn].Value).Replace(StringResolver.ResolveString(-1195667403), string.Empty), ValueConverter.ToText(firstRow[StringResolver.ResolveString(-1195686665)]));
                            }
                            DataRow secondRow = null;
                            if (secondVersion != string.Empty)
                            {
                                secondRow = FindRow(elementValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(secondVersion) + StringResolver.ResolveString(-1195674986));
                            }
                            if (secondRow != null)
                            {
                                WriteSharedRangeValue(vcSpread, code, ValueConverter.ToText(sv.Cells[row, SecondPeriodColumn].Value).Replace(StringResolver.ResolveString(-1195667403), string.Empty), ValueConverter.ToText(secondRow[StringResolver.ResolveString(-1195686665)]));
                            }
                        }
                        else
                        {
                            string elementId = ValueConverter.ToText(sv.Cells[row, NameColumn].Value);
                            string className = ValueConverter.ToText(sv.Cells[row, TypeColumn].Value);
                            try
                            {
                                // When a breadcrumb value exists for the code and the class
                                // contains either resolved token, the row is skipped.
                                DataRow breadcrumbRow = FindRow(breadcrumbValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(firstVersion) + StringResolver.ResolveString(-1195674986));
                                if (breadcrumbRow != null)
                                {
                                    if (className.Contains(StringResolver.ResolveString(-1195775073)) || className.Contains(StringResolver.ResolveString(-1195775884)))
                                    {
                                        continue;
                                    }
                                }
                                DataRow[] firstRows = elementValuesTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775901) + SqlEscaper.Escape(elementId) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(firstVersion) + StringResolver.ResolveString(-1195775931) + SqlEscaper.Escape(className) + StringResolver.ResolveString(-1195674986));
                                DataRow secondRow = null;
                                if (secondVersion != string.Empty)
                                {
                                    secondRow = FindRow(elementValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775901) + SqlEscaper.Escape(elementId) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(secondVersion) + StringResolver.ResolveString(-1195775931) + SqlEscaper.Escape(className) + StringResolver.ResolveString(-1195674986));
                                }
                                if (firstRows == null && secondRow == null)
                                {
                                    continue;
                                }
                                DataRow noteRow = null;
                                if (firstRows.Length > 0)
                                {
                                    if (datatype == StringResolver.ResolveString(-1195642063) || TaxonomyLoader.IsStringType(datatype) || datatype == StringResolver.ResolveString(-1195641875) || datatype == StringResolver.ResolveString(-1195641936))
                                    {
                                        sv.Cells[row, FirstPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                                        if (className.ToLower().Contains(StringResolver.ResolveString(-1195775939)))
                                        {
                                            sv.Cells[row, FirstPeriodColumn].Value = ValueConverter.ToDouble(firstRows[0][StringResolver.ResolveString(-1195686665)]);
                                            RegisterChangedCell(sv.Cells[row, FirstPeriodColumn]);
                                        }
                                        else if (!ValueConverter.IsBlank(firstRows[0][StringResolver.ResolveString(-1195686665)]))
                                        {
                                            sv.Cells[row, FirstPeriodColumn].Value = ValueConverter.ToDouble(firstRows[0][StringResolver.ResolveString(-1195686665)]);
                                            RegisterChangedCell(sv.Cells[row, FirstPeriodColumn]);
                                        }
                                    }
                                    else if (TaxonomyLoader.IsNoFlag(datatype))
                                    {
                                        // Date types get a date cell type, and a value is written
                                        // only when one is stored and the cell is not locked.
                                        DateTimeCellType dateType = new DateTimeCellType();
                                        dateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                        dateType.UserDefinedFormat = StringResolver.ResolveString(-1195675018);
                                        sv.Cells[row, FirstPeriodColumn].CellType = dateType;
                                        if (ValueConverter.ToText(firstRows[0][StringResolver.ResolveString(-1195686665)]) != string.Empty && !ValueConverter.ToBoolean(sv.Cells[row, FirstPeriodColumn].Locked))
                                        {
                                            sv.Cells[row, FirstPeriodColumn].Value = ValueConverter.ToDateTime(firstRows[0][StringResolver.ResolveString(-1195686665)]);
                                            RegisterChangedCell(sv.Cells[row, FirstPeriodColumn]);
                                        }
                                    }
                                    else if (!ValueConverter.ToBoolean(sv.Cells[row, FirstPeriodColumn].Locked))
                                    {
                                        sv.Cells[row, FirstPeriodColumn].Value = firstRows[0][StringResolver.ResolveString(-1195686665)];
                                        RegisterChangedCell(sv.Cells[row, FirstPeriodColumn]);
                                    }
                                    // Notes are matched by the stored row's id.
                                    noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + SqlEscaper.Escape(ValueConverter.ToText(firstRows[0][StringResolver.ResolveString(-1195686777)])) + StringResolver.ResolveString(-1195674986));
                                    if (noteRow != null)
                                    {
                                        sv.Cells[row, FirstPeriodColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                                    }
                                }
                                if (secondRow != null)
                                {
                                    if (datatype == StringResolver.ResolveString(-1195642063) || datatype == StringResolver.ResolveString(-1195641893) || datatype == StringResolver.ResolveString(-1195641875) || datatype == StringResolver.ResolveString(-1195641936))
                                    {
                                        sv.Cells[row, SecondPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                                        if (className.ToLower().Contains(StringResolver.ResolveString(-1195775939)))
                                        {
                                            sv.Cells[row, SecondPeriodColumn].Value = ValueConverter.ToDouble(secondRow[StringResolver.ResolveString(-1195686665)]);
                                            RegisterChangedCell(sv.Cells[row, SecondPeriodColumn]);
                                        }
                                        else if (!ValueConverter.IsBlank(secondRow[StringResolver.ResolveString(-1195686665)]))
                                        {
                                            sv.Cells[row, SecondPeriodColumn].Value = ValueConverter.ToDouble(secondRow[StringResolver.ResolveString(-1195686665)]);
                                            RegisterChangedCell(sv.Cells[row, SecondPeriodColumn]);
                                        }
                                    }
                                    else if (TaxonomyLoader.IsNoFlag(datatype))
                                    {
                                        DateTimeCellType dateType = new DateTimeCellType();
                                        dateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                        dateType.UserDefinedFormat = StringResolver.ResolveString(-1195675018);
                                        sv.Cells[row, SecondPeriodColumn].CellType = dateType;
                                        if (ValueConverter.ToText(secondRow[StringResolver.ResolveString(-1195686665)]) != string.Empty && !ValueConverter.ToBoolean(sv.Cells[row, SecondPeriodColumn].Locked))
                                        {
                                            sv.Cells[row, SecondPeriodColumn].Value = ValueConverter.ToDateTime(secondRow[StringResolver.ResolveString(-1195686665)]);
                                            RegisterChangedCell(sv.Cells[row, SecondPeriodColumn]);
                                        }
                                    }
                                    else if (!ValueConverter.ToBoolean(sv.Cells[row, SecondPeriodColumn].Locked))
                                    {
                                        sv.Cells[row, SecondPeriodColumn].Value = secondRow[StringResolver.ResolveString(-1195686665)];
                                        RegisterChangedCell(sv.Cells[row, SecondPeriodColumn]);
                                    }
                                    noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + SqlEscaper.Escape(ValueConverter.ToText(secondRow[StringResolver.ResolveString(-1195686777)])) + StringResolver.ResolveString(-1195674986));
                                    if (noteRow != null)
                                    {
                                        sv.Cells[row, SecondPeriodColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Fills one period pair on a breadcrumb sheet from stored breadcrumb values for linkPath:
    /// valueColumn for firstVersion and factColumn for secondVersion. It works row by row until the
    /// first empty description. Two classes match stored rows by class, shared-range codes go
    /// through WriteSharedRangeValue, and the rest match by breadcrumb name; each case also copies
    /// notes.
    /// </summary>
    private void FillBreadcrumbValues(SheetView sv, string breadcrumbName, string linkPath, int valueColumn, int factColumn, int headerRow)
    {
        for (int row = headerRow + 1; row < sv.NonEmptyRowCount; row++)
        {
            if (ValueConverter.IsEmpty(sv.Cells[row, DescriptionColumn].Value))
            {
                return;
            }
            string code = ValueConverter.ToText(sv.Cells[row, CodeColumn].Value);
            string datatype = ValueConverter.ToText(sv.Cells[row, FormatColumn].Value).ToLower();
            if (code.Contains(StringResolver.ResolveString(-1195675212)))
            {
                continue;
            }
            string className = ValueConverter.ToText(sv.Cells[row, TypeColumn].Value);
            DataRow[] rows = null;
            if (className.ToLower().Contains(StringResolver.ResolveString(-1195645577)) || className.ToLower().Contains(StringResolver.ResolveString(-1195775956)))
            {
                rows = breadcrumbValuesTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(firstVersion) + StringResolver.ResolveString(-1195775973) + SqlEscaper.Escape(linkPath) + StringResolver.ResolveString(-1195775747) + SqlEscaper.Escape(className) + StringResolver.ResolveString(-1195674986));
                if (rows != null && rows.Length >= 1)
                {
                    sv.Cells[row, valueColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                    if (!ValueConverter.IsBlank(rows[0][StringResolver.ResolveString(-1195686665)]))
                    {
                        sv.Cells[row, valueColumn].Value = ValueConverter.ToDouble(rows[0][StringResolver.ResolveString(-1195686665)]);
                        RegisterChangedCell(sv.Cells[row, valueColumn]);
                    }
                    DataRow noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + ValueConverter.ToText(rows[0][StringResolver.ResolveString(-1195745780)]) + StringResolver.ResolveString(-1195674986));
                    if (noteRow != null)
                    {
                        sv.Cells[row, valueColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                    }
                }
                rows = breadcrumbValuesTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(secondVersion) + StringResolver.ResolveString(-1195775973) + SqlEscaper.Escape(linkPath) + StringResolver.ResolveString(-1195775747) + SqlEscaper.Escape(className) + StringResolver.ResolveString(-1195674986));
                if (rows != null && rows.Length >= 1)
                {
                    sv.Cells[row, factColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                    if (!ValueConverter.IsBlank(rows[0][StringResolver.ResolveString(-1195686665)]))
                    {
                        sv.Cells[row, factColumn].Value = ValueConverter.ToDouble(rows[0][StringResolver.ResolveString(-1195686665)]);
                        RegisterChangedCell(sv.Cells[row, factColumn]);
                    }
                    DataRow noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + ValueConverter.ToText(rows[0][StringResolver.ResolveString(-1195745780)]) + StringResolver.ResolveString(-1195674986));
                    if (noteRow != null)
                    {
                        sv.Cells[row, factColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                    }
                }
            }
            else if (code.Contains(StringResolver.ResolveString(-1195771959)))
            {
                DataRow firstRow = FindRow(breadcrumbValuesTable, StringResolver.ResolveString(-1195675039) + code + StringResolver.ResolveString(-1195775065) + firstVersion + StringResolver.ResolveString(-1195775973) + linkPath + StringResolver.ResolveString(-1195674986));
                if (firstRow != null)
                {
                    DataRow noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + ValueConverter.ToText(firstRow[StringResolver.ResolveString(-1195745780)]) + StringResolver.ResolveString(-1195674986));
                    if (noteRow != null)
                    {
                        sv.Cells[row, valueColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                    }
                    WriteSharedRangeValue(spread, code, ValueConverter.ToText(sv.Cells[row, valueColumn].Value).Replace(StringResolver.ResolveString(-1195667403), string.Empty), ValueConverter.ToText(firstRow[StringResolver.ResolveString(-1195686665)]));
                }
                DataRow secondRow = null;
                if (secondVersion != string.Empty)
                {
                    secondRow = FindRow(breadcrumbValuesTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(secondVersion) + StringResolver.ResolveString(-1195775973) + SqlEscaper.Escape(linkPath) + StringResolver.ResolveString(-1195674986));
                }
                if (secondRow != null)
                {
                    DataRow noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + SqlEscaper.Escape(ValueConverter.ToText(secondRow[StringResolver.ResolveString(-1195745780)])) + StringResolver.ResolveString(-1195674986));
                    if (noteRow != null)
                    {
                        sv.Cells[row, factColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                    }
                    WriteSharedRangeValue(spread, code, ValueConverter.ToText(sv.Cells[row, factColumn].Value).Replace(StringResolver.ResolveString(-1195667403), string.Empty), ValueConverter.ToText(secondRow[StringResolver.ResolveString(-1195686665)]));
                }
            }
            else
            {
                DataRow[] firstRows = breadcrumbValuesTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(firstVersion) + StringResolver.ResolveString(-1195775785) + SqlEscaper.Escape(breadcrumbName) + StringResolver.ResolveString(-1195775973) + SqlEscaper.Escape(linkPath) + StringResolver.ResolveString(-1195674986));
                if (firstRows != null)
                {
                    if (firstRows.Length > 0)
                    {
                        DataRow noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + SqlEscaper.Escape(ValueConverter.ToText(firstRows[0][StringResolver.ResolveString(-1195745780)])) + StringResolver.ResolveString(-1195674986));
                        if (noteRow != null)
                        {
                            sv.Cells[row, valueColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                        }
                        if (datatype == StringResolver.ResolveString(-1195642063) || datatype == StringResolver.ResolveString(-1195641893) || datatype == StringResolver.ResolveString(-1195641875) || datatype == StringResolver.ResolveString(-1195641936))
                        {
                            sv.Cells[row, valueColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                            if (className.ToLower().Contains(StringResolver.ResolveString(-1195775939)) && !ValueConverter.IsBlank(firstRows[0][StringResolver.ResolveString(-1195686665)]))
                            {
                                sv.Cells[row, valueColumn].Value = ValueConverter.ToDouble(firstRows[0][StringResolver.ResolveString(-1195686665)]);
                                RegisterChangedCell(sv.Cells[row, valueColumn]);
                            }
                            else if (!ValueConverter.IsBlank(firstRows[0][StringResolver.ResolveString(-1195686665)]) && !ValueConverter.ToBoolean(sv.Cells[row, valueColumn].Locked))
                            {
                                // Locked cells are not written; otherwise the cell is unlocked and
                                // its back colour reset before the value is written.
                                sv.Cells[row, valueColumn].Locked = false;
                                sv.Cells[row, valueColumn].ResetBackColor();
                                sv.Cells[row, valueColumn].Value = ValueConverter.ToDouble(firstRows[0][StringResolver.ResolveString(-1195686665)]);
                                RegisterChangedCell(sv.Cells[row, valueColumn]);
                            }
                        }
                        else if (datatype == StringResolver.ResolveString(-1195642865))
                        {
                            DateTimeCellType dateType = new DateTimeCellType();
                            dateType.DateTimeFormat = DateTimeFormat.UserDefined;
                            dateType.UserDefinedFormat = StringResolver.ResolveString(-1195675018);
                            sv.Cells[row, valueColumn].CellType = dateType;
                            if (!ValueConverter.IsBlank(firstRows[0][StringResolver.ResolveString(-1195686665)]) && !ValueConverter.ToBoolean(sv.Cells[row, valueColumn].Locked))
                            {
                                sv.Cells[row, valueColumn].Value = ValueConverter.ToDateTime(firstRows[0][StringResolver.ResolveString(-1195686665)]);
                                RegisterChangedCell(sv.Cells[row, valueColumn]);
                            }
                        }
                        else if (!ValueConverter.ToBoolean(sv.Cells[row, valueColumn].Locked) && !ValueConverter.IsBlank(firstRows[0][StringResolver.ResolveString(-1195686665)]))
                        {
                            sv.Cells[row, valueColumn].Locked = false;
                            sv.Cells[row, valueColumn].ResetBackColor();
                            sv.Cells[row, valueColumn].Value = firstRows[0][StringResolver.ResolveString(-1195686665)];
                            RegisterChangedCell(sv.Cells[row, valueColumn]);
                        }
                    }
                    DataRow[] secondRows = null;
                    if (secondVersion != string.Empty)
                    {
                        secondRows = breadcrumbValuesTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195775065) + SqlEscaper.Escape(secondVersion) + StringResolver.ResolveString(-1195775785) + SqlEscaper.Escape(breadcrumbName) + StringResolver.ResolveString(-1195775973) + SqlEscaper.Escape(linkPath) + StringResolver.ResolveString(-1195674986));
                    }
                    if (secondRows != null && secondRows.Length > 0)
                    {
                        DataRow noteRow = FindRow(notesTable, StringResolver.ResolveString(-1195673160) + SqlEscaper.Escape(ValueConverter.ToText(secondRows[0][StringResolver.ResolveString(-1195745780)])) + StringResolver.ResolveString(-1195674986));
                        if (noteRow != null)
                        {
                            sv.Cells[row, factColumn].Note = ValueConverter.ToText(noteRow[StringResolver.ResolveString(-1195686750)]);
                        }
                        if (datatype == StringResolver.ResolveString(-1195642063) || datatype == StringResolver.ResolveString(-1195641893) || datatype == StringResolver.ResolveString(-1195641875) || datatype == StringResolver.ResolveString(-1195641936))
                        {
                            sv.Cells[row, factColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                            if (className.ToLower().Contains(StringResolver.ResolveString(-1195775939)) && !ValueConverter.IsBlank(secondRows[0][StringResolver.ResolveString(-1195686665)]))
                            {
                                sv.Cells[row, factColumn].Value = ValueConverter.ToDouble(secondRows[0][StringResolver.ResolveString(-1195686665)]);
                                RegisterChangedCell(sv.Cells[row, factColumn]);
                            }
                            else if (!ValueConverter.IsBlank(secondRows[0][StringResolver.ResolveString(-1195686665)]) && !ValueConverter.ToBoolean(sv.Cells[row, SecondPeriodColumn].Locked))
                            {
                                sv.Cells[row, factColumn].Locked = false;
                                sv.Cells[row, factColumn].ResetBackColor();
                                sv.Cells[row, factColumn].Value = ValueConverter.ToDouble(secondRows[0][StringResolver.ResolveString(-1195686665)]);
                                RegisterChangedCell(sv.Cells[row, factColumn]);
                            }
                        }
                        else if (datatype == StringResolver.ResolveString(-1195642865))
                        {
                            DateTimeCellType dateType = new DateTimeCellType();
                            dateType.DateTimeFormat = DateTimeFormat.UserDefined;
                            dateType.UserDefinedFormat = StringResolver.ResolveString(-1195675018);
                            sv.Cells[row, factColumn].CellType = dateType;
                            if (!ValueConverter.IsBlank(secondRows[0][StringResolver.ResolveString(-1195686665)]) && !ValueConverter.ToBoolean(sv.Cells[row, factColumn].Locked))
                            {
                                sv.Cells[row, factColumn].Value = ValueConverter.ToDateTime(secondRows[0][StringResolver.ResolveString(-1195686665)]);
                                RegisterChangedCell(sv.Cells[row, factColumn]);
                            }
                        }
                        else if (!ValueConverter.ToBoolean(sv.Cells[row, factColumn].Locked) && !ValueConverter.IsBlank(secondRows[0][StringResolver.ResolveString(-1195686665)]))
                        {
                            sv.Cells[row, factColumn].Locked = false;
                            sv.Cells[row, factColumn].ResetBackColor();
                            sv.Cells[row, factColumn].Value = secondRows[0][StringResolver.ResolveString(-1195686665)];
                            RegisterChangedCell(sv.Cells[row, factColumn]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the shared-range line for code whose location contains the address, and writes value
    /// from column 2 rightwards in 950-character chunks. Each chunk has a resolved prefix, and all
    /// but the last a resolved suffix. Example: 2000 characters give chunks 0–949, 950–1899 and
    /// 1900–1999 in columns 2, 3 and 4. At 240 chunks, the rest goes into the 241st cell. Every
    /// written cell is registered for the COM pass.
    /// </summary>
    private void WriteSharedRangeValue(FpSpread target, string code, string address, string value)
    {
        SheetView svShared = target.Sheets.Find(StringResolver.ResolveString(-1195773669));
        if (svShared == null)
        {
            return;
        }
        for (int row = 0; row < svShared.NonEmptyRowCount; row++)
        {
            string name = ValueConverter.ToText(svShared.Cells[row, 0].Value);
            string location = ValueConverter.ToText(svShared.Cells[row, 1].Value);
            if (name == code && location.Contains(StringResolver.ResolveString(-1195695603) + address))
            {
                try
                {
                    int chunkCount = value.Length / 950 + 1;
                    int chunkSize = 950;
                    int column = 2;
                    int offset = 0;
                    for (int c = 0; c < chunkCount; c++)
                    {
                        if (c == 240)
                        {
                            svShared.Cells[row, column].Value = StringResolver.ResolveString(-1195639075) + value.Substring(offset);
                            RegisterChangedCell(svShared.Cells[row, column]);
                            break;
                        }
                        if (offset + chunkSize > value.Length)
                        {
                            svShared.Cells[row, column].Value = StringResolver.ResolveString(-1195639075) + value.Substring(offset);
                            RegisterChangedCell(svShared.Cells[row, column]);
                        }
                        else
                        {
                            svShared.Cells[row, column].Value = StringResolver.ResolveString(-1195639075) + value.Substring(offset, chunkSize) + StringResolver.ResolveString(-1195682301);
                            RegisterChangedCell(svShared.Cells[row, column]);
                        }
                        column++;
                        offset += 950;
                    }
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Writes stored group link values back into each named group sheet at the address stored for
    /// each link. Cells in value columns are written according to a type read from the sheet; other
    /// cells are written as text. Errors on a cell are ignored.
    /// </summary>
    private void FillGroupSheets(FpSpread target, string groupList, string excelFilePath)
    {
        string[] ws = groupList.Trim(new char[] { ',' }).Split(new char[] { ',' });
        for (int i1 = 0; i1 < ws.Length; i1++)
        {
            ws[i1] = ws[i1].Trim();
            if (ws[i1] == string.Empty || ws[i1].ToLower() == StringResolver.ResolveString(-1195770468) || IsSharedRangeSheet(ws[i1]))
            {
                continue;
            }
            SheetView sv = target.Sheets.Find(ws[i1]);
            if (sv == null)
            {
                continue;
            }
            log.Write(StringResolver.ResolveString(-1195770490) + sv.SheetName);
            keyColumnStart = FindKeyColumnStart(sv);
            keyColumnEnd = FindKeyColumnEnd(sv);
            valueColumnStart = FindValueColumnStart(sv);
            valueColumnEnd = FindValueColumnEnd(sv);
            dataRowStart = FindDataRowStart(sv);
            dataRowEnd = FindDataRowEnd(sv);
            linkRowStart = FindLinkRowStart(sv);
            linkRowEnd = FindLinkRowEnd(sv);

            DataRow[] links = groupLinksTable.Select(StringResolver.ResolveString(-1195775793) + SqlEscaper.Escape(ws[i1]) + StringResolver.ResolveString(-1195674986));
            for (int k = 0; k < links.Length; k++)
            {
                // The stored address, minus the sheet part, is split on the letter C into row and
                // column text (after a resolved marker is removed), and both are made zero-based.
                string address = ValueConverter.ToText(links[k][StringResolver.ResolveString(-1195775815)]).Replace(ws[i1] + StringResolver.ResolveString(-1195695603), string.Empty);
                string[] parts = address.Split(new char[] { 'C' });
                int row = ValueConverter.ToInteger(parts[0].Replace(StringResolver.ResolveString(-1195695371), string.Empty));
                int column = ValueConverter.ToInteger(parts[1]);
                row--;
                column--;
                string activetype = string.Empty;
                try
                {
                    // The value type is read from row 4 on sheets whose name contains one token,
                    // and from the row at keyColumnEnd - 1 or keyColumnEnd on others.
                    if (column >= valueColumnStart)
                    {
                        if (ws[i1].Contains(StringResolver.ResolveString(-1195775829)))
                        {
                            activetype = ValueConverter.ToText(sv.Cells[4, column].Value);
                        }
                        else if (ValueConverter.ToText(ws[i1]).Contains(StringResolver.ResolveString(-1195775871)) || ValueConverter.ToText(ws[i1]).Contains(StringResolver.ResolveString(-1195775632)))
                        {
                            activetype = ValueConverter.ToText(sv.Cells[keyColumnEnd - 1, column].Value);
                        }
                        else
                        {
                            activetype = ValueConverter.ToText(sv.Cells[keyColumnEnd, column].Value);
                        }
                        if (activetype.ToLower() == StringResolver.ResolveString(-1195642864))
                        {
                            sv.Cells[row, column].Value = ValueConverter.ToText(links[k][StringResolver.ResolveString(-1195775644)]);
                            RegisterChangedCell(sv.Cells[row, column]);
                        }
                        else if (TaxonomyLoader.IsNoFlag(activetype))
                        {
                            if (links[k][StringResolver.ResolveString(-1195775644)] != null && ValueConverter.ToText(links[k][StringResolver.ResolveString(-1195775644)]) != string.Empty)
                            {
                                // Dates in years up to 1900 are written as empty text and not
                                // registered.
                                DateTime date = (DateTime)links[k][StringResolver.ResolveString(-1195775644)];
                                if (date.Date.Year > 1900)
                                {
                                    sv.Cells[row, column].Value = date;
                                    RegisterChangedCell(sv.Cells[row, column]);
                                }
                                else
                                {
                                    sv.Cells[row, column].Value = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            sv.Cells[row, column].Value = ValueConverter.ToDouble(links[k][StringResolver.ResolveString(-1195775644)]);
                            RegisterChangedCell(sv.Cells[row, column]);
                        }
                    }
                    else
                    {
                        sv.Cells[row, column].Value = ValueConverter.ToText(links[k][StringResolver.ResolveString(-1195775644)]);
                        RegisterChangedCell(sv.Cells[row, column]);
                    }
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Registers a cell once per sheet, row and column, keeping the first-registration order that
    /// WriteWithAutomation relies on when switching worksheets.
    /// </summary>
    private void RegisterChangedCell(Cell c)
    {
        string sheetName = (c.Parent.Parent as SheetView).SheetName;
        string key = sheetName + StringResolver.ResolveString(-1195678522) + c.Row.Index + StringResolver.ResolveString(-1195678522) + c.Column.Index;
        if (changedCellKeys.ContainsKey(key))
        {
            return;
        }
        changedCellKeys[key] = string.Empty;
        changedCells.Add(new string[] { sheetName, c.Column.Label, c.Column.Index.ToString(), c.Row.Index.ToString() });
    }
    #endregion
}
