// Stands in for SgmlReader (namespace Sgml): reads HTML as well-formed XML. The HTML is parsed by
// HtmlAgilityPack and handed on as XHTML to an XmlReader.
using System;
using System.IO;
using System.Xml;
using HtmlAgilityPack;

namespace Sgml
{
    public enum CaseFolding
    {
        None,
        ToUpper,
        ToLower
    }

    public class SgmlReader : XmlReader
    {
        private XmlReader reader;

        public string DocType { get; set; }

        public WhitespaceHandling WhitespaceHandling { get; set; }

        public CaseFolding CaseFolding { get; set; }

        public TextReader InputStream { get; set; }

        // The XHTML of the input, read on first use.
        private XmlReader Inner
        {
            get
            {
                if (reader == null)
                {
                    HtmlDocument html = new HtmlDocument();
                    html.OptionOutputAsXml = true;
                    html.OptionOutputOriginalCase = CaseFolding == CaseFolding.None;
                    html.OptionOutputUpperCase = CaseFolding == CaseFolding.ToUpper;
                    html.Load(InputStream);
                    StringWriter xhtml = new StringWriter();
                    html.DocumentNode.WriteContentTo(xhtml);
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                    settings.DtdProcessing = DtdProcessing.Ignore;
                    settings.IgnoreWhitespace = WhitespaceHandling == WhitespaceHandling.None;
                    reader = XmlReader.Create(new StringReader(xhtml.ToString()), settings);
                }
                return reader;
            }
        }

        public override bool Read() { return Inner.Read(); }
        public override XmlNodeType NodeType { get { return Inner.NodeType; } }
        public override string LocalName { get { return Inner.LocalName; } }
        public override string NamespaceURI { get { return Inner.NamespaceURI; } }
        public override string Prefix { get { return Inner.Prefix; } }
        public override string Value { get { return Inner.Value; } }
        public override int Depth { get { return Inner.Depth; } }
        public override string BaseURI { get { return Inner.BaseURI; } }
        public override bool IsEmptyElement { get { return Inner.IsEmptyElement; } }
        public override int AttributeCount { get { return Inner.AttributeCount; } }
        public override bool EOF { get { return Inner.EOF; } }
        public override ReadState ReadState { get { return Inner.ReadState; } }
        public override XmlNameTable NameTable { get { return Inner.NameTable; } }
        public override string GetAttribute(string name) { return Inner.GetAttribute(name); }
        public override string GetAttribute(string name, string namespaceURI) { return Inner.GetAttribute(name, namespaceURI); }
        public override string GetAttribute(int i) { return Inner.GetAttribute(i); }
        public override bool MoveToAttribute(string name) { return Inner.MoveToAttribute(name); }
        public override bool MoveToAttribute(string name, string ns) { return Inner.MoveToAttribute(name, ns); }
        public override bool MoveToFirstAttribute() { return Inner.MoveToFirstAttribute(); }
        public override bool MoveToNextAttribute() { return Inner.MoveToNextAttribute(); }
        public override bool MoveToElement() { return Inner.MoveToElement(); }
        public override bool ReadAttributeValue() { return Inner.ReadAttributeValue(); }
        public override string LookupNamespace(string prefix) { return Inner.LookupNamespace(prefix); }
        public override void ResolveEntity() { Inner.ResolveEntity(); }
        public override void Close() { Inner.Close(); }
    }
}
