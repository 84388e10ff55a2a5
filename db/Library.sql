-- The shared library database of all companies. The build makes Library.db of this script, beside the program.

-- The rules of the taxonomy's elements (element names as prefix:name): 'Optional' elements are left out of a
-- consolidated report and of a report without optional elements (ConsolidatedRules); 'Filter' elements are
-- exported only for their groups of the statement.
CREATE TABLE Rules (
    Element     TEXT NOT NULL,
    RuleType    TEXT NOT NULL
);
INSERT INTO Rules (Element, RuleType) VALUES
    ('sample:DividendRate', 'Optional'),
    ('sample:EarningsPerShare', 'Filter');

-- The totals of the calculations that are confirmed (element ids): TaxonomyLoader.BuildRelations.
CREATE TABLE Totals (
    Element     TEXT PRIMARY KEY
);
INSERT INTO Totals (Element) VALUES
    ('sample_ProfitLoss');

-- The elements of the cost reports and the group (role) that each belongs to: CostRecordSet.
CREATE TABLE Mappings (
    Element     TEXT NOT NULL,
    Role        TEXT,
    ReportType  TEXT NOT NULL
);
INSERT INTO Mappings (Element, Role, ReportType) VALUES
    ('sample:Revenue', 'http://www.alsavel.example/taxonomy/2016/role/CostAuditProducts', 'CAR'),
    ('sample:Expenses', 'http://www.alsavel.example/taxonomy/2016/role/CostAuditOverheads', 'CAR'),
    ('sample:Revenue', 'http://www.alsavel.example/taxonomy/2016/role/ComplianceProducts', 'CCR');

-- The labels of the elements in the cost audit report (CAR) and the compliance report (CCR): CostRecordSet.
CREATE TABLE Labels (
    Element     TEXT NOT NULL,
    Label       TEXT,
    ReportType  TEXT NOT NULL,
    PRIMARY KEY (Element, ReportType)
);
INSERT INTO Labels (Element, Label, ReportType) VALUES
    ('sample:Revenue', 'Sales of products', 'CAR'),
    ('sample:Expenses', 'Cost of production', 'CAR'),
    ('sample:Revenue', 'Turnover', 'CCR');

-- The changes of the taxonomy's element names that the upgrade of each company database applies (Bootstrapper):
-- RENAME (values and notes), PREFIX (member keys and values with the old prefix, dimensional values), MEMBER
-- (dimensional values and member keys) and MOVE (notes and dimensional values) from OldElement to NewElement.
CREATE TABLE ChangeLog (
    ChangeType TEXT NOT NULL,
    OldElement TEXT,
    NewElement TEXT,
    OldPrefix  TEXT,
    NewPrefix  TEXT
);

-- The members of an axis whose parent member is offered as a column of its own in the dimensional entry of an element
-- (Category): ColumnMappingForm, from MainForm3.LoadReportData. IsDraft = 1 rows are those of draft reports.
CREATE TABLE Presentations (
    Member   TEXT NOT NULL,
    Axis     TEXT NOT NULL,
    Category TEXT NOT NULL,
    IsDraft  INTEGER NOT NULL DEFAULT 0
);

-- The members of an axis whose related dimensions need no column in the dimensional entry of an element (Category):
-- ColumnMappingForm, from MainForm3.LoadReportData. IsDraft = 1 rows are those of draft reports.
CREATE TABLE Definitions (
    Parent   TEXT NOT NULL,
    Axis     TEXT NOT NULL,
    Category TEXT NOT NULL,
    IsDraft  INTEGER NOT NULL DEFAULT 0
);

-- The references of the taxonomy's elements (element names as prefix:name), shown with each element of the data-entry
-- workbook (ReportExporter); TableMigrator copies the same table.
CREATE TABLE ElementReferences (
    element_name   TEXT NOT NULL,
    reference_role TEXT,
    reference      TEXT
);
INSERT INTO ElementReferences (element_name, reference_role, reference) VALUES
    ('sample:ShareCapital', 'http://www.xbrl.org/2003/role/reference', 'Name: Companies Act, Section: Schedule III, Paragraph: Part I'),
    ('sample:Revenue', 'http://www.xbrl.org/2003/role/reference', 'Name: Companies Act, Section: Schedule III, Paragraph: Part II'),
    ('sample:CompanyCINNumber', 'http://www.xbrl.org/2003/role/reference', 'Name: Companies Act, Section: 7, Paragraph: (3)');
