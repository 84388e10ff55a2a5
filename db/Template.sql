-- The company database. The build makes Template.db of this script, beside the program;
-- each new company gets a copy of it in its own folder.

-- The values of a report, one row per concept and period.
CREATE TABLE Facts (
    FactID      TEXT PRIMARY KEY,
    ReportID    TEXT NOT NULL,
    Period      TEXT,
    Element     TEXT,
    TuplePath   TEXT,
    LabelRole   TEXT,
    Prefix      TEXT,
    ParentTuple TEXT,
    Decimals    INTEGER,
    Unit        TEXT,
    Value       TEXT,
    CellRef     TEXT,
    RowNo       INTEGER,
    ColumnNo    INTEGER,
    Source      TEXT
);

-- The dimensional values of a report, one row per member and period.
CREATE TABLE DimFacts (
    DimFactID   TEXT PRIMARY KEY,
    ReportID    TEXT NOT NULL,
    Period      TEXT,
    Element     TEXT,
    Breadcrumb  TEXT,
    LabelRole   TEXT,
    Category    TEXT,
    MemberKey   TEXT,
    Heading     TEXT,
    RowType     INTEGER,
    Decimals    INTEGER,
    Unit        TEXT,
    Value       TEXT,
    IsDeleted   INTEGER NOT NULL DEFAULT 0,
    RowID       INTEGER,
    HasValue    INTEGER NOT NULL DEFAULT 1
);

-- The notes of a report's values, its cell mappings and its history entries (IsHistory = 1).
CREATE TABLE Notes (
    EntryID     TEXT PRIMARY KEY,
    ReportID    TEXT NOT NULL,
    LinkID      TEXT,
    Element     TEXT,
    LabelRole   TEXT,
    CellRef     TEXT,
    RowNo       INTEGER,
    ColumnNo    TEXT,
    Note        TEXT,
    IsHistory   INTEGER NOT NULL DEFAULT 0
);

-- The cells of the workbooks kept with a report.
CREATE TABLE CellValues (
    ReportID    TEXT NOT NULL,
    SheetName   TEXT,
    Category    TEXT,
    Period      TEXT,
    CellRef     TEXT,
    CellValue   TEXT
);

-- The units of measure that a unit-type value may take (TaxonomyLoader's unit item type; the validator's list).
CREATE TABLE UnitsOfMeasure (
    UOM         TEXT PRIMARY KEY,
    Description TEXT
);
INSERT INTO UnitsOfMeasure (UOM, Description) VALUES
    ('KG', 'Kilogram'),
    ('MT', 'Metric tonne'),
    ('LTR', 'Litre'),
    ('KWH', 'Kilowatt hour'),
    ('NOS', 'Number'),
    ('MTR', 'Metre');

-- The periods of the company's reports (dates as yyyy-MM-dd): DateRangeDialog adds and edits them from
-- PageManagerForm, with the code of the company. The financial year of this version is there from the
-- start; its id (start year and end year) keeps it from being edited.
CREATE TABLE Periods (
    PeriodID    TEXT PRIMARY KEY,
    StartDate   DATETIME,
    EndDate     DATETIME,
    CompanyCode TEXT
);
INSERT INTO Periods (PeriodID, StartDate, EndDate) VALUES
    ('20162017', '2016-04-01', '2017-03-31');

-- The pages of the company's reports (PageSelectDialog): code, name, chosen ('1') or not ('0'), and the
-- item of the dialog's scope list that shows the page.
CREATE TABLE MY_DIGER_FIRMA_DONEM (
    HESAP                 TEXT PRIMARY KEY,
    HESAP_ADI             TEXT,
    SILINDI               TEXT NOT NULL DEFAULT '0',
    DEGISTIREN_BIRIM_KODU TEXT
);
INSERT INTO MY_DIGER_FIRMA_DONEM (HESAP, HESAP_ADI, SILINDI, DEGISTIREN_BIRIM_KODU) VALUES
    ('01', 'General information about the company', '1', 'BÜTÜN DEFTERLER'),
    ('02', 'Balance sheet', '1', 'BÜTÜN DEFTERLER'),
    ('03', 'Statement of profit and loss', '1', 'BÜTÜN DEFTERLER'),
    ('04', 'Cash flow statement', '1', 'BÜTÜN DEFTERLER'),
    ('05', 'Notes to the financial statements', '1', 'BÜTÜN DEFTERLER'),
    ('06', 'Directors'' report', '0', 'SADECE ÖZEL HESAPLAR'),
    ('07', 'Auditors'' report', '0', 'SADECE ÖZEL HESAPLAR');

-- The categories of the report's values that SelectionDialog offers (the XML names of their groups), and
-- the last choice made for each ('CategorySelect' or 'CategoryDeselect').
CREATE TABLE STTblFeatRegHeader (
    XMLChildName TEXT PRIMARY KEY,
    SILINDI      TEXT
);
INSERT INTO STTblFeatRegHeader (XMLChildName) VALUES
    ('GeneralInformation'),
    ('BalanceSheet'),
    ('ProfitAndLoss'),
    ('CashFlow'),
    ('Notes'),
    ('DirectorsReport'),
    ('AuditorsReport');

-- The company of the database (EntryForm): its key, name, holding company (ParentID), default currency,
-- decimals and entity type, template file, CIN, PAN, address and unit, and whether it has no CIN yet (IsNew).
CREATE TABLE Company (
    CompID       TEXT PRIMARY KEY,
    CompanyName  TEXT,
    ParentID     TEXT,
    CurrencyID   TEXT,
    Decimals     INTEGER,
    Template     TEXT,
    CIN          TEXT,
    PAN          TEXT,
    Address      TEXT,
    Unit         TEXT,
    EntityTypeID INTEGER,
    IsNew        INTEGER NOT NULL DEFAULT 0
);

-- The reports of the company (EntryEditForm), with their mode: auditor (IsAuditor), draft (IsDraft) or manager.
CREATE TABLE Reports (
    ReportID      TEXT PRIMARY KEY,
    ReportName    TEXT,
    EntityTypeID  INTEGER,
    CurrencyID    TEXT,
    Decimals      INTEGER,
    Template      TEXT,
    CompID        TEXT,
    Folder        TEXT,
    CreatedOn     TEXT,
    FromDate      DATETIME,
    ToDate        DATETIME,
    Rounding      TEXT,
    Currency      TEXT,
    Format        TEXT,
    DataType      TEXT,
    Language      TEXT,
    IsAuditor     INTEGER NOT NULL DEFAULT 0,
    EnterContent  INTEGER NOT NULL DEFAULT 0,
    CreatePackage INTEGER NOT NULL DEFAULT 0,
    IsDraft       INTEGER NOT NULL DEFAULT 0,
    Taxonomy      TEXT DEFAULT 'http://www.mca.gov.in/CIN',
    Industry      TEXT
);

-- The periods of each report.
CREATE TABLE ReportPeriods (
    LinkID   TEXT PRIMARY KEY,
    ReportID TEXT NOT NULL,
    PeriodID TEXT NOT NULL
);

-- The entity types, currencies and decimals offered for a company and its reports (the upgrade of a
-- version up to 1.0.4 writes them again).
CREATE TABLE EntityTypes (
    TypeID   INTEGER PRIMARY KEY,
    TypeName TEXT
);
INSERT INTO EntityTypes (TypeID, TypeName) VALUES
    (1, 'Company'),
    (2, 'Company without CIN'),
    (3, 'Limited liability partnership'),
    (4, 'Branch office');

-- A currency's key is the unit of its amounts (Units).
CREATE TABLE Currencies (
    ID           TEXT PRIMARY KEY,
    CurrencyName TEXT
);
INSERT INTO Currencies (ID, CurrencyName) VALUES
    ('INR', 'Indian rupee'),
    ('USD', 'US dollar'),
    ('EUR', 'Euro'),
    ('GBP', 'Pound sterling');

-- Besides INF, 0 and 2, which the forms add themselves.
CREATE TABLE DecimalOptions (
    Description TEXT,
    Decimals    INTEGER
);
INSERT INTO DecimalOptions (Description, Decimals) VALUES
    ('-3 (Thousands)', -3),
    ('-5 (Lakhs)', -5),
    ('-6 (Millions)', -6),
    ('-7 (Crores)', -7);

-- The version of the database (Bootstrapper) and the library entry of this version's documents
-- (Library2016, FileExportForm) are made by the upgrade of each company database.

-- The units of the report's values (the report editor's unit list, MainForm3.LoadReportData and ReportExporter):
-- a simple unit has its measure; a compound unit has the ids of its numerator and denominator and the operator.
CREATE TABLE Units (
    ID          TEXT PRIMARY KEY,
    Description TEXT,
    Measure     TEXT,
    IsCompound  INTEGER NOT NULL DEFAULT 0,
    Numerator   TEXT,
    Denominator TEXT,
    Operator    TEXT
);
INSERT INTO Units (ID, Description, Measure, IsCompound, Numerator, Denominator, Operator) VALUES
    ('INR', 'Indian rupee', 'iso4217:INR', 0, NULL, NULL, NULL),
    ('USD', 'US dollar', 'iso4217:USD', 0, NULL, NULL, NULL),
    ('EUR', 'Euro', 'iso4217:EUR', 0, NULL, NULL, NULL),
    ('GBP', 'Pound sterling', 'iso4217:GBP', 0, NULL, NULL, NULL),
    ('pure', 'Pure number', 'xbrli:pure', 0, NULL, NULL, NULL),
    ('shares', 'Shares', 'xbrli:shares', 0, NULL, NULL, NULL),
    ('INRPerShare', 'Indian rupee per share', NULL, 1, 'INR', 'shares', '/');

-- The statuses that the status of the company may take (the report editor's list for that value, MainForm3.LoadReportData).
CREATE TABLE CompanyStatus (
    Status TEXT PRIMARY KEY
);
INSERT INTO CompanyStatus (Status) VALUES
    ('Active'),
    ('Dormant'),
    ('Under liquidation'),
    ('Amalgamated'),
    ('Struck off');
