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
    Value       TEXT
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
    IsDeleted   INTEGER NOT NULL DEFAULT 0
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
