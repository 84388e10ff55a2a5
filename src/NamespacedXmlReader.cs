/*
 * Extends the instance validator: after the base constructor takes the file, catalog path,
 * reporting period and report type, it installs a row filter and a namespace manager for prefixed
 * queries on the loaded document.
 */
#region Using directives

using System;
using System.Xml;

#endregion

internal sealed partial class NamespacedXmlReader : InstanceValidator
{
    private string EntityName = string.Empty;
    private string ReportNature = string.Empty;
    private string HeaderText = string.Empty;
    private string FooterText = string.Empty;
    private string CaptionText = string.Empty;
    private string CurrentContextRef = string.Empty;
    /// <summary>
    /// Field initializers run before the base constructor, so this gateway exists before any base
    /// code executes.
    /// </summary>
    private IDataGateway Sink = DataAccessFactory.Create(true);

    // Konstruktor 
    public NamespacedXmlReader(string file, string textCatalogPath, DateTime reportStartDate, DateTime reportEndDate, ReportFactory.ReportType reportType)
        : base(file, textCatalogPath, reportStartDate, reportEndDate, reportType)
    {
        taxonomy = new ReportRowFilter();

        // Shares the document's name table, so the base constructor must already have loaded
        // instanceDocument.
        namespaceManager = new XmlNamespaceManager(instanceDocument.NameTable);
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195644305), StringResolver.ResolveString(-1195644333));
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195665461), StringResolver.ResolveString(-1195719410));
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195743832), StringResolver.ResolveString(-1195719231));
    }
}
