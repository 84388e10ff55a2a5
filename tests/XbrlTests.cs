using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// The XBRL core on the sample taxonomy shipped beside the program: loading the taxonomy, linking its
// calculations, writing the instance from the editor's tables, validating it, and the profiles of ReportFactory.
public class XbrlTests : IDisposable
{
    private const string Role = "http://www.alsavel.example/taxonomy/2016/role/";
    private const string Current = "CY";
    private const string Prior = "PY";
    private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "AlsaVelXbrlTests-" + Guid.NewGuid().ToString("N"));
    private readonly string schemaPath = Application.StartupPath + "/Taxonomy/entry-2016.xsd";

    public XbrlTests()
    {
        // What LoadConfiguration reads from the exe.config: the SqlCe backend and the company's own database.
        AppConfig.SetBackupDirectory(StringResolver.ResolveString(-1195762014));
        AppConfig.SetUserName(string.Empty);
        AppConfig.SetLegacyMode(false);
        AppConfig.SetDataDirectory(dataDirectory);
        Directory.CreateDirectory(dataDirectory);
        string database = Path.Combine(dataDirectory, AppConfig.GetDefaultServerName());
        File.Copy(AppConfig.GetDefaultBackupDirectory(), database);
        AppConfig.SetExportDirectory(database);
        AppConfig.SetProfile(AppConfig.UserProfile.Standard);
        AppConfig.SetSessionActive(false);
    }

    public void Dispose()
    {
        Directory.Delete(dataDirectory, true);
    }

    private static string R(int id)
    {
        return StringResolver.ResolveString(id);
    }

    private static DataRow Find(DataTable table, string column, string value, string column2 = null, string value2 = null)
    {
        return table.Rows.Cast<DataRow>().First(row => ValueConverter.ToText(row[column]) == value && (column2 == null || ValueConverter.ToText(row[column2]) == value2));
    }

    private TaxonomyLoader Load()
    {
        TaxonomyLoader loader = new TaxonomyLoader();
        loader.LoadTaxonomy(schemaPath);
        return loader;
    }

    // The editor's tables: periods, units, facts, dimensional facts and footnotes (MainForm3.GenerateReport).
    private static DataTable Periods()
    {
        DataTable periods = new DataTable();
        periods.Columns.Add(R(-1195675901));
        periods.Columns.Add(R(-1195704175));
        periods.Columns.Add(R(-1195704189), typeof(int));
        periods.Columns.Add(R(-1195703938), typeof(int));
        periods.Columns.Add(R(-1195684474), typeof(DateTime));
        periods.Columns.Add(R(-1195675875), typeof(DateTime));
        periods.PrimaryKey = new[] { periods.Columns[R(-1195675901)] };
        periods.Rows.Add(Current, "20160401_20170331", 0, 0, new DateTime(2016, 4, 1), new DateTime(2017, 3, 31));
        periods.Rows.Add(Prior, "20150401_20160331", 0, 0, new DateTime(2015, 4, 1), new DateTime(2016, 3, 31));
        return periods;
    }

    private static DataTable Units()
    {
        DataTable units = new DataTable();
        foreach (int id in new[] { -1195673120, -1195640723, -1195639913, -1195640717, -1195640749, -1195640753, -1195703979 })
        {
            units.Columns.Add(R(id));
        }
        units.PrimaryKey = new[] { units.Columns[R(-1195673120)] };
        units.Rows.Add("INR", "iso4217:INR", "false", null, null, null, "0");
        units.Rows.Add("pure", "xbrli:pure", "false", null, null, null, "0");
        units.Rows.Add("shares", "xbrli:shares", "false", null, null, null, "0");
        units.Rows.Add("INRPerShare", null, "true", "INR", "shares", "/", "0");
        return units;
    }

    private static DataTable Facts()
    {
        DataTable facts = new DataTable();
        facts.Columns.Add(R(-1195682983), typeof(int));
        facts.Columns.Add(R(-1195703908), typeof(int));
        foreach (int id in new[] { -1195686680, -1195686015, -1195702661, -1195682996, -1195702677, -1195703925, -1195674004, -1195686861 })
        {
            facts.Columns.Add(R(id));
        }
        facts.Columns.Add(R(-1195686870), typeof(int));
        foreach (string period in new[] { Current, Prior })
        {
            facts.Columns.Add(R(-1195702586) + period);
            facts.Columns.Add(R(-1195702538) + period);
            facts.Columns.Add(R(-1195702569) + period);
            facts.Columns.Add(R(-1195702602) + period, typeof(bool));
        }
        facts.PrimaryKey = new[] { facts.Columns[R(-1195682983)] };
        AddFact(facts, "NameOfCompany", "stringItemType", null, "Sample Industries Limited", null);
        AddFact(facts, "CompanyCINNumber", "CINItemType", null, "L12345MH2010PLC123456", null);
        AddFact(facts, "NatureOfReport", "NatureOfReportItemType", null, "Standalone", null);
        AddFact(facts, "WhetherAudited", "booleanItemType", null, "true", null);
        AddFact(facts, "DateOfBoardMeeting", "dateItemType", null, "2017-05-20", null);
        AddFact(facts, "NumberOfEmployees", "integerItemType", "pure", "250", "240");
        AddFact(facts, "UnitOfMeasureOfProduct", "stringItemType", null, "KG", null);
        AddFact(facts, "AccountingPolicies", "textBlockItemType", null, "<p>Accrual basis & <b>going</b> concern</p>", null);
        AddFact(facts, "ShareCapital", "monetaryItemType", "INR", "1000000", "1000000");
        AddFact(facts, "Revenue", "monetaryItemType", "INR", "5000000", "4500000");
        AddFact(facts, "Expenses", "monetaryItemType", "INR", "4200000.50", "3900000");
        AddFact(facts, "EarningsPerShare", "perShareItemType", "INRPerShare", "8.5", null);
        AddFact(facts, "NameOfDirector", "stringItemType", null, "A. Kumar", null, "1:sample_DirectorDetails");
        AddFact(facts, "DirectorIdentificationNumber", "stringItemType", null, "01234567", null, "1:sample_DirectorDetails");
        return facts;
    }

    private static void AddFact(DataTable facts, string name, string type, string unit, string current, string prior, string tuplePath = null)
    {
        DataRow row = facts.NewRow();
        row[R(-1195682983)] = facts.Rows.Count + 1;
        row[R(-1195686680)] = "sample_" + name;
        row[R(-1195702661)] = tuplePath ?? "sample_" + name;
        row[R(-1195674004)] = type;
        row[R(-1195686861)] = unit;
        row[R(-1195686870)] = 2;
        row[R(-1195702586) + Current] = name + "-CY";
        row[R(-1195702538) + Current] = current;
        row[R(-1195702569) + Current] = current;
        row[R(-1195702602) + Current] = true;
        row[R(-1195702586) + Prior] = name + "-PY";
        row[R(-1195702538) + Prior] = prior;
        row[R(-1195702602) + Prior] = prior != null;
        facts.Rows.Add(row);
    }

    private static DataTable DimensionalFacts(DataTable facts)
    {
        DataTable dimensional = new DataTable();
        dimensional.Columns.Add(R(-1195675077), typeof(int));
        dimensional.Columns.Add(R(-1195674720), typeof(int));
        foreach (int id in new[] { -1195686680, -1195683505, -1195674667, -1195672010, -1195675500, -1195745780, -1195675116, -1195686861 })
        {
            dimensional.Columns.Add(R(id));
        }
        dimensional.Columns.Add(R(-1195682983), typeof(int));
        object revenue = Find(facts, R(-1195686680), "sample_Revenue")[R(-1195682983)];
        string productA = "sample_ProductAxis#sample_ProductAMember", productB = "sample_ProductAxis#sample_ProductBMember";
        // The row of the columns, as the dimensional form saves it.
        dimensional.Rows.Add(1, 0, "sample_Revenue", Current, string.Empty, null, productA + "|" + productB, "D0", string.Empty, null, revenue);
        dimensional.Rows.Add(0, 0, "sample_Revenue", Current, productA, "sample_Revenue", "3000000", "D1", string.Empty, "INR", revenue);
        dimensional.Rows.Add(0, 1, "sample_Revenue", Current, productB, "sample_Revenue", "2000000", "D2", string.Empty, "INR", revenue);
        return dimensional;
    }

    private static DataTable Footnotes()
    {
        DataTable footnotes = new DataTable();
        footnotes.Columns.Add(R(-1195646483));
        footnotes.Columns.Add(R(-1195686750));
        footnotes.Rows.Add("Revenue-CY", "Revenue includes export sales.");
        return footnotes;
    }

    // Writes the instance of the sample tables as the editor does, annotated for validation or not.
    private string Export(TaxonomyLoader loader, bool annotated)
    {
        string path = Path.Combine(dataDirectory, "instance.xml");
        DataTable facts = Facts();
        string message;
        bool written = loader.ExportReport(annotated, facts, DimensionalFacts(facts), Periods(), Units(), Footnotes(), "http://www.mca.gov.in/CIN", "L12345MH2010PLC123456", ReportFactory.ReportType.BalanceSheet, false, path, out message);
        Assert.True(written);
        return path;
    }

    private static XmlNamespaceManager Namespaces(XmlDocument document)
    {
        XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
        namespaces.AddNamespace("xbrli", "http://www.xbrl.org/2003/instance");
        namespaces.AddNamespace("link", "http://www.xbrl.org/2003/linkbase");
        namespaces.AddNamespace("xlink", "http://www.w3.org/1999/xlink");
        namespaces.AddNamespace("xbrldi", "http://xbrl.org/2006/xbrldi");
        namespaces.AddNamespace("sample", "http://www.alsavel.example/taxonomy/2016/sample");
        return namespaces;
    }

    [Fact]
    public void LoadTaxonomyFillsTheTablesOfTheSampleTaxonomy()
    {
        TaxonomyLoader loader = Load();

        Assert.True(loader.IsLoaded);
        DataRow revenue = loader.GetElementTable().Rows.Find("sample_Revenue");
        Assert.Equal(new[] { "monetaryItemType", "duration", "credit", "item" }, new[] { R(-1195674004), R(-1195688152), R(-1195688139), R(-1195702713) }.Select(c => ValueConverter.ToText(revenue[c])));
        DataRow director = loader.GetElementTable().Rows.Find("sample_NameOfDirector");
        Assert.True((bool)director[R(-1195688165)]);
        Assert.Equal("sample_DirectorDetails", director[R(-1195702677)]);
        Assert.Equal("tuple", loader.GetElementTable().Rows.Find("sample_DirectorDetails")[R(-1195702713)]);
        Assert.Equal("UnitItemType", loader.GetElementTable().Rows.Find("sample_UnitOfMeasureOfProduct")[R(-1195674004)]);

        Assert.Equal("Standalone$Consolidated", loader.GetSimpleTypeTable().Rows.Find("NatureOfReportItemType")[R(-1195654787)]);
        Assert.Equal("21", ValueConverter.ToText(loader.GetSimpleTypeTable().Rows.Find("CINItemType")[R(-1195654816)]));

        DataRow expenses = Find(loader.GetFactTable(), R(-1195685980), "sample_Expenses");
        Assert.Equal("Total expenses", expenses[R(-1195685930)]);
        Assert.Equal("debit", expenses[R(-1195688139)]);
        Assert.Equal(Role + "ProfitLoss/sample_ProfitLossAbstract", expenses[R(-1195675298)]);
        Assert.Equal("http://www.xbrl.org/2003/role/totalLabel", Find(loader.GetFactTable(), R(-1195685980), "sample_ProfitLoss")[R(-1195686015)]);
        Assert.StartsWith("The corporate identity number", (string)Find(loader.GetFactTable(), R(-1195685980), "sample_CompanyCINNumber")[R(-1195698428)]);
        Assert.Equal(-1d, Find(loader.GetFactIndexTable(), R(-1195685980), "sample_Expenses")[R(-1195671901)]);

        DataTable dimensions = loader.GetDimensionTable();
        Assert.Equal(new[] { "Dimension", "Domain", "Member", "Member", "Table" }, dimensions.Rows.Cast<DataRow>().Select(r => (string)r[R(-1195654743)]).OrderBy(s => s));
        Assert.True((bool)Find(dimensions, R(-1195685980), "sample_ProductDomain")[R(-1195675418)]);
        Assert.Equal("sample_Revenue", Find(dimensions, R(-1195685980), "sample_ProductAMember")[R(-1195682996)]);

        Assert.Equal("Revenue from operations", loader.GetLinkTable().Rows.Find("http://www.xbrl.org/2003/role/label/sample_Revenue")[R(-1195698428)]);
        Assert.Contains("Section: Schedule III", (string)Find(loader.GetLabelTable(), R(-1195685980), "sample_ShareCapital")[R(-1195688917)]);
    }

    [Fact]
    public void BuildRelationsLinksThePresentationToTheCalculations()
    {
        TaxonomyLoader loader = Load();

        loader.BuildRelations(false);

        DataTable relations = loader.GetRelationTable();
        DataRow total = Find(relations, R(-1195686680), "sample_ProfitLoss", R(-1195684606), Role + "ProfitLoss");
        Assert.True((bool)total[R(-1195675221)]);
        Assert.True((bool)total[R(-1195675259)]);
        DataRow expenses = Find(relations, R(-1195686680), "sample_Expenses");
        Assert.Equal(-1d, expenses[R(-1195671901)]);
        Assert.Equal(Find(loader.GetFactIndexTable(), R(-1195685980), "sample_ProfitLoss")[R(-1195690631)], expenses[R(-1195673245)]);
        DataRow revenue = Find(relations, R(-1195686680), "sample_Revenue", R(-1195684606), Role + "ProfitLoss");
        DataRow byProduct = Find(relations, R(-1195686680), "sample_Revenue", R(-1195684606), Role + "ProductRevenue");
        Assert.Equal("SameElement", byProduct[R(-1195654769)]);
        Assert.Equal(revenue[R(-1195702747)], byProduct[R(-1195702753)]);
    }

    [Fact]
    public void ExportReportWritesTheInstanceOfTheEditorsTables()
    {
        XmlDocument instance = new XmlDocument();
        instance.Load(Export(Load(), false));
        XmlNamespaceManager ns = Namespaces(instance);

        Assert.Equal(new[] { "Dur_20150401_20160331", "Dur_20160401_20170331", "Dur_20160401_20170331_sample_Revenue_sample_ProductAMember", "Inst_20150401_20160331", "Inst_20160401_20170331" },
            instance.SelectNodes("/xbrli:xbrl/xbrli:context/@id", ns).Cast<XmlNode>().Select(n => n.Value).OrderBy(s => s));
        Assert.Equal("2017-03-31", instance.SelectSingleNode("//xbrli:context[@id='Inst_20160401_20170331']/xbrli:period/xbrli:instant", ns).InnerText);
        Assert.Equal("L12345MH2010PLC123456", instance.SelectSingleNode("//xbrli:context[@id='Dur_20160401_20170331']/xbrli:entity/xbrli:identifier[@scheme='http://www.mca.gov.in/CIN']", ns).InnerText);
        Assert.Equal("shares", instance.SelectSingleNode("//xbrli:unit[@id='INRPerShare']/xbrli:divide/xbrli:unitDenominator/xbrli:measure", ns).InnerText.Split(':')[1]);
        Assert.Equal(new[] { "INR", "INRPerShare", "pure" }, instance.SelectNodes("/xbrli:xbrl/xbrli:unit/@id", ns).Cast<XmlNode>().Select(n => n.Value).OrderBy(s => s));

        XmlNode revenue = instance.SelectSingleNode("/xbrli:xbrl/sample:Revenue[@contextRef='Dur_20160401_20170331']", ns);
        Assert.Equal(new[] { "5000000", "INR", "2" }, new[] { revenue.InnerText, revenue.Attributes["unitRef"].Value, revenue.Attributes["decimals"].Value });
        // A pure number is exact.
        Assert.Equal("INF", instance.SelectSingleNode("/xbrli:xbrl/sample:NumberOfEmployees[@contextRef='Dur_20160401_20170331']", ns).Attributes["decimals"].Value);
        Assert.Equal("1000000", instance.SelectSingleNode("/xbrli:xbrl/sample:ShareCapital[@contextRef='Inst_20150401_20160331']", ns).InnerText);
        Assert.Equal("&lt;p&gt;Accrual basis &amp;amp; going concern&lt;/p&gt;", instance.SelectSingleNode("//sample:AccountingPolicies", ns).InnerXml);

        XmlNode member = instance.SelectSingleNode("//xbrli:context[@id='Dur_20160401_20170331_sample_Revenue_sample_ProductAMember']/xbrli:scenario/xbrldi:explicitMember[@dimension='sample:ProductAxis']", ns);
        Assert.Equal("sample:ProductAMember", member.InnerText);
        Assert.Equal("3000000", instance.SelectSingleNode("//sample:Revenue[@contextRef='Dur_20160401_20170331_sample_Revenue_sample_ProductAMember']", ns).InnerText);
        Assert.Null(instance.SelectSingleNode("//xbrli:context[contains(@id, 'ProductBMember')]", ns));

        XmlNode tuple = instance.SelectSingleNode("/xbrli:xbrl/sample:DirectorDetails", ns);
        Assert.Equal(new[] { "sample:NameOfDirector", "sample:DirectorIdentificationNumber" }, tuple.ChildNodes.Cast<XmlNode>().OfType<XmlElement>().Select(e => e.Name));

        string factId = revenue.Attributes["id"].Value;
        XmlNode link = instance.SelectSingleNode("/xbrli:xbrl/link:footnoteLink", ns);
        Assert.Equal("#" + factId, link.SelectSingleNode("link:loc/@xlink:href", ns).Value);
        Assert.Equal("Revenue includes export sales.", link.SelectSingleNode("link:footnote", ns).InnerText);
        Assert.Equal(link.SelectSingleNode("link:loc/@xlink:label", ns).Value, link.SelectSingleNode("link:footnoteArc/@xlink:from", ns).Value);
    }

    [Fact]
    public void ValidateFindsNoErrorInTheInstanceWrittenForValidation()
    {
        AppConfig.SetProfile(AppConfig.UserProfile.Standalone);
        string instance = Export(Load(), true);

        InstanceValidator validator = ReportFactory.CreateReport(schemaPath, schemaPath, instance, new DateTime(2016, 4, 1), new DateTime(2017, 3, 31), ReportFactory.ReportType.BalanceSheet);
        DataTable errors = validator.Validate();

        Assert.Empty(errors.Rows.Cast<DataRow>().Select(r => r["ErrorDescription"] + ": " + r["Element"]));
    }

    [Fact]
    public void ValidateReportsTheBadValuesOfAnInstance()
    {
        AppConfig.SetProfile(AppConfig.UserProfile.Standalone);
        string path = Export(Load(), true);
        XmlDocument instance = new XmlDocument();
        instance.Load(path);
        XmlNamespaceManager ns = Namespaces(instance);
        instance.SelectSingleNode("/xbrli:xbrl/sample:Revenue[@contextRef='Dur_20160401_20170331']", ns).InnerText = "five lakh";
        instance.SelectSingleNode("/xbrli:xbrl/sample:Expenses[@contextRef='Dur_20160401_20170331']", ns).InnerText = "4200000.125";
        instance.SelectSingleNode("//sample:CompanyCINNumber", ns).InnerText = "L12345MH2010PLC12345X";
        instance.SelectSingleNode("//sample:NatureOfReport", ns).InnerText = "Combined";
        instance.SelectSingleNode("/xbrli:xbrl/sample:ShareCapital[@contextRef='Inst_20160401_20170331']/@contextRef", ns).Value = "Dur_20160401_20170331";
        instance.Save(path);

        DataTable errors = ReportFactory.CreateReport(schemaPath, schemaPath, path, new DateTime(2016, 4, 1), new DateTime(2017, 3, 31), ReportFactory.ReportType.BalanceSheet).Validate();

        Func<string, string, bool> reported = (element, rule) => errors.Rows.Cast<DataRow>().Any(r => (string)r["ErrorDescription"] == element && ((string)r["RuleDetails"]).EndsWith("/" + rule + ".html"));
        Assert.True(reported("sample_Revenue", "NumericValue"));
        Assert.True(reported("sample_Expenses", "DecimalDigit"));
        Assert.True(reported("CompanyCINNumber", "CompanyCINNumber"));
        Assert.True(reported("sample_CompanyCINNumber", "ValuePattern"));
        Assert.True(reported("sample_NatureOfReport", "None"));
        Assert.Contains("Combined", (string)errors.Select("ErrorDescription = 'sample_NatureOfReport'")[0]["Element"]);
        Assert.True(reported("sample_ShareCapital", "PeriodsMismatch"));
        Assert.Equal(6, errors.Rows.Count);
    }

    [Theory]
    [InlineData(AppConfig.UserProfile.SebiAmended, false, typeof(ConsolidatedRules), "DetailedReport", typeof(ConsolidatedRules))]
    [InlineData(AppConfig.UserProfile.Standalone, true, typeof(DocumentBuffer), "ReportChecker", typeof(DocumentBuffer))]
    [InlineData(AppConfig.UserProfile.Standalone, false, typeof(ReportRowFilter), "NamespacedXmlReader", typeof(ReportRowFilter))]
    [InlineData(AppConfig.UserProfile.NepalSebiAmended, false, typeof(CostRecordSet), "XmlDocumentSource", typeof(CostRecordSet))]
    [InlineData(AppConfig.UserProfile.Standard, false, typeof(TaxonomyLoader), "InstanceValidator", typeof(TaxonomyLoader))]
    public void ReportFactoryCreatesTheClassesOfEachProfile(AppConfig.UserProfile profile, bool session, Type rules, string report, Type reportRules)
    {
        AppConfig.SetProfile(profile);
        AppConfig.SetSessionActive(session);
        string instance = Path.Combine(dataDirectory, "empty.xml");
        File.WriteAllText(instance, "<xbrl xmlns=\"http://www.xbrl.org/2003/instance\"/>");

        Assert.IsType(rules, ReportFactory.CreateRules("Taxonomy/entry-2016.xsd"));
        InstanceValidator validator = ReportFactory.CreateReport("Taxonomy/entry-2016.xsd", schemaPath, instance, DateTime.Today, DateTime.Today, ReportFactory.ReportType.General);
        Assert.Equal(report, validator == null ? null : validator.GetType().Name);
        Assert.Equal(reportRules, validator == null ? null : validator.taxonomy.GetType());
        Assert.IsType<TaxonomyLoader>(ReportFactory.CreateRules("Taxonomy/other.xsd"));
        Assert.IsType<InstanceValidator>(ReportFactory.CreateReport("Taxonomy/other.xsd", schemaPath, instance, DateTime.Today, DateTime.Today, ReportFactory.ReportType.General));
    }
}
