/*
 * Picks the rules and report classes for a schema name from the active AppConfig profile.
 * CreateRules and CreateReport follow the same branches, so each report class matches one rules
 * class, ConsolidatedRules for SebiAmended and the base classes for unmatched profiles or schemas.
 * LoadFromXml reads the schema reference from an instance document, builds the report through
 * CreateReport, and hands it the parsed document. The enums name the consolidation levels, period
 * kinds and report types used across the rules and reports.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml;

	public sealed class ReportFactory
	{
		#region Constructor
		public ReportFactory()
		{
		}
		#endregion

		#region Methods

		public static TaxonomyLoader CreateRules(string schemaName)
		{
			// The schema name is lowercased before the Contains check.
			schemaName = schemaName.ToLower();
			if (schemaName.Contains(StringResolver.ResolveString(-1195735199)))
			{
				if (AppConfig.GetProfile() == AppConfig.UserProfile.SebiAmended)
					return new ConsolidatedRules();
                else if (AppConfig.GetProfile() == AppConfig.UserProfile.Standalone)
                {
                    // The session state passes through ValueConverter.ToBoolean before it picks
                    // the Standalone variant.
                    if (ValueConverter.ToBoolean(AppConfig.IsSessionActive()))
                        return new DocumentBuffer();
                    else
                        return new ReportRowFilter();
                }
                else if (AppConfig.GetProfile() == AppConfig.UserProfile.NepalSebiAmended)
                    return new CostRecordSet();
                else
                    return new TaxonomyLoader();
			}
			return new TaxonomyLoader();
		}

        public static InstanceValidator CreateReport(string schemaName, string name, string path, DateTime startDate, DateTime endDate, ReportType reportType)
        {
            // Uses the same branches as CreateRules, and every argument goes to the chosen
            // constructor unchanged.
            schemaName = schemaName.ToLower();
            if (schemaName.Contains(StringResolver.ResolveString(-1195735199)))
            {
                if (AppConfig.GetProfile() == AppConfig.UserProfile.SebiAmended)
                    return new DetailedReport(name, path, startDate, endDate, reportType);
                else if (AppConfig.GetProfile() == AppConfig.UserProfile.Standalone)
                {
                    if (ValueConverter.ToBoolean(AppConfig.IsSessionActive()))
                        return new ReportChecker(name, path, startDate, endDate, reportType);
                    else
                        return new NamespacedXmlReader(name, path, startDate, endDate, reportType);
                }
                else if (AppConfig.GetProfile() == AppConfig.UserProfile.NepalSebiAmended)
                    return new XmlDocumentSource(name, path, startDate, endDate, reportType);
                else
                    return new InstanceValidator(name, path, startDate, endDate, reportType);
            }
            return new InstanceValidator(name, path, startDate, endDate, reportType);
        }

		public static InstanceValidator LoadFromXml(string name, string path, DateTime startDate, DateTime endDate)
		{
			string schemaRef = string.Empty;
			XmlDocument document = new XmlDocument();
			// With no resolver, Load does not fetch external resources such as DTDs or entities.
			document.XmlResolver = null;
			document.Load(path);
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
			// The prefix registered here lets the XPath below name elements in that namespace.
			nsmgr.AddNamespace(StringResolver.ResolveString(-1195644305), StringResolver.ResolveString(-1195644333));
			XmlNode xmlNode = document.SelectSingleNode(StringResolver.ResolveString(-1195735843), nsmgr);
			if (xmlNode != null)
			{
				XmlAttribute href = xmlNode.Attributes[StringResolver.ResolveString(-1195735917)];
				if (href != null)
				{
					// If the node or its attribute is missing, schemaRef keeps its initial empty
					// value.
					schemaRef = ValueConverter.ToText(href.Value);
				}
			}
			schemaRef = schemaRef.ToLower();
			// The report type is always BalanceSheet, whatever the document holds.
			InstanceValidator validator = CreateReport(schemaRef, name, path, startDate, endDate, ReportFactory.ReportType.BalanceSheet);
			// The validator receives the document already parsed here and is marked as loaded.
			validator.instanceDocument = document;
			validator.isLoaded = true;
			return validator;
		}
		#endregion

        public enum ConsolidationLevel
        {
            /// <summary>
            /// Value 0, so a ConsolidationLevel that was never set reads as Standalone.
            /// </summary>
            Standalone,
            Consolidated
        }
        public enum PeriodKind
        {
            /// <summary>
            /// Numbering starts at 1, so DateRange is 2 and 0 names no member.
            /// </summary>
            Instant = 1,
            DateRange
        }
        public enum ReportType
        {
            BalanceSheet,
            PL,
            General,
            CostAudit,
            CostCompliance,
            FinancialStatements
        }
}

// Validator of the SebiAmended profile: the base checks, on the taxonomy as ConsolidatedRules loads it.
internal sealed class DetailedReport : InstanceValidator
{
    public DetailedReport(string rulesPath, string instancePath, DateTime startDate, DateTime endDate, ReportFactory.ReportType reportType)
        : base(rulesPath, instancePath, startDate, endDate, reportType)
    {
        taxonomy = new ConsolidatedRules();
    }
}

// Rules of the Standalone profile while a session is active: the taxonomy and export of the base class;
// ReportChecker sets its ReportArea from the nature of the report.
public sealed class DocumentBuffer : TaxonomyLoader
{
    public DocumentBuffer()
    {
    }
}

// Rules of the Standalone profile outside a session: the export leaves out the rows of the elements
// and groups that the report's area (ReportArea, set by NamespacedXmlReader) does not take.
public sealed class ReportRowFilter : TaxonomyLoader
{
    public ReportRowFilter()
    {
    }

    /// <summary>
    /// Uses the same list order as ConsolidatedRules but has no rules table, and the area picks
    /// which set of lists applies. An optional group returns includeOptional directly. For example,
    /// an unlisted element in an optional group is accepted only when includeOptional is true.
    /// </summary>
    public override bool AcceptsFile(string elementName, string groupName, bool includeOptional)
    {
        bool consolidated = ReportArea == ReportFactory.ConsolidationLevel.Consolidated;
        if (Array.IndexOf(consolidated ? CodeLists.ConsolidatedIncludedElements : CodeLists.StandaloneIncludedElements, elementName) >= 0)
            return true;
        if (Array.IndexOf(consolidated ? CodeLists.ConsolidatedOptionalElements : CodeLists.StandaloneOptionalElements, elementName) >= 0)
            return includeOptional;
        if (Array.IndexOf(consolidated ? CodeLists.ConsolidatedExcludedGroups : CodeLists.StandaloneExcludedGroups, groupName) >= 0)
            return false;
        if (Array.IndexOf(consolidated ? CodeLists.ConsolidatedOptionalGroups : CodeLists.StandaloneOptionalGroups, groupName) >= 0)
            return includeOptional;
        return true;
    }

    protected override bool IsRowSkipped(DataRow row, string periodId, bool dimensional)
    {
        // The base check runs first and short-circuits. The group name passed is the column
        // ConsolidatedRules uses as a code. Optional elements and groups are accepted only when
        // the period is PeriodEnd.
        return base.IsRowSkipped(row, periodId, dimensional) || !AcceptsFile(ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)]), periodId == PeriodEnd);
    }
}
