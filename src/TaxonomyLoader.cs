using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Sgml;

/// <summary>
/// Many members are virtual or protected, so a subclass can change how the schema set is resolved,
/// which source rows are skipped or mapped, which value column is read and how fact values are
/// rendered. The base versions of AcceptsFile, IsFactExcluded, GetSupplementaryTable,
/// ResolveDecimals and OnPeriodEvaluated only return a fixed or passed-in value, or do nothing.
/// </summary>
public class TaxonomyLoader
{
    /// <summary>
    /// These initializers give tables with no columns. DefineTables replaces every one of them, so
    /// reading a table before LoadTaxonomy gives an empty table with no columns. ElementTable ends
    /// up keyed by element id, with one row per global schema element.
    /// </summary>
    protected DataTable ElementTable = new DataTable();
    protected DataTable SchemaFileTable = new DataTable();
    protected DataTable FactTable = new DataTable();
    /// <summary>
    /// LoadTaxonomy fills this table only from the reference files. Each row is an element id with
    /// the text of one reference. The table has no primary key, so several references for one
    /// element add several rows.
    /// </summary>
    protected DataTable LabelTable = new DataTable();
    /// <summary>
    /// Calculation counterpart of FactTable. Its rows carry a weight and are numbered from
    /// factIndexCounter, not from factCounter.
    /// </summary>
    protected DataTable FactIndexTable = new DataTable();
    protected DataTable DimensionTable = new DataTable();
    /// <summary>
    /// Holds label text for each label role and element pair, keyed by the composite string
    /// AddLabel builds. AddFactRecord, AddFactIndexRecord and AddDimensionRecord look labels up
    /// here with the same key layout.
    /// </summary>
    protected DataTable LinkTable = new DataTable();
    protected DataTable SimpleTypeTable = new DataTable();
    /// <summary>
    /// Only BuildRelations fills this table, with at most one row per FactTable id.
    /// </summary>
    protected DataTable RelationTable = new DataTable();

    /// <summary>
    /// Maps a role URI to the dimension and member lists GetRoleHierarchy found for it, stored
    /// without the outer delimiters. It is replaced at the start of each LoadTaxonomy.
    /// </summary>
    private Dictionary<string, string> roleHierarchyCache = new Dictionary<string, string>();
    /// <summary>
    /// Maps the per-period source key of a written fact to the id NextId gave it. BuildFactSection
    /// clears it, BuildDimensionalFact removes the entry of a fact it drops as a duplicate, and
    /// BuildFootnoteSection reads it to attach footnotes to facts.
    /// </summary>
    private Dictionary<string, string> factIdMap = new Dictionary<string, string>();
    /// <summary>
    /// Context ids BuildDimensionContext has already written during the current dimensional
    /// section, so that each context is emitted once.
    /// </summary>
    private Dictionary<string, string> writtenContexts = new Dictionary<string, string>();
    /// <summary>
    /// Maps period kind, period id and segment markup to the context id first built for them. Only
    /// non-inline output uses it, so that facts with the same dimensions share one context.
    /// </summary>
    private Dictionary<string, string> contextLookup = new Dictionary<string, string>();
    /// <summary>
    /// Running number per id prefix for NextId. Both fact section builders reset it.
    /// </summary>
    private Dictionary<string, int> idCounters = new Dictionary<string, int>();
    /// <summary>
    /// Maps a tuple key to accumulated fact markup and child markers. BuildFactSection fills it,
    /// NestTuples folds children into their parents, and BuildTuples writes whatever is left.
    /// </summary>
    private Dictionary<string, string> tupleContent = new Dictionary<string, string>();

    /// <summary>
    /// The key is one fact column, the key separator, the element id, the key separator and the
    /// period id; the value is the fact id written for it. HasRenderedKey and BuildDimensionContext
    /// check this map, so a fact already written for a period is not written again.
    /// </summary>
    protected Dictionary<string, string> ProcessedKeys = new Dictionary<string, string>();
    /// <summary>
    /// Opening tags of dimensional facts already written, taken before the generated id is put in.
    /// An identical opening tag later makes BuildDimensionalFact drop that fact.
    /// </summary>
    protected Dictionary<string, string> RenderedKeys = new Dictionary<string, string>();

    public ReportFactory.ReportType ReportKind = ReportFactory.ReportType.General;
    public ReportFactory.ConsolidationLevel ReportArea;

    /// <summary>
    /// Set to true near the end of LoadTaxonomy, after the tables leave load mode.
    /// </summary>
    public bool IsLoaded;

    /// <summary>
    /// Read and written only through GetShowDetails and SetShowDetails.
    /// </summary>
    private bool showDetails;
    /// <summary>
    /// Source of FactTable ids. DefineTables sets it to 0, so the first row added after a load gets
    /// id 1. The roleType loop, AddRoleFact and AddFactRecord all draw from it.
    /// </summary>
    private int factCounter;
    /// <summary>
    /// Source of FactIndexTable ids. The roleType loop, AddRoleFactIndex and AddFactIndexRecord
    /// draw from it.
    /// </summary>
    private int factIndexCounter;
    /// <summary>
    /// Source of DimensionTable ids. DefineTables resets it to 0.
    /// </summary>
    private int dimensionCounter;

    /// <summary>
    /// ExportReport sets this from the first period row and leaves it unchanged when the period
    /// table is empty.
    /// </summary>
    public string PeriodEnd = string.Empty;
    public string ReportNote = string.Empty;
    /// <summary>
    /// Copied from ExportReport's argument. When true, facts and contexts carry extra attributes,
    /// and BuildDimensionContext neither reuses contexts through contextLookup nor leaves out
    /// members flagged by the hypercube pass.
    /// </summary>
    protected bool UseInlineFormat;
    /// <summary>
    /// ExportReport sets this to true when the period table holds exactly two rows.
    /// </summary>
    protected bool IsComparative;
    public string ReportingEntity = string.Empty;
    public string ReportingPeriod = string.Empty;
    public string NamespacePrefix = string.Empty;
    public int DecimalPlaces;
    /// <summary>
    /// When true, a numeric fact whose unit is not one of five special unit kinds gets a decimals
    /// attribute taken from the fact row. When false, it gets a fixed alternative attribute
    /// instead.
    /// </summary>
    public bool IncludeUnits = true;

    /// <summary>
    /// Appended between generated lines and blocks. It is static, so it is resolved once for all
    /// instances.
    /// </summary>
    private static string LineBreak = StringResolver.ResolveString(-1195688881);

    /// <summary>
    /// Tag names FormatText keeps when markup is kept. A found tag is compared in lowercase after
    /// one string is removed from it, and any tag not in this list is deleted from the text.
    /// </summary>
    private string[] allowedHtmlTags = new string[]
    {
        StringResolver.ResolveString(-1195647165), StringResolver.ResolveString(-1195647179), StringResolver.ResolveString(-1195647170),
        StringResolver.ResolveString(-1195647194), StringResolver.ResolveString(-1195647191), StringResolver.ResolveString(-1195647203),
        StringResolver.ResolveString(-1195647228), StringResolver.ResolveString(-1195647217), StringResolver.ResolveString(-1195646989),
        StringResolver.ResolveString(-1195647001), StringResolver.ResolveString(-1195646997)
    };

    /// <summary>
    /// Class values FormatText keeps on retained tags. Any other class value is discarded, and some
    /// tags may then receive a default class.
    /// </summary>
    private string[] allowedStyleClasses = new string[]
    {
        StringResolver.ResolveString(-1195647022), StringResolver.ResolveString(-1195647040), StringResolver.ResolveString(-1195647050),
        StringResolver.ResolveString(-1195647068), StringResolver.ResolveString(-1195647062), StringResolver.ResolveString(-1195647080),
        StringResolver.ResolveString(-1195647095), StringResolver.ResolveString(-1195647880), StringResolver.ResolveString(-1195647894),
        StringResolver.ResolveString(-1195647909), StringResolver.ResolveString(-1195647945), StringResolver.ResolveString(-1195647965),
        StringResolver.ResolveString(-1195647982), StringResolver.ResolveString(-1195647998), StringResolver.ResolveString(-1195647758),
        StringResolver.ResolveString(-1195647774), StringResolver.ResolveString(-1195647790), StringResolver.ResolveString(-1195647793),
        StringResolver.ResolveString(-1195647835), StringResolver.ResolveString(-1195647854), StringResolver.ResolveString(-1195647861),
        StringResolver.ResolveString(-1195647648)
    };

    /// <summary>
    /// Child element names RemoveDisallowedChildren keeps. Six of its eight entries use the same
    /// resolved ids as allowedHtmlTags, and two are additional.
    /// </summary>
    private string[] allowedChildTags = new string[]
    {
        StringResolver.ResolveString(-1195647001), StringResolver.ResolveString(-1195647217), StringResolver.ResolveString(-1195646989),
        StringResolver.ResolveString(-1195647655), StringResolver.ResolveString(-1195647666), StringResolver.ResolveString(-1195647228),
        StringResolver.ResolveString(-1195647203), StringResolver.ResolveString(-1195646997)
    };

    /// <summary>
    /// Built once, when the instance is created, so the embedded timestamp is the construction time
    /// and not the export time. The header also embeds AppConfig.ReleaseFileName.
    /// </summary>
    private string documentHeader = StringResolver.ResolveString(-1195647696) + LineBreak
        + StringResolver.ResolveString(-1195647737) + AppConfig.ReleaseFileName + StringResolver.ResolveString(-1195647517) + LineBreak
        + StringResolver.ResolveString(-1195647532) + DateTime.Now.ToString(StringResolver.ResolveString(-1195647543))
        + StringResolver.ResolveString(-1195647517) + LineBreak;

    /// <summary>
    /// A fixed block of lines that ExportReport writes after the header and before the namespace
    /// declarations.
    /// </summary>
    private string documentPreamble = StringResolver.ResolveString(-1195647582) + LineBreak
        + StringResolver.ResolveString(-1195654555) + LineBreak
        + StringResolver.ResolveString(-1195654602) + LineBreak
        + StringResolver.ResolveString(-1195654647) + LineBreak
        + StringResolver.ResolveString(-1195654462) + LineBreak
        + StringResolver.ResolveString(-1195654503) + LineBreak
        + StringResolver.ResolveString(-1195654316) + LineBreak
        + StringResolver.ResolveString(-1195654380) + LineBreak
        + StringResolver.ResolveString(-1195654188) + LineBreak
        + StringResolver.ResolveString(-1195654237) + LineBreak
        + StringResolver.ResolveString(-1195655045) + LineBreak
        + StringResolver.ResolveString(-1195655110) + LineBreak;

    /// <summary>
    /// Leaves every table without columns. LoadTaxonomy must be called before the getters or
    /// ExportReport return anything useful.
    /// </summary>
    public TaxonomyLoader()
    {
    }

    /// <summary>
    /// Loads straight away, so any exception from reading the schema set or its linked files
    /// propagates out of the constructor.
    /// </summary>
    public TaxonomyLoader(string schemaPath)
    {
        LoadTaxonomy(schemaPath);
    }

    /// <summary>
    /// The table getters return the live field, not a copy. Because LoadTaxonomy assigns new
    /// tables, a reference taken before a reload keeps pointing at the old data.
    /// </summary>
    public DataTable GetElementTable()
    {
        return ElementTable;
    }

    public DataTable GetLabelTable()
    {
        return LabelTable;
    }

    public DataTable GetSchemaFileTable()
    {
        return SchemaFileTable;
    }

    public DataTable GetFactTable()
    {
        return FactTable;
    }

    public DataTable GetFactIndexTable()
    {
        return FactIndexTable;
    }

    public DataTable GetDimensionTable()
    {
        return DimensionTable;
    }

    public DataTable GetSimpleTypeTable()
    {
        return SimpleTypeTable;
    }

    public DataTable GetRelationTable()
    {
        return RelationTable;
    }

    public DataTable GetLinkTable()
    {
        return LinkTable;
    }

    public bool GetShowDetails()
    {
        return showDetails;
    }

    public void SetShowDetails(bool e)
    {
        showDetails = e;
    }

    /// <summary>
    /// Replaces all nine tables with new ones and declares their columns, taking the column names
    /// from StringResolver. Many resolved ids recur across ElementTable, FactTable, FactIndexTable
    /// and DimensionTable, so the same column name carries the same element data in each.
    /// CopyElementAttributes, BuildRelations and the target role pass rely on that shared naming.
    /// </summary>
    private void DefineTables()
    {
        SchemaFileTable = new DataTable();
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195654916));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195654941));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195654957));
        // The integer column that LoadTaxonomy sets to 1000 on every schema row.
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195703840), typeof(int));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195654975));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195654988));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195655007));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195655021));
        SchemaFileTable.Columns.Add(StringResolver.ResolveString(-1195655038));

        // One row per named complex type that has a simple content restriction, keyed by type
        // name. This table is not put in load mode, so a second type with the same name in any
        // loaded schema makes Rows.Add throw at once.
        SimpleTypeTable = new DataTable();
        SimpleTypeTable.Columns.Add(StringResolver.ResolveString(-1195674004));
        SimpleTypeTable.Columns.Add(StringResolver.ResolveString(-1195654787));
        SimpleTypeTable.Columns.Add(StringResolver.ResolveString(-1195673877));
        SimpleTypeTable.Columns.Add(StringResolver.ResolveString(-1195654816));
        SimpleTypeTable.Columns.Add(StringResolver.ResolveString(-1195654825), typeof(bool));
        SimpleTypeTable.Columns.Add(StringResolver.ResolveString(-1195654843));
        SimpleTypeTable.PrimaryKey = new DataColumn[] { SimpleTypeTable.Columns[StringResolver.ResolveString(-1195674004)] };

        // Keyed by element id. While LoadTaxonomy holds this table in load mode, the key check is
        // deferred until EndLoadData.
        ElementTable = new DataTable();
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195685980));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195682961));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195654837));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195654853));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195688133), typeof(bool));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195675212), typeof(bool));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195674004));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195702713));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195688139));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195688152));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195654872), typeof(double));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195654888), typeof(double));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195688165), typeof(bool));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195702677));
        ElementTable.Columns.Add(StringResolver.ResolveString(-1195675608));
        ElementTable.PrimaryKey = new DataColumn[] { ElementTable.Columns[StringResolver.ResolveString(-1195685980)] };

        LabelTable = new DataTable();
        LabelTable.Columns.Add(StringResolver.ResolveString(-1195685980));
        LabelTable.Columns.Add(StringResolver.ResolveString(-1195688917));

        // Its key is the composite column that AddLabel fills with label role, path separator and
        // element id.
        LinkTable = new DataTable();
        LinkTable.Columns.Add(StringResolver.ResolveString(-1195686015));
        LinkTable.Columns.Add(StringResolver.ResolveString(-1195654904));
        LinkTable.Columns.Add(StringResolver.ResolveString(-1195654658));
        LinkTable.Columns.Add(StringResolver.ResolveString(-1195698428));
        LinkTable.Columns.Add(StringResolver.ResolveString(-1195686680));
        LinkTable.Columns.Add(StringResolver.ResolveString(-1195654686));
        LinkTable.PrimaryKey = new DataColumn[] { LinkTable.Columns[StringResolver.ResolveString(-1195654686)] };

        // Resetting the counter here makes FactTable ids restart at 1 on every load.
        factCounter = 0;
        // Role rows and presentation rows share this table. Role rows hold the role text in their
        // element column, while presentation rows hold an element id.
        FactTable = new DataTable();
        FactTable.Columns.Add(StringResolver.ResolveString(-1195690631), typeof(int));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195654716), typeof(int));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195684606));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195654709));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195682961));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195685980));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195674742));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195685930));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195698428));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195675298));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195686015));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195703840), typeof(double));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195654728), typeof(double));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195702713));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195675212), typeof(bool));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195675227), typeof(bool));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195688165), typeof(bool));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195702677));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195682996));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195674004));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195688139));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195688152));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195654872), typeof(double));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195654888), typeof(double));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195688133), typeof(bool));
        FactTable.Columns.Add(StringResolver.ResolveString(-1195671928));
        // The integer id key comes from factCounter. BuildRelations uses the same integer as the
        // RelationTable key.
        FactTable.PrimaryKey = new DataColumn[] { FactTable.Columns[StringResolver.ResolveString(-1195690631)] };

        // Same layout as FactTable, plus a double weight column and without FactTable's primary
        // item and target role columns.
        FactIndexTable = new DataTable();
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195690631), typeof(int));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195654716), typeof(int));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195684606));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195654709));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195682961));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195685980));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195674742));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195685930));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195698428));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195675298));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195686015));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195703840), typeof(double));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195654728), typeof(double));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195702713));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195671901), typeof(double));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195675212), typeof(bool));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195675227), typeof(bool));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195688165), typeof(bool));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195702677));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195674004));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195688139));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195688152));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195654872), typeof(double));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195654888), typeof(double));
        FactIndexTable.Columns.Add(StringResolver.ResolveString(-1195688133), typeof(bool));
        FactIndexTable.PrimaryKey = new DataColumn[] { FactIndexTable.Columns[StringResolver.ResolveString(-1195690631)] };

        dimensionCounter = 0;
        // Filled by AddDimensionRecord. Besides element data, each row holds the primary item, the
        // hypercube, the relation kind, a usable flag, and a flag that the hypercube pass in
        // LoadTaxonomy sets.
        DimensionTable = new DataTable();
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195690631), typeof(int));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195654716), typeof(int));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195684606));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195682961));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195685980));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195682996));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195684361));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195674742));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195685930));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195698428));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195675298));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195703840), typeof(double));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195654728), typeof(double));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195702713));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195654743));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195675212), typeof(bool));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195674004));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195688152));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195688133), typeof(bool));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195675608));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195654760), typeof(bool));
        DimensionTable.Columns.Add(StringResolver.ResolveString(-1195675418), typeof(bool));
        DimensionTable.PrimaryKey = new DataColumn[] { DimensionTable.Columns[StringResolver.ResolveString(-1195690631)] };

        // Keyed by the FactTable id of the linked fact. Its integer columns hold FactIndexTable
        // ids, synthetic ids, or the id of a parent fact.
        RelationTable = new DataTable();
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195702747), typeof(int));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195684606));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195686015));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195686680));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195671954), typeof(int));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195673245), typeof(int));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195702743), typeof(int));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195671901), typeof(double));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195675221), typeof(bool));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195675259), typeof(bool));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195702753), typeof(int));
        RelationTable.Columns.Add(StringResolver.ResolveString(-1195654769));
        RelationTable.PrimaryKey = new DataColumn[] { RelationTable.Columns[StringResolver.ResolveString(-1195702747)] };
    }

    /// <summary>
    /// Virtual, so a subclass can add steps. Calling it again replaces every table and the role
    /// hierarchy cache, but does not clear the dictionaries that ExportReport uses.
    /// </summary>
    public virtual void LoadTaxonomy(string schemaPath)
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();

        // Role hierarchies are cached by role URI alone, so a cache left from an earlier load
        // would supply hierarchies from another schema set.
        roleHierarchyCache = new Dictionary<string, string>();

        // This has to come before anything writes to the tables, because the field initializers
        // have no columns.
        DefineTables();

        // One resolver serves the schema reader, the schema set and every XmlDocument loaded
        // below. That way, references are mapped to the local files CreateResolver registers.
        LocalSchemaResolver resolver = CreateResolver();

        XmlReaderSettings readerSettings = new XmlReaderSettings();
        readerSettings.XmlResolver = resolver;

        XmlReader reader = XmlReader.Create(schemaPath, readerSettings);
        // OnValidation has an empty body, so problems reported through this handler do not stop
        // reading or compiling.
        XmlSchema rootSchema = XmlSchema.Read(reader, new ValidationEventHandler(OnValidation));
        reader.Close();

        XmlSchemaSet schemaSet = new XmlSchemaSet();
        schemaSet.XmlResolver = resolver;
        schemaSet.Add(rootSchema);
        schemaSet.ValidationEventHandler += new ValidationEventHandler(OnValidation);
        // Compiling pulls in the schemas reached from the root one, and Schemas() below returns
        // every schema in the set, not just the root.
        schemaSet.Compile();

        ICollection schemas = schemaSet.Schemas();

        // Load mode defers constraint checks and index upkeep on these four tables until
        // EndLoadData at the end. The other tables check their keys at each Rows.Add.
        ElementTable.BeginLoadData();
        LinkTable.BeginLoadData();
        FactTable.BeginLoadData();
        DimensionTable.BeginLoadData();

        // Tuple elements are collected across all schemas and handled after the loop, so that
        // member elements declared in any schema already have ElementTable rows by then.
        Dictionary<string, XmlSchemaElement> tupleElements = new Dictionary<string, XmlSchemaElement>();

        foreach (XmlSchema schema in schemas)
        {
            // A schema whose URI contains this resolved text is left out completely: it gets no
            // schema row, no linked files and no element rows.
            if (schema.SourceUri.Contains(StringResolver.ResolveString(-1195681482)))
                continue;

            DataRow schemaRow = SchemaFileTable.NewRow();
            schemaRow[StringResolver.ResolveString(-1195654916)] = schema.SourceUri;

            // The raw document is loaded only when the URI maps to an existing local file.
            // Otherwise schemaDoc stays empty, the XPath queries below find nothing, and the
            // schema contributes only its elements.
            string localPath = new Uri(schema.SourceUri).LocalPath;
            XmlDocument schemaDoc = new XmlDocument();
            schemaDoc.XmlResolver = resolver;
            if (File.Exists(localPath))
            {
                schemaDoc.Load(localPath);
            }

            // XmlSchema.Includes holds includes, imports and redefines alike. Each URI is wrapped
            // in the list delimiter on both sides, and IsIncludedBy searches for that wrapped
            // form, so a URI that is part of a longer one does not match.
            string includes = string.Empty;
            for (int i = 0; i < schema.Includes.Count; i++)
            {
                XmlSchema included = ((XmlSchemaExternal)schema.Includes[i]).Schema;
                if (included != null && !included.SourceUri.Contains(StringResolver.ResolveString(-1195681482)))
                {
                    includes = includes + StringResolver.ResolveString(-1195674890) + included.SourceUri + StringResolver.ResolveString(-1195674890);
                }
            }

            XmlNamespaceManager nsManager = new XmlNamespaceManager(schemaDoc.NameTable);
            nsManager.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
            nsManager.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));

            // Each selected node needs both a role attribute and a location. The location is
            // resolved to a local path, and the lowercased role text decides which of five columns
            // receives the path.
            XmlNodeList linkbaseRefs = schemaDoc.SelectNodes(StringResolver.ResolveString(-1195653604), nsManager);
            if (linkbaseRefs != null)
            {
                for (int j = 0; j < linkbaseRefs.Count; j++)
                {
                    XmlNode linkbaseRef = linkbaseRefs[j];
                    if (GetAttributeValue(linkbaseRef, StringResolver.ResolveString(-1195653422)) != string.Empty && GetAttributeValue(linkbaseRef, StringResolver.ResolveString(-1195653427)) != string.Empty)
                    {
                        string linkRole = GetAttributeValue(linkbaseRef, StringResolver.ResolveString(-1195653422)).ToLower();
                        // Resolving against the schema's own URI means relative locations are read
                        // from the schema's folder, wherever that folder is.
                        string linkbasePath = new Uri(new Uri(schema.SourceUri), GetAttributeValue(linkbaseRef, StringResolver.ResolveString(-1195653427))).LocalPath;
                        // The else-if order matters: a role that contains several of the tested
                        // strings goes to the first column that matches.
                        if (linkRole.Contains(StringResolver.ResolveString(-1195653444)))
                        {
                            // Each path is appended after a separator, which leaves a leading one.
                            // The Trim(' ', ',') calls further down remove it, and the file loop
                            // later splits these columns on commas.
                            schemaRow[StringResolver.ResolveString(-1195654988)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195654988)]) + StringResolver.ResolveString(-1195681293) + linkbasePath;
                        }
                        else if (linkRole.Contains(StringResolver.ResolveString(-1195653463)))
                        {
                            schemaRow[StringResolver.ResolveString(-1195655007)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195655007)]) + StringResolver.ResolveString(-1195681293) + linkbasePath;
                        }
                        else if (linkRole.Contains(StringResolver.ResolveString(-1195653477)))
                        {
                            schemaRow[StringResolver.ResolveString(-1195654975)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195654975)]) + StringResolver.ResolveString(-1195681293) + linkbasePath;
                        }
                        else if (linkRole.Contains(StringResolver.ResolveString(-1195653489)))
                        {
                            schemaRow[StringResolver.ResolveString(-1195655021)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195655021)]) + StringResolver.ResolveString(-1195681293) + linkbasePath;
                        }
                        else if (linkRole.Contains(StringResolver.ResolveString(-1195653250)))
                        {
                            schemaRow[StringResolver.ResolveString(-1195655038)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195655038)]) + StringResolver.ResolveString(-1195681293) + linkbasePath;
                        }
                    }
                }
            }

            // Each selected node that has both attributes becomes a role row in FactTable and a
            // matching row in FactIndexTable. Roles declared in the schema therefore exist before
            // AddRoleFact and AddRoleFactIndex check for them.
            XmlNodeList roleTypes = schemaDoc.SelectNodes(StringResolver.ResolveString(-1195653266), nsManager);
            if (roleTypes != null)
            {
                for (int j = 0; j < roleTypes.Count; j++)
                {
                    XmlNode roleType = roleTypes[j];
                    if (GetAttributeValue(roleType, StringResolver.ResolveString(-1195672600)) != string.Empty && GetAttributeValue(roleType, StringResolver.ResolveString(-1195653362)) != string.Empty)
                    {
                        DataRow roleRow = FactTable.NewRow();
                        roleRow[StringResolver.ResolveString(-1195684606)] = GetAttributeValue(roleType, StringResolver.ResolveString(-1195653362));
                        roleRow[StringResolver.ResolveString(-1195685980)] = GetAttributeValue(roleType, StringResolver.ResolveString(-1195672600));
                        // The key column copies the role text. For a root presentation node,
                        // BuildRelations looks up the bare role as a path and finds this row's
                        // FactIndexTable twin.
                        roleRow[StringResolver.ResolveString(-1195674742)] = roleRow[StringResolver.ResolveString(-1195684606)];
                        // When the definition child is present, its text becomes the row's label;
                        // otherwise the role text is used. The column set just below copies
                        // whichever was chosen.
                        XmlNode definition = roleType.SelectSingleNode(StringResolver.ResolveString(-1195653124), nsManager);
                        if (definition != null)
                            roleRow[StringResolver.ResolveString(-1195685930)] = definition.InnerText;
                        else
                            roleRow[StringResolver.ResolveString(-1195685930)] = roleRow[StringResolver.ResolveString(-1195684606)];
                        roleRow[StringResolver.ResolveString(-1195654709)] = roleRow[StringResolver.ResolveString(-1195685930)];
                        // This column receives the resolved string that also names the role
                        // column. AddRoleFact and AddRoleFactIndex write the same value.
                        roleRow[StringResolver.ResolveString(-1195702713)] = StringResolver.ResolveString(-1195684606);
                        roleRow[StringResolver.ResolveString(-1195703840)] = 0;
                        // The value 1 is stored as true in this boolean column.
                        roleRow[StringResolver.ResolveString(-1195675212)] = 1;
                        // Pre-increment, so the first role row after DefineTables gets id 1.
                        roleRow[StringResolver.ResolveString(-1195690631)] = ++factCounter;
                        FactTable.Rows.Add(roleRow);

                        roleRow = FactIndexTable.NewRow();
                        roleRow[StringResolver.ResolveString(-1195684606)] = GetAttributeValue(roleType, StringResolver.ResolveString(-1195653362));
                        roleRow[StringResolver.ResolveString(-1195685980)] = GetAttributeValue(roleType, StringResolver.ResolveString(-1195672600));
                        roleRow[StringResolver.ResolveString(-1195674742)] = roleRow[StringResolver.ResolveString(-1195684606)];
                        definition = roleType.SelectSingleNode(StringResolver.ResolveString(-1195653124), nsManager);
                        if (definition != null)
                            roleRow[StringResolver.ResolveString(-1195685930)] = definition.InnerText;
                        else
                            roleRow[StringResolver.ResolveString(-1195685930)] = roleRow[StringResolver.ResolveString(-1195684606)];
                        roleRow[StringResolver.ResolveString(-1195654709)] = roleRow[StringResolver.ResolveString(-1195685930)];
                        roleRow[StringResolver.ResolveString(-1195702713)] = StringResolver.ResolveString(-1195684606);
                        roleRow[StringResolver.ResolveString(-1195703840)] = 0;
                        roleRow[StringResolver.ResolveString(-1195675212)] = 1;
                        // Uses the separate factIndexCounter, so the FactTable and FactIndexTable
                        // ids of the same role need not be equal.
                        roleRow[StringResolver.ResolveString(-1195690631)] = ++factIndexCounter;
                        FactIndexTable.Rows.Add(roleRow);
                    }
                }
            }

            // BuildNamespaceDeclarations later writes one declaration per schema row from this
            // column.
            schemaRow[StringResolver.ResolveString(-1195654941)] = schema.TargetNamespace;
            // Removes the leading and trailing commas and spaces left by the appends above. The
            // fifth list column is not trimmed here, but the reference loop trims each entry and
            // skips empty ones.
            schemaRow[StringResolver.ResolveString(-1195654988)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195654988)]).Trim(' ', ',');
            schemaRow[StringResolver.ResolveString(-1195655007)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195655007)]).Trim(' ', ',');
            schemaRow[StringResolver.ResolveString(-1195654975)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195654975)]).Trim(' ', ',');
            schemaRow[StringResolver.ResolveString(-1195655021)] = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195655021)]).Trim(' ', ',');
            schemaRow[StringResolver.ResolveString(-1195654957)] = includes;
            schemaRow[StringResolver.ResolveString(-1195703840)] = 1000;
            SchemaFileTable.Rows.Add(schemaRow);

            // Only named complex types with a simple content restriction are recorded. Simple
            // types declared on their own are not read here.
            foreach (XmlSchemaObject item in schema.Items)
            {
                if (item is XmlSchemaComplexType)
                {
                    XmlSchemaComplexType complexType = (XmlSchemaComplexType)item;
                    XmlSchemaSimpleContent simpleContent = complexType.ContentModel as XmlSchemaSimpleContent;
                    if (simpleContent != null)
                    {
                        XmlSchemaSimpleContentRestriction restriction = simpleContent.Content as XmlSchemaSimpleContentRestriction;
                        if (restriction != null)
                        {
                            DataRow typeRow = SimpleTypeTable.NewRow();
                            typeRow[StringResolver.ResolveString(-1195674004)] = complexType.Name;
                            typeRow[StringResolver.ResolveString(-1195673877)] = restriction.BaseTypeName;
                            string enumeration = string.Empty;

                            // Enumeration values are joined in facet order. For length and pattern
                            // facets, a later facet overwrites an earlier one.
                            foreach (XmlSchemaObject facet in restriction.Facets)
                            {
                                if (facet is XmlSchemaEnumerationFacet)
                                {
                                    enumeration = enumeration + ((XmlSchemaEnumerationFacet)facet).Value + StringResolver.ResolveString(-1195673950);
                                }
                                else if (facet is XmlSchemaLengthFacet)
                                {
                                    typeRow[StringResolver.ResolveString(-1195654825)] = ((XmlSchemaLengthFacet)facet).IsFixed;
                                    typeRow[StringResolver.ResolveString(-1195654816)] = ValueConverter.ToInteger(((XmlSchemaLengthFacet)facet).Value);
                                }
                                else if (facet is XmlSchemaPatternFacet)
                                {
                                    typeRow[StringResolver.ResolveString(-1195654843)] = ((XmlSchemaPatternFacet)facet).Value;
                                }
                            }
                            // Leading and trailing '$' and space characters are trimmed from the
                            // joined list. A type with no enumerations gets an empty string.
                            typeRow[StringResolver.ResolveString(-1195654787)] = enumeration.Trim('$', ' ');
                            SimpleTypeTable.Rows.Add(typeRow);
                        }
                    }
                }
            }

            // Each global element becomes one row, keyed by its id attribute. The row holds the
            // element's name, namespace, the local path of its schema file, nillable and abstract
            // flags, and its type name.
            foreach (XmlSchemaElement element in schema.Elements.Values)
            {
                DataRow elementRow = ElementTable.NewRow();

                elementRow[StringResolver.ResolveString(-1195682961)] = element.Name;
                elementRow[StringResolver.ResolveString(-1195685980)] = element.Id;
                elementRow[StringResolver.ResolveString(-1195654853)] = localPath;
                elementRow[StringResolver.ResolveString(-1195654837)] = element.QualifiedName.Namespace;
                elementRow[StringResolver.ResolveString(-1195688133)] = element.IsNillable;
                elementRow[StringResolver.ResolveString(-1195675212)] = element.IsAbstract;
                elementRow[StringResolver.ResolveString(-1195674004)] = element.SchemaTypeName.Name;

                // Elements whose id is listed in CodeLists.UnitElements get a fixed type name
                // instead of their declared one. The last step of LoadTaxonomy makes sure
                // SimpleTypeTable has a row for that name.
                if (Array.IndexOf(CodeLists.UnitElements, element.Id) > -1)
                {
                    elementRow[StringResolver.ResolveString(-1195674004)] = StringResolver.ResolveString(-1195673915);
                }

                elementRow[StringResolver.ResolveString(-1195702713)] = element.SubstitutionGroup.Name;
                // MinOccurs is stored as text into a double column. MaxOccurs is capped at 9999,
                // so maxOccurs="unbounded", which the schema object model reports as
                // decimal.MaxValue, is stored as 9999.
                elementRow[StringResolver.ResolveString(-1195654872)] = element.MinOccurs.ToString();
                elementRow[StringResolver.ResolveString(-1195654888)] = element.MaxOccurs > 9999m ? 9999m : element.MaxOccurs;

                // Elements in the resolved tuple substitution group are kept for the member pass
                // after the loop. CopyElementAttributes uses the same comparison to set a fact's
                // tuple flag.
                if (element.SubstitutionGroup.Name == StringResolver.ResolveString(-1195695246))
                {
                    tupleElements[element.Id] = element;

                    XmlSchemaComplexType elementType = element.ElementSchemaType as XmlSchemaComplexType;
                    if (elementType != null && elementType.ContentTypeParticle != null)
                    {
                        XmlSchemaSequence sequence = elementType.ContentTypeParticle as XmlSchemaSequence;
                        if (sequence != null)
                        {
                            // For a tuple, the bounds of its content sequence replace the
                            // element's own bounds, with the same 9999 cap.
                            elementRow[StringResolver.ResolveString(-1195654872)] = sequence.MinOccurs.ToString();
                            elementRow[StringResolver.ResolveString(-1195654888)] = sequence.MaxOccurs > 9999m ? 9999m : sequence.MaxOccurs;
                        }
                    }
                }

                // UnhandledAttributes holds the attributes the schema object model does not
                // recognise, compared here by their full qualified name. Three names are copied
                // into element columns.
                if (element.UnhandledAttributes != null)
                {
                    for (int k = 0; k < element.UnhandledAttributes.Length; k++)
                    {
                        string attributeName = element.UnhandledAttributes[k].Name;
                        if (attributeName == StringResolver.ResolveString(-1195653142))
                        {
                            elementRow[StringResolver.ResolveString(-1195688139)] = element.UnhandledAttributes[k].Value;
                        }
                        else if (attributeName == StringResolver.ResolveString(-1195653178))
                        {
                            elementRow[StringResolver.ResolveString(-1195688152)] = element.UnhandledAttributes[k].Value;
                        }
                        else if (attributeName == StringResolver.ResolveString(-1195653185))
                        {
                            // Leading and trailing '#' and spaces are removed. If the marker
                            // string occurs, only the text after its first occurrence is kept,
                            // which is the same cut StripNamespacePrefix makes.
                            elementRow[StringResolver.ResolveString(-1195675608)] = ValueConverter.ToText(element.UnhandledAttributes[k].Value).Trim('#', ' ');
                            if (ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195675608)]).Contains(StringResolver.ResolveString(-1195674818)))
                            {
                                elementRow[StringResolver.ResolveString(-1195675608)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195675608)]).Substring(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195675608)]).IndexOf(StringResolver.ResolveString(-1195674818)) + 1);
                            }
                        }
                    }
                }

                ElementTable.Rows.Add(elementRow);
            }
        }

        // For each tuple's sequence, the ElementTable row of every member given by reference is
        // updated: bounds from the member particle, the member flag set, and the tuple's id
        // appended to a list column.
        foreach (string tupleId in tupleElements.Keys)
        {
            XmlSchemaElement tuple = tupleElements[tupleId];

            if (tuple.ElementSchemaType is XmlSchemaComplexType)
            {
                XmlSchemaComplexType tupleType = tuple.ElementSchemaType as XmlSchemaComplexType;
                if (tupleType != null && tupleType.ContentTypeParticle != null)
                {
                    XmlSchemaSequence sequence = tupleType.ContentTypeParticle as XmlSchemaSequence;
                    if (sequence != null && sequence.Items != null)
                    {
                        foreach (XmlSchemaObject member in sequence.Items)
                        {
                            XmlSchemaElement memberElement = member as XmlSchemaElement;
                            if (memberElement != null)
                            {
                                // The filter matches on namespace and local name, both passed
                                // through SqlEscaper so that quotes in names do not break the
                                // expression. A reference that matches no row is skipped.
                                DataRow memberRow = FindFirstRow(ElementTable, StringResolver.ResolveString(-1195653229) + SqlEscaper.Escape(memberElement.RefName.Namespace) + StringResolver.ResolveString(-1195653235) + SqlEscaper.Escape(memberElement.RefName.Name) + StringResolver.ResolveString(-1195674986));
                                if (memberRow != null)
                                {
                                    memberRow[StringResolver.ResolveString(-1195654872)] = memberElement.MinOccurs.ToString();
                                    memberRow[StringResolver.ResolveString(-1195654888)] = memberElement.MaxOccurs > 9999m ? 9999m : memberElement.MaxOccurs;
                                    memberRow[StringResolver.ResolveString(-1195688165)] = true;
                                    // An element used in two tuples ends up with both ids in this
                                    // list. CopyElementAttributes later chooses one of them for
                                    // each fact path.
                                    memberRow[StringResolver.ResolveString(-1195702677)] = (ValueConverter.ToText(memberRow[StringResolver.ResolveString(-1195702677)]) + StringResolver.ResolveString(-1195681293) + tuple.Id).Trim(',');
                                }
                            }
                        }
                    }
                }
            }
        }

        // Label text is copied into fact rows when they are created, and each schema's files are
        // read in one pass. A schema's included and imported schemas therefore have to be
        // processed before it, and OrderSchemaFiles sets the DefaultView order that the loop below
        // follows.
        OrderSchemaFiles(SchemaFileTable);

        // FindRows needs a sorted view. These two views serve the target role pass that runs after
        // the definition files.
        DataView elementView = new DataView(ElementTable);
        elementView.Sort = StringResolver.ResolveString(-1195654041);

        DataView factView = new DataView(FactTable);
        factView.Sort = StringResolver.ResolveString(-1195672600);

        // Iterates DefaultView, not Rows, so the order set by OrderSchemaFiles applies. Within
        // each schema, the five kinds of file are read in a fixed order: labels, presentation,
        // calculation, definition, then references.
        for (int i = 0; i < SchemaFileTable.DefaultView.Count; i++)
        {
            string[] labelFiles = ValueConverter.ToText(SchemaFileTable.DefaultView[i][StringResolver.ResolveString(-1195654975)]).Split(',');
            string[] presentationFiles = ValueConverter.ToText(SchemaFileTable.DefaultView[i][StringResolver.ResolveString(-1195654988)]).Split(',');
            string[] calculationFiles = ValueConverter.ToText(SchemaFileTable.DefaultView[i][StringResolver.ResolveString(-1195655007)]).Split(',');
            string[] definitionFiles = ValueConverter.ToText(SchemaFileTable.DefaultView[i][StringResolver.ResolveString(-1195655021)]).Split(',');
            string[] referenceFiles = ValueConverter.ToText(SchemaFileTable.DefaultView[i][StringResolver.ResolveString(-1195655038)]).Split(',');

            // labels
            for (int n = 0; n < labelFiles.Length; n++)
            {
                // A fresh resource map is made for each listed label file and shared by every
                // label link in that file. A later link that reuses a label value therefore
                // replaces the earlier node.
                Dictionary<string, XmlNode> resources = new Dictionary<string, XmlNode>();
                labelFiles[n] = labelFiles[n].Trim();

                // Empty entries and files that do not exist are skipped without any message.
                if (labelFiles[n] != string.Empty && File.Exists(labelFiles[n]))
                {
                    XmlDocument labelDoc = new XmlDocument();
                    labelDoc.XmlResolver = resolver;
                    labelDoc.Load(labelFiles[n]);
                    XmlNamespaceManager labelNs = new XmlNamespaceManager(labelDoc.NameTable);
                    labelNs.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
                    labelNs.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));
                    labelNs.AddNamespace(StringResolver.ResolveString(-1195654063), StringResolver.ResolveString(-1195654075));

                    XmlNodeList labelLinks = labelDoc.SelectNodes(StringResolver.ResolveString(-1195654106), labelNs);
                    for (int j = 0; j < labelLinks.Count; j++)
                    {
                        XmlNode labelLink = labelLinks[j];
                        XmlNodeList locators = labelLink.SelectNodes(StringResolver.ResolveString(-1195654142), labelNs);
                        XmlNodeList labels = labelLink.SelectNodes(StringResolver.ResolveString(-1195653889), labelNs);
                        XmlNodeList arcs = labelLink.SelectNodes(StringResolver.ResolveString(-1195653906), labelNs);

                        // Locators and label resources go into one map keyed by the same
                        // attribute, so a label whose key equals a locator's key replaces that
                        // locator.
                        for (int c = 0; c < locators.Count; c++)
                        {
                            XmlNode locator = locators[c];
                            resources[GetAttributeValue(locator, StringResolver.ResolveString(-1195653948))] = locator;
                        }
                        for (int d = 0; d < labels.Count; d++)
                        {
                            XmlNode label = labels[d];
                            resources[GetAttributeValue(label, StringResolver.ResolveString(-1195653948))] = label;
                        }
                        // An arc is accepted in either direction as long as both of its ends are
                        // known. The endings of the node names decide which end is the label and
                        // which is the locator.
                        for (int a = 0; a < arcs.Count; a++)
                        {
                            XmlNode arc = arcs[a];
                            XmlNode toNode = null;
                            XmlNode fromNode = null;
                            resources.TryGetValue(GetAttributeValue(arc, StringResolver.ResolveString(-1195653962)), out toNode);
                            resources.TryGetValue(GetAttributeValue(arc, StringResolver.ResolveString(-1195653977)), out fromNode);
                            if (toNode != null && fromNode != null)
                            {
                                // Both name tests must pass, so an arc between two locators, or
                                // between two labels, adds nothing.
                                if (toNode.Name.EndsWith(StringResolver.ResolveString(-1195653477)) && fromNode.Name.EndsWith(StringResolver.ResolveString(-1195653994)))
                                {
                                    AddLabel(fromNode, toNode);
                                }
                                else if (fromNode.Name.EndsWith(StringResolver.ResolveString(-1195653477)) && toNode.Name.EndsWith(StringResolver.ResolveString(-1195653994)))
                                {
                                    // The same call with the ends swapped, so AddLabel receives
                                    // the locator first and the label second in both branches.
                                    AddLabel(toNode, fromNode);
                                }
                            }
                        }
                    }
                }
            }

            // presentation
            for (int n = 0; n < presentationFiles.Length; n++)
            {
                presentationFiles[n] = presentationFiles[n].Trim();

                if (presentationFiles[n] != string.Empty && File.Exists(presentationFiles[n]))
                {
                    XmlDocument presentationDoc = new XmlDocument();
                    presentationDoc.XmlResolver = resolver;
                    presentationDoc.Load(presentationFiles[n]);
                    XmlNamespaceManager presentationNs = new XmlNamespaceManager(presentationDoc.NameTable);
                    presentationNs.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
                    presentationNs.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));
                    presentationNs.AddNamespace(StringResolver.ResolveString(-1195654063), StringResolver.ResolveString(-1195654075));

                    // Each presentation link that has a role adds one role row through
                    // AddRoleFact. It then adds one FactTable row per parent-child arc and one row
                    // per root.
                    XmlNodeList presentationLinks = presentationDoc.SelectNodes(StringResolver.ResolveString(-1195653992), presentationNs);
                    for (int s = 0; s < presentationLinks.Count; s++)
                    {
                        XmlNode presentationLink = presentationLinks[s];
                        string role = GetAttributeValue(presentationLink, StringResolver.ResolveString(-1195653422));
                        if (role != string.Empty)
                        {
                            AddRoleFact(role);
                            // locators maps a locator's label to its location. hasParent starts
                            // false for every locator and becomes true when an arc makes that
                            // locator a child.
                            Dictionary<string, string> locators = new Dictionary<string, string>();
                            Dictionary<string, bool> hasParent = new Dictionary<string, bool>();

                            XmlNodeList locatorNodes = presentationLink.SelectNodes(StringResolver.ResolveString(-1195653779), presentationNs);
                            for (int j = 0; j < locatorNodes.Count; j++)
                            {
                                locators[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653427));
                                hasParent[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = false;
                            }

                            XmlNodeList arcNodes = presentationLink.SelectNodes(StringResolver.ResolveString(-1195653806), presentationNs);
                            for (int j = 0; j < arcNodes.Count; j++)
                            {
                                XmlNode arc = arcNodes[j];
                                string arcRole = GetAttributeValue(arc, StringResolver.ResolveString(-1195653833));
                                string parent = string.Empty;
                                string child = string.Empty;

                                // With the first arc role the from end is the parent and the to
                                // end the child; the second arc role reverses them, so both forms
                                // produce the same parent-child rows.
                                if (arcRole.Contains(StringResolver.ResolveString(-1195653853)))
                                {
                                    parent = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                    child = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                    // Set even when the arc's locators could not be resolved, so
                                    // such a locator is not later treated as a root.
                                    hasParent[GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))] = true;
                                }
                                else if (arcRole.Contains(StringResolver.ResolveString(-1195653860)))
                                {
                                    parent = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                    child = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                    hasParent[GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))] = true;
                                }

                                // An arc that names an unknown locator, or whose location is
                                // emptied by the prefix cut, yields an empty name and adds no row.
                                if (parent != string.Empty && child != string.Empty)
                                {
                                    // The path is the role, the path separator and the parent
                                    // element id. BuildRelations later matches this path against
                                    // the parent's key column, which has the form role, separator,
                                    // element id.
                                    AddFactRecord(role, child, role + StringResolver.ResolveString(-1195682212) + parent, ValueConverter.ToDouble(GetAttributeValue(arc, StringResolver.ResolveString(-1195653668))), GetAttributeValue(arc, StringResolver.ResolveString(-1195653696)));
                                }
                            }

                            // Locators never reached as a child become root rows, with the bare
                            // role as path and order 0. Roots are added after all arc rows of the
                            // link, so their ids are higher than their children's: for locators A,
                            // B and C with arcs A to B and A to C, B and C get ids first and A
                            // last.
                            foreach (string locatorLabel in hasParent.Keys)
                            {
                                if (!hasParent[locatorLabel])
                                {
                                    string root = StripNamespacePrefix(GetValueOrEmpty(locators, locatorLabel));
                                    if (root != string.Empty)
                                    {
                                        AddFactRecord(role, root, role, 0d, string.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // calculation
            for (int n = 0; n < calculationFiles.Length; n++)
            {
                // The same steps as the presentation pass, but writing into FactIndexTable and
                // reading each arc's weight from one more attribute. Roots get weight 1.
                calculationFiles[n] = calculationFiles[n].Trim();

                if (calculationFiles[n] != string.Empty && File.Exists(calculationFiles[n]))
                {
                    XmlDocument calculationDoc = new XmlDocument();
                    calculationDoc.XmlResolver = resolver;
                    calculationDoc.Load(calculationFiles[n]);
                    XmlNamespaceManager calculationNs = new XmlNamespaceManager(calculationDoc.NameTable);
                    calculationNs.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
                    calculationNs.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));
                    calculationNs.AddNamespace(StringResolver.ResolveString(-1195654063), StringResolver.ResolveString(-1195654075));

                    XmlNodeList calculationLinks = calculationDoc.SelectNodes(StringResolver.ResolveString(-1195653697), calculationNs);
                    for (int s = 0; s < calculationLinks.Count; s++)
                    {
                        XmlNode calculationLink = calculationLinks[s];
                        string role = GetAttributeValue(calculationLink, StringResolver.ResolveString(-1195653422));
                        if (role != string.Empty)
                        {
                            // Adds the role row to FactIndexTable once; later links with the same
                            // role reuse it.
                            AddRoleFactIndex(role);
                            Dictionary<string, string> locators = new Dictionary<string, string>();
                            Dictionary<string, bool> hasParent = new Dictionary<string, bool>();

                            XmlNodeList locatorNodes = calculationLink.SelectNodes(StringResolver.ResolveString(-1195653779), calculationNs);
                            for (int j = 0; j < locatorNodes.Count; j++)
                            {
                                locators[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653427));
                                hasParent[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = false;
                            }

                            XmlNodeList arcNodes = calculationLink.SelectNodes(StringResolver.ResolveString(-1195653759), calculationNs);
                            for (int j = 0; j < arcNodes.Count; j++)
                            {
                                XmlNode arc = arcNodes[j];
                                string arcRole = GetAttributeValue(arc, StringResolver.ResolveString(-1195653833));
                                string parent = string.Empty;
                                string child = string.Empty;

                                if (arcRole.Contains(StringResolver.ResolveString(-1195652485)))
                                {
                                    parent = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                    child = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                    hasParent[GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))] = true;
                                }
                                else if (arcRole.Contains(StringResolver.ResolveString(-1195652522)))
                                {
                                    parent = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                    child = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                    hasParent[GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))] = true;
                                }

                                if (parent != string.Empty && child != string.Empty)
                                {
                                    AddFactIndexRecord(role, child, role + StringResolver.ResolveString(-1195682212) + parent, ValueConverter.ToDouble(GetAttributeValue(arc, StringResolver.ResolveString(-1195653668))), ValueConverter.ToDouble(GetAttributeValue(arc, StringResolver.ResolveString(-1195652593))), GetAttributeValue(arc, StringResolver.ResolveString(-1195653696)));
                                }
                            }

                            foreach (string locatorLabel in hasParent.Keys)
                            {
                                if (!hasParent[locatorLabel])
                                {
                                    string root = StripNamespacePrefix(GetValueOrEmpty(locators, locatorLabel));
                                    if (root != string.Empty)
                                    {
                                        AddFactIndexRecord(role, root, role, 0d, 1d, string.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // definition
            XmlNode hypercubeLink = null;
            // hypercubeLink, pendingArcs and targetRoles live for one schema. An arc whose target
            // role cannot be found in its own file is retried against each later definition file
            // of the same schema.
            List<XmlNode> pendingArcs = new List<XmlNode>();
            // targetRoles maps an arc's from label to the hierarchies found for it, each appended
            // after the list delimiter. The pass after the definition loop applies them to
            // FactTable.
            Dictionary<string, string> targetRoles = new Dictionary<string, string>();
            for (int n = 0; n < definitionFiles.Length; n++)
            {
                definitionFiles[n] = definitionFiles[n].Trim();

                if (definitionFiles[n] != string.Empty && File.Exists(definitionFiles[n]))
                {
                    XmlDocument definitionDoc = new XmlDocument();
                    definitionDoc.XmlResolver = resolver;
                    definitionDoc.Load(definitionFiles[n]);
                    XmlNamespaceManager definitionNs = new XmlNamespaceManager(definitionDoc.NameTable);
                    definitionNs.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
                    definitionNs.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));
                    definitionNs.AddNamespace(StringResolver.ResolveString(-1195654063), StringResolver.ResolveString(-1195654075));
                    definitionNs.AddNamespace(StringResolver.ResolveString(-1195652366), StringResolver.ResolveString(-1195652383));

                    // Walks backwards so that RemoveAt does not shift entries that have not been
                    // visited yet.
                    for (int k = pendingArcs.Count - 1; k >= 0; k--)
                    {
                        // Each pending arc is looked up in the newly loaded document. A successful
                        // lookup moves the arc's hierarchy into targetRoles and removes the arc
                        // from the pending list.
                        string hierarchy = GetRoleHierarchy(GetAttributeValue(pendingArcs[k], StringResolver.ResolveString(-1195652419)), definitionDoc, definitionNs);
                        if (hierarchy != string.Empty)
                        {
                            targetRoles[GetAttributeValue(pendingArcs[k], StringResolver.ResolveString(-1195653977))] = GetValueOrEmpty(targetRoles, GetAttributeValue(pendingArcs[k], StringResolver.ResolveString(-1195653977))) + StringResolver.ResolveString(-1195674890) + hierarchy;
                            pendingArcs.RemoveAt(k);
                        }
                    }

                    XmlNodeList definitionLinks = definitionDoc.SelectNodes(StringResolver.ResolveString(-1195652472), definitionNs);
                    for (int s = 0; s < definitionLinks.Count; s++)
                    {
                        XmlNode definitionLink = definitionLinks[s];
                        string role = GetAttributeValue(definitionLink, StringResolver.ResolveString(-1195653422));
                        if (role == string.Empty)
                            continue;

                        // A link whose role contains this text is kept for the flag pass after the
                        // loop and is not read as a dimensional link. If several links match, the
                        // last one read is the one kept.
                        if (role.Contains(StringResolver.ResolveString(-1195652269)))
                        {
                            hypercubeLink = definitionLink;
                            continue;
                        }

                        Dictionary<string, string> locators = new Dictionary<string, string>();
                        Dictionary<string, string> domainMembers = new Dictionary<string, string>();
                        // memberRoles maps a locator label to the hierarchies of the target roles
                        // that reach it, pushed down to every locator below the starting one.
                        Dictionary<string, string> memberRoles = new Dictionary<string, string>();

                        XmlNodeList locatorNodes = definitionLink.SelectNodes(StringResolver.ResolveString(-1195653779), definitionNs);
                        for (int j = 0; j < locatorNodes.Count; j++)
                        {
                            locators[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653427));
                        }

                        XmlNodeList targetRoleArcs = definitionLink.SelectNodes(StringResolver.ResolveString(-1195652273), definitionNs);
                        for (int j = 0; j < targetRoleArcs.Count; j++)
                        {
                            // GetRoleHierarchy looks for the target role in the same document. An
                            // empty answer defers the arc to pendingArcs.
                            string hierarchy = GetRoleHierarchy(GetAttributeValue(targetRoleArcs[j], StringResolver.ResolveString(-1195652419)), definitionDoc, definitionNs);
                            if (hierarchy == string.Empty)
                            {
                                pendingArcs.Add(targetRoleArcs[j]);
                            }
                            else
                            {
                                memberRoles[GetAttributeValue(targetRoleArcs[j], StringResolver.ResolveString(-1195653977))] = GetValueOrEmpty(memberRoles, GetAttributeValue(targetRoleArcs[j], StringResolver.ResolveString(-1195653977))) + StringResolver.ResolveString(-1195674890) + hierarchy;
                                // Pushes the same hierarchy to every locator reachable from the
                                // arc's from label, so members further down inherit it.
                                PropagateMemberRoles(definitionNs, definitionLink, ref memberRoles, GetAttributeValue(targetRoleArcs[j], StringResolver.ResolveString(-1195653977)), hierarchy);
                            }
                        }

                        // A link with no arcs of this kind has no primary item and contributes no
                        // dimension rows.
                        XmlNodeList allArcs = definitionLink.SelectNodes(StringResolver.ResolveString(-1195652172), definitionNs);
                        if (allArcs.Count <= 0)
                            continue;

                        // The primary item is the element at the from end of the first arc.
                        string primaryItem = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(allArcs[0], StringResolver.ResolveString(-1195653977))));
                        if (primaryItem == string.Empty)
                            continue;

                        // The query text is built around the primary item's locator label. If it
                        // finds no arc, the link is skipped.
                        XmlNodeList hypercubeArcs = definitionLink.SelectNodes(StringResolver.ResolveString(-1195653035) + GetAttributeValue(allArcs[0], StringResolver.ResolveString(-1195653977)) + StringResolver.ResolveString(-1195653072), definitionNs);
                        if (hypercubeArcs.Count <= 0)
                            continue;

                        // The hypercube name is taken from the locator named by the from attribute
                        // of the first matching arc.
                        string hypercube = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(hypercubeArcs[0], StringResolver.ResolveString(-1195653977))));
                        if (hypercube == string.Empty)
                            continue;

                        XmlNodeList definitionArcs = definitionLink.SelectNodes(StringResolver.ResolveString(-1195653061), definitionNs);
                        for (int t = 0; t < definitionArcs.Count; t++)
                        {
                            XmlNode arc = definitionArcs[t];
                            string arcRole = GetAttributeValue(arc, StringResolver.ResolveString(-1195653833));
                            string source = string.Empty;
                            string target = string.Empty;
                            string relation = string.Empty;
                            string targetRole = string.Empty;

                            // Four arc role tests set the relation kind. The first test checks the
                            // end of the arc role and the other three check anywhere in it. An arc
                            // that matches none leaves source and target empty and adds nothing.
                            if (arcRole.EndsWith(StringResolver.ResolveString(-1195653102)))
                            {
                                source = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                target = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                relation = StringResolver.ResolveString(-1195695207);
                            }
                            else if (arcRole.Contains(StringResolver.ResolveString(-1195653113)))
                            {
                                source = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                target = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                relation = StringResolver.ResolveString(-1195683037);
                            }
                            else if (arcRole.Contains(StringResolver.ResolveString(-1195652871)))
                            {
                                source = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                target = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                relation = StringResolver.ResolveString(-1195652906);
                            }
                            else if (arcRole.Contains(StringResolver.ResolveString(-1195652923)))
                            {
                                source = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                target = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                                relation = StringResolver.ResolveString(-1195652943);
                                // Only the fourth kind carries the target role hierarchies
                                // collected for the arc's to label.
                                targetRole = GetValueOrEmpty(memberRoles, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962)));
                            }

                            if (source != string.Empty && target != string.Empty)
                            {
                                // An arc is marked unusable only when this attribute equals one
                                // resolved value; a missing attribute leaves it usable.
                                bool usable = ValueConverter.ToText(GetAttributeValue(arc, StringResolver.ResolveString(-1195652748))) != StringResolver.ResolveString(-1195674064);
                                double order = ValueConverter.ToDouble(GetAttributeValue(arc, StringResolver.ResolveString(-1195653668)));
                                double weight = ValueConverter.ToDouble(GetAttributeValue(arc, StringResolver.ResolveString(-1195652768)));
                                // The path uses the same pattern as presentation rows: role, path
                                // separator, then the source element.
                                AddDimensionRecord(primaryItem, hypercube, role, target, role + StringResolver.ResolveString(-1195682212) + source, relation, order, weight, usable, domainMembers, targetRole);
                            }
                        }
                    }
                }
            }

            // Applies the hierarchies resolved from deferred arcs. Each key is looked up in
            // elementView, and every FactTable row for that element that already has a primary
            // item gets the hierarchy appended. This must follow the definition loop, because
            // AddDimensionRecord is what fills the primary item column.
            foreach (KeyValuePair<string, string> entry in targetRoles)
            {
                DataRowView[] elementRows = elementView.FindRows(entry.Key);
                if (elementRows.Length != 0)
                {
                    string elementKey = ValueConverter.ToText(elementRows[0][StringResolver.ResolveString(-1195672600)]);
                    DataRowView[] factRows = factView.FindRows(elementKey);
                    for (int h = 0; h < factRows.Length; h++)
                    {
                        if (!ValueConverter.IsBlank(factRows[h][StringResolver.ResolveString(-1195682996)]))
                        {
                            factRows[h][StringResolver.ResolveString(-1195671928)] = ValueConverter.ToText(factRows[h][StringResolver.ResolveString(-1195671928)]) + entry.Value;
                        }
                    }
                }
            }

            // Arcs of one kind in the remembered link set a flag on every DimensionTable row for
            // their target member. BuildDimensionContext leaves flagged members out of non-inline
            // contexts.
            if (hypercubeLink != null)
            {
                Dictionary<string, string> locators = new Dictionary<string, string>();
                XmlNamespaceManager hypercubeNs = new XmlNamespaceManager(hypercubeLink.OwnerDocument.NameTable);
                hypercubeNs.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
                hypercubeNs.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));
                hypercubeNs.AddNamespace(StringResolver.ResolveString(-1195654063), StringResolver.ResolveString(-1195654075));
                hypercubeNs.AddNamespace(StringResolver.ResolveString(-1195652366), StringResolver.ResolveString(-1195652383));

                XmlNodeList locatorNodes = hypercubeLink.SelectNodes(StringResolver.ResolveString(-1195653779), hypercubeNs);
                for (int j = 0; j < locatorNodes.Count; j++)
                {
                    locators[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653427));
                }

                XmlNodeList arcNodes = hypercubeLink.SelectNodes(StringResolver.ResolveString(-1195653061), hypercubeNs);
                for (int j = 0; j < arcNodes.Count; j++)
                {
                    XmlNode arc = arcNodes[j];
                    string arcRole = GetAttributeValue(arc, StringResolver.ResolveString(-1195653833));
                    if (arcRole.EndsWith(StringResolver.ResolveString(-1195652840)))
                    {
                        string member = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                        // The member is escaped before it goes into the filter, and rows for that
                        // member are flagged in every role.
                        foreach (DataRow dimensionRow in DimensionTable.Select(StringResolver.ResolveString(-1195652621) + SqlEscaper.Escape(member) + StringResolver.ResolveString(-1195652633)))
                        {
                            dimensionRow[StringResolver.ResolveString(-1195675418)] = true;
                        }
                    }
                }
            }

            // references
            for (int n = 0; n < referenceFiles.Length; n++)
            {
                // Reference files follow the same entry rules as the other file kinds: each entry
                // is trimmed, and empty or missing files are skipped.
                referenceFiles[n] = referenceFiles[n].Trim();

                if (referenceFiles[n] != string.Empty && File.Exists(referenceFiles[n]))
                {
                    XmlDocument referenceDoc = new XmlDocument();
                    referenceDoc.XmlResolver = resolver;
                    referenceDoc.Load(referenceFiles[n]);
                    XmlNamespaceManager referenceNs = new XmlNamespaceManager(referenceDoc.NameTable);
                    referenceNs.AddNamespace(StringResolver.ResolveString(-1195653520), StringResolver.ResolveString(-1195653510));
                    referenceNs.AddNamespace(StringResolver.ResolveString(-1195653565), StringResolver.ResolveString(-1195653580));
                    referenceNs.AddNamespace(StringResolver.ResolveString(-1195654063), StringResolver.ResolveString(-1195654075));

                    XmlNodeList referenceLinks = referenceDoc.SelectNodes(StringResolver.ResolveString(-1195652665), referenceNs);
                    for (int s = 0; s < referenceLinks.Count; s++)
                    {
                        XmlNode referenceLink = referenceLinks[s];
                        string role = GetAttributeValue(referenceLink, StringResolver.ResolveString(-1195653422));
                        if (role == string.Empty)
                            continue;

                        XmlNodeList locatorNodes = referenceLink.SelectNodes(StringResolver.ResolveString(-1195653779), referenceNs);
                        Dictionary<string, string> locators = new Dictionary<string, string>();
                        Dictionary<string, string> references = new Dictionary<string, string>();
                        for (int j = 0; j < locatorNodes.Count; j++)
                        {
                            locators[GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653948))] = GetAttributeValue(locatorNodes[j], StringResolver.ResolveString(-1195653427));
                        }

                        XmlNodeList referenceNodes = referenceLink.SelectNodes(StringResolver.ResolveString(-1195652689), referenceNs);
                        for (int j = 0; j < referenceNodes.Count; j++)
                        {
                            XmlNode referenceNode = referenceNodes[j];
                            string text = string.Empty;
                            for (int c = 0; c < referenceNode.ChildNodes.Count; c++)
                            {
                                XmlNode part = referenceNode.ChildNodes[c];
                                // Each child of a reference becomes one line: the child's name
                                // with a resolved part removed, a separator, its text, and
                                // LineBreak. The joined lines are trimmed and stored under the
                                // reference's label.
                                text = text + part.Name.Replace(StringResolver.ResolveString(-1195652710), string.Empty) + StringResolver.ResolveString(-1195652721) + part.InnerText + LineBreak;
                            }
                            references[GetAttributeValue(referenceNode, StringResolver.ResolveString(-1195653948))] = text.Trim();
                        }

                        XmlNodeList arcNodes = referenceLink.SelectNodes(StringResolver.ResolveString(-1195651471), referenceNs);
                        for (int j = 0; j < arcNodes.Count; j++)
                        {
                            XmlNode arc = arcNodes[j];
                            string arcRole = GetAttributeValue(arc, StringResolver.ResolveString(-1195653833));
                            // Arcs of the matching kind attach the reference text to the element
                            // at the from end of the arc.
                            if (arcRole.Contains(StringResolver.ResolveString(-1195651479)))
                            {
                                string reference = GetValueOrEmpty(references, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962)));
                                string elementId = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653977))));
                                if (elementId != string.Empty)
                                {
                                    // The row is given by position, element id first and text
                                    // second, matching LabelTable's two columns.
                                    LabelTable.Rows.Add(new object[] { elementId, reference });
                                }
                            }
                        }
                    }
                }
            }
        }

        // Leaving load mode rebuilds indexes and re-enables constraints, so a duplicate key added
        // during loading surfaces here as an exception.
        ElementTable.EndLoadData();
        LinkTable.EndLoadData();
        FactTable.EndLoadData();
        DimensionTable.EndLoadData();

        // IsLoaded is set before the fallback type row below is added.
        IsLoaded = true;

        stopWatch.Stop();

        // If no row matches this filter, a row is added for the type name given to unit elements,
        // with a fixed base type, so that lookups by that name find a row.
        if (SimpleTypeTable.Select(StringResolver.ResolveString(-1195651519)).Length <= 0)
        {
            DataRow typeRow = SimpleTypeTable.NewRow();
            typeRow[StringResolver.ResolveString(-1195674004)] = StringResolver.ResolveString(-1195673915);
            typeRow[StringResolver.ResolveString(-1195673877)] = StringResolver.ResolveString(-1195651540);
            SimpleTypeTable.Rows.Add(typeRow);
        }
    }

    /// <summary>
    /// Recursively appends hierarchy to every locator reachable from fromLabel, through the arcs a
    /// query built around fromLabel returns. For arcs A to B and B to C, a call for A updates B,
    /// and the nested call for B then updates C. A locator reached by two paths gets the hierarchy
    /// appended twice.
    /// </summary>
    private void PropagateMemberRoles(XmlNamespaceManager nsManager, XmlNode link, ref Dictionary<string, string> memberRoles, string fromLabel, string hierarchy)
    {
        // fromLabel is inserted into the query text unchanged.
        XmlNodeList arcs = link.SelectNodes(StringResolver.ResolveString(-1195651355) + fromLabel + StringResolver.ResolveString(-1195651390), nsManager);
        for (int i = 0; i < arcs.Count; i++)
        {
            memberRoles[GetAttributeValue(arcs[i], StringResolver.ResolveString(-1195653962))] = GetValueOrEmpty(memberRoles, GetAttributeValue(arcs[i], StringResolver.ResolveString(-1195653962))) + StringResolver.ResolveString(-1195674890) + hierarchy;
            PropagateMemberRoles(nsManager, link, ref memberRoles, GetAttributeValue(arcs[i], StringResolver.ResolveString(-1195653962)), hierarchy);
        }
    }

    /// <summary>
    /// Returns the dimensions and members of the first link whose role is roleUri. Each list is
    /// joined by the list delimiter, the two lists are separated by a resolved separator, and the
    /// whole result is wrapped in the list delimiter. A lookup that finds nothing returns empty and
    /// is not cached, so it can succeed against a later document.
    /// </summary>
    private string GetRoleHierarchy(string roleUri, XmlDocument doc, XmlNamespaceManager nsManager)
    {
        if (roleUri == string.Empty)
        {
            return string.Empty;
        }

        // Cached values are stored without the outer delimiters, so a cache hit adds them back to
        // match a fresh result. The cache key is the role alone, so a hierarchy found in one
        // document is reused for any other document.
        string cached = GetValueOrEmpty(roleHierarchyCache, roleUri);
        if (cached != string.Empty)
        {
            return StringResolver.ResolveString(-1195674890) + cached + StringResolver.ResolveString(-1195674890);
        }

        string members = string.Empty;
        string dimensions = string.Empty;

        XmlNodeList links = doc.SelectNodes(StringResolver.ResolveString(-1195651210) + roleUri + StringResolver.ResolveString(-1195653072), nsManager);
        // Only the first matching link is read.
        if (links.Count <= 0)
        {
            return string.Empty;
        }

        XmlNode link = links[0];
        Dictionary<string, string> locators = new Dictionary<string, string>();
        XmlNodeList locatorNodes = link.SelectNodes(StringResolver.ResolveString(-1195653779), nsManager);
        for (int i = 0; i < locatorNodes.Count; i++)
        {
            locators[GetAttributeValue(locatorNodes[i], StringResolver.ResolveString(-1195653948))] = GetAttributeValue(locatorNodes[i], StringResolver.ResolveString(-1195653427));
        }

        XmlNodeList arcs = link.SelectNodes(StringResolver.ResolveString(-1195653061), nsManager);
        for (int i = 0; i < arcs.Count; i++)
        {
            XmlNode arc = arcs[i];
            string arcRole = GetAttributeValue(arc, StringResolver.ResolveString(-1195653833));
            // The arc role is lowercased before both tests, and the first test that matches wins.
            // Dimension entries are appended even when their location resolves to nothing, while
            // empty members are skipped.
            if (arcRole.ToLower().Contains(StringResolver.ResolveString(-1195653113)))
            {
                dimensions = dimensions + StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962)))) + StringResolver.ResolveString(-1195674890);
            }
            else if (arcRole.ToLower().Contains(StringResolver.ResolveString(-1195695219)))
            {
                string member = StripNamespacePrefix(GetValueOrEmpty(locators, GetAttributeValue(arc, StringResolver.ResolveString(-1195653962))));
                if (member != string.Empty)
                {
                    members = members + member + StringResolver.ResolveString(-1195674890);
                }
            }
        }

        // Trimming '|' removes those characters from both ends of each list before the lists are
        // combined and cached.
        dimensions = dimensions.Trim('|');
        members = members.Trim('|');
        roleHierarchyCache[roleUri] = dimensions + StringResolver.ResolveString(-1195651249) + members;

        return StringResolver.ResolveString(-1195674890) + dimensions + StringResolver.ResolveString(-1195651249) + members + StringResolver.ResolveString(-1195674890);
    }

    /// <summary>
    /// Empty handler, so validation warnings and errors from reading or compiling are dropped.
    /// </summary>
    private void OnValidation(object sender, ValidationEventArgs args)
    {
    }

    /// <summary>
    /// Lowers the order value of any row that another row includes, until it sorts before every row
    /// that includes it, then sorts the default view by a resolved expression. If B is included by
    /// A and both hold 1000, B becomes 999; if C is then found to be included by B, C becomes 998
    /// and sorts first.
    /// </summary>
    private void OrderSchemaFiles(DataTable table)
    {
        for (int i = 0; i < table.Rows.Count; i++)
        {
            DataRow row = table.Rows[i];
            for (int j = 0; j < table.Rows.Count; j++)
            {
                DataRow other = table.Rows[j];
                // Each move restarts the inner scan, because the lowered value may now have to go
                // below another including row that was already checked.
                if (i != j && IsIncludedBy(row, other) && MoveBefore(row, other))
                {
                    // Set to -1 because the loop's increment brings j back to 0.
                    j = -1;
                }
            }
        }
        table.DefaultView.Sort = StringResolver.ResolveString(-1195651280);
    }

    /// <summary>
    /// Sets row's value to one below other's and returns true, but only when row does not already
    /// sort before other. Equal values also move.
    /// </summary>
    private bool MoveBefore(DataRow row, DataRow other)
    {
        int rowOrder = ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195651296)]);
        int otherOrder = ValueConverter.ToInteger(other[StringResolver.ResolveString(-1195651296)]);
        if (rowOrder >= otherOrder)
        {
            row[StringResolver.ResolveString(-1195651296)] = otherOrder - 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when other's include list holds row's URI wrapped in the list delimiter, which is the
    /// form in which LoadTaxonomy stored each entry.
    /// </summary>
    private bool IsIncludedBy(DataRow row, DataRow other)
    {
        string includes = ValueConverter.ToText(other[StringResolver.ResolveString(-1195654957)]);
        string marker = StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195654916)]) + StringResolver.ResolveString(-1195674890);
        if (includes.Contains(marker))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Virtual, so a subclass can point at different local files. The resolver root is a folder
    /// under Application.StartupPath, and twelve entries map resolved keys to local file names. Two
    /// different keys map to the same file name.
    /// </summary>
    protected virtual LocalSchemaResolver CreateResolver()
    {
        LocalSchemaResolver resolver = new LocalSchemaResolver(Application.StartupPath + StringResolver.ResolveString(-1195651308));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651328), StringResolver.ResolveString(-1195651132));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651167), StringResolver.ResolveString(-1195651981));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651990), StringResolver.ResolveString(-1195652050));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195652085), StringResolver.ResolveString(-1195651880));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651914), StringResolver.ResolveString(-1195651723));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651755), StringResolver.ResolveString(-1195651793));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651838), StringResolver.ResolveString(-1195651641));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195651654), StringResolver.ResolveString(-1195642253));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195642262), StringResolver.ResolveString(-1195642330));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195642341), StringResolver.ResolveString(-1195642134));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195642174), StringResolver.ResolveString(-1195651641));
        resolver.EntityFileMap.Add(StringResolver.ResolveString(-1195642236), StringResolver.ResolveString(-1195642030));
        return resolver;
    }

    /// <summary>
    /// The base version has no extra table and returns null, so callers must allow for a null
    /// result.
    /// </summary>
    public virtual DataTable GetSupplementaryTable()
    {
        return null;
    }

    /// <summary>
    /// The base version accepts every file.
    /// </summary>
    public virtual bool AcceptsFile(string fileName, string source, bool firstDegree)
    {
        return true;
    }

    /// <summary>
    /// Returns the attribute's text, or string.Empty when the attribute is missing. Callers rely on
    /// that empty string to tell absent attributes from present ones.
    /// </summary>
    public string GetAttributeValue(XmlNode node, string name)
    {
        XmlAttribute attribute = node.Attributes[name];
        if (attribute != null)
        {
            return ValueConverter.ToText(attribute.Value);
        }
        return string.Empty;
    }

    /// <summary>
    /// An empty key returns string.Empty without touching the dictionary. Otherwise TryGetValue
    /// leaves value null when the key is absent, and the result is passed through
    /// ValueConverter.ToText.
    /// </summary>
    public string GetValueOrEmpty(Dictionary<string, string> values, string key)
    {
        if (key == string.Empty)
        {
            return string.Empty;
        }
        string value = string.Empty;
        values.TryGetValue(key, out value);
        return ValueConverter.ToText(value);
    }

    /// <summary>
    /// Returns the text after the first marker string, or the whole value when there is no marker.
    /// A value whose only marker is its last character returns string.Empty, which callers treat as
    /// no element.
    /// </summary>
    public string StripNamespacePrefix(string value)
    {
        if (value.Contains(StringResolver.ResolveString(-1195674818)))
        {
            if (value.IndexOf(StringResolver.ResolveString(-1195674818)) == value.Length - 1)
            {
                return string.Empty;
            }
            return value.Substring(value.IndexOf(StringResolver.ResolveString(-1195674818)) + 1);
        }
        return value;
    }

    /// <summary>
    /// Virtual. The name is lowercased first. One type name maps to one resolved result, four
    /// others map to a second result, and any other name returns defaultValue.
    /// </summary>
    public virtual string MapTypeName(string typeName, string defaultValue)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195642063))
        {
            return StringResolver.ResolveString(-1195689291);
        }
        if (typeName == StringResolver.ResolveString(-1195642068) || typeName == StringResolver.ResolveString(-1195642086) || typeName == StringResolver.ResolveString(-1195641865) || typeName == StringResolver.ResolveString(-1195641875))
        {
            return StringResolver.ResolveString(-1195689288);
        }
        return defaultValue;
    }

    /// <summary>
    /// The base version returns decimals unchanged, so a subclass can adjust it per element.
    /// </summary>
    public virtual int ResolveDecimals(string elementId, int decimals)
    {
        return decimals;
    }

    /// <summary>
    /// Returns the first row DataTable.Select finds for the filter, or null when there is none.
    /// Callers escape values with SqlEscaper before building the filter.
    /// </summary>
    public DataRow FindFirstRow(DataTable table, string filter)
    {
        DataRow[] rows = table.Select(filter);
        if (rows != null && rows.Length > 0)
        {
            return rows[0];
        }
        return null;
    }

    /// <summary>
    /// Lowercases the name and compares it with eight resolved names. BuildFact and
    /// BuildDimensionalFact use it to choose numeric attributes and numeric value formatting.
    /// </summary>
    public static bool IsNumericType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195641893) || typeName == StringResolver.ResolveString(-1195641936) || typeName == StringResolver.ResolveString(-1195642063) || typeName == StringResolver.ResolveString(-1195642068) || typeName == StringResolver.ResolveString(-1195641875) || typeName == StringResolver.ResolveString(-1195642086) || typeName == StringResolver.ResolveString(-1195641865) || typeName == StringResolver.ResolveString(-1195641943))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches a single resolved name after lowercasing the input.
    /// </summary>
    public static bool IsStringType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195641893))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both sides are lowercased, so the comparison ignores case on both. IsDateTypeName does the
    /// same with two other names.
    /// </summary>
    public static bool IsDurationType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195641976).ToLower() || typeName == StringResolver.ResolveString(-1195642784).ToLower())
        {
            return true;
        }
        return false;
    }

    public static bool IsDateTypeName(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195642800).ToLower() || typeName == StringResolver.ResolveString(-1195642808).ToLower())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches one name that IsNumericType and MapTypeName's second group also match.
    /// BuildNumericAttributes uses it to replace the decimals value.
    /// </summary>
    public static bool IsIntegerType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195642068))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches a single name that IsNumericType also accepts.
    /// </summary>
    public static bool IsPercentType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195642086))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Token-type facts keep their markup in FormatText and take their text from a different
    /// per-period column in SelectLabel.
    /// </summary>
    public static bool IsTokenType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195642824))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Accepts every name that IsNumericType accepts plus four more, one of which is the name
    /// IsTokenType matches.
    /// </summary>
    public static bool IsAnyNumericType(string typeName)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195641893) || typeName == StringResolver.ResolveString(-1195641936) || typeName == StringResolver.ResolveString(-1195642063) || typeName == StringResolver.ResolveString(-1195642068) || typeName == StringResolver.ResolveString(-1195641875) || typeName == StringResolver.ResolveString(-1195642086) || typeName == StringResolver.ResolveString(-1195642864) || typeName == StringResolver.ResolveString(-1195642824) || typeName == StringResolver.ResolveString(-1195642865) || typeName == StringResolver.ResolveString(-1195642632) || typeName == StringResolver.ResolveString(-1195641865) || typeName == StringResolver.ResolveString(-1195641943))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the whole value with one resolved word, ignoring case. IsNoFlag does the same with
    /// another word.
    /// </summary>
    public static bool IsYesFlag(string value)
    {
        if (value.ToLower() == StringResolver.ResolveString(-1195642666).ToLower())
        {
            return true;
        }
        return false;
    }

    public static bool IsNoFlag(string value)
    {
        if (value.ToLower() == StringResolver.ResolveString(-1195642676).ToLower())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A substring test on the lowercased value. IsTotalMarker instead compares the whole
    /// lowercased value.
    /// </summary>
    public static bool ContainsTotalMarker(string value)
    {
        if (value.ToLower().Contains(StringResolver.ResolveString(-1195642695)))
        {
            return true;
        }
        return false;
    }

    public static bool IsTotalMarker(string value)
    {
        if (value.ToLower() == StringResolver.ResolveString(-1195642731))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The base version excludes nothing.
    /// </summary>
    public virtual bool IsFactExcluded(string elementId, string role, string contextId, string periodId, bool strict)
    {
        return false;
    }

    /// <summary>
    /// The result turns true at the first filter whose first part occurs, wrapped in the list
    /// delimiter, in the lowercased text; after that it can only turn false. A filter of the form
    /// a#b whose a occurs but whose b does not clears the result for good. With filters x and y#z,
    /// a text holding delimited x and y but not z returns false, and adding z makes it return true.
    /// No filters, or no match at all, return false.
    /// </summary>
    public bool MatchesFilterList(string[] filters, string text)
    {
        bool matched = false;
        bool first = true;
        for (int i = 0; i < filters.Length; i++)
        {
            string filter = filters[i];
            string[] parts = filter.Split('#');
            if (text.ToLower().Contains(StringResolver.ResolveString(-1195674890) + parts[0].ToLower() + StringResolver.ResolveString(-1195674890)))
            {
                if (first)
                {
                    matched = true;
                    first = false;
                }
                if (parts.Length <= 1 || !text.ToLower().Contains(StringResolver.ResolveString(-1195674890) + parts[0].ToLower() + StringResolver.ResolveString(-1195674890)) || !text.ToLower().Contains(StringResolver.ResolveString(-1195674890) + parts[1].ToLower() + StringResolver.ResolveString(-1195674890)))
                {
                    if (parts.Length > 1 && text.ToLower().Contains(StringResolver.ResolveString(-1195674890) + parts[0].ToLower()))
                    {
                        matched = false;
                    }
                    else if (parts.Length > 1 && !text.ToLower().Contains(StringResolver.ResolveString(-1195674890) + parts[0].ToLower()) && !text.ToLower().Contains(StringResolver.ResolveString(-1195674890) + parts[1].ToLower() + StringResolver.ResolveString(-1195674890)))
                    {
                        matched = false;
                    }
                }
            }
        }
        return matched;
    }

    /// <summary>
    /// Returns 100 for the first resolved name and for anything unmatched, so only five names lower
    /// the rank, to -3, -5, -6, -7 or -9. Only e is lowercased before each comparison.
    /// </summary>
    public int GetPriorityRank(string e)
    {
        if (e.ToLower() == StringResolver.ResolveString(-1195702793))
        {
            return 100;
        }
        if (e.ToLower() == StringResolver.ResolveString(-1195642737))
        {
            return -3;
        }
        if (e.ToLower() == StringResolver.ResolveString(-1195642497))
        {
            return -5;
        }
        if (e.ToLower() == StringResolver.ResolveString(-1195642525))
        {
            return -6;
        }
        if (e.ToLower() == StringResolver.ResolveString(-1195642544))
        {
            return -7;
        }
        if (e.ToLower() == StringResolver.ResolveString(-1195642553))
        {
            return -9;
        }
        return 100;
    }

    /// <summary>
    /// The factor is parsed from a resolved prefix followed by as many zeros as the absolute value
    /// of rounding, so the sign of rounding is ignored. The value is divided by the factor, rounded
    /// to a whole number with midpoints going away from zero, and multiplied back. With a factor of
    /// 1000, 2500 gives 3000 and -2500 gives -3000.
    /// </summary>
    public double RoundToNearest(object value, int rounding)
    {
        double factor = ValueConverter.ToDouble(StringResolver.ResolveString(-1195650350) + new string('0', Math.Abs(rounding)));
        double rounded = Math.Round(ValueConverter.ToDouble(value) / factor, 0, MidpointRounding.AwayFromZero) * factor;
        return rounded;
    }

    /// <summary>
    /// Adds one LinkTable row for a label resource and its locator, keyed by label role, path
    /// separator and the element id cut from the locator's location. If a row with that key already
    /// exists, the new one is dropped, so the first label read for a role and element wins and file
    /// order matters.
    /// </summary>
    private void AddLabel(XmlNode locator, XmlNode label)
    {
        DataRow labelRow = LinkTable.NewRow();
        labelRow[StringResolver.ResolveString(-1195686015)] = GetAttributeValue(label, StringResolver.ResolveString(-1195653422));
        labelRow[StringResolver.ResolveString(-1195654904)] = GetAttributeValue(label, StringResolver.ResolveString(-1195653948));
        labelRow[StringResolver.ResolveString(-1195654658)] = GetAttributeValue(locator, StringResolver.ResolveString(-1195653948));
        labelRow[StringResolver.ResolveString(-1195686680)] = StripNamespacePrefix(GetAttributeValue(locator, StringResolver.ResolveString(-1195653427)));
        labelRow[StringResolver.ResolveString(-1195654686)] = ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195686015)]) + StringResolver.ResolveString(-1195682212) + ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195686680)]);
        labelRow[StringResolver.ResolveString(-1195698428)] = label.InnerText;
        if (LinkTable.Rows.Find(ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195686015)]) + StringResolver.ResolveString(-1195682212) + ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195686680)])) == null)
        {
            LinkTable.Rows.Add(labelRow);
        }
    }

    private void AddRoleFact(string role)
    {
        // A role that is already present, whether from a schema roleType or from an earlier link,
        // is not added again. The role is escaped before it goes into the filter.
        if (FactTable.Select(StringResolver.ResolveString(-1195642572) + SqlEscaper.Escape(role) + StringResolver.ResolveString(-1195674986)).Length > 0)
        {
            return;
        }
        DataRow roleRow = FactTable.NewRow();
        roleRow[StringResolver.ResolveString(-1195684606)] = role;
        roleRow[StringResolver.ResolveString(-1195685980)] = role;
        roleRow[StringResolver.ResolveString(-1195674742)] = role;
        roleRow[StringResolver.ResolveString(-1195685930)] = role;
        roleRow[StringResolver.ResolveString(-1195654709)] = role;
        roleRow[StringResolver.ResolveString(-1195702713)] = StringResolver.ResolveString(-1195684606);
        roleRow[StringResolver.ResolveString(-1195703840)] = 0;
        roleRow[StringResolver.ResolveString(-1195675212)] = 1;
        roleRow[StringResolver.ResolveString(-1195690631)] = ++factCounter;
        FactTable.Rows.Add(roleRow);
    }

    /// <summary>
    /// Adds a FactTable row for one presentation node and returns it. An empty label role means the
    /// default: a fixed resolved role is used, and documentation text is looked up under a separate
    /// resolved key prefix. The label is then looked up under label role, path separator and
    /// element id, which is AddLabel's key layout.
    /// </summary>
    protected DataRow AddFactRecord(string role, string elementId, string path, double order, string labelRole)
    {
        DataRow labelRow = null;
        string label = string.Empty;
        string documentation = string.Empty;
        if (labelRole == string.Empty)
        {
            labelRole = StringResolver.ResolveString(-1195642393);
            labelRow = LinkTable.Rows.Find(StringResolver.ResolveString(-1195642423) + elementId);
            if (labelRow != null)
            {
                documentation = ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195698428)]);
            }
        }
        labelRow = LinkTable.Rows.Find(labelRole + StringResolver.ResolveString(-1195682212) + elementId);
        if (labelRow != null)
        {
            label = ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195698428)]);
        }

        // Elements are found by their id column, the key LoadTaxonomy gave ElementTable.
        DataRow elementRow = ElementTable.Rows.Find(elementId);
        DataRow factRow = FactTable.NewRow();
        factRow[StringResolver.ResolveString(-1195684606)] = role;
        factRow[StringResolver.ResolveString(-1195685980)] = elementId;
        // This key column (role, path separator, element id) is what BuildRelations uses to find
        // the matching FactIndexTable row, and it is also the form that child rows carry in their
        // path.
        factRow[StringResolver.ResolveString(-1195674742)] = role + StringResolver.ResolveString(-1195682212) + elementId;
        factRow[StringResolver.ResolveString(-1195685930)] = label;
        factRow[StringResolver.ResolveString(-1195698428)] = documentation;
        factRow[StringResolver.ResolveString(-1195703840)] = order;
        factRow[StringResolver.ResolveString(-1195675298)] = path;
        factRow[StringResolver.ResolveString(-1195654709)] = string.Empty;
        factRow[StringResolver.ResolveString(-1195686015)] = labelRole;
        factRow[StringResolver.ResolveString(-1195690631)] = ++factCounter;

        if (elementRow != null)
        {
            CopyElementAttributes(elementRow, factRow, path);
        }
        else
        {
            // An id with no ElementTable row, such as a role, still gets a row, with the column
            // that holds IsAbstract for known elements set to true.
            factRow[StringResolver.ResolveString(-1195675212)] = 1;
        }
        FactTable.Rows.Add(factRow);
        return factRow;
    }

    private void AddRoleFactIndex(string role)
    {
        if (FactIndexTable.Select(StringResolver.ResolveString(-1195642572) + SqlEscaper.Escape(role) + StringResolver.ResolveString(-1195674986)).Length > 0)
        {
            return;
        }
        DataRow roleRow = FactIndexTable.NewRow();
        roleRow[StringResolver.ResolveString(-1195684606)] = role;
        roleRow[StringResolver.ResolveString(-1195685980)] = role;
        roleRow[StringResolver.ResolveString(-1195674742)] = role;
        roleRow[StringResolver.ResolveString(-1195685930)] = role;
        roleRow[StringResolver.ResolveString(-1195654709)] = role;
        roleRow[StringResolver.ResolveString(-1195702713)] = StringResolver.ResolveString(-1195684606);
        roleRow[StringResolver.ResolveString(-1195703840)] = 0;
        roleRow[StringResolver.ResolveString(-1195675212)] = 1;
        roleRow[StringResolver.ResolveString(-1195690631)] = ++factIndexCounter;
        FactIndexTable.Rows.Add(roleRow);
    }

    /// <summary>
    /// Calculation counterpart of AddFactRecord. It uses the same label lookup and key layout, adds
    /// the arc weight, writes to FactIndexTable and returns nothing.
    /// </summary>
    protected void AddFactIndexRecord(string role, string elementId, string path, double order, double weight, string labelRole)
    {
        DataRow labelRow = null;
        string label = string.Empty;
        string documentation = string.Empty;
        if (labelRole == string.Empty)
        {
            labelRole = StringResolver.ResolveString(-1195642393);
            labelRow = LinkTable.Rows.Find(StringResolver.ResolveString(-1195642423) + elementId);
            if (labelRow != null)
            {
                documentation = ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195698428)]);
            }
        }
        labelRow = LinkTable.Rows.Find(labelRole + StringResolver.ResolveString(-1195682212) + elementId);
        if (labelRow != null)
        {
            label = ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195698428)]);
        }

        DataRow elementRow = ElementTable.Rows.Find(elementId);
        DataRow indexRow = FactIndexTable.NewRow();
        indexRow[StringResolver.ResolveString(-1195684606)] = role;
        indexRow[StringResolver.ResolveString(-1195685980)] = elementId;
        indexRow[StringResolver.ResolveString(-1195674742)] = role + StringResolver.ResolveString(-1195682212) + elementId;
        indexRow[StringResolver.ResolveString(-1195685930)] = label;
        indexRow[StringResolver.ResolveString(-1195698428)] = documentation;
        indexRow[StringResolver.ResolveString(-1195703840)] = order;
        indexRow[StringResolver.ResolveString(-1195675298)] = path;
        indexRow[StringResolver.ResolveString(-1195654709)] = string.Empty;
        indexRow[StringResolver.ResolveString(-1195671901)] = weight;
        indexRow[StringResolver.ResolveString(-1195686015)] = labelRole;
        indexRow[StringResolver.ResolveString(-1195690631)] = ++factIndexCounter;

        if (elementRow != null)
        {
            CopyElementAttributes(elementRow, indexRow, path);
        }
        else
        {
            indexRow[StringResolver.ResolveString(-1195675212)] = 1;
        }
        FactIndexTable.Rows.Add(indexRow);
    }

    /// <summary>
    /// Copies element data into a fact row or an index row. The tuple flag is found by comparing
    /// the substitution group with the same resolved name LoadTaxonomy uses to collect tuple
    /// elements.
    /// </summary>
    private void CopyElementAttributes(DataRow elementRow, DataRow target, string path)
    {
        target[StringResolver.ResolveString(-1195682961)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195682961)]);
        target[StringResolver.ResolveString(-1195674004)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195674004)]);
        target[StringResolver.ResolveString(-1195688133)] = ValueConverter.ToBoolean(elementRow[StringResolver.ResolveString(-1195688133)]);
        target[StringResolver.ResolveString(-1195675212)] = ValueConverter.ToBoolean(elementRow[StringResolver.ResolveString(-1195675212)]);
        target[StringResolver.ResolveString(-1195688152)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195688152)]);
        target[StringResolver.ResolveString(-1195688139)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195688139)]);
        target[StringResolver.ResolveString(-1195654872)] = ValueConverter.ToDouble(elementRow[StringResolver.ResolveString(-1195654872)]);
        target[StringResolver.ResolveString(-1195654888)] = ValueConverter.ToDouble(elementRow[StringResolver.ResolveString(-1195654888)]);
        target[StringResolver.ResolveString(-1195702713)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195702713)]);
        target[StringResolver.ResolveString(-1195675227)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195702713)]) == StringResolver.ResolveString(-1195695246);
        target[StringResolver.ResolveString(-1195688165)] = elementRow[StringResolver.ResolveString(-1195688165)];
        // When the element belongs to several tuples, the first tuple id found inside path is
        // chosen; if none is found, the whole list is copied. For an element in tuples T1 and T2
        // whose path contains T2, the row gets T2.
        if (!ValueConverter.IsEmpty(elementRow[StringResolver.ResolveString(-1195702677)]))
        {
            string[] tuples = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195702677)]).Split(',');
            for (int i = 0; i < tuples.Length; i++)
            {
                if (tuples[i].Trim() != string.Empty && path.Contains(tuples[i]))
                {
                    target[StringResolver.ResolveString(-1195702677)] = tuples[i];
                    break;
                }
            }
            if (ValueConverter.IsEmpty(target[StringResolver.ResolveString(-1195702677)]))
            {
                target[StringResolver.ResolveString(-1195702677)] = elementRow[StringResolver.ResolveString(-1195702677)];
            }
        }
    }

    /// <summary>
    /// Adds a DimensionTable row for one definition arc, after checking the target element against
    /// the relation kind. For the fourth kind it also tags matching FactTable rows with the primary
    /// item. Nothing at all happens when the element is not in ElementTable.
    /// </summary>
    private void AddDimensionRecord(string primaryItem, string hypercube, string role, string elementId, string path, string relation, double order, double weight, bool usable, Dictionary<string, string> domainMembers, string targetRole)
    {
        string label = string.Empty;
        DataRow labelRow = LinkTable.Rows.Find(StringResolver.ResolveString(-1195642470) + elementId);
        if (labelRow != null)
        {
            label = ValueConverter.ToText(labelRow[StringResolver.ResolveString(-1195698428)]);
        }

        DataRow elementRow = ElementTable.Rows.Find(elementId);
        if (elementRow == null)
        {
            return;
        }

        // For the first kind the element's substitution group must equal one resolved value, and
        // for the second kind another value; otherwise the arc is dropped here.
        if (relation == StringResolver.ResolveString(-1195695207))
        {
            if (ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195702713)]) != StringResolver.ResolveString(-1195694481))
            {
                return;
            }
            domainMembers[path] = elementId;
        }

        if (relation == StringResolver.ResolveString(-1195683037) && ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195702713)]) != StringResolver.ResolveString(-1195641233))
        {
            return;
        }

        // For the fourth kind, every FactTable row of the element in a related role gets the
        // primary item appended to its list, and the target role hierarchy too when there is one.
        // This happens even when the type test further down then stops the dimension row.
        if (relation == StringResolver.ResolveString(-1195652943))
        {
            DataRow[] facts = FactTable.Select(StringResolver.ResolveString(-1195674730) + SqlEscaper.Escape(elementId) + StringResolver.ResolveString(-1195674986));
            // If any fact of the element is in exactly this role, compared without case, only rows
            // in this role are tagged.
            bool sameRole = false;
            for (int i = 0; i < facts.Length; i++)
            {
                if (ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195684606)]).ToLower() == role.ToLower())
                {
                    sameRole = true;
                }
            }

            for (int i = 0; i < facts.Length; i++)
            {
                // CodeLists.HypercubeExcludedRoles can exclude one value per element from tagging.
                if (CodeLists.HypercubeExcludedRoles.ContainsKey(elementId) && CodeLists.HypercubeExcludedRoles[elementId] == ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195641126)]))
                    continue;

                string factRole = ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195684606)]);
                if (sameRole && factRole.ToLower() != role.ToLower())
                    continue;

                // Two roles count as related when either contains the other, or contains the other
                // with its last three characters dropped. For role abc101 and fact role abc102,
                // abc is contained in abc102, so that row is tagged.
                if (factRole.Contains(role) || role.Contains(factRole) || factRole.Contains(role.Substring(0, role.Length - 3)) || role.Contains(factRole.Substring(0, factRole.Length - 3)))
                {
                    // Rows whose type equals one resolved name, or whose substitution group equals
                    // the value checked for the second kind, are not tagged.
                    if (ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195674004)]).ToLower() != StringResolver.ResolveString(-1195690520) && ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195702713)]).ToLower() != StringResolver.ResolveString(-1195641233))
                    {
                        // TrimEnd('|') removes trailing '|' characters before the primary item is
                        // appended wrapped in the list delimiter.
                        facts[i][StringResolver.ResolveString(-1195682996)] = ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195682996)]).TrimEnd('|') + StringResolver.ResolveString(-1195674890) + primaryItem + StringResolver.ResolveString(-1195674890);
                        if (targetRole.Trim(' ', '|') != string.Empty)
                        {
                            facts[i][StringResolver.ResolveString(-1195671928)] = ValueConverter.ToText(facts[i][StringResolver.ResolveString(-1195671928)]) + targetRole;
                        }
                    }
                }
            }
        }

        // For the third and fourth kinds the element's type must equal one resolved name, or no
        // dimension row is added.
        if (relation == StringResolver.ResolveString(-1195652943) || relation == StringResolver.ResolveString(-1195652906))
        {
            if (ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195674004)]) != StringResolver.ResolveString(-1195641141))
            {
                return;
            }
        }

        DataRow dimensionRow = DimensionTable.NewRow();
        dimensionRow[StringResolver.ResolveString(-1195684606)] = role;
        dimensionRow[StringResolver.ResolveString(-1195685980)] = elementId;
        dimensionRow[StringResolver.ResolveString(-1195682996)] = primaryItem;
        dimensionRow[StringResolver.ResolveString(-1195684361)] = hypercube;
        dimensionRow[StringResolver.ResolveString(-1195674742)] = role + StringResolver.ResolveString(-1195682212) + elementId;
        // Falls back to the element name when no label was found.
        dimensionRow[StringResolver.ResolveString(-1195685930)] = label == string.Empty ? ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195682961)]) : label;
        dimensionRow[StringResolver.ResolveString(-1195698428)] = string.Empty;
        dimensionRow[StringResolver.ResolveString(-1195675298)] = path;
        dimensionRow[StringResolver.ResolveString(-1195703840)] = order;
        dimensionRow[StringResolver.ResolveString(-1195654728)] = weight;
        // Ids continue from dimensionCounter across all definition links of a load.
        dimensionRow[StringResolver.ResolveString(-1195690631)] = ++dimensionCounter;
        dimensionRow[StringResolver.ResolveString(-1195654743)] = relation;
        dimensionRow[StringResolver.ResolveString(-1195654760)] = usable;
        dimensionRow[StringResolver.ResolveString(-1195682961)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195682961)]);
        dimensionRow[StringResolver.ResolveString(-1195674004)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195674004)]);
        dimensionRow[StringResolver.ResolveString(-1195688133)] = ValueConverter.ToBoolean(elementRow[StringResolver.ResolveString(-1195688133)]);
        dimensionRow[StringResolver.ResolveString(-1195675212)] = ValueConverter.ToBoolean(elementRow[StringResolver.ResolveString(-1195675212)]);
        dimensionRow[StringResolver.ResolveString(-1195688152)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195688152)]);
        dimensionRow[StringResolver.ResolveString(-1195702713)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195702713)]);
        dimensionRow[StringResolver.ResolveString(-1195675608)] = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195675608)]);
        DimensionTable.Rows.Add(dimensionRow);
    }

    /// <summary>
    /// Virtual. Writes the whole report to outputPath and returns true with an empty message;
    /// failures throw rather than return false. Context and unit blocks are written as placeholders
    /// and filled in only after the fact, dimensional and footnote sections, because BuildFact and
    /// BuildDimensionContext flag the period rows that BuildContexts reads, and the fact builders
    /// flag the unit rows they use.
    /// </summary>
    public virtual bool ExportReport(bool useInlineFormat, DataTable factData, DataTable dimensionalData, DataTable periods, DataTable units, DataTable footnotes, string entity, string period, ReportFactory.ReportType reportType, bool includeAll, string outputPath, out string message)
    {
        ReportingEntity = entity;
        ReportingPeriod = period;
        UseInlineFormat = useInlineFormat;
        message = string.Empty;

        // Only the first period row supplies PeriodEnd.
        if (periods.Rows.Count > 0)
        {
            PeriodEnd = ValueConverter.ToText(periods.Rows[0][StringResolver.ResolveString(-1195675901)]);
        }
        if (periods.Rows.Count == 2)
        {
            IsComparative = true;
        }
        // Two columns are zeroed on every period row before anything is built.
        for (int i = 0; i < periods.Rows.Count; i++)
        {
            periods.Rows[i][StringResolver.ResolveString(-1195641178)] = 0;
            periods.Rows[i][StringResolver.ResolveString(-1195641187)] = 0;
        }

        // New dictionaries for each export, so duplicate checks do not carry over from an earlier
        // export.
        ProcessedKeys = new Dictionary<string, string>();
        RenderedKeys = new Dictionary<string, string>();

        StringBuilder document = new StringBuilder();
        document.Append(documentHeader);
        AppendSupportMarker(document);
        document.Append(StringResolver.ResolveString(-1195641208));
        document.Append(documentPreamble);
        document.Append(BuildNamespaceDeclarations());
        document.AppendLine(StringResolver.ResolveString(-1195640961));

        // One line depends on the report type. General and any other type not listed use the last
        // branch.
        if (reportType == ReportFactory.ReportType.CostAudit)
        {
            document.AppendLine(StringResolver.ResolveString(-1195640986));
        }
        else if (reportType == ReportFactory.ReportType.CostCompliance)
        {
            document.AppendLine(StringResolver.ResolveString(-1195640855));
        }
        else if (reportType == ReportFactory.ReportType.FinancialStatements)
        {
            document.AppendLine(StringResolver.ResolveString(-1195641776));
        }
        else
        {
            document.AppendLine(StringResolver.ResolveString(-1195641639));
        }

        string dimensionContexts = string.Empty;
        document.AppendLine(StringResolver.ResolveString(-1195641530));
        AppendSupportMarker(document);
        document.AppendLine(StringResolver.ResolveString(-1195641552));
        AppendSupportMarker(document);
        // The fact section must run before the dimensional section, because IsRowSkipped and
        // BuildDimensionContext check ProcessedKeys, which BuildFact fills. The dimensional
        // contexts come back through dimensionContexts.
        document.AppendLine(BuildFactSection(factData, periods, units));
        AppendSupportMarker(document);
        document.AppendLine(BuildDimensionalSection(dimensionalData, factData, periods, units, out dimensionContexts));
        AppendSupportMarker(document);
        // Footnotes come last, so that factIdMap holds the ids of facts from both fact sections.
        document.AppendLine(BuildFootnoteSection(footnotes, factData, periods));
        document.AppendLine(StringResolver.ResolveString(-1195641568));
        AppendSupportMarker(document);

        // The placeholders are replaced here, after every fact has set its flags. Plain contexts
        // are placed before the dimensional ones, separated by two line breaks.
        string output = document.ToString()
            .Replace(StringResolver.ResolveString(-1195641530), BuildContexts(periods) + LineBreak + LineBreak + dimensionContexts)
            .Replace(StringResolver.ResolveString(-1195641552), BuildUnits(units));
        // File.WriteAllText replaces any existing file at outputPath.
        File.WriteAllText(outputPath, output);
        return true;
    }

    /// <summary>
    /// Adds a fixed marker block, but only when AppConfig.IsSupportEnabled is set.
    /// </summary>
    private void AppendSupportMarker(StringBuilder builder)
    {
        if (AppConfig.IsSupportEnabled)
        {
            builder.Append(LineBreak + StringResolver.ResolveString(-1195641578) + LineBreak + LineBreak);
        }
    }

    /// <summary>
    /// Writes an instant context, a duration context, or both for each period row left by the
    /// resolved row filter, according to two flags set by BuildFact and BuildDimensionContext.
    /// </summary>
    private string BuildContexts(DataTable periods)
    {
        StringBuilder contexts = new StringBuilder();
        contexts.AppendLine(StringResolver.ResolveString(-1195641401));
        // The row filter stays set on the caller's period table after return; only the sort is
        // cleared at the end.
        periods.DefaultView.RowFilter = StringResolver.ResolveString(-1195641413);
        periods.DefaultView.Sort = StringResolver.ResolveString(-1195641460);

        bool currentTagged = false;
        bool priorTagged = false;
        for (int i = 0; i < periods.DefaultView.Count; i++)
        {
            DataRowView period = periods.DefaultView[i];
            string attributes = string.Empty;
            // In inline format every context gets an attribute taken from the period row. The
            // first period in sort order gets one more attribute and the second period gets
            // another.
            if (UseInlineFormat)
            {
                attributes = StringResolver.ResolveString(-1195640199) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195640214)]) + StringResolver.ResolveString(-1195640252);
                if (!currentTagged)
                {
                    attributes += StringResolver.ResolveString(-1195640241);
                    currentTagged = true;
                }
                else if (!priorTagged)
                {
                    attributes += StringResolver.ResolveString(-1195640275);
                    priorTagged = true;
                }
            }

            // The instant context uses the same date column that ends the duration context. Both
            // contexts format their dates with the same resolved format string.
            if (ValueConverter.ToBoolean(period[StringResolver.ResolveString(-1195704189)]))
            {
                contexts.AppendLine(StringResolver.ResolveString(-1195640318) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]) + StringResolver.ResolveString(-1195640252) + attributes + StringResolver.ResolveString(-1195640961));
                contexts.AppendLine(StringResolver.ResolveString(-1195640072));
                contexts.AppendLine(StringResolver.ResolveString(-1195640087) + ReportingEntity + StringResolver.ResolveString(-1195640126) + ReportingPeriod + StringResolver.ResolveString(-1195640139));
                contexts.AppendLine(StringResolver.ResolveString(-1195640159));
                contexts.AppendLine(StringResolver.ResolveString(-1195640175));
                contexts.AppendLine(StringResolver.ResolveString(-1195640186) + ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195673635)) + StringResolver.ResolveString(-1195639946));
                contexts.AppendLine(StringResolver.ResolveString(-1195639967));
                contexts.AppendLine(StringResolver.ResolveString(-1195639983));
            }

            if (ValueConverter.ToBoolean(period[StringResolver.ResolveString(-1195703938)]))
            {
                contexts.AppendLine(StringResolver.ResolveString(-1195640000) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]) + StringResolver.ResolveString(-1195640252) + attributes + StringResolver.ResolveString(-1195640961));
                contexts.AppendLine(StringResolver.ResolveString(-1195640072));
                contexts.AppendLine(StringResolver.ResolveString(-1195640087) + ReportingEntity + StringResolver.ResolveString(-1195640126) + ReportingPeriod + StringResolver.ResolveString(-1195640139));
                contexts.AppendLine(StringResolver.ResolveString(-1195640159));
                contexts.AppendLine(StringResolver.ResolveString(-1195640175));
                contexts.AppendLine(StringResolver.ResolveString(-1195640002) + ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195684474)]).ToString(StringResolver.ResolveString(-1195673635)) + StringResolver.ResolveString(-1195640024));
                contexts.AppendLine(StringResolver.ResolveString(-1195640059) + ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195673635)) + StringResolver.ResolveString(-1195639819));
                contexts.AppendLine(StringResolver.ResolveString(-1195639967));
                contexts.AppendLine(StringResolver.ResolveString(-1195639983));
            }
        }
        contexts.AppendLine(StringResolver.ResolveString(-1195639836) + LineBreak);
        periods.DefaultView.Sort = string.Empty;
        return contexts.ToString();
    }

    /// <summary>
    /// Writes one unit element per row left by the resolved row filter. A divide unit looks up its
    /// two measures in the same table, and one column chooses between two layouts.
    /// </summary>
    private string BuildUnits(DataTable units)
    {
        units.DefaultView.RowFilter = StringResolver.ResolveString(-1195639842);
        StringBuilder builder = new StringBuilder();
        builder.AppendLine(StringResolver.ResolveString(-1195639859));
        for (int i = 0; i < units.DefaultView.Count; i++)
        {
            DataRowView unit = units.DefaultView[i];
            builder.AppendLine(StringResolver.ResolveString(-1195639900) + ValueConverter.ToText(unit[StringResolver.ResolveString(-1195673120)]) + StringResolver.ResolveString(-1195640126));
            if (ValueConverter.ToBoolean(unit[StringResolver.ResolveString(-1195639913)]))
            {
                string numerator = string.Empty;
                string denominator = string.Empty;
                // Measures are found by filtering the unit table on the ids held in two columns of
                // this row. A missing measure leaves its text empty.
                DataRow measureRow = FindFirstRow(units, StringResolver.ResolveString(-1195639936) + SqlEscaper.Escape(ValueConverter.ToText(unit[StringResolver.ResolveString(-1195640717)])) + StringResolver.ResolveString(-1195674986));
                if (measureRow != null)
                {
                    numerator = ValueConverter.ToText(measureRow[StringResolver.ResolveString(-1195640723)]);
                }
                measureRow = FindFirstRow(units, StringResolver.ResolveString(-1195639936) + SqlEscaper.Escape(ValueConverter.ToText(unit[StringResolver.ResolveString(-1195640749)])) + StringResolver.ResolveString(-1195674986));
                if (measureRow != null)
                {
                    denominator = ValueConverter.ToText(measureRow[StringResolver.ResolveString(-1195640723)]);
                }

                if (ValueConverter.ToText(unit[StringResolver.ResolveString(-1195640753)]) == StringResolver.ResolveString(-1195682212))
                {
                    builder.AppendLine(StringResolver.ResolveString(-1195640772));
                    builder.AppendLine(StringResolver.ResolveString(-1195640787));
                    builder.AppendLine(StringResolver.ResolveString(-1195640805) + numerator + StringResolver.ResolveString(-1195640821));
                    builder.AppendLine(StringResolver.ResolveString(-1195640582));
                    builder.AppendLine(StringResolver.ResolveString(-1195640621));
                    builder.AppendLine(StringResolver.ResolveString(-1195640805) + denominator + StringResolver.ResolveString(-1195640821));
                    builder.AppendLine(StringResolver.ResolveString(-1195640629));
                    builder.AppendLine(StringResolver.ResolveString(-1195640670));
                }
                else
                {
                    builder.AppendLine(StringResolver.ResolveString(-1195640805) + numerator + StringResolver.ResolveString(-1195640821));
                    builder.AppendLine(StringResolver.ResolveString(-1195640805) + denominator + StringResolver.ResolveString(-1195640821));
                }
            }
            else
            {
                // A unit that is not a divide writes its own measure column only.
                builder.AppendLine(StringResolver.ResolveString(-1195640805) + ValueConverter.ToText(unit[StringResolver.ResolveString(-1195640723)]) + StringResolver.ResolveString(-1195640821));
            }
            builder.AppendLine(StringResolver.ResolveString(-1195640686));
        }
        builder.AppendLine(StringResolver.ResolveString(-1195640704) + LineBreak);
        return builder.ToString();
    }

    /// <summary>
    /// Writes every non-dimensional fact once for each period row. Tuple member facts are held in
    /// tupleContent and written, nested, at the end of the section.
    /// </summary>
    private string BuildFactSection(DataTable facts, DataTable periods, DataTable units)
    {
        // Clearing factIdMap here makes it hold only ids from the current export.
        // BuildDimensionalSection does not clear it, so footnotes can find facts from both
        // sections.
        tupleContent = new Dictionary<string, string>();
        factIdMap = new Dictionary<string, string>();
        idCounters = new Dictionary<string, int>();

        StringBuilder section = new StringBuilder();
        section.AppendLine(StringResolver.ResolveString(-1195640455));
        int written = 0;
        // Every fact row is paired with every period row. IsRowSkipped drops pairs that have no
        // value flag for that period or that are already in ProcessedKeys.
        for (int f = 0; f < facts.Rows.Count; f++)
        {
            for (int p = 0; p < periods.Rows.Count; p++)
            {
                string periodId = ValueConverter.ToText(periods.Rows[p][StringResolver.ResolveString(-1195675901)]);
                DataRow fact = facts.Rows[f];
                string elementId = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686680)]);
                if (IsRowSkipped(fact, periodId, false))
                    continue;

                // written counts pairs that passed IsRowSkipped, including those whose element is
                // not found. A marker block is added after every tenth.
                written++;
                DataRow elementRow = ElementTable.Rows.Find(elementId);
                if (elementRow != null)
                {
                    string factXml = BuildFact(fact, periodId, elementRow, periods, units);
                    // Facts of elements flagged as tuple members in LoadTaxonomy go to
                    // tupleContent under the key GetRowKey gives. RegisterTupleParents then
                    // records that key in each of its ancestor keys.
                    if (ValueConverter.ToBoolean(elementRow[StringResolver.ResolveString(-1195688165)]))
                    {
                        string key = GetRowKey(fact, periodId);
                        tupleContent[key] = GetValueOrEmpty(tupleContent, key) + LineBreak + factXml;
                        RegisterTupleParents(key);
                    }
                    else
                    {
                        section.AppendLine(factXml);
                    }
                }
                if (written % 10 == 0)
                {
                    AppendSupportMarker(section);
                }
            }
        }
        // Tuples are written after all plain facts, once BuildTuples has nested them.
        section.AppendLine(StringResolver.ResolveString(-1195640338) + LineBreak);
        section.AppendLine(StringResolver.ResolveString(-1195640384));
        section.AppendLine(BuildTuples());
        section.AppendLine(StringResolver.ResolveString(-1195640390) + LineBreak);
        return section.ToString();
    }

    /// <summary>
    /// Writes facts that carry dimensions and returns their contexts through the out parameter.
    /// Each source row is mapped into a new row with the plain fact table's schema, and that row is
    /// never added to the table.
    /// </summary>
    private string BuildDimensionalSection(DataTable dimensionalFacts, DataTable facts, DataTable periods, DataTable units, out string contexts)
    {
        // tupleContent and idCounters are reset again, while factIdMap keeps the ids from the fact
        // section.
        tupleContent = new Dictionary<string, string>();
        idCounters = new Dictionary<string, int>();
        writtenContexts = new Dictionary<string, string>();
        contextLookup = new Dictionary<string, string>();

        StringBuilder section = new StringBuilder();
        section.AppendLine(StringResolver.ResolveString(-1195640455));
        StringBuilder contextBuilder = new StringBuilder();
        contextBuilder.AppendLine(StringResolver.ResolveString(-1195640430));
        int written = 0;
        for (int i = 0; i < dimensionalFacts.Rows.Count; i++)
        {
            DataRow fact = dimensionalFacts.Rows[i];
            // Rows with a positive value in the first column, or a true flag in the second, are
            // not written.
            if (ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195675077)]) > 0 || ValueConverter.ToBoolean(fact[StringResolver.ResolveString(-1195674720)]))
                continue;

            string elementId = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686680)]);
            string periodId = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195683505)]);

            DataRow elementRow = ElementTable.Rows.Find(elementId);
            // Rows are skipped when their element is unknown, or when their dimension column is
            // blank, contains a resolved text once lowercased, or holds nothing but '#' and
            // spaces.
            if (elementRow == null || ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674667)]).ToLower().Contains(StringResolver.ResolveString(-1195671670)) || ValueConverter.IsBlank(fact[StringResolver.ResolveString(-1195674667)]))
                continue;

            if (ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674667)]).Trim('#', ' ') == string.Empty)
                continue;

            // CreateRowFromSource returns null when the target has no column for the row's period,
            // and such rows are dropped.
            DataRow mapped = CreateRowFromSource(fact, facts.NewRow());
            if (mapped == null || IsRowSkipped(mapped, periodId, true))
                continue;

            // Sibling rows share the primary item and the period. The row is written only when it
            // has no siblings, or when some sibling lists this row's dimension value in its
            // delimited list column.
            DataRow[] siblings = dimensionalFacts.Select(StringResolver.ResolveString(-1195639217) + SqlEscaper.Escape(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195672010)])) + StringResolver.ResolveString(-1195674869) + periodId + StringResolver.ResolveString(-1195674986));
            bool found = false;
            for (int k = 0; k < siblings.Length; k++)
            {
                // Both sides are wrapped in the list delimiter, so a value matches only whole list
                // entries.
                if ((StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(siblings[k][StringResolver.ResolveString(-1195675500)]) + StringResolver.ResolveString(-1195674890)).Contains(StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674667)]) + StringResolver.ResolveString(-1195674890)))
                {
                    found = true;
                    break;
                }
            }

            if (found || siblings.Length <= 0)
            {
                string contextId = string.Empty;
                // An empty contextId means no context could be built, and the fact is dropped.
                BuildDimensionContext(contextBuilder, fact, periods, periodId, ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195688152)]), out contextId);
                if (contextId != string.Empty)
                {
                    // From here on the mapped row is used, because its columns are named the way
                    // BuildDimensionalFact and SelectLabel read them.
                    fact = mapped;
                    written++;
                    string factXml = BuildDimensionalFact(fact, periodId, contextId, elementRow, periods, units);
                    section.AppendLine(factXml);
                    if (written % 10 == 0)
                    {
                        AppendSupportMarker(section);
                    }
                }
            }
        }
        section.AppendLine(StringResolver.ResolveString(-1195640338) + LineBreak);
        contexts = contextBuilder.ToString();
        return section.ToString();
    }

    /// <summary>
    /// Copies a dimensional source row into target, a row of the plain fact table. Target must have
    /// a column named by a resolved prefix plus the source's period id, or null is returned.
    /// Columns with the same name are copied first, then each source column is copied into the
    /// target column with that name followed by the id separator and the period id, and finally
    /// fixed columns are set.
    /// </summary>
    protected virtual DataRow CreateRowFromSource(DataRow source, DataRow target)
    {
        string periodId = ValueConverter.ToText(source[StringResolver.ResolveString(-1195683505)]);
        if (periodId == string.Empty || !target.Table.Columns.Contains(StringResolver.ResolveString(-1195702586) + periodId))
        {
            return null;
        }

        for (int c = 0; c < target.Table.Columns.Count; c++)
        {
            if (source.Table.Columns.Contains(target.Table.Columns[c].ColumnName))
            {
                target[c] = source[target.Table.Columns[c].ColumnName];
            }
        }

        for (int c = 0; c < source.Table.Columns.Count; c++)
        {
            string periodColumn = source.Table.Columns[c] + StringResolver.ResolveString(-1195678522) + periodId;
            if (target.Table.Columns.Contains(periodColumn))
            {
                target[periodColumn] = source[c];
            }
        }

        target[StringResolver.ResolveString(-1195702586) + periodId] = source[StringResolver.ResolveString(-1195639254)];
        target[StringResolver.ResolveString(-1195702569) + periodId] = source[StringResolver.ResolveString(-1195686665)];
        // Setting this per-period flag is what lets IsRowSkipped pass the mapped row.
        target[StringResolver.ResolveString(-1195702602) + periodId] = true;
        target[StringResolver.ResolveString(-1195702661)] = source[StringResolver.ResolveString(-1195674667)];
        target[StringResolver.ResolveString(-1195682996)] = source[StringResolver.ResolveString(-1195672010)];
        target[StringResolver.ResolveString(-1195702677)] = source[StringResolver.ResolveString(-1195675116)];
        target[StringResolver.ResolveString(-1195703925)] = source[StringResolver.ResolveString(-1195675116)];

        // When the original fact row is found by id in the target table, it supplies two columns.
        DataRow original = target.Table.Rows.Find(ValueConverter.ToInteger(source[StringResolver.ResolveString(-1195682983)]));
        if (original != null)
        {
            target[StringResolver.ResolveString(-1195703908)] = original[StringResolver.ResolveString(-1195703908)];
            target[StringResolver.ResolveString(-1195674004)] = original[StringResolver.ResolveString(-1195674004)];
        }
        return target;
    }

    /// <summary>
    /// Virtual. The base version skips a row when its per-period value flag is false or its key is
    /// already in ProcessedKeys.
    /// </summary>
    protected virtual bool IsRowSkipped(DataRow row, string periodId, bool dimensional)
    {
        if (!ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + periodId]) || HasRenderedKey(row, periodId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This key layout matches the one BuildFact and BuildDimensionalFact store.
    /// </summary>
    protected virtual bool HasRenderedKey(DataRow row, string periodId)
    {
        return ProcessedKeys.ContainsKey(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)]) + StringResolver.ResolveString(-1195682220) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682220) + periodId);
    }

    /// <summary>
    /// Virtual. The base version uses one column's value as the tuple key, and RegisterTupleParents
    /// splits that key into ancestor keys.
    /// </summary>
    protected virtual string GetRowKey(DataRow row, string periodId)
    {
        return ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)]);
    }

    /// <summary>
    /// Returns the unit and decimals attributes for a numeric fact. Five unit kinds get a fixed
    /// attribute instead of decimals. Otherwise, when IncludeUnits is true, decimals is the fact's
    /// integer column, unless that value is 100 or the type is the integer type, in which case a
    /// fixed resolved value is used: a fact holding 2 gives 2, and one holding 100 gives the fixed
    /// value. The unit reference is appended in every case.
    /// </summary>
    private string BuildNumericAttributes(DataRow fact, string typeName)
    {
        string attributes = string.Empty;
        string unitKind = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686861)]).ToLower();
        if (unitKind == StringResolver.ResolveString(-1195638933).ToLower() || unitKind == StringResolver.ResolveString(-1195639006).ToLower() || unitKind == StringResolver.ResolveString(-1195639029).ToLower() || unitKind == StringResolver.ResolveString(-1195638870).ToLower() || unitKind == StringResolver.ResolveString(-1195639710).ToLower())
        {
            attributes += StringResolver.ResolveString(-1195639736);
        }
        else if (IncludeUnits)
        {
            string decimals;
            if (ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195686870)]) != 100 && !IsIntegerType(typeName))
            {
                decimals = ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195686870)]).ToString();
            }
            else
            {
                decimals = StringResolver.ResolveString(-1195639791);
            }
            attributes = attributes + StringResolver.ResolveString(-1195639770) + decimals + StringResolver.ResolveString(-1195639095);
        }
        else
        {
            attributes += StringResolver.ResolveString(-1195639781);
        }
        attributes = attributes + StringResolver.ResolveString(-1195639565) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686861)]) + StringResolver.ResolveString(-1195639095);
        return attributes;
    }

    /// <summary>
    /// Builds the markup for one plain fact, marks the period row and unit row it uses, and records
    /// the fact in ProcessedKeys under the key HasRenderedKey checks.
    /// </summary>
    private string BuildFact(DataRow fact, string periodId, DataRow elementRow, DataTable periods, DataTable units)
    {
        string xml = string.Empty;
        // The id is numbered per prefix, and the per-period key column becomes the factIdMap key
        // that footnotes use.
        string factId = NextId(StringResolver.ResolveString(-1195639270), ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702586) + periodId]));
        string contextRef = StringResolver.ResolveString(-1195639281);
        // periods.Rows.Find needs the period table to have a primary key on the period id.
        DataRow period = periods.Rows.Find(periodId);

        // The element's period type decides between an instant and a duration context id, and sets
        // the matching flag on the period row, which BuildContexts reads.
        if (ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195688152)]) == StringResolver.ResolveString(-1195639043))
        {
            contextRef = StringResolver.ResolveString(-1195639069) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]);
            period[StringResolver.ResolveString(-1195704189)] = 1;
        }
        else
        {
            contextRef = StringResolver.ResolveString(-1195639062) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]);
            period[StringResolver.ResolveString(-1195703938)] = 1;
        }

        // The unit row is found by the fact's unit value and flagged as used.
        if (!ValueConverter.IsEmpty(fact[StringResolver.ResolveString(-1195686861)]))
        {
            DataRow unit = units.Rows.Find(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686861)]));
            if (unit != null)
            {
                unit[StringResolver.ResolveString(-1195703979)] = 1;
            }
        }

        // The tag name is the text after the last path separator of the element's namespace, then
        // the prefix separator, then the element name. BuildNamespaceDeclarations derives its
        // prefixes the same way, so the two match.
        string tagName = NamespacePrefixOf(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195654837)])) + StringResolver.ResolveString(-1195682236) + ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195682961)]);
        string value = SelectLabel(fact, elementRow, periodId);
        string typeName = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195674004)]);

        xml = StringResolver.ResolveString(-1195682268);
        xml = xml + tagName + StringResolver.ResolveString(-1195639075);
        xml = xml + StringResolver.ResolveString(-1195639100) + factId + StringResolver.ResolveString(-1195639095);
        // Inline format adds the row ids and the period id as extra attributes.
        if (UseInlineFormat)
        {
            xml = xml + StringResolver.ResolveString(-1195639118) + ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195682983)]) + StringResolver.ResolveString(-1195639133);
            xml = xml + StringResolver.ResolveString(-1195639145) + ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195703908)]) + StringResolver.ResolveString(-1195639133);
            xml = xml + StringResolver.ResolveString(-1195639156) + periodId + StringResolver.ResolveString(-1195639095);
        }
        xml = xml + StringResolver.ResolveString(-1195638914) + contextRef + StringResolver.ResolveString(-1195639133);

        if (IsNumericType(typeName))
        {
            xml += BuildNumericAttributes(fact, typeName);
            value = ValueConverter.ToText(ValueConverter.ToDouble(value));
        }
        else
        {
            value = FormatText(value, IsTokenType(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674004)])));
        }

        // TrimEnd removes trailing space left by the attribute appends before the opening tag is
        // closed.
        xml = xml.TrimEnd();
        xml += StringResolver.ResolveString(-1195682260);
        xml += FormatFactValue(fact, elementRow, periodId, value);
        xml = xml + StringResolver.ResolveString(-1195639581) + tagName + StringResolver.ResolveString(-1195682260);

        // Recorded after the markup is complete, so later IsRowSkipped checks in this export see
        // the fact as written.
        ProcessedKeys[ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702661)]) + StringResolver.ResolveString(-1195682220) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682220) + periodId] = factId;
        return xml;
    }

    /// <summary>
    /// Builds or reuses a context for one dimensional fact and returns its id; an empty id tells
    /// the caller to drop the fact. The dimension column holds pairs split on '&gt;', and each pair
    /// is split on '#', so D1#M1&gt;D2#M2 gives two pairs. A part without '#' is skipped, as is a
    /// pair whose member is empty or equals a resolved value.
    /// </summary>
    private void BuildDimensionContext(StringBuilder contexts, DataRow fact, DataTable periods, string periodId, string periodType, out string contextId)
    {
        contextId = string.Empty;
        DataRow period = periods.Rows.Find(periodId);
        string dimensionPath = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195639574)]);
        string segment = string.Empty;
        string[] members = dimensionPath.Split('>');
        string dimension = string.Empty;
        string member = string.Empty;
        string typedDomain = string.Empty;

        for (int i = 0; i < members.Length; i++)
        {
            string[] pair = members[i].Split('#');
            if (pair.Length < 2)
                continue;

            dimension = ToQualifiedName(pair[0].Trim());
            member = ToQualifiedName(pair[1].Trim());
            if (member.ToLower() == StringResolver.ResolveString(-1195672450) || member == string.Empty)
                continue;

            // Looks up the DimensionTable row for the fact's primary item and the raw member text,
            // before that text is qualified.
            DataRow dimensionRow = FindFirstRow(DimensionTable, StringResolver.ResolveString(-1195672829) + SqlEscaper.Escape(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195672010)])) + StringResolver.ResolveString(-1195639590) + SqlEscaper.Escape(pair[1].Trim()) + StringResolver.ResolveString(-1195674986));
            // A dimension element that has a typed domain value, set in LoadTaxonomy from an
            // unhandled attribute, makes this a typed member.
            DataRow dimensionElement = ElementTable.Rows.Find(pair[0].Trim());
            if (dimensionElement != null)
            {
                typedDomain = ValueConverter.ToText(dimensionElement[StringResolver.ResolveString(-1195675608)]);
            }

            // A typed pair adds both dimension and member to the id, an explicit pair only the
            // member.
            contextId = contextId + (ValueConverter.IsBlank(typedDomain) ? member + StringResolver.ResolveString(-1195678522) : pair[0].Trim() + StringResolver.ResolveString(-1195678522) + member + StringResolver.ResolveString(-1195678522));

            if (!ValueConverter.IsBlank(typedDomain))
            {
                typedDomain = ToQualifiedName(typedDomain);
                segment = segment + StringResolver.ResolveString(-1195639628) + dimension + StringResolver.ResolveString(-1195640126) + LineBreak;
                segment = segment + StringResolver.ResolveString(-1195682268) + typedDomain + StringResolver.ResolveString(-1195682260) + member.Replace(StringResolver.ResolveString(-1195675002), StringResolver.ResolveString(-1195639662)) + StringResolver.ResolveString(-1195639581) + typedDomain + StringResolver.ResolveString(-1195682260) + LineBreak;
                segment = segment + StringResolver.ResolveString(-1195639674) + LineBreak;
            }
            else
            {
                // An explicit member with no DimensionTable row for this primary item drops the
                // whole fact.
                if (dimensionRow == null)
                {
                    contextId = string.Empty;
                    return;
                }
                // Outside inline format, members flagged by the hypercube pass are left out of the
                // segment.
                if (UseInlineFormat || !ValueConverter.ToBoolean(dimensionRow[StringResolver.ResolveString(-1195675418)]))
                {
                    segment = segment + StringResolver.ResolveString(-1195639430) + dimension + StringResolver.ResolveString(-1195640126) + member + StringResolver.ResolveString(-1195639475) + LineBreak;
                }
            }
        }

        // Trims underscores and spaces, removes two resolved strings, and swaps the prefix
        // separator for the id separator.
        contextId = contextId.Trim('_', ' ').Replace(StringResolver.ResolveString(-1195682301), string.Empty).Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195678522)).Replace(StringResolver.ResolveString(-1195675002), string.Empty);
        // The primary item comes first in the id.
        contextId = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195672010)]) + StringResolver.ResolveString(-1195678522) + contextId;

        bool isInstant = periodType == StringResolver.ResolveString(-1195639043);

        // Outside inline format, a fact without segment members is written against a plain period
        // context. The exception is when ProcessedKeys already has a key with an empty first part
        // for the same element and period; then the fact is dropped.
        if (!UseInlineFormat && segment == string.Empty)
        {
            if (ProcessedKeys.ContainsKey(StringResolver.ResolveString(-1195682220) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682220) + periodId))
            {
                contextId = string.Empty;
                return;
            }
            if (isInstant)
            {
                contextId = StringResolver.ResolveString(-1195639069) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]);
                period[StringResolver.ResolveString(-1195704189)] = 1;
                return;
            }
            contextId = StringResolver.ResolveString(-1195639062) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]);
            period[StringResolver.ResolveString(-1195703938)] = 1;
            return;
        }

        // Contexts are shared by period kind, period id and segment markup. Inline format skips
        // this lookup and builds a new id for each fact.
        string lookupKey = (isInstant ? StringResolver.ResolveString(-1195639069) : StringResolver.ResolveString(-1195639062)) + periodId + segment;
        if (!UseInlineFormat)
        {
            string existing = GetValueOrEmpty(contextLookup, lookupKey);
            if (existing != string.Empty)
            {
                contextId = existing;
                return;
            }
        }

        // The full id is the period-kind prefix, the period row's id column, the id separator and
        // the dimension part built above.
        contextId = (isInstant ? StringResolver.ResolveString(-1195639069) : StringResolver.ResolveString(-1195639062)) + ValueConverter.ToText(period[StringResolver.ResolveString(-1195704175)]) + StringResolver.ResolveString(-1195678522) + contextId;
        // A context id that was already written is returned without writing it again.
        if (writtenContexts.ContainsKey(contextId))
        {
            return;
        }

        // Inline contexts carry the dimension path, primary item, context id and period id as
        // attributes, with two resolved strings in the path replaced.
        if (UseInlineFormat)
        {
            contexts.AppendLine(StringResolver.ResolveString(-1195639518) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195639574)]).Replace(StringResolver.ResolveString(-1195675002), StringResolver.ResolveString(-1195693222)).Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195693246)) + StringResolver.ResolveString(-1195639528) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195672010)]) + StringResolver.ResolveString(-1195639542) + contextId + StringResolver.ResolveString(-1195639303) + periodId + StringResolver.ResolveString(-1195639339));
        }
        else
        {
            contexts.AppendLine(StringResolver.ResolveString(-1195639329) + contextId + StringResolver.ResolveString(-1195640126));
        }
        contexts.AppendLine(StringResolver.ResolveString(-1195640072));
        contexts.AppendLine(StringResolver.ResolveString(-1195640087) + ReportingEntity + StringResolver.ResolveString(-1195640126) + ReportingPeriod + StringResolver.ResolveString(-1195640139));
        contexts.AppendLine(StringResolver.ResolveString(-1195640159));
        contexts.AppendLine(StringResolver.ResolveString(-1195640175));
        if (isInstant)
        {
            contexts.AppendLine(StringResolver.ResolveString(-1195640186) + ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195673635)) + StringResolver.ResolveString(-1195639946));
        }
        else
        {
            contexts.AppendLine(StringResolver.ResolveString(-1195640002) + ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195684474)]).ToString(StringResolver.ResolveString(-1195673635)) + StringResolver.ResolveString(-1195640024));
            contexts.AppendLine(StringResolver.ResolveString(-1195640059) + ValueConverter.ToDateTime(period[StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195673635)) + StringResolver.ResolveString(-1195639819));
        }
        contexts.AppendLine(StringResolver.ResolveString(-1195639967));
        // The segment block is written only when some member was added to it.
        if (segment != string.Empty)
        {
            contexts.AppendLine(StringResolver.ResolveString(-1195639349));
            contexts.AppendLine(segment);
            contexts.AppendLine(StringResolver.ResolveString(-1195639366));
        }
        contexts.AppendLine(StringResolver.ResolveString(-1195639983));

        // Both maps are updated only after the context has been written.
        writtenContexts[contextId] = string.Empty;
        contextLookup[lookupKey] = contextId;
    }

    /// <summary>
    /// Builds the markup for one dimensional fact. Its opening tag is checked against RenderedKeys
    /// before factId is put in: an identical tag marks a duplicate, which returns an empty string
    /// and drops its factIdMap entry. NextId has already counted by then, so ids can skip numbers.
    /// </summary>
    private string BuildDimensionalFact(DataRow fact, string periodId, string contextId, DataRow elementRow, DataTable periods, DataTable units)
    {
        string xml = string.Empty;
        string factId = NextId(StringResolver.ResolveString(-1195639404), ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702586) + periodId]));

        if (!ValueConverter.IsEmpty(fact[StringResolver.ResolveString(-1195686861)]))
        {
            DataRow unit = units.Rows.Find(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686861)]));
            if (unit != null)
            {
                unit[StringResolver.ResolveString(-1195703979)] = 1;
            }
        }

        string tagName = NamespacePrefixOf(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195654837)])) + StringResolver.ResolveString(-1195682236) + ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195682961)]);
        string value = SelectLabel(fact, elementRow, periodId);
        string typeName = ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195674004)]);

        xml = StringResolver.ResolveString(-1195682268);
        xml = xml + tagName + StringResolver.ResolveString(-1195639075);
        xml += StringResolver.ResolveString(-1195639393);
        // Inline format adds row ids, the tuple column, the primary item, the dimension column and
        // the period id as attributes.
        if (UseInlineFormat)
        {
            xml = xml + StringResolver.ResolveString(-1195639118) + ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195682983)]) + StringResolver.ResolveString(-1195639133);
            xml = xml + StringResolver.ResolveString(-1195639145) + ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195703908)]) + StringResolver.ResolveString(-1195639133);
            xml = xml + StringResolver.ResolveString(-1195639416) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702677)]) + StringResolver.ResolveString(-1195639095);
            xml = xml + StringResolver.ResolveString(-1195646343) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195682996)]) + StringResolver.ResolveString(-1195639095);
            xml = xml + StringResolver.ResolveString(-1195646359) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702661)]).Replace(StringResolver.ResolveString(-1195675002), StringResolver.ResolveString(-1195693222)).Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195693246)) + StringResolver.ResolveString(-1195639095);
            xml = xml + StringResolver.ResolveString(-1195639156) + periodId + StringResolver.ResolveString(-1195639095);
        }
        xml = xml + StringResolver.ResolveString(-1195638914) + contextId + StringResolver.ResolveString(-1195639133);

        if (IsNumericType(typeName))
        {
            xml += BuildNumericAttributes(fact, typeName);
            value = ValueConverter.ToText(ValueConverter.ToDouble(value));
        }
        else
        {
            value = FormatText(value, IsTokenType(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674004)])));
        }

        xml = xml.TrimEnd();
        xml += StringResolver.ResolveString(-1195682260);

        // The comparison covers element, context and attributes, so two source rows that render to
        // the same tag are written once.
        if (RenderedKeys.ContainsKey(xml))
        {
            factIdMap.Remove(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702586) + periodId]));
            return string.Empty;
        }
        RenderedKeys[xml] = string.Empty;

        // factId is inserted only after the duplicate check, so the check compares tags without
        // ids.
        xml = xml.Replace(StringResolver.ResolveString(-1195646372), factId);
        xml += FormatFactValue(fact, elementRow, periodId, value);
        xml = xml + StringResolver.ResolveString(-1195639581) + tagName + StringResolver.ResolveString(-1195682260);

        // Uses the same key layout as BuildFact, so the fact section and IsRowSkipped see
        // dimensional facts as written too.
        ProcessedKeys[ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702661)]) + StringResolver.ResolveString(-1195682220) + ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682220) + periodId] = factId;
        return xml;
    }

    /// <summary>
    /// Virtual. Token-type elements take their text from one per-period column, and all other
    /// elements from another.
    /// </summary>
    protected virtual string SelectLabel(DataRow fact, DataRow elementRow, string periodId)
    {
        if (IsTokenType(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195674004)])))
        {
            return ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702569) + periodId]);
        }
        return ValueConverter.ToText(fact[StringResolver.ResolveString(-1195702538) + periodId]);
    }

    /// <summary>
    /// Virtual. In support mode, one resolved element id gets a fixed value instead of its own.
    /// </summary>
    protected virtual string FormatFactValue(DataRow fact, DataRow elementRow, string periodId, string value)
    {
        if (AppConfig.IsSupportEnabled && ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195646399).ToLower())
        {
            return StringResolver.ResolveString(-1195646405);
        }
        return value;
    }

    /// <summary>
    /// Cleans text for output. The list delimiter is removed first. When keepMarkup is set, entity
    /// matches other than four allowed ones are deleted, tags are reduced to allowed names with
    /// allowed or default classes, and the result is parsed with SgmlReader into an XmlDocument,
    /// pruned and serialised back. In both modes the final replacements turn the strings BuildFact
    /// uses to open and close tags into entity text, so any kept markup is written escaped.
    /// </summary>
    private string FormatText(string text, bool keepMarkup)
    {
        text = text.Replace(StringResolver.ResolveString(-1195674890), string.Empty);
        StringBuilder builder = new StringBuilder(text);

        if (keepMarkup)
        {
            Regex regex = new Regex(StringResolver.ResolveString(-1195646444));
            MatchCollection matches = regex.Matches(builder.ToString());
            // Matches are removed from last to first, so the indexes of earlier matches stay
            // valid.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                string entity = matches[i].Value;
                // Only the four listed entity texts survive. The final replacements at the end
                // produce three of them.
                if (entity != StringResolver.ResolveString(-1195639662) && entity != StringResolver.ResolveString(-1195646461) && entity != StringResolver.ResolveString(-1195646220) && entity != StringResolver.ResolveString(-1195646215))
                {
                    builder.Remove(matches[i].Index, matches[i].Value.Length);
                }
            }

            // A second pattern finds tags, and they are also processed from last to first.
            regex = new Regex(StringResolver.ResolveString(-1195646228));
            matches = regex.Matches(builder.ToString());
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                // The tag name is cut out of the match: the opening string is removed, anything
                // from the first occurrence of a resolved separator is dropped, and '>' is
                // trimmed.
                string tag = matches[i].Value.Trim();
                if (tag.StartsWith(StringResolver.ResolveString(-1195682268)))
                {
                    tag = tag.Substring(tag.IndexOf(StringResolver.ResolveString(-1195682268)) + 1).Trim();
                }
                if (tag.Contains(StringResolver.ResolveString(-1195682301)))
                {
                    tag = tag.Substring(0, tag.IndexOf(StringResolver.ResolveString(-1195682301)));
                }
                tag = tag.Trim('>').Trim();

                // The path separator string is removed before the lookup in allowedHtmlTags. Tags
                // that are not in the list are deleted.
                if (tag == string.Empty || Array.IndexOf(allowedHtmlTags, tag.Replace(StringResolver.ResolveString(-1195682212), string.Empty).ToLower()) < 0)
                {
                    builder.Remove(matches[i].Index, matches[i].Value.Length);
                    continue;
                }

                string replacement = matches[i].Value;
                // One allowed tag is rewritten to a fixed resolved text, whatever attributes it
                // had.
                if (tag.ToLower() == StringResolver.ResolveString(-1195647194))
                {
                    replacement = StringResolver.ResolveString(-1195646241);
                }
                else
                {
                    string styleClass = string.Empty;
                    // The class value is cut from the attribute, up to the next separator and
                    // without quotes. A class not in allowedStyleClasses is discarded.
                    if (replacement.Contains(StringResolver.ResolveString(-1195646269)))
                    {
                        styleClass = replacement.Substring(replacement.IndexOf(StringResolver.ResolveString(-1195646269)));
                        styleClass = styleClass.Replace(StringResolver.ResolveString(-1195646269), string.Empty).Trim('"');
                        if (styleClass.Contains(StringResolver.ResolveString(-1195682301)))
                        {
                            styleClass = styleClass.Substring(0, styleClass.IndexOf(StringResolver.ResolveString(-1195682301))).Trim('"').Trim();
                        }
                        if (Array.IndexOf(allowedStyleClasses, styleClass) < 0)
                        {
                            styleClass = string.Empty;
                        }
                    }

                    // Tags with no allowed class and without the path separator string get a
                    // default class for two tag names and none for a third.
                    if (styleClass == string.Empty && !tag.Contains(StringResolver.ResolveString(-1195682212)))
                    {
                        string tagLower = tag.ToLower();
                        if (tagLower == StringResolver.ResolveString(-1195647191))
                        {
                            styleClass = string.Empty;
                        }
                        else if (tagLower == StringResolver.ResolveString(-1195647203))
                        {
                            styleClass = StringResolver.ResolveString(-1195646282);
                        }
                        else if (tagLower == StringResolver.ResolveString(-1195646997))
                        {
                            styleClass = StringResolver.ResolveString(-1195646308);
                        }
                    }

                    // The kept tag is rebuilt in lowercase with only its class, which drops every
                    // other attribute.
                    replacement = StringResolver.ResolveString(-1195682268) + tag.ToLower() + (styleClass != string.Empty ? StringResolver.ResolveString(-1195646088) + styleClass + StringResolver.ResolveString(-1195682244) : string.Empty) + StringResolver.ResolveString(-1195682260);
                }
                // The replacement goes in at the match's own index, which is still valid because
                // later matches were handled first.
                builder.Remove(matches[i].Index, matches[i].Value.Length).Insert(matches[i].Index, replacement);
            }

            // Two of the kept entity texts are swapped for resolved texts before parsing and
            // swapped back afterwards, so the parser does not change them.
            builder.Replace(StringResolver.ResolveString(-1195646215), StringResolver.ResolveString(-1195646103)).Replace(StringResolver.ResolveString(-1195639662), StringResolver.ResolveString(-1195646114));

            // The text is wrapped in a resolved start and end, so that SgmlReader reads it as one
            // document.
            StringReader input = new StringReader(StringResolver.ResolveString(-1195646132) + builder.ToString() + StringResolver.ResolveString(-1195641568));
            SgmlReader sgmlReader = new SgmlReader();
            sgmlReader.DocType = StringResolver.ResolveString(-1195646157);
            sgmlReader.WhitespaceHandling = WhitespaceHandling.All;
            // CaseFolding.ToLower makes element names lowercase, which RemoveDisallowedChildren
            // relies on when it compares them with its lists.
            sgmlReader.CaseFolding = CaseFolding.ToLower;
            sgmlReader.InputStream = input;

            XmlDocument html = new XmlDocument();
            html.PreserveWhitespace = true;
            // With XmlResolver set to null, loading does not fetch any external resource.
            html.XmlResolver = null;
            html.Load(sgmlReader);

            // Children under every element with this resolved name are pruned by
            // RemoveDisallowedChildren.
            XmlNodeList blocks = html.GetElementsByTagName(StringResolver.ResolveString(-1195647191));
            for (int i = 0; i < blocks.Count; i++)
            {
                RemoveDisallowedChildren(blocks[i]);
            }

            builder = new StringBuilder(html.InnerXml);
            // The wrapper and two other resolved strings are removed from the serialised markup.
            builder.Replace(StringResolver.ResolveString(-1195673371), string.Empty).Replace(StringResolver.ResolveString(-1195646172), string.Empty).Replace(StringResolver.ResolveString(-1195646132), string.Empty).Replace(StringResolver.ResolveString(-1195641568), string.Empty);
            builder.Replace(StringResolver.ResolveString(-1195646103), StringResolver.ResolveString(-1195646215)).Replace(StringResolver.ResolveString(-1195646114), StringResolver.ResolveString(-1195639662));
        }

        builder = builder.Replace(StringResolver.ResolveString(-1195646166), string.Empty);
        // These replacements run in both modes and escape three resolved strings.
        builder.Replace(StringResolver.ResolveString(-1195675002), StringResolver.ResolveString(-1195639662)).Replace(StringResolver.ResolveString(-1195682260), StringResolver.ResolveString(-1195646461)).Replace(StringResolver.ResolveString(-1195682268), StringResolver.ResolveString(-1195646220));
        // Only text with kept markup gets the resolved prefix.
        return (keepMarkup ? StringResolver.ResolveString(-1195646182) : string.Empty) + builder.ToString();
    }

    /// <summary>
    /// Removes, at every depth, child nodes whose name is not in allowedChildTags. A node whose
    /// name equals one resolved tag is left untouched, together with everything under it.
    /// </summary>
    private void RemoveDisallowedChildren(XmlNode node)
    {
        if (node.Name == StringResolver.ResolveString(-1195647203))
        {
            return;
        }
        // Iterates backwards so that RemoveChild does not shift nodes that have not been visited
        // yet.
        for (int i = node.ChildNodes.Count - 1; i >= 0; i--)
        {
            XmlNode child = node.ChildNodes[i];
            if (Array.IndexOf(allowedChildTags, child.Name) < 0)
            {
                node.RemoveChild(child);
            }
            else if (child.ChildNodes.Count > 0)
            {
                RemoveDisallowedChildren(child);
            }
        }
    }

    /// <summary>
    /// Returns the prefix, the id separator and the next number for that prefix, counting from 1
    /// since idCounters was last reset. It records the id under sourceKey in factIdMap, replacing
    /// any earlier id for the same key.
    /// </summary>
    private string NextId(string prefix, string sourceKey)
    {
        int count = 0;
        idCounters.TryGetValue(prefix, out count);
        string id = prefix + StringResolver.ResolveString(-1195678522) + (++count);
        idCounters[prefix] = count;
        factIdMap[sourceKey] = id;
        return id;
    }

    /// <summary>
    /// Records key as a child marker in each of its ancestors, where an ancestor is the key cut at
    /// its last separator, again and again. For a key with three segments, the two-segment key gets
    /// a marker for the full key and the one-segment key gets a marker for the two-segment key. A
    /// marker that is already present is not added twice.
    /// </summary>
    private void RegisterTupleParents(string key)
    {
        string current = key;
        while (current.Contains(StringResolver.ResolveString(-1195682260)))
        {
            key = current;
            current = current.Substring(0, current.LastIndexOf(StringResolver.ResolveString(-1195682260)));
            if (!GetValueOrEmpty(tupleContent, current).Contains(StringResolver.ResolveString(-1195674818) + key + StringResolver.ResolveString(-1195674818)))
            {
                tupleContent[current] = GetValueOrEmpty(tupleContent, current) + StringResolver.ResolveString(-1195674818) + key + StringResolver.ResolveString(-1195674818);
            }
        }
    }

    /// <summary>
    /// Folds nested tuples first, then wraps each remaining non-empty entry.
    /// </summary>
    private string BuildTuples()
    {
        StringBuilder builder = new StringBuilder();
        NestTuples();
        foreach (string key in tupleContent.Keys)
        {
            if (tupleContent[key] != string.Empty)
            {
                builder.AppendLine(WrapTuple(key));
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// For each non-empty key, walks up its ancestors and replaces the child's marker in an
    /// ancestor with the child's wrapped markup, then removes the child and carries on from that
    /// ancestor. After any fold the method calls itself and returns, so the foreach never continues
    /// over a dictionary it has changed.
    /// </summary>
    private void NestTuples()
    {
        foreach (string key in tupleContent.Keys)
        {
            bool nested = false;
            if (tupleContent[key] == string.Empty)
                continue;

            string child = key;
            string parent = child;
            while (parent.Contains(StringResolver.ResolveString(-1195682260)))
            {
                parent = parent.Substring(0, parent.LastIndexOf(StringResolver.ResolveString(-1195682260)));
                string parentContent = GetValueOrEmpty(tupleContent, parent);
                // Only an ancestor that exists and holds the current child's marker is folded
                // into. Otherwise the walk moves on to the next ancestor with the same child.
                if (tupleContent.ContainsKey(parent) && parentContent.Contains(StringResolver.ResolveString(-1195674818) + child + StringResolver.ResolveString(-1195674818)))
                {
                    tupleContent[parent] = parentContent.Replace(StringResolver.ResolveString(-1195674818) + child + StringResolver.ResolveString(-1195674818), WrapTuple(child));
                    tupleContent.Remove(child);
                    child = parent;
                    nested = true;
                }
            }
            if (nested)
            {
                NestTuples();
                return;
            }
        }
    }

    /// <summary>
    /// Wraps a tuple's content in the tag of the element named by the key's last segment, taking
    /// the text after its first prefix separator as the element id. A key that names no element
    /// returns empty, so its content is dropped.
    /// </summary>
    private string WrapTuple(string key)
    {
        string content = tupleContent[key];
        string elementId = string.Empty;
        DataRow elementRow = null;
        if (key.Contains(StringResolver.ResolveString(-1195682260)))
        {
            key = key.Substring(key.LastIndexOf(StringResolver.ResolveString(-1195682260)) + 1);
        }
        if (key.Contains(StringResolver.ResolveString(-1195682236)))
        {
            elementId = key.Substring(key.IndexOf(StringResolver.ResolveString(-1195682236)) + 1);
        }
        if (elementId != string.Empty)
        {
            elementRow = ElementTable.Rows.Find(elementId);
        }
        if (elementRow == null)
        {
            return string.Empty;
        }
        string tagName = NamespacePrefixOf(ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195654837)])) + StringResolver.ResolveString(-1195682236) + ValueConverter.ToText(elementRow[StringResolver.ResolveString(-1195682961)]);
        return StringResolver.ResolveString(-1195682268) + tagName + StringResolver.ResolveString(-1195682260) + LineBreak + content + LineBreak + StringResolver.ResolveString(-1195639581) + tagName + StringResolver.ResolveString(-1195682260) + LineBreak;
    }

    /// <summary>
    /// Writes one locator, one footnote resource and one arc for each footnote whose fact id can be
    /// found. Labels are numbered by row index, so they stay unique within the section.
    /// </summary>
    public string BuildFootnoteSection(DataTable footnotes, DataTable facts, DataTable periods)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine(StringResolver.ResolveString(-1195646608));
        builder.AppendLine(StringResolver.ResolveString(-1195646634));
        for (int i = 0; i < footnotes.Rows.Count; i++)
        {
            DataRow footnote = footnotes.Rows[i];
            string locatorLabel = StringResolver.ResolveString(-1195646474) + i;
            string footnoteLabel = StringResolver.ResolveString(-1195646469) + i;
            // The first attempt is a direct factIdMap lookup by the footnote's source key.
            string factId = GetValueOrEmpty(factIdMap, ValueConverter.ToText(footnote[StringResolver.ResolveString(-1195646483)]));

            // Otherwise a candidate comes from the first period, skipping one resolved period id,
            // that has facts matching the footnote key. A candidate whose column equals a resolved
            // value is discarded. Facts with the same element and first key column are then
            // searched, in that period, for one with a mapped id.
            if (factId == string.Empty)
            {
                DataRow[] matches = new DataRow[0];
                DataRow match = null;
                string periodId = string.Empty;
                for (int p = 0; p < periods.Rows.Count; p++)
                {
                    periodId = ValueConverter.ToText(periods.Rows[p][StringResolver.ResolveString(-1195675901)]);
                    if (periodId == StringResolver.ResolveString(-1195688296))
                        continue;

                    matches = facts.Select(StringResolver.ResolveString(-1195646500) + periodId + StringResolver.ResolveString(-1195646513) + SqlEscaper.Escape(ValueConverter.ToText(footnote[StringResolver.ResolveString(-1195646483)])) + StringResolver.ResolveString(-1195674986));
                    if (matches.Length > 0)
                    {
                        if (ValueConverter.ToText(matches[0][StringResolver.ResolveString(-1195686712)]) != StringResolver.ResolveString(-1195673683))
                        {
                            match = matches[0];
                        }
                        break;
                    }
                }

                if (match != null)
                {
                    // periodId still holds the period where the scan stopped, so the mapped id is
                    // looked up for that period.
                    matches = facts.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(ValueConverter.ToText(match[StringResolver.ResolveString(-1195686680)])) + StringResolver.ResolveString(-1195689418) + SqlEscaper.Escape(ValueConverter.ToText(match[StringResolver.ResolveString(-1195702661)])) + StringResolver.ResolveString(-1195674986));
                    for (int m = 0; m < matches.Length; m++)
                    {
                        factId = GetValueOrEmpty(factIdMap, ValueConverter.ToText(matches[m][StringResolver.ResolveString(-1195702586) + periodId]));
                        if (factId != string.Empty)
                        {
                            break;
                        }
                    }
                }
            }

            // Footnotes whose fact id could not be found are left out.
            if (factId != string.Empty)
            {
                builder.AppendLine(StringResolver.ResolveString(-1195646543) + factId + StringResolver.ResolveString(-1195646569) + locatorLabel + StringResolver.ResolveString(-1195645320));
                // Footnote text goes through FormatText with markup not kept.
                builder.AppendLine(StringResolver.ResolveString(-1195645342) + footnoteLabel + StringResolver.ResolveString(-1195640126) + FormatText(ValueConverter.ToText(footnote[StringResolver.ResolveString(-1195686750)]), false) + StringResolver.ResolveString(-1195645209));
                builder.AppendLine(StringResolver.ResolveString(-1195645220) + footnoteLabel + StringResolver.ResolveString(-1195645294) + locatorLabel + StringResolver.ResolveString(-1195645303));
            }
        }
        builder.AppendLine(StringResolver.ResolveString(-1195645136));
        builder.AppendLine(StringResolver.ResolveString(-1195645163) + LineBreak);
        return builder.ToString();
    }

    /// <summary>
    /// Writes one declaration per SchemaFileTable row, in row order, using the same prefix rule as
    /// tag names.
    /// </summary>
    private string BuildNamespaceDeclarations()
    {
        string declarations = string.Empty;
        for (int i = 0; i < SchemaFileTable.Rows.Count; i++)
        {
            DataRow schemaRow = SchemaFileTable.Rows[i];
            string targetNamespace = ValueConverter.ToText(schemaRow[StringResolver.ResolveString(-1195654941)]);
            declarations = declarations + StringResolver.ResolveString(-1195645175) + NamespacePrefixOf(targetNamespace) + StringResolver.ResolveString(-1195644935) + targetNamespace + StringResolver.ResolveString(-1195682244) + LineBreak;
        }
        return declarations;
    }

    /// <summary>
    /// Returns the text after the last path separator string, or the whole namespace when it has
    /// none.
    /// </summary>
    private string NamespacePrefixOf(string targetNamespace)
    {
        if (targetNamespace.Contains(StringResolver.ResolveString(-1195682212)))
        {
            return targetNamespace.Substring(targetNamespace.LastIndexOf(StringResolver.ResolveString(-1195682212)) + 1);
        }
        return targetNamespace;
    }

    /// <summary>
    /// Joins the part before the first '_' to the rest with the prefix separator; for ab_cd_ef the
    /// prefix is ab and the rest is cd_ef. Text that does not contain the id separator string is
    /// returned unchanged.
    /// </summary>
    private string ToQualifiedName(string value)
    {
        if (!value.Contains(StringResolver.ResolveString(-1195678522)))
        {
            return value;
        }
        string prefix = value.Substring(0, value.IndexOf('_'));
        value = value.Substring(value.IndexOf('_') + 1);
        return prefix + StringResolver.ResolveString(-1195682236) + value;
    }

    /// <summary>
    /// Virtual. Fills RelationTable in four passes over FactTable. The passes link each fact to its
    /// calculation row and parent, pick a related row for flagged relations, attach facts without a
    /// calculation link to a parent found by element, and group numeric facts of the same element
    /// under one anchor. A gateway query supplies the element ids treated as confirmed.
    /// </summary>
    public virtual void BuildRelations(bool refresh)
    {
        IDataGateway gateway = DataAccessFactory.Create(true);

        string query = StringResolver.ResolveString(-1195644960);

        DataTable confirmed = gateway.QueryDataTable(query);
        // Keyed by element id, so that confirmed.Rows.Find can test membership.
        confirmed.PrimaryKey = new DataColumn[] { confirmed.Columns[StringResolver.ResolveString(-1195686680)] };

        RelationTable.BeginLoadData();

        for (int i = 0; i < FactTable.Rows.Count; i++)
        {
            DataRow fact = FactTable.Rows[i];

            // Skips rows whose element column equals one resolved value, unless their role is one
            // of two resolved roles.
            if (ValueConverter.ToText(fact[StringResolver.ResolveString(-1195672600)]) == StringResolver.ResolveString(-1195645008) && ValueConverter.ToText(fact[StringResolver.ResolveString(-1195641126)]) != StringResolver.ResolveString(-1195645836) && ValueConverter.ToText(fact[StringResolver.ResolveString(-1195641126)]) != StringResolver.ResolveString(-1195645710))
                continue;

            if (ValueConverter.ToBoolean(fact[StringResolver.ResolveString(-1195690872)]) || ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686015)]).ToLower().Contains(StringResolver.ResolveString(-1195645577)))
                continue;

            // The FactIndexTable row with the same role, separator and element key links this fact
            // to its calculation node.
            DataRow indexRow = FindFirstRow(FactIndexTable, StringResolver.ResolveString(-1195645588) + SqlEscaper.Escape(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674742)])) + StringResolver.ResolveString(-1195674986));
            // A fact with no such node, or whose node id matches a filter on RelationTable, gets
            // no relation in this pass.
            if (indexRow == null || RelationTable.Select(StringResolver.ResolveString(-1195645607) + ValueConverter.ToInteger(indexRow[StringResolver.ResolveString(-1195690631)])).Length > 0)
                continue;

            DataRow relation = RelationTable.NewRow();
            relation[StringResolver.ResolveString(-1195702747)] = ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]);
            relation[StringResolver.ResolveString(-1195684606)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195684606)]);
            relation[StringResolver.ResolveString(-1195686015)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686015)]);
            relation[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)]);
            relation[StringResolver.ResolveString(-1195671954)] = ValueConverter.ToInteger(indexRow[StringResolver.ResolveString(-1195690631)]);
            // The index row's path has the form role, separator, parent element, the same form as
            // the parent's key, so this finds the parent's FactIndexTable row. For a root the path
            // is the bare role, which matches the role row AddRoleFactIndex added.
            relation[StringResolver.ResolveString(-1195673245)] = ValueConverter.ToInteger(FindFirstRow(FactIndexTable, StringResolver.ResolveString(-1195645588) + SqlEscaper.Escape(ValueConverter.ToText(indexRow[StringResolver.ResolveString(-1195675298)])) + StringResolver.ResolveString(-1195674986))[StringResolver.ResolveString(-1195690631)]);
            relation[StringResolver.ResolveString(-1195671901)] = ValueConverter.ToDouble(indexRow[StringResolver.ResolveString(-1195671901)]);
            // True when any FactIndexTable row matches a filter built from this row's key.
            relation[StringResolver.ResolveString(-1195675221)] = FactIndexTable.Select(StringResolver.ResolveString(-1195672816) + SqlEscaper.Escape(ValueConverter.ToText(indexRow[StringResolver.ResolveString(-1195674742)])) + StringResolver.ResolveString(-1195674986)).Length > 0;
            // Confirmed only when that flag is set and the element appears in the gateway result.
            relation[StringResolver.ResolveString(-1195675259)] = ValueConverter.ToBoolean(relation[StringResolver.ResolveString(-1195675221)]) && confirmed.Rows.Find(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)])) != null;
            relation[StringResolver.ResolveString(-1195671982)] = 0;
            RelationTable.Rows.Add(relation);
        }

        // For each flagged relation that no other row references through a resolved filter, the
        // candidates are rows with the same element that pass a filter on the index id.
        for (int i = 0; i < RelationTable.Rows.Count; i++)
        {
            DataRow relation = RelationTable.Rows[i];
            if (!ValueConverter.ToBoolean(relation[StringResolver.ResolveString(-1195675221)]) || RelationTable.Select(StringResolver.ResolveString(-1195645620) + ValueConverter.ToInteger(relation[StringResolver.ResolveString(-1195645640)]) + StringResolver.ResolveString(-1195674986)).Length > 0)
                continue;

            DataRow[] candidates = RelationTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(ValueConverter.ToText(relation[StringResolver.ResolveString(-1195686680)])) + StringResolver.ResolveString(-1195645652) + ValueConverter.ToText(relation[StringResolver.ResolveString(-1195671954)]) + StringResolver.ResolveString(-1195645691));
            if (candidates == null || candidates.Length == 0)
                continue;

            relation.BeginEdit();
            // With several candidates, the first one whose index id matches a further filter is
            // chosen. A single candidate is taken directly.
            if (candidates.Length > 1)
            {
                for (int k = 0; k < candidates.Length; k++)
                {
                    if (RelationTable.Select(StringResolver.ResolveString(-1195672018) + SqlEscaper.Escape(ValueConverter.ToText(candidates[k][StringResolver.ResolveString(-1195671954)])) + StringResolver.ResolveString(-1195674986)).Length > 0)
                    {
                        relation[StringResolver.ResolveString(-1195671982)] = candidates[k][StringResolver.ResolveString(-1195671954)];
                        relation[StringResolver.ResolveString(-1195654769)] = StringResolver.ResolveString(-1195645446);
                        break;
                    }
                }
            }
            else
            {
                relation[StringResolver.ResolveString(-1195654769)] = StringResolver.ResolveString(-1195645446);
                relation[StringResolver.ResolveString(-1195671982)] = candidates[0][StringResolver.ResolveString(-1195671954)];
            }
            if (ValueConverter.IsEmpty(relation[StringResolver.ResolveString(-1195671982)]))
            {
                relation[StringResolver.ResolveString(-1195671982)] = 0;
            }
            relation.EndEdit();
        }

        // Facts with no primary item and no flagged relation are attached to a parent relation
        // that is found by element.
        for (int i = 0; i < FactTable.Rows.Count; i++)
        {
            DataRow fact = FactTable.Rows[i];
            if (ValueConverter.ToBoolean(fact[StringResolver.ResolveString(-1195690872)]) || !ValueConverter.IsBlank(fact[StringResolver.ResolveString(-1195682996)]) || ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686015)]).ToLower().Contains(StringResolver.ResolveString(-1195645577)))
                continue;

            DataRow relation = RelationTable.Rows.Find(ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]));
            if (relation != null && ValueConverter.ToBoolean(relation[StringResolver.ResolveString(-1195675221)]))
                continue;

            DataRow parent = FindFirstRow(RelationTable, StringResolver.ResolveString(-1195645486) + SqlEscaper.Escape(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)])) + StringResolver.ResolveString(-1195645492));
            if (parent == null)
                continue;

            DataRow parentFact = FactTable.Rows.Find(ValueConverter.ToInteger(parent[StringResolver.ResolveString(-1195702747)]));
            // A parent whose own fact has a primary item is not used.
            if (parentFact != null && !ValueConverter.IsBlank(parentFact[StringResolver.ResolveString(-1195682996)]))
                continue;

            if (ValueConverter.ToInteger(parent[StringResolver.ResolveString(-1195702747)]) > 0)
            {
                if (relation == null)
                {
                    relation = RelationTable.NewRow();
                    relation[StringResolver.ResolveString(-1195702747)] = ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]);
                    relation[StringResolver.ResolveString(-1195684606)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195684606)]);
                    relation[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)]);
                    // A synthetic index id, the fact id times 100, so fact 7 gets 700.
                    relation[StringResolver.ResolveString(-1195671954)] = ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]) * 100;
                    RelationTable.Rows.Add(relation);
                }
                relation[StringResolver.ResolveString(-1195702753)] = ValueConverter.ToInteger(parent[StringResolver.ResolveString(-1195702747)]);
                relation[StringResolver.ResolveString(-1195671982)] = parent[StringResolver.ResolveString(-1195671954)];
                relation[StringResolver.ResolveString(-1195654769)] = StringResolver.ResolveString(-1195645545);
            }
        }

        // Numeric facts that share an element are linked to the first such fact met, the anchor,
        // and handled keeps one anchor per element. For facts 3, 8 and 12 of one element that pass
        // the tests, fact 3 becomes the anchor and facts 8 and 12 point to it, with synthetic ids
        // 800 and 1200 when their rows are new.
        Dictionary<string, string> handled = new Dictionary<string, string>();
        for (int i = 0; i < FactTable.Rows.Count; i++)
        {
            DataRow fact = FactTable.Rows[i];
            // Six resolved kinds are excluded from grouping.
            string kind = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195645568)]).ToLower();
            if (kind == StringResolver.ResolveString(-1195690936).ToLower() || kind == StringResolver.ResolveString(-1195690286).ToLower() || kind == StringResolver.ResolveString(-1195690357).ToLower() || kind == StringResolver.ResolveString(-1195690773).ToLower() || kind == StringResolver.ResolveString(-1195690000).ToLower() || kind == StringResolver.ResolveString(-1195690065).ToLower())
                continue;

            // Also skipped are flagged facts, facts with a primary item, facts whose label role
            // contains a resolved text, non-numeric types, and elements already grouped.
            if (ValueConverter.ToBoolean(fact[StringResolver.ResolveString(-1195690872)]) || !ValueConverter.IsBlank(fact[StringResolver.ResolveString(-1195682996)]) || ValueConverter.ToText(fact[StringResolver.ResolveString(-1195686015)]).ToLower().Contains(StringResolver.ResolveString(-1195645577)) || !IsNumericType(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195674158)])) || handled.ContainsKey(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)])))
                continue;

            DataRow[] sameElement = FactTable.Select(StringResolver.ResolveString(-1195684483) + SqlEscaper.Escape(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)])) + StringResolver.ResolveString(-1195674986));
            if (sameElement.Length <= 0)
                continue;

            DataRow anchor = RelationTable.Rows.Find(ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]));
            if (anchor == null)
            {
                anchor = RelationTable.NewRow();
                anchor[StringResolver.ResolveString(-1195702747)] = ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]);
                anchor[StringResolver.ResolveString(-1195684606)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195684606)]);
                anchor[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)]);
                anchor[StringResolver.ResolveString(-1195671954)] = ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)]) * 100;
                RelationTable.Rows.Add(anchor);
            }

            for (int k = 0; k < sameElement.Length; k++)
            {
                DataRow other = sameElement[k];
                // Only facts whose roles get the same CostRecordSet compliance and cost audit
                // classification are grouped with the anchor.
                if (ValueConverter.ToInteger(other[StringResolver.ResolveString(-1195690631)]) != ValueConverter.ToInteger(fact[StringResolver.ResolveString(-1195690631)])
                    && ValueConverter.IsBlank(other[StringResolver.ResolveString(-1195682996)])
                    && !ValueConverter.ToText(other[StringResolver.ResolveString(-1195686015)]).ToLower().Contains(StringResolver.ResolveString(-1195645577))
                    && CostRecordSet.IsComplianceCode(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195684606)])) == CostRecordSet.IsComplianceCode(ValueConverter.ToText(other[StringResolver.ResolveString(-1195684606)]))
                    && CostRecordSet.IsCostAuditCode(ValueConverter.ToText(fact[StringResolver.ResolveString(-1195684606)])) == CostRecordSet.IsCostAuditCode(ValueConverter.ToText(other[StringResolver.ResolveString(-1195684606)])))
                {
                    DataRow otherRelation = RelationTable.Rows.Find(ValueConverter.ToInteger(other[StringResolver.ResolveString(-1195690631)]));
                    if (otherRelation == null)
                    {
                        otherRelation = RelationTable.NewRow();
                        otherRelation[StringResolver.ResolveString(-1195702747)] = ValueConverter.ToInteger(other[StringResolver.ResolveString(-1195690631)]);
                        otherRelation[StringResolver.ResolveString(-1195684606)] = ValueConverter.ToText(other[StringResolver.ResolveString(-1195684606)]);
                        otherRelation[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(other[StringResolver.ResolveString(-1195685980)]);
                        otherRelation[StringResolver.ResolveString(-1195671954)] = ValueConverter.ToInteger(other[StringResolver.ResolveString(-1195690631)]) * 100;
                        otherRelation[StringResolver.ResolveString(-1195702753)] = ValueConverter.ToInteger(anchor[StringResolver.ResolveString(-1195702747)]);
                        otherRelation[StringResolver.ResolveString(-1195671982)] = anchor[StringResolver.ResolveString(-1195671954)];
                        otherRelation[StringResolver.ResolveString(-1195654769)] = StringResolver.ResolveString(-1195644299);
                        RelationTable.Rows.Add(otherRelation);
                    }
                    else if (ValueConverter.ToInteger(otherRelation[StringResolver.ResolveString(-1195671982)]) <= 0 && !ValueConverter.ToBoolean(otherRelation[StringResolver.ResolveString(-1195675221)]))
                    {
                        // An existing relation is pointed at the anchor only when it has no
                        // positive link and its flag is false.
                        otherRelation[StringResolver.ResolveString(-1195702753)] = ValueConverter.ToInteger(anchor[StringResolver.ResolveString(-1195702747)]);
                        otherRelation[StringResolver.ResolveString(-1195671982)] = anchor[StringResolver.ResolveString(-1195671954)];
                        otherRelation[StringResolver.ResolveString(-1195654769)] = StringResolver.ResolveString(-1195644299);
                    }
                }
            }
            // Marks the element as grouped, so that later facts of the same element do not start a
            // second anchor.
            handled[ValueConverter.ToText(fact[StringResolver.ResolveString(-1195685980)])] = string.Empty;
        }

        // Ends load mode on RelationTable, restoring its constraint checks.
        RelationTable.EndLoadData();
    }

    /// <summary>
    /// Empty hook that subclasses can override.
    /// </summary>
    public virtual void OnPeriodEvaluated(DataRow fact, DataRow baseRow, DataRow relatedRow, string section, DateTime periodStart, DateTime periodEnd, ReportFactory.ConsolidationLevel level)
    {
    }
}
