internal sealed partial class XmlDocumentSource : InstanceValidator {

    private string sourceName = string.Empty;
    private string currentRecordId = string.Empty;
    private IDataGateway syncLock = DataAccessFactory.Create(true);

    public XmlDocumentSource(string strUrlCapModuleClassLib, string strCapComId, System.DateTime dtmStartDataDate, System.DateTime dtmEndDataDate, ReportFactory.ReportType objReportType)
        : base(strUrlCapModuleClassLib, strCapComId, dtmStartDataDate, dtmEndDataDate, objReportType) {

        this.taxonomy = new CostRecordSet();
        // The manager shares the instance document's name table, so instanceDocument must already
        // be non-null when the constructor body runs.
        this.namespaceManager = new System.Xml.XmlNamespaceManager(this.instanceDocument.NameTable);
        // Each registered prefix-to-namespace mapping lets XPath queries that pass this manager
        // resolve that prefix; a query using an unregistered prefix throws.
        this.namespaceManager.AddNamespace(StringResolver.ResolveString(-1195644305), StringResolver.ResolveString(-1195644333));
        this.namespaceManager.AddNamespace(StringResolver.ResolveString(-1195750446), StringResolver.ResolveString(-1195750464));
    }
}
