/*
 * Builds a report validator whose constructor passes its arguments to the InstanceValidator base,
 * then creates an empty DocumentBuffer and a namespace manager holding three prefix bindings.
 */
using System;
using System.Xml;

internal sealed partial class ReportChecker : InstanceValidator
{
    /// <summary>
    /// These string fields start empty rather than null.
    /// </summary>
    private string ReportCode = string.Empty;
    private string ReportNature = string.Empty;
    private string category = string.Empty;
    private string ReportScope = string.Empty;
    private string ParentNodeName = string.Empty;
    private string NodeKey = string.Empty;
    private IDataGateway provider = DataAccessFactory.Create(true);

    public ReportChecker(string companyCode, string instanceId, DateTime startDate, DateTime endDate, ReportFactory.ReportType reportType)
        : base(companyCode, instanceId, startDate, endDate, reportType)
    {
        taxonomy = new DocumentBuffer();
        // Sharing the instance document's NameTable needs instanceDocument already set, which the
        // base constructor, running first, must do.
        namespaceManager = new XmlNamespaceManager(instanceDocument.NameTable);
        // Each call resolves the prefix and its namespace URI at run time.
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195644305), StringResolver.ResolveString(-1195644333));
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195665461), StringResolver.ResolveString(-1195665473));
        namespaceManager.AddNamespace(StringResolver.ResolveString(-1195666314), StringResolver.ResolveString(-1195666331));
    }
}
