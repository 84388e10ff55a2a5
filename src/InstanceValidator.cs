/*
 * Validates an instance document against element and simple-type tables from a TaxonomyLoader and
 * collects every finding as a row in one shared DataTable. The constructor builds that table,
 * registers a namespace prefix, loads the XML file and has LoadContexts parse each context into a
 * dictionary keyed by context id, also choosing current and prior period contexts. Validate loads
 * the taxonomy when needed and passes a selected set of fact nodes to ValidateNodes, which checks
 * sign, unit, numeric, boolean, date, enumeration, length, pattern and period-kind rules,
 * recursing into dimension children. The public Check methods apply further rules to node lists
 * the caller supplies. Every finding goes through AddError, which numbers rows with a running
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// All parsing happens in the constructor; later calls to Validate and the Check methods append to
/// the same errorTable and keep raising the same ID counter, so results pile up across calls on one
/// instance.
/// </summary>
public class InstanceValidator
{
    #region Fields

    /// <summary>
    /// Maps each context's id attribute to its parsed ReportContext. Lookups elsewhere use
    /// TryGetValue, so a fact whose contextRef has no entry produces an error row instead of an
    /// exception.
    /// </summary>
    protected Dictionary<string, ReportContext> Context;
    /// <summary>
    /// Running row number. AddError increments it before writing, so the first error gets ID 1.
    /// Nothing here resets it.
    /// </summary>
    private int ID;
    /// <summary>
    /// Despite the name, LoadContexts assigns this from a date-range context whose source matches
    /// the first of its two compared values. It stays null when no context matches, and
    /// IsCurrentPeriodContext reads it without a null check.
    /// </summary>
    protected ReportContext currentInstantContext;
    /// <summary>
    /// Assigned in LoadContexts from a date-range context whose source matches the second compared
    /// value. That context's dates also become priorPeriodStart and priorPeriodEnd.
    /// </summary>
    protected ReportContext currentDurationContext;
    /// <summary>
    /// Assigned from an instant context whose source matches the first compared value.
    /// IsCurrentPeriodContext needs it to be non-null.
    /// </summary>
    protected ReportContext previousInstantContext;
    /// <summary>
    /// Assigned from an instant context whose source matches the second compared value. It stays
    /// null if there is none.
    /// </summary>
    protected ReportContext previousDurationContext;
    /// <summary>
    /// Bound to instanceDocument's name table. Every XPath query in this class passes it, so the
    /// prefixes those queries use must be registered on it.
    /// </summary>
    protected XmlNamespaceManager namespaceManager;
    /// <summary>
    /// Set once the document has loaded. The constructor checks it before calling Load.
    /// </summary>
    public bool isLoaded;
    public TaxonomyLoader taxonomy = new TaxonomyLoader();
    /// <summary>
    /// The constructor replaces this initial table with the one CreateDataTable builds. AddError
    /// and Validate work only on the replacement.
    /// </summary>
    protected DataTable errorTable = new DataTable("TableName");
    protected string reportSource = string.Empty;
    /// <summary>
    /// Seeded from the constructor arguments. LoadContexts may then overwrite this and periodEnd
    /// with the dates of a matching context.
    /// </summary>
    protected DateTime periodStart = default(DateTime);
    protected DateTime periodEnd = default(DateTime);
    /// <summary>
    /// Derived in LoadContexts from the requested period length. It is overwritten when a matching
    /// prior-period context exists.
    /// </summary>
    protected DateTime priorPeriodStart = default(DateTime);
    protected DateTime priorPeriodEnd = default(DateTime);
    public XmlDocument instanceDocument = new XmlDocument();
    /// <summary>
    /// Created for each validator instance. In the shown code it is used only for the
    /// unit-of-measure query in ValidateNodes.
    /// </summary>
    private IDataGateway dataGateway = DataAccessFactory.Create();
    public ReportFactory.ReportType reportKind = ReportFactory.ReportType.General;
    /// <summary>
    /// Scratch value shared by CheckContextUsed, CheckSignedValues and CheckNonPositiveValues. Each
    /// overwrites it per node and passes it to AddError as the parentName argument.
    /// </summary>
    private string dimension = string.Empty;

    #endregion

    #region Constructor
    /// <summary>
    /// Initialize instance of <see cref="InstanceValidator"/>
    /// </summary>
    /// <param name="parentFilePath">Rules source path</param>
    /// <param name="validationpath">XBRL file path</param>
    /// <param name="DateFrom">Start of the reporting period</param>
    /// <param name="dateTo">End of the reporting period</param>
    /// <param name="rtype">Kind of report</param>
    public InstanceValidator(string parentFilePath, string validationpath, DateTime DateFrom, DateTime dateTo, ReportFactory.ReportType rtype)
    {
        // Runs first so the error table and its columns exist before anything could add a row.
        CreateDataTable();
        namespaceManager = new XmlNamespaceManager(instanceDocument.NameTable);
        // Registers one prefix-to-URI pair. The later XPath strings depend on this prefix being
        // known to the manager.
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195644305), StringResolver.ResolveString(-1195644333));
        reportKind = rtype;
        periodStart = DateFrom;
        periodEnd = dateTo;
        // Kept for Validate, which passes it to TaxonomyLoader.LoadTaxonomy the first time the
        // taxonomy is needed.
        reportSource = parentFilePath;
        if (!isLoaded)
        {
            // With a null resolver, Load does not fetch external resources such as DTDs or
            // external entities named in the file.
            instanceDocument.XmlResolver = null;
            // Load throws on a missing or malformed file, so construction fails before any context
            // is parsed.
            instanceDocument.Load(validationpath);
            isLoaded = true;
        }
        // Must run after periodStart and periodEnd are assigned, because LoadContexts derives the
        // prior period from them before possibly overwriting them.
        LoadContexts();
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Creates DataTable
    /// </summary>
    private void CreateDataTable()
    {
        // Defines 14 columns. ID and RuleID are int and the rest default to string. AddError
        // writes the element name into ErrorDescription and the message text into Element, so
        // readers of the table must use that mapping.
        errorTable = new DataTable();

        errorTable.Columns.Add(new DataColumn("ID", typeof(int)));
        errorTable.Columns.Add(new DataColumn("ErrorDescription"));
        errorTable.Columns.Add(new DataColumn("Context"));
        errorTable.Columns.Add(new DataColumn("Element"));
        errorTable.Columns.Add(new DataColumn("RuleID", typeof(int)));
        errorTable.Columns.Add(new DataColumn("ElementValue"));
        errorTable.Columns.Add(new DataColumn("ParentName"));
        errorTable.Columns.Add(new DataColumn("Attribute"));
        errorTable.Columns.Add(new DataColumn("AttributeValue"));
        errorTable.Columns.Add(new DataColumn("RuleName"));
        errorTable.Columns.Add(new DataColumn("RuleSet"));
        errorTable.Columns.Add(new DataColumn("RuleDetails"));
        errorTable.Columns.Add(new DataColumn("Dimension"));
        errorTable.Columns.Add(new DataColumn("Period"));
    }

    /// <summary>
    /// Load Contexts
    /// </summary>
    private void LoadContexts()
    {
        // A new dictionary on each call, so contexts from any earlier load are discarded.
        Context = new Dictionary<string, ReportContext>();
        // Declared outside the loop and never reset. Once one context has segment nodes, every
        // context after it in document order is also treated as dimensional. For example, contexts
        // without, with and without segments come out false, true, true.
        bool IsDimension = false;
        XmlNodeList xmlNodelist = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195644357), namespaceManager);

        for (int i = 0; i < xmlNodelist.Count; i++)
        {
            XmlNode context = xmlNodelist[i];
            XmlNodeList segmentNodeList = context.SelectNodes(StringResolver.ResolveString(-1195644389), namespaceManager);

            // Check if Context is Dimension
            if (segmentNodeList.Count > 0)
            {
                IsDimension = true;
            }

            // GetAttributeValue returns an empty string for a missing attribute, so a context
            // without an id is stored under the empty key.
            string contextId = GetAttributeValue(context, "id");
            string contextKey = GetAttributeValue(xmlNodelist[i], "Dimension");
            XmlNodeList instantNodeList = context.SelectNodes(StringResolver.ResolveString(-1195644170), namespaceManager);

            // Process instant period, else the date range
            if (instantNodeList.Count > 0)
            {
                // Only the first instant node of a context is used.
                XmlNode instantNode = instantNodeList[0];
                ReportContext instantContext = new ReportContext();
                instantContext.SetPeriodKind(ReportFactory.PeriodKind.Instant);
                instantContext.SetInstantDate(ValueConverter.ToDateTime(instantNode.InnerText));
                instantContext.SetContextPath(contextId);
                // This first SetIsAmended call is overridden three lines later. The second call's
                // value is the one kept.
                instantContext.SetIsAmended(IsDimension);
                instantContext.SetContextKey(contextKey);
                instantContext.SetContextSource(GetAttributeValue(context, StringResolver.ResolveString(-1195644207)));
                // Amended when the running dimension flag is set or the context carries a
                // non-empty "Attribute" attribute.
                instantContext.SetIsAmended(IsDimension || GetAttributeValue(context, "Attribute") != string.Empty);
                // Indexer assignment, so a duplicate context id replaces the earlier entry and the
                // last one in the document wins.
                Context[contextId] = instantContext;
            }
            else
            {
                XmlNodeList startNodeList = context.SelectNodes(StringResolver.ResolveString(-1195644221), namespaceManager);
                XmlNodeList endNodeList = context.SelectNodes(StringResolver.ResolveString(-1195644244), namespaceManager);
                // A context without an instant node must have both start and end nodes, each with
                // a first child. An XmlNodeList indexer past the end returns null, and the
                // ChildNodes or Value access below then fails.
                XmlNode startNode = startNodeList[0];
                XmlNode endNode = endNodeList[0];
                ReportContext durationContext = new ReportContext();
                durationContext.SetPeriodKind(ReportFactory.PeriodKind.DateRange);
                // Reads the Value of the first child node only, not InnerText. Text split across
                // several child nodes would be cut short.
                durationContext.SetStartDate(ValueConverter.ToDateTime(startNode.ChildNodes[0].Value));
                durationContext.SetEndDate(ValueConverter.ToDateTime(endNode.ChildNodes[0].Value));
                durationContext.SetContextPath(contextId);
                durationContext.SetIsAmended(IsDimension);
                durationContext.SetContextKey(contextKey);
                durationContext.SetContextSource(GetAttributeValue(context, StringResolver.ResolveString(-1195644207)));
                durationContext.SetIsAmended(IsDimension || GetAttributeValue(context, "Attribute") != string.Empty);
                Context[contextId] = durationContext;
            }
        }

        // Counts the requested period in whole calendar months, both ends included. Start month 4
        // of one year and end month 3 of the next gives |12·(−1) + 4 − 3| + 1 = 12. Start and end
        // in the same month give 1.
        var DateDifference = Math.Abs(12 * (periodStart.Year - periodEnd.Year) + periodStart.Month - periodEnd.Month) + 1;

        // The prior period has the same month count, ending the day before periodStart. A 12-month
        // span starting on the 1st gives a prior period starting 12 months earlier on the 1st and
        // ending on the previous day.
        priorPeriodStart = periodStart.AddMonths(-1 * DateDifference);
        priorPeriodEnd = periodStart.AddDays(-1);

        ReportContext check;
        // Only contexts with a non-empty source take part. When several contexts match the same
        // value, the one enumerated last overwrites the earlier ones.
        foreach (string key in Context.Keys)
        {
            check = Context[key];
            if (check.GetContextSource() != string.Empty)
            {
                if (check.GetPeriodKind() == ReportFactory.PeriodKind.DateRange)
                {
                    if (check.GetContextSource() == StringResolver.ResolveString(-1195644273))
                    {
                        currentInstantContext = check;
                        // Replaces the constructor's period with the dates stored on this context.
                        periodStart = currentInstantContext.GetStartDate();
                        periodEnd = currentInstantContext.GetEndDate();
                    }
                    else if (check.GetContextSource() == StringResolver.ResolveString(-1195644035))
                    {
                        currentDurationContext = check;
                        // Replaces the month-count-derived prior period with this context's own
                        // dates.
                        priorPeriodStart = currentDurationContext.GetStartDate();
                        priorPeriodEnd = currentDurationContext.GetEndDate();
                    }
                }
                else if (check.GetContextSource() == StringResolver.ResolveString(-1195644273))
                {
                    previousInstantContext = check;
                }
                else if (check.GetContextSource() == StringResolver.ResolveString(-1195644035))
                {
                    previousDurationContext = check;
                }
            }
        }
    }

    #endregion

    #region Virtual Methods

    /// <summary>
    /// Loads the taxonomy only once per TaxonomyLoader, applies the report kind, then checks the
    /// fact nodes selected by one XPath query. It returns the shared errorTable, so a second call
    /// adds rows on top of the first call's rows.
    /// </summary>
    public virtual DataTable Validate()
    {
        if (!taxonomy.IsLoaded)
        {
            taxonomy.LoadTaxonomy(reportSource);
        }
        taxonomy.ReportKind = reportKind;
        DataTable dt = taxonomy.GetElementTable();
        // The returned table is not kept here. ValidateNodes fetches both tables again itself.
        taxonomy.GetSimpleTypeTable();

        // With an empty element table no node checks run, and the error table comes back with
        // whatever rows it already had.
        if (dt.Rows.Count > 0)
        {
            XmlNodeList childnode = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195644062), namespaceManager);

            if (childnode.Count > 0)
            {
                ValidateNodes(childnode);
            }
        }
        return errorTable;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Checks each node in the list against its taxonomy row, found by the key prefix_localname. A
    /// dimension node recurses into its children and also falls through to the remaining checks. A
    /// member node whose first child is not text, and some length-rule cases, skip the rest of the
    /// checks through continue. Nodes with no taxonomy row get only the company number check.
    /// </summary>
    public void ValidateNodes(XmlNodeList childnode)
    {
        XmlNode xn;
        DataRow dr = null;
        // Fetched on every call, including each recursive call for dimension children.
        DataTable dtElements = taxonomy.GetElementTable();
        DataTable dtSimpleTypes = taxonomy.GetSimpleTypeTable();
        DataRow[] distinctRows = null;
        string uomQuery = StringResolver.ResolveString(-1195703659);
        // This database query also runs on every call and every recursion, so deep dimension
        // nesting repeats it.
        DataTable dtUom = dataGateway.QueryDataTable(uomQuery);
        string nodeinnertext = string.Empty;
        string elemntCompanyCIN = string.Empty;
        string parentname = string.Empty;
        string elementname = string.Empty;
        string parentNameValue = string.Empty;
        string CINPattern1 = string.Empty;
        string attribute = string.Empty;
        string attributeValue = string.Empty;
        string ruleName = string.Empty;
        string dimensionName = string.Empty;
        string contextRef = string.Empty;

        if (childnode.Count > 0)
        {
            for (int index = 0; index < childnode.Count; index++)
            {
                nodeinnertext = string.Empty;
                xn = childnode[index];
                // Keeps nodeinnertext reset for each node. Later branches may rewrite it, for
                // example when wrapping it for the enumeration check.
                if (xn.InnerText != null)
                {
                    nodeinnertext = xn.InnerText;
                }
                // Builds the element table key from prefix and local name, e.g. prefix "a" and
                // local name "Total" give "a_Total". Rows.Find needs a primary key on the element
                // table and throws without one.
                elementname = ValueConverter.ToText(xn.Prefix) + "_" + ValueConverter.ToText(xn.LocalName);
                dr = dtElements.Rows.Find(elementname);

                // Company identification number check
                if (elementname.Contains("CompanyCINNumber"))
                {
                    string CINNumber = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195644084), namespaceManager)[0].InnerText.Trim();
                    // The pattern has 1 + 5 + 2 + 4 + 3 + 6 = 21 characters. Because the length is
                    // already fixed at 21, the unanchored IsMatch still only passes a string that
                    // fits the pattern throughout.
                    if (CINNumber.Length == 21)
                    {
                        CINPattern1 = "[A-Z]{1}[0-9]{5}[A-Z]{2}[0-9]{4}[A-Z]{3}[0-9]{6}";
                        if (!Regex.IsMatch(ValueConverter.ToText(CINNumber), CINPattern1))
                        {
                            elemntCompanyCIN = StringResolver.ResolveString(-1195643922) + ValueConverter.ToText(CINNumber) + StringResolver.ResolveString(-1195643976);
                            // Looks for an existing row with the same escaped message so that
                            // repeated matching nodes add the error only once.
                            distinctRows = errorTable.Select(StringResolver.ResolveString(-1195644019) + SqlEscaper.Escape(elemntCompanyCIN) + "'");
                            if (distinctRows.Length == 0)
                            {
                                AddError(StringResolver.ResolveString(-1195644880), elemntCompanyCIN, 2, string.Empty, string.Empty, ValidationRule.CompanyCINNumber, string.Empty, new string[0]);
                            }
                        }
                    }
                    else
                    {
                        // Same one-time check as above, for values whose trimmed length is not 21.
                        elemntCompanyCIN = "Incorrect length for CompanyCINNumber: " + ValueConverter.ToText(CINNumber) + StringResolver.ResolveString(-1195644711);
                        distinctRows = errorTable.Select(StringResolver.ResolveString(-1195644019) + SqlEscaper.Escape(elemntCompanyCIN) + "'");
                        if (distinctRows.Length == 0)
                        {
                            AddError(StringResolver.ResolveString(-1195644880), elemntCompanyCIN, 2, string.Empty, string.Empty, ValidationRule.CompanyCINNumber, string.Empty, new string[0]);
                        }
                    }
                }

                // All remaining checks apply only to elements known to the taxonomy.
                if (dr != null)
                {
                    // A boolean column of the element row decides whether the parent's qualified
                    // name, with ':' turned into '_', is recorded. Otherwise it is left empty.
                    if (ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195688165)]))
                    {
                        parentname = xn.ParentNode.Name.Replace(':', '_');
                    }
                    else
                    {
                        parentname = string.Empty;
                    }
                    string nodeKind = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195702713)]).ToLower();
                    parentNameValue = GetAttributeValue(xn, "ParentName");
                    attribute = GetAttributeValue(xn, "Attribute");
                    attributeValue = GetAttributeValue(xn, "AttributeValue");
                    ruleName = GetAttributeValue(xn, "RuleName");
                    dimensionName = GetAttributeValue(xn, "Dimension");
                    contextRef = GetAttributeValue(xn, "contextRef");
                    // The order matters: AddError maps index 0 to Dimension, 1 to Attribute, 2 to
                    // AttributeValue and 3 to RuleName.
                    string[] errorAttributes = new string[] { dimensionName, attribute, attributeValue, ruleName };

                    // Check if it is Dimension Members
                    if (nodeKind == "dimension")
                    {
                        // Collects one date per leaf child: the instant date for instant contexts
                        // and the end date otherwise. Children with an unknown contextRef are
                        // skipped.
                        List<DateTime> contextDates = new List<DateTime>();
                        XmlNode dimensionChild = null;
                        string childContext = string.Empty;
                        if (xn.ChildNodes.Count > 0)
                        {
                            for (int childIndex = 0; childIndex < xn.ChildNodes.Count; childIndex++)
                            {
                                dimensionChild = xn.ChildNodes[childIndex];
                                // A child with no children yields null at index 0, which is not an
                                // XmlElement, so it is treated as a leaf as well.
                                if (!(dimensionChild.ChildNodes[0] is XmlElement))
                                {
                                    childContext = GetAttributeValue(dimensionChild, "contextRef");
                                    ReportContext childReportContext;
                                    if (!Context.TryGetValue(childContext, out childReportContext))
                                    {
                                        continue;
                                    }
                                    if (ValueConverter.ToText(childReportContext.GetPeriodKind()).ToLower() == StringResolver.ResolveString(-1195639043))
                                    {
                                        contextDates.Add(childReportContext.GetInstantDate());
                                    }
                                    else
                                    {
                                        contextDates.Add(childReportContext.GetEndDate());
                                    }
                                }
                            }
                            // Compares neighbouring dates only, so one error is added per adjacent
                            // pair that differs. Dates d1, d1, d2 give one error, and d1, d2, d1
                            // give two. The message names the last child visited and its context,
                            // not the pair that differed.
                            if (contextDates.Count > 1)
                            {
                                for (int dateIndex = 1; dateIndex < contextDates.Count; dateIndex++)
                                {
                                    if (contextDates[dateIndex] != contextDates[dateIndex - 1])
                                    {
                                        AddError(elementname, StringResolver.ResolveString(-1195644762) + dimensionChild.Name + StringResolver.ResolveString(-1195644776) + childContext + StringResolver.ResolveString(-1195644569), 0, parentname, parentNameValue, ValidationRule.None, contextRef, errorAttributes);
                                    }
                                }
                            }
                            // Recurses so each child is itself checked as a fact node, with the
                            // tables and unit query fetched again.
                            ValidateNodes(xn.ChildNodes);
                        }
                        // Adds one error per attribute on the dimension element. XmlDocument keeps
                        // namespace declarations in Attributes, so those count as well.
                        foreach (XmlAttribute item in xn.Attributes)
                        {
                            AddError(elementname, StringResolver.ResolveString(-1195644588) + item.Name + StringResolver.ResolveString(-1195644612), 0, parentname, parentNameValue, ValidationRule.None, contextRef, errorAttributes);
                        }
                    }
                    else if (nodeKind == "member" && xn.ChildNodes.Count > 0 && !(xn.ChildNodes[0] is XmlText))
                    {
                        AddError(elementname, StringResolver.ResolveString(-1195644631), 0, parentname, parentNameValue, ValidationRule.None, contextRef, errorAttributes);
                        continue;
                    }

                    // A boolean column of the element row turns off every remaining check when it
                    // is true, including the context and period checks below.
                    if (!ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675212)]))
                    {
                        //check sign for all elements
                        if (elementname.ToLower().Contains("positive") && !Regex.IsMatch(ValueConverter.ToText(nodeinnertext).Trim(), @"^[^\-].*$"))
                        {
                            AddError(elementname, StringResolver.ResolveString(-1195644489) + FormatContextPeriod(dimensionName, contextRef) + ".", 23, parentname, parentNameValue, ValidationRule.MembershipNumber, contextRef, errorAttributes);
                        }
                        // Accepts only a plain decimal with an optional leading minus, no leading
                        // zeros except a lone 0, and an optional fraction. "-12.50" and "0" pass,
                        // while "012", "1e3", "+1" and an empty value fail.
                        if (elementname.ToLower().Contains("negative") && !Regex.IsMatch(ValueConverter.ToText(nodeinnertext).Trim(), @"^-?([1-9]\d*|0)(\.\d+)?$"))
                        {
                            AddError(elementname, StringResolver.ResolveString(-1195643352) + FormatContextPeriod(dimensionName, contextRef) + ".", 23, parentname, parentNameValue, ValidationRule.MembershipNumber, contextRef, errorAttributes);
                        }

                        // An empty unit type skips every type-specific check and goes straight to
                        // the context check.
                        string elementUnitType = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)]).ToLower();
                        if (ValueConverter.ToText(elementUnitType) != string.Empty)
                        {
                            //Check Unit type for monetary values
                            if (TaxonomyLoader.IsTotalMarker(elementUnitType))
                            {
                                // The trimmed, quote-replaced and escaped node text is looked up
                                // in the UOM column. No matching row gives a rule-3 error.
                                DataRow[] drUom = dtUom.Select("UOM='" + SqlEscaper.Escape(ValueConverter.ToText(nodeinnertext).Replace("'", StringResolver.ResolveString(-1195671718)).Trim()) + "'");
                                if (drUom.GetLength(0) == 0)
                                {
                                    if (attribute == string.Empty)
                                    {
                                        errorTable = AddError(elementname, StringResolver.ResolveString(-1195643010) + nodeinnertext + StringResolver.ResolveString(-1195643041) + FormatContextPeriod(dimensionName, contextRef) + ".", 3, parentname, parentNameValue, ValidationRule.None, contextRef, errorAttributes);
                                    }
                                    else
                                    {
                                        errorTable = AddError(elementname, StringResolver.ResolveString(-1195643010) + nodeinnertext + StringResolver.ResolveString(-1195643074) + attribute.Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty) + StringResolver.ResolveString(-1195682301) + FormatContextPeriod(dimensionName, contextRef) + ".", 3, parentname, parentNameValue, ValidationRule.None, contextRef, errorAttributes);
                                    }
                                }
                            }
                            //Check Unit type for non monetary values
                            else if (TaxonomyLoader.IsNumericType(elementUnitType))
                            {
                                // TryParse uses the current culture, so the accepted decimal
                                // separator depends on the machine settings. A failure does not
                                // stop the following unit and decimal-digit checks.
                                if (!decimal.TryParse(xn.InnerText, out decimal DecimalValue))
                                {
                                    AddError(elementname, StringResolver.ResolveString(-1195643121) + FormatContextPeriod(dimensionName, contextRef) + ".", 4, parentname, parentNameValue, ValidationRule.NumericValue, contextRef, errorAttributes);
                                }
                                // The attribute read here must be present and non-empty, or a
                                // separate error is added.
                                if (ValueConverter.IsEmpty(GetAttributeValue(xn, StringResolver.ResolveString(-1195642926))))
                                {
                                    AddError(elementname, StringResolver.ResolveString(-1195642944) + FormatContextPeriod(dimensionName, contextRef) + ".", 0, parentname, parentNameValue, ValidationRule.NoUnit, contextRef, errorAttributes);
                                }

                                // Nested inside the numeric branch, so it runs only for types that
                                // pass both predicates.
                                if (TaxonomyLoader.IsStringType(elementUnitType))
                                {
                                    int decimalPosition = xn.InnerText.IndexOf(".");
                                    if (decimalPosition != -1)
                                    {
                                        // Counts the characters after the first '.'. For "12.345"
                                        // the position is 2 and the length 6, giving 6 − 2 − 1 =
                                        // 3. That passes for the two cost report kinds (limit 3)
                                        // and fails for others (limit 2).
                                        int count = xn.InnerText.Substring(decimalPosition + 1, xn.InnerText.Length - xn.InnerText.IndexOf('.') - 1).Length;
                                        if (reportKind == ReportFactory.ReportType.CostAudit || reportKind == ReportFactory.ReportType.CostCompliance)
                                        {
                                            if (count > 3)
                                            {
                                                AddError(elementname, StringResolver.ResolveString(-1195642966) + FormatContextPeriod(dimensionName, contextRef) + ".", 4, parentname, parentNameValue, ValidationRule.DecimalDigit, contextRef, errorAttributes);
                                            }
                                        }
                                        else if (count > 2)
                                        {
                                            AddError(elementname, StringResolver.ResolveString(-1195643822) + FormatContextPeriod(dimensionName, contextRef) + ".", 4, parentname, parentNameValue, ValidationRule.DecimalDigit, contextRef, errorAttributes);
                                        }
                                    }
                                    var Parentname = ValueConverter.ToText(xn.ParentNode.LocalName);
                                    // Applies only under the ESTB profile. The three listed parent
                                    // local names are exempt, and so is a node whose attribute
                                    // value, lower-cased, is "decimals".
                                    if (AppConfig.GetProfile() == AppConfig.UserProfile.ESTB && Parentname != "DividendPerSharePreferenceEquityShares" && Parentname != "DilutedEarningsPerShareOrdinaryShare" && Parentname != "BasicEarningsPerShareOrdinaryShare" && ValueConverter.ToText(GetAttributeValue(xn, StringResolver.ResolveString(-1195642926))).ToLower() != "decimals")
                                    {
                                        AddError(elementname, StringResolver.ResolveString(-1195643762) + FormatContextPeriod(dimensionName, contextRef) + ".", 2, parentname, parentNameValue, ValidationRule.IndianCurrencyCode, contextRef, errorAttributes);
                                    }
                                }
                            }
                            else if (TaxonomyLoader.IsYesFlag(elementUnitType))
                            {
                                // The comparison is case-insensitive but not trimmed, so " true"
                                // with a space is reported.
                                if (xn.InnerText.ToLower() != "true" && xn.InnerText.ToLower() != "false")
                                {
                                    AddError(elementname, StringResolver.ResolveString(-1195643583) + contextRef + ".", 21, parentname, parentNameValue, ValidationRule.TrueFalse, contextRef, errorAttributes);
                                }
                            }
                            else if (TaxonomyLoader.IsNoFlag(elementUnitType))
                            {
                                // The initial value is only a placeholder that TryParse
                                // overwrites. Parsing follows the current culture after trimming.
                                var innerText = DateTime.Now;
                                if (!DateTime.TryParse(ValueConverter.ToText(xn.InnerText).Trim(), out innerText))
                                {
                                    AddError(elementname, StringResolver.ResolveString(-1195643647) + contextRef + ".", 16, parentname, parentNameValue, ValidationRule.ValidDate, contextRef, errorAttributes);
                                }
                            }
                            else
                            {
                                // Looks up the simple type by the lower-cased unit type. This
                                // needs a primary key on the simple-type table, and types without
                                // a row skip the enumeration, length and pattern checks.
                                DataRow simpleTypeRow = dtSimpleTypes.Rows.Find(elementUnitType);
                                if (simpleTypeRow != null && !TaxonomyLoader.IsTotalMarker(elementUnitType))
                                {
                                    if (TaxonomyLoader.ContainsTotalMarker(ValueConverter.ToText(simpleTypeRow[StringResolver.ResolveString(-1195673877)])))
                                    {
                                        // The allowed-values text and the node text are wrapped in
                                        // the same resolved string before a substring test.
                                        // nodeinnertext keeps that wrapping from here on, and
                                        // Trim('$') in the message removes '$' characters from its
                                        // ends.
                                        string enumerationValues = StringResolver.ResolveString(-1195673950) + ValueConverter.ToText(simpleTypeRow[StringResolver.ResolveString(-1195654787)]) + StringResolver.ResolveString(-1195673950);
                                        nodeinnertext = StringResolver.ResolveString(-1195673950) + ValueConverter.ToText(nodeinnertext) + StringResolver.ResolveString(-1195673950);
                                        if (!enumerationValues.Contains(ValueConverter.ToText(nodeinnertext).Replace(StringResolver.ResolveString(-1195639662), StringResolver.ResolveString(-1195675002))))
                                        {
                                            AddError(elementname, StringResolver.ResolveString(-1195643456) + ValueConverter.ToText(nodeinnertext).Trim('$') + StringResolver.ResolveString(-1195643463) + FormatContextPeriod(dimensionName, contextRef) + ".", 22, parentname, parentNameValue, ValidationRule.None, contextRef, errorAttributes);
                                        }
                                    }
                                    else
                                    {
                                        // Runs only when the type defines a positive length and
                                        // the text length differs from it.
                                        if (ValueConverter.ToInteger(simpleTypeRow[StringResolver.ResolveString(-1195654816)]) > 0 && ValueConverter.ToText(nodeinnertext).Length != ValueConverter.ToInteger(simpleTypeRow[StringResolver.ResolveString(-1195654816)]))
                                        {
                                            string expectedLength = string.Empty;
                                            expectedLength = ValueConverter.ToText(simpleTypeRow[StringResolver.ResolveString(-1195654816)]);
                                            // For these element keys the message shows a
                                            // replacement expected-length text instead of the
                                            // column value.
                                            if (elementname == StringResolver.ResolveString(-1195666837) || elementname == StringResolver.ResolveString(-1195666892) || elementname == StringResolver.ResolveString(-1195666920))
                                            {
                                                expectedLength = StringResolver.ResolveString(-1195650253);
                                            }
                                            if (elementname == StringResolver.ResolveString(-1195666714))
                                            {
                                                expectedLength = StringResolver.ResolveString(-1195666728);
                                            }
                                            // && binds tighter than ||, so the rule reads: one of
                                            // the first three keys with length 4, or the fourth
                                            // key with length 6. Such a node leaves the loop
                                            // iteration, skipping the pattern and context checks
                                            // too.
                                            if ((elementname == StringResolver.ResolveString(-1195666837) || elementname == StringResolver.ResolveString(-1195666892) || elementname == StringResolver.ResolveString(-1195666920)) && ValueConverter.ToText(nodeinnertext).Length == 4 || elementname == StringResolver.ResolveString(-1195666714) && ValueConverter.ToText(nodeinnertext).Length == 6)
                                            {
                                                continue;
                                            }
                                            if (elementname == StringResolver.ResolveString(-1195666892))
                                            {
                                                // Builds an XPath from the node's own Dimension,
                                                // AttributeValue, Attribute and RuleName values.
                                                // When the first query finds nothing, a second query
                                                // form is tried.
                                                XmlNodeList relatedNodes = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195666752) + dimensionName + StringResolver.ResolveString(-1195666806) + attributeValue + StringResolver.ResolveString(-1195666586) + attribute + StringResolver.ResolveString(-1195666593) + ruleName + StringResolver.ResolveString(-1195666635), namespaceManager);
                                                if (relatedNodes.Count == 0)
                                                {
                                                    relatedNodes = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195666628) + dimensionName + StringResolver.ResolveString(-1195666806) + attributeValue + StringResolver.ResolveString(-1195666586) + attribute + StringResolver.ResolveString(-1195666593) + ruleName + StringResolver.ResolveString(-1195666635), namespaceManager);
                                                }
                                                // A related node whose trimmed, lower-cased text
                                                // differs from the compared value makes the length
                                                // mismatch acceptable, and the rest of this node's
                                                // checks are skipped.
                                                if (relatedNodes.Count > 0 && ValueConverter.ToText(relatedNodes[0].InnerText).Trim().ToLower() != StringResolver.ResolveString(-1195666433).ToLower())
                                                {
                                                    continue;
                                                }
                                            }
                                            if (attribute == string.Empty)
                                            {
                                                AddError(elementname, StringResolver.ResolveString(-1195666480) + ValueConverter.ToText(nodeinnertext) + StringResolver.ResolveString(-1195666497) + expectedLength + StringResolver.ResolveString(-1195666514) + FormatContextPeriod(dimensionName, contextRef) + ".", 23, parentname, parentNameValue, ValidationRule.ElementLength, contextRef, errorAttributes);
                                            }
                                            else
                                            {
                                                // This variant takes the period from a different
                                                // attribute of the node than the dimension value the
                                                // other messages use.
                                                AddError(elementname, StringResolver.ResolveString(-1195666480) + ValueConverter.ToText(nodeinnertext) + StringResolver.ResolveString(-1195666497) + expectedLength + StringResolver.ResolveString(-1195666542) + attribute.Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty) + StringResolver.ResolveString(-1195682301) + FormatContextPeriod(GetAttributeValue(xn, StringResolver.ResolveString(-1195666548)), contextRef) + ".", 23, parentname, parentNameValue, ValidationRule.ElementLength, contextRef, errorAttributes);
                                            }
                                        }
                                        string Pattern = string.Empty;
                                        if (TaxonomyLoader.IsDurationType(ValueConverter.ToText(simpleTypeRow[0])))
                                        {
                                            Pattern = StringResolver.ResolveString(-1195667329);
                                        }
                                        else
                                        {
                                            // Wrapping in ^( ) $ makes the whole value match the
                                            // taxonomy pattern, with any alternation kept inside
                                            // the group. Pattern "A|B" becomes "^(A|B)$", so "AB"
                                            // fails.
                                            Pattern = "^(" + ValueConverter.ToText(simpleTypeRow["Pattern"]) + ")$";
                                        }
                                        // Runs when the type has its own pattern or is a duration
                                        // type, which uses a fixed pattern instead. Column 0 of
                                        // the simple-type row is what the duration test reads.
                                        if (ValueConverter.ToText(simpleTypeRow["Pattern"]) != string.Empty || TaxonomyLoader.IsDurationType(ValueConverter.ToText(simpleTypeRow[0])))
                                        {
                                            if (!Regex.IsMatch(ValueConverter.ToText(nodeinnertext), Pattern))
                                            {
                                                if (attribute == string.Empty)
                                                {
                                                    AddError(elementname, StringResolver.ResolveString(-1195667395) + ValueConverter.ToText(nodeinnertext) + StringResolver.ResolveString(-1195667437) + FormatContextPeriod(dimensionName, contextRef) + ".", 23, parentname, parentNameValue, ValidationRule.ValuePattern, contextRef, errorAttributes);
                                                }
                                                else
                                                {
                                                    AddError(elementname, StringResolver.ResolveString(-1195667395) + ValueConverter.ToText(nodeinnertext) + StringResolver.ResolveString(-1195667227) + attribute.Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty) + StringResolver.ResolveString(-1195682301) + FormatContextPeriod(dimensionName, contextRef) + ".", 23, parentname, parentNameValue, ValidationRule.ValuePattern, contextRef, errorAttributes);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Check the context and its period
                        string factContext = GetAttributeValue(xn, "contextRef");
                        if (factContext != string.Empty)
                        {
                            ReportContext factReportContext;
                            // An unknown contextRef is reported with the fact's context id.
                            if (!Context.TryGetValue(factContext, out factReportContext))
                            {
                                AddError(elementname, StringResolver.ResolveString(-1195667280) + factContext + StringResolver.ResolveString(-1195667326), 0, parentname, parentNameValue, ValidationRule.None, factContext, errorAttributes);
                            }
                            else
                            {
                                // Gives 1 when the element's period column matches the compared
                                // value and 2 otherwise. It is compared with the integer value of
                                // PeriodKind, so this relies on that enum's values for the two
                                // kinds being 1 and 2.
                                int expectedPeriodKind = ValueConverter.ToInteger(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195688152)]).ToLower() == StringResolver.ResolveString(-1195639043) ? 1 : 2);
                                if ((int)factReportContext.GetPeriodKind() != expectedPeriodKind)
                                {
                                    AddError(elementname, StringResolver.ResolveString(-1195667083) + (expectedPeriodKind == 1 ? StringResolver.ResolveString(-1195667149) : StringResolver.ResolveString(-1195667134)) + StringResolver.ResolveString(-1195667167), 0, parentname, parentNameValue, ValidationRule.PeriodsMismatch, contextRef, errorAttributes);
                                }
                            }
                        }
                        else if (factContext == string.Empty && factContext != StringResolver.ResolveString(-1195667183) && ValueConverter.ToText(dr[StringResolver.ResolveString(-1195702713)]).ToLower() != "dimension")
                        {
                            AddError(elementname, StringResolver.ResolveString(-1195667199), 0, parentname, parentNameValue, ValidationRule.NoPeriods, contextRef, errorAttributes);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For every context of the given period kind, searches elementList for a node whose contextRef
    /// is that context's id. A context with no such node and not marked amended gets a Mandatory
    /// error. The return value reflects only the last context examined, and it is false when no
    /// context has that period kind.
    /// </summary>
    public bool CheckContextUsed(string errorDesc, XmlNodeList elementList, int periodKind, bool IsAttribute)
    {
        string parent_Name = string.Empty;
        bool isContextAvilable = false;
        string contextName = string.Empty;
        string contextKey = string.Empty;
        ReportContext check;
        foreach (string identifyMandatory in Context.Keys)
        {
            parent_Name = string.Empty;
            isContextAvilable = false;
            check = Context[identifyMandatory];
            contextKey = check.GetContextKey();
            if (periodKind == (int)check.GetPeriodKind())
            {
                for (int i = 0; i < elementList.Count; i++)
                {
                    // Overwritten for each scanned node, then cleared before AddError, so the
                    // Mandatory error always has an empty ParentName.
                    dimension = GetAttributeValue(elementList[i], "ParentName");
                    if (IsAttribute)
                    {
                        // Holds the parent of the last node scanned for this context, which is the
                        // message's parent name when no node matched.
                        parent_Name = elementList[i].ParentNode.Name.Replace(':', '_');
                    }
                    else
                    {
                        parent_Name = string.Empty;
                    }
                    contextName = GetAttributeValue(elementList[i], "contextRef");
                    if (identifyMandatory == contextName)
                    {
                        isContextAvilable = true;
                        break;
                    }
                }
                if (!isContextAvilable)
                {
                    dimension = string.Empty;
                    if (!check.GetIsAmended())
                    {
                        // The attribute array puts contextKey at index 0, so it lands in the
                        // Dimension column, and the period text is looked up by the context id.
                        AddError(errorDesc, StringResolver.ResolveString(-1195666987) + FormatContextPeriod(contextKey, identifyMandatory), 3, parent_Name, dimension, ValidationRule.Mandatory, identifyMandatory, new string[] { contextKey, string.Empty, string.Empty, string.Empty });
                    }
                }
            }
        }
        return isContextAvilable;
    }

    /// <summary>
    /// Reports negative values, or zero and negative values when errorDesc equals the compared
    /// value. For "0" only that stricter mode reports. It returns true in every case, and
    /// parent_Name stays empty here.
    /// </summary>
    public bool CheckSignedValues(string errorDesc, XmlNodeList nodeList, bool IsAttribute)
    {
        string parent_Name = string.Empty;
        string contextName = string.Empty;
        if (nodeList.Count > 0)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                // The shared dimension field takes the node's ParentName attribute and is passed
                // as AddError's parentName.
                dimension = GetAttributeValue(nodeList[i], "ParentName");
                if (nodeList[i] != null)
                {
                    if (errorDesc == StringResolver.ResolveString(-1195667020))
                    {
                        if (ValueConverter.ToDecimal(nodeList[i].InnerText) <= 0m)
                        {
                            contextName = GetAttributeValue(nodeList[i], "contextRef");
                            string[] errorAttributes = new string[] { GetAttributeValue(nodeList[i], "Dimension"), GetAttributeValue(nodeList[i], "Attribute"), GetAttributeValue(nodeList[i], "AttributeValue"), GetAttributeValue(nodeList[i], "RuleName") };
                            // Nodes without an "Attribute" attribute get a message ending in the
                            // context id. The others get a message naming the attribute.
                            if (GetAttributeValue(nodeList[i], "Attribute") == string.Empty)
                            {
                                AddError(errorDesc, StringResolver.ResolveString(-1195667067) + nodeList[i].InnerText + StringResolver.ResolveString(-1195665794) + contextName, 4, parent_Name, dimension, ValidationRule.NonNegative, contextName, errorAttributes);
                            }
                            else
                            {
                                AddError(errorDesc, StringResolver.ResolveString(-1195667067) + nodeList[i].InnerText + StringResolver.ResolveString(-1195665842) + GetAttributeValue(nodeList[i], "Attribute").Replace(StringResolver.ResolveString(-1195687994), string.Empty) + StringResolver.ResolveString(-1195682301) + FormatContextPeriod(GetAttributeValue(nodeList[i], "Dimension"), GetAttributeValue(nodeList[i], "contextRef")), 4, parent_Name, dimension, ValidationRule.NonNegative, contextName, errorAttributes);
                            }
                        }
                    }
                    else if (ValueConverter.ToDecimal(nodeList[i].InnerText) < 0m)
                    {
                        contextName = GetAttributeValue(nodeList[i], "contextRef");
                        string[] errorAttributes = new string[] { GetAttributeValue(nodeList[i], "Dimension"), GetAttributeValue(nodeList[i], "Attribute"), GetAttributeValue(nodeList[i], "AttributeValue"), GetAttributeValue(nodeList[i], "RuleName") };
                        if (GetAttributeValue(nodeList[i], "Attribute") == string.Empty)
                        {
                            AddError(errorDesc, StringResolver.ResolveString(-1195667067) + nodeList[i].InnerText + StringResolver.ResolveString(-1195665898) + contextName, 4, parent_Name, dimension, ValidationRule.NonNegative, contextName, errorAttributes);
                        }
                        else
                        {
                            AddError(errorDesc, StringResolver.ResolveString(-1195667067) + nodeList[i].InnerText + StringResolver.ResolveString(-1195665670) + GetAttributeValue(nodeList[i], "Attribute"), 4, parent_Name, dimension, ValidationRule.NonNegative, contextName, errorAttributes);
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Reports each node whose value converts to a double that is zero or below, with rule id 8.
    /// For "0", "-1" and "5" the first two are reported. It returns true in every case.
    /// </summary>
    public bool CheckNonPositiveValues(string errorDesc, XmlNodeList nodeList, bool IsAttribute)
    {
        string parent_Name = string.Empty;
        if (nodeList.Count > 0)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                // Reads the dimension from an attribute whose name is resolved at run time, not
                // from the literal "ParentName" the sibling checks use.
                dimension = GetAttributeValue(nodeList[i], StringResolver.ResolveString(-1195665725));
                if (ValueConverter.ToDouble(nodeList[i].InnerText) <= 0d)
                {
                    if (IsAttribute)
                    {
                        // When IsAttribute is set, the parent's qualified name with ':' turned
                        // into '_' becomes the parent name.
                        parent_Name = nodeList[i].ParentNode.Name.Replace(':', '_');
                    }
                    else
                    {
                        parent_Name = string.Empty;
                    }
                    string contextName = GetAttributeValue(nodeList[i], "contextRef");
                    string[] errorAttributes = new string[] { GetAttributeValue(nodeList[i], "Dimension"), GetAttributeValue(nodeList[i], "Attribute"), GetAttributeValue(nodeList[i], "AttributeValue"), GetAttributeValue(nodeList[i], "RuleName") };
                    if (GetAttributeValue(nodeList[i], "Attribute") == string.Empty)
                    {
                        AddError(errorDesc, StringResolver.ResolveString(-1195667067) + nodeList[i].InnerText + StringResolver.ResolveString(-1195665744) + contextName, 8, parent_Name, dimension, ValidationRule.GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent, contextName, errorAttributes);
                    }
                    else
                    {
                        AddError(errorDesc, StringResolver.ResolveString(-1195667067) + nodeList[i].InnerText + StringResolver.ResolveString(-1195665780) + GetAttributeValue(nodeList[i], "Attribute"), 8, parent_Name, dimension, ValidationRule.GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent, contextName, errorAttributes);
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Builds period text from the context found by contextId: start and end dates for a date
    /// range, or the instant date, in one shared format. An unknown id gives an empty string, so
    /// callers' messages then end with just ".".
    /// </summary>
    public string FormatContextPeriod(string contextKey, string contextId)
    {
        ReportContext check = null;
        Context.TryGetValue(contextId, out check);
        if (check != null)
        {
            if (check.GetPeriodKind() == ReportFactory.PeriodKind.DateRange)
            {
                return StringResolver.ResolveString(-1195665650) + check.GetStartDate().ToString(StringResolver.ResolveString(-1195665413)) + StringResolver.ResolveString(-1195665430) + check.GetEndDate().ToString(StringResolver.ResolveString(-1195665413));
            }
            return StringResolver.ResolveString(-1195665441) + check.GetInstantDate().ToString(StringResolver.ResolveString(-1195665413));
        }
        return string.Empty;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Appends one row and returns the same table instance. Callers here pass the node's parent
    /// name as elementValue and the ParentName attribute as parentName. The attribute array maps
    /// index 0 to Dimension (only when the array has at least two entries), then 1 to 3 to
    /// Attribute, AttributeValue and RuleName, and 4 to Period. The arrays built in this class have
    /// four entries, so Period stays empty.
    /// </summary>
    protected DataTable AddError(string elementName, string message, int ruleId, string elementValue, string parentName, ValidationRule rule, string contextRef, params string[] attributes)
    {
        ID++;
        DataRow rwError = errorTable.NewRow();
        rwError["ID"] = ID;
        // The element name goes into ErrorDescription with one resolved substring replaced by '_'.
        // The Element column gets the message with the element name substituted and several
        // substrings removed.
        rwError["ErrorDescription"] = elementName.Replace(StringResolver.ResolveString(-1195682236), "_");
        rwError["Context"] = string.Empty;
        rwError["Element"] = message.Replace(StringResolver.ResolveString(-1195665571), elementName).Replace(StringResolver.ResolveString(-1195688023), string.Empty).Replace(StringResolver.ResolveString(-1195688011), string.Empty).Replace(StringResolver.ResolveString(-1195639069), string.Empty).Replace(StringResolver.ResolveString(-1195639062), string.Empty).Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty).Replace(StringResolver.ResolveString(-1195665586), string.Empty).Replace(StringResolver.ResolveString(-1195665601), string.Empty).Replace(StringResolver.ResolveString(-1195688052), string.Empty).Replace(StringResolver.ResolveString(-1195688034), string.Empty);
        rwError["RuleID"] = ruleId;
        rwError["ElementValue"] = elementValue;
        rwError["RuleSet"] = elementName.Replace(StringResolver.ResolveString(-1195688023), string.Empty).Replace(StringResolver.ResolveString(-1195688011), string.Empty).Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty).Replace(StringResolver.ResolveString(-1195665601), string.Empty).Replace(StringResolver.ResolveString(-1195665586), string.Empty).Replace(StringResolver.ResolveString(-1195688052), string.Empty).Replace(StringResolver.ResolveString(-1195688034), string.Empty);
        rwError["ParentName"] = parentName;
        rwError["Attribute"] = attributes.Length > 1 ? attributes[1] : string.Empty;
        rwError["AttributeValue"] = attributes.Length > 2 ? attributes[2] : string.Empty;
        rwError["RuleName"] = attributes.Length > 3 ? attributes[3] : string.Empty;
        // Unlike the other columns, Dimension depends on the array having more than one entry. A
        // one-entry array leaves it empty.
        rwError["Dimension"] = attributes.Length > 1 ? attributes[0] : string.Empty;
        rwError["Period"] = attributes.Length > 4 ? ValueConverter.ToText(attributes[4]) : string.Empty;
        // Concatenating the enum value inserts its member name, so renaming a ValidationRule
        // member changes this stored path.
        string ruleDetails = Application.StartupPath + StringResolver.ResolveString(-1195665620) + rule + StringResolver.ResolveString(-1195665659);
        rwError["RuleDetails"] = ruleDetails;
        errorTable.Rows.Add(rwError);
        return errorTable;
    }

    /// <summary>
    /// Returns an empty string for a missing attribute, which many checks compare against.
    /// XmlNode.Attributes is null for non-element nodes, so the node must be an element.
    /// </summary>
    protected string GetAttributeValue(XmlNode node, string attributeName)
    {
        XmlAttribute a = node.Attributes[attributeName];
        if (a != null)
        {
            return a.Value;
        }
        return string.Empty;
    }

    /// <summary>
    /// Matches the key against the context ids stored on previousInstantContext and
    /// currentInstantContext. Both must have been set by LoadContexts.
    /// </summary>
    protected bool IsCurrentPeriodContext(string key)
    {
        if (key == previousInstantContext.GetContextPath() || key == currentInstantContext.GetContextPath())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits the path on '&gt;' and trims each part. From each part containing '#' it keeps only
    /// the text between the first and second '#', then appends a resolved separator. "a#b &gt; c#d"
    /// yields b and d, each followed by the separator, and "x#y#z" contributes only "y".
    /// </summary>
    protected string ExtractElementPath(string path)
    {
        string fullPath = path;
        string[] Arr = fullPath.Split('>');
        string elementPath = string.Empty;
        for (int i = 0; i < Arr.Length; i++)
        {
            Arr[i] = Arr[i].Trim();
            if (Arr[i] != string.Empty)
            {
                if (Arr[i].Split('#').Length >= 2)
                {
                    elementPath = elementPath + Arr[i].Split('#')[1] + StringResolver.ResolveString(-1195665472);
                }
            }
        }
        // After two resolved substrings are removed and the result trimmed, Trim(',') strips
        // commas from both ends.
        string cleanedPath = elementPath.Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty).Trim();
        return cleanedPath.Trim(',');
    }

    #endregion

    #region Classes
    /// <summary>
    /// The member name of each value is written into RuleDetails by AddError, so names here are
    /// part of the stored output. Values are implicit, starting at 0 with None.
    /// </summary>
    public enum ValidationRule
    {
        None,
        Mandatory,
        MandatoryStandalone,
        MandatoryConsolidated,
        MandatoryCurrentYear,
        MandatoryDependency,
        MandatoryInMember,
        MandatoryDependencyInMember,
        NonNegative,
        Validity_Against_SystemDate,
        ValidPANNumber,
        MandatoryINR,
        DateBelow18Year,
        ValidityOfDateAgainst_SameTupleElement,
        NonNegativeAndLessThanElement,
        Percent,
        ElementMandatory_IfCorrespondingElementNotZero,
        DateDifference_NotBeGreaterThan18Months,
        ElementUnique_InTuples,
        MandatoryElement_If_YesNo_InTarget,
        DifferentCIN_FromElement,
        Country_MandatoryElement,
        Only_Commercial,
        Total_100_Percent,
        Product,
        ValidateAgainset_MaxDate,
        CompareTotalOfElements,
        TableMandatory,
        TableDependency,
        AllDetailsOfTable,
        Summation,
        MandatoryViceVersa,
        TableMandatoryElements,
        MembershipNumber,
        NumericValue,
        NoUnit,
        DecimalDigit,
        IndianCurrencyCode,
        TrueFalse,
        ValidDate,
        ValuePattern,
        CINElementLength,
        PeriodsMismatch,
        NoPeriods,
        NotInConsolidatedDocument,
        NotInPreviousYear,
        NoContextFound,
        ContentOfReport,
        TypeOfCashFlowStatement,
        NatureOfReport,
        CompanyCINNumber,
        DifferentFrom_TargetElement,
        MandatoryAtLeastOneElement,
        MemberDependency,
        MonetoryElements,
        ParentNotAvailble,
        ChildNotAvailble,
        ElementLength,
        GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent,
        AllDetailsOfTuple,
        ValidityOfDateAgainst_NonSameTupleElement,
        TypeOfInstanceDocument,
        Differenceof18Months,
        ValidateAgainestTodaysDate,
        MandatoryElementIfCountryIsIndia,
        LessThanElementValue,
        MandatoryDependsOnElement,
        ProductGroupCodeAndName,
        SameProductCodeAndColumn,
        ProductGroupColumnInPreviousYear,
        SameElementTotalInMultipleTable,
        MaterialConsumed,
        DateDifference_MatchWithValue,
        MandatoryDependsOnDate,
        ElementDateLessThanOrGreaterThan,
        EqualNumberOfAuditors,
        CostOfConsumed,
        ValueOfProductOrService,
        SummationOfMember,
        YesInAtLeastOneMember,
        MembersDependsOnValue,
        CostSummation,
        NetSummation,
        TableDependsOnElementValue,
        ProductorServiceInfo,
        ProductDependency,
        DateGreaterThanElement,
        Context,
        DimensionValueNotPermitted,
        PercentShallbeNumericFrom0To100,
        FootnoteDefinedMultipleTimesWithSameId,
        ReportingStructure,
        ValueRange,
        DimensionsStructure,
        SameColumnValidation
    }
    #endregion
}
