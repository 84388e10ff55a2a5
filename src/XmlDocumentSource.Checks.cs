/*
 * Validation checks over an XML instance document: picking the latest of a comma-separated list of
 * dates, checking PAN-style values against a pattern, checking that percentages lie between 0 and
 * 100, reporting duplicate values, and making sure the prior-period contexts exist. Each check
 * records problems through AddError with a section, message, numeric code, element id and a
 * ValidationRule. The node checks also overwrite the shared currentRecordId field for each node
 * they visit. The duplicate check first queries errorTable so the same message is not added twice
 * for one element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Text.RegularExpressions;
internal sealed partial class XmlDocumentSource : InstanceValidator
{
    /// <summary>
    /// Orders two dates by fixed character positions, most significant part first: the four
    /// characters from index 6, then the two from index 3, then the two from index 0. For example,
    /// "05-03-2021" against "20-12-2020" is decided on "2021" against "2020", so the result is
    /// positive even though "05" sorts before "20".
    /// </summary>
    private int CompareDateParts(string first, string second) {
        int result = string.Compare(first, 6, second, 6, 4);
        if (result == 0)
        {
            result = string.Compare(first, 3, second, 3, 2);
        }
        if (result == 0)
        {
            result = string.Compare(first, 0, second, 0, 2);
        }
        return result;
    }
    /// <summary>
    /// Trims commas from both ends of the text, splits it on commas and keeps the greatest date by
    /// CompareDateParts. That date is then parsed with ParseExact in the resolved format; null
    /// selects the current culture. The seed strings only stand until a list entry compares beyond
    /// them.
    /// </summary>
    public DateTime ParseLatestDate(object value) {
        string text = ValueConverter.ToText(value);
        string[] dates;
        string earliest, latest;
        DateTime parsed;
        dates = text.Trim(',').Split(',');
        earliest = StringResolver.ResolveString(-1195661977);
        latest = StringResolver.ResolveString(-1195661994);
        foreach (string date in dates) {
            if (CompareDateParts(date,earliest) < 0) {
                earliest = date;
            }
            if (CompareDateParts(date,latest) > 0) {
                latest = date;
            }
        }

        {
            // ParseExact throws FormatException if the chosen entry does not match the format
            // exactly.
            parsed = DateTime.ParseExact(latest,StringResolver.ResolveString(-1195665413),null);
            return parsed;
        }
    }

    /// <summary>
    /// Adds a code-13 ValidPANNumber error for each node whose text fails the resolved regex.
    /// useParentName chooses whether the element id comes from the node's own name or its parent's
    /// name.
    /// </summary>
    private void ReportInvalidPans(string section, XmlNodeList nodes, bool useParentName) {
        string elementId = string.Empty;
        string pattern = StringResolver.ResolveString(-1195744032);
        for (int i = 0; i < nodes.Count; i++) {
            // Written to the shared field, so after the loop it holds the last node's value.
            currentRecordId = GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195682983));
            if (useParentName) {
                // Colons become underscores, so "a:b" becomes "a_b" in the element id.
                elementId = nodes[i].ParentNode.Name.Replace(':','_');
            }
            else {
                elementId = nodes[i].Name.Replace(':','_');
            }
            if (! Regex.IsMatch(ValueConverter.ToText(nodes[i].InnerText),pattern)) {
                // The message wording depends on whether this attribute is empty. Only the
                // non-empty branch passes the extra attribute values to AddError.
                if (GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195682996)) == string.Empty) {
                    AddError(section,StringResolver.ResolveString(-1195744051) + nodes[i].InnerText + StringResolver.ResolveString(-1195744079) + GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195644745)) + StringResolver.ResolveString(-1195697387),13,elementId,currentRecordId,InstanceValidator.ValidationRule.ValidPANNumber,GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195644745)));
                }
                else {

                    AddError(section,StringResolver.ResolveString(-1195744051) + nodes[i].InnerText + StringResolver.ResolveString(-1195744128) + GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195682996)) + StringResolver.ResolveString(-1195697387),13,elementId,currentRecordId,InstanceValidator.ValidationRule.ValidPANNumber,GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195644745)),GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195682996)),GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195683037)),GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195683496)));
                }
            }
        }
    }

    /// <summary>
    /// Values from 0 to 100 inclusive pass. Each node outside that range adds a code-5 Percent
    /// error whose message ends with the node's context reference. elementId is never assigned in
    /// the loop, so these errors always carry an empty element id.
    /// </summary>
    private void ReportPercentOutOfRange(string section, XmlNodeList nodes, bool useParentName) {
        string elementId = string.Empty;
        string contextRef = string.Empty;
        for (int i = 0; i < nodes.Count; i++) {
            currentRecordId = GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195682983));
            contextRef = GetAttributeValue(nodes[i],StringResolver.ResolveString(-1195644745));
            if (ValueConverter.ToDouble(nodes[i].InnerText) > 100d || ValueConverter.ToDouble(nodes[i].InnerText) < 0d) {
                AddError(section,StringResolver.ResolveString(-1195743916) + contextRef,5,elementId,currentRecordId,InstanceValidator.ValidationRule.Percent,contextRef);
            }
        }
    }
    /// <summary>
    /// Compares every pair of values, which is quadratic in the list length. Lists with fewer than
    /// two entries return at once.
    /// </summary>
    private void ReportDuplicateEntries(string section, string elementName, List<string> values, string contextRef, string dimension, string member, string axis, string periodText) {
        bool isDuplicate = false;
        string duplicateValue = string.Empty;
        if (values.Count > 1) {
            for (int i = 0 ; i < values.Count ; i++) {
                isDuplicate = false;
                // Stops at the first other index with an equal value. This is an ordinal string
                // comparison.
                for (int j = 0 ; j < values.Count ; j++) {
                    if (i != j && values[i] == values[j]) {
                        isDuplicate = true;
                        duplicateValue = values[i];
                        break;
                    }
                }
                // Each copy of a repeated value is found again from its own index. With [A, B, A],
                // both i = 0 and i = 2 build the same message. The errorTable lookup below lets
                // only the first of them add a row.
                if (isDuplicate) {
                    string message, dimensionMessage;
                    if (dimension == string.Empty) {
                        message = StringResolver.ResolveString(-1195743957) + duplicateValue + StringResolver.ResolveString(-1195743994) + FormatContextPeriod(periodText,contextRef) + StringResolver.ResolveString(-1195697387);
                        // DataTable.Select filters on the element name and the message, both
                        // passed through SqlEscaper.Escape. A new code-10 Context error is added
                        // only when no matching row exists. The table returned by AddError
                        // replaces errorTable.
                        if (errorTable.Select(StringResolver.ResolveString(-1195669981) + SqlEscaper.Escape(elementName.Replace(StringResolver.ResolveString(-1195682236),StringResolver.ResolveString(-1195678522))) + StringResolver.ResolveString(-1195660679) + SqlEscaper.Escape(message) + StringResolver.ResolveString(-1195674986)).Length <= 0) {
                            errorTable = AddError(elementName,message,10,elementName.Replace(':','_'),string.Empty,InstanceValidator.ValidationRule.Context,contextRef,periodText);
                        }
                    }
                    else {
                        // Three resolved substrings are stripped from the dimension before it is
                        // put into the message.
                        dimensionMessage = StringResolver.ResolveString(-1195743957) + duplicateValue + StringResolver.ResolveString(-1195743751) + dimension.Replace(StringResolver.ResolveString(-1195688008),string.Empty).Replace(StringResolver.ResolveString(-1195687994),string.Empty).Replace(StringResolver.ResolveString(-1195665586),string.Empty) + StringResolver.ResolveString(-1195682301) + FormatContextPeriod(periodText,contextRef) + StringResolver.ResolveString(-1195697387);
                        if (errorTable.Select(StringResolver.ResolveString(-1195669981) + SqlEscaper.Escape(elementName.Replace(StringResolver.ResolveString(-1195682236),StringResolver.ResolveString(-1195678522))) + StringResolver.ResolveString(-1195660679) + SqlEscaper.Escape(dimensionMessage) + StringResolver.ResolveString(-1195674986)).Length <= 0) {
                            errorTable = AddError(elementName,dimensionMessage,10,elementName.Replace(':','_'),string.Empty,InstanceValidator.ValidationRule.Context,contextRef,periodText,dimension,string.Empty,axis);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Creates the missing instant contexts for the earlier periods and stores each one both in the
    /// Context dictionary and in its field. Because of the fields, later calls do not create them
    /// again. Returns true, after adding a code-0 NoContextFound error, only when there is no
    /// current instant context.
    /// </summary>
    private bool EnsureReportsCreated() {
        string key = string.Empty;
        ReportContext context = new ReportContext();
        if (previousInstantContext == null) {
            key = string.Empty;
            context.SetPeriodKind(ReportFactory.PeriodKind.Instant);
            context.SetInstantDate(ValueConverter.ToDateTime(periodEnd));
            string previousYear = ValueConverter.ToText(periodEnd.Year - 1);
            // The path and the dictionary key are built from the same pieces. For a periodEnd in
            // 2024, both combine "2023" and "2024".
            context.SetContextPath(StringResolver.ResolveString(-1195660738) + previousYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(periodEnd.Year));
            key = StringResolver.ResolveString(-1195660738) + previousYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(periodEnd.Year);
            Context[key] = context;
            previousInstantContext = context;
        }
        // Runs only when a current duration context exists. The context it creates is still an
        // instant dated at priorPeriodEnd.
        if (currentDurationContext != null && previousDurationContext == null) {
            key = string.Empty;
            context = new ReportContext();
            context.SetPeriodKind(ReportFactory.PeriodKind.Instant);
            context.SetInstantDate(ValueConverter.ToDateTime(priorPeriodEnd));
            string priorYear = ValueConverter.ToText(priorPeriodEnd.Year - 1);
            context.SetContextPath(StringResolver.ResolveString(-1195660738) + priorYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(priorPeriodEnd.Year));
            key = StringResolver.ResolveString(-1195660738) + priorYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(priorPeriodEnd.Year);
            Context[key] = context;
            previousDurationContext = context;
        }
        if (currentInstantContext == null) {
            string sectionName = StringResolver.ResolveString(-1195660783);
            // Both period bounds are formatted with the same resolved date format that
            // ParseLatestDate parses.
            AddError(sectionName,StringResolver.ResolveString(-1195660791) + periodStart.ToString(StringResolver.ResolveString(-1195665413)) + StringResolver.ResolveString(-1195665430) + periodEnd.ToString(StringResolver.ResolveString(-1195665413)) + StringResolver.ResolveString(-1195697387),0,string.Empty,string.Empty,InstanceValidator.ValidationRule.NoContextFound,string.Empty);
            return true;
        }
        return false;
    }
}
