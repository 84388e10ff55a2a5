/*
 * Validation checks on a parsed instance document, in a partial class that also supplies AddError,
 * errorTable, the namespace manager and the report state fields used here. The checks walk given
 * node lists, read attributes and inner text, and record each problem through AddError with a
 * section, a numeric code and a ValidationRule. LoadReportContext fills the entity name, footer
 * text, report nature and taxonomy area from the current instant context, so it has to run before
 * anything that reads those fields. Its true result means an error was recorded and loading
 * stopped. Literal texts, XPath pieces and attribute names all come from StringResolver.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed partial class NamespacedXmlReader : InstanceValidator {

    /// <summary>
    /// Orders two date texts by comparing characters 6 to 9 first, then 3 to 4, then 0 to 1, and
    /// returns the sign of the first difference. For text with day, month and four-digit year at
    /// those offsets, "05-03-2021" against "28-11-2020" is already positive at the first step,
    /// because "2021" sorts after "2020". These comparisons are culture-sensitive.
    /// </summary>
    private int CompareDates(string left, string right)
    {
        // string.Compare throws when an offset lies past the end of either text, so each input
        // needs at least six characters; a shorter tail is compared as far as it goes.
        int result = string.Compare(left, 6, right, 6, 4);
        if (result == 0)
        {
            result = string.Compare(left, 3, right, 3, 2);
        }
        if (result == 0)
        {
            result = string.Compare(left, 0, right, 0, 2);
        }
        return result;
    }

    /// <summary>
    /// Returns the latest entry of a comma-separated list of date texts, using CompareDates for the
    /// ordering.
    /// </summary>
    public DateTime ParseLatestDate(object value)
    {
        string text = ValueConverter.ToText(value);
        char[] separators = new char[] { ',' };
        // Commas at either end are trimmed first, so "a,b," yields two parts rather than a
        // trailing empty one; an empty part in the middle still reaches CompareDates.
        string[] parts = text.Trim(separators).Split(new char[] { ',' });
        // These seeds start the running minimum and maximum. A part replaces latest only when it
        // is strictly later, so when no part is later than the seed, the seed itself is parsed and
        // returned.
        string earliest = StringResolver.ResolveString(-1195661977);
        string latest = StringResolver.ResolveString(-1195661994);
        foreach (string part in parts)
        {
            if (this.CompareDates(part, earliest) < 0)
            {
                earliest = part;
            }
            if (this.CompareDates(part, latest) > 0)
            {
                latest = part;
            }
        }
        // ParseExact with a null provider uses the current culture, and a latest text that does
        // not match the resolved format throws FormatException.
        return DateTime.ParseExact(latest, StringResolver.ResolveString(-1195665413), null);
    }

    /// <summary>
    /// Records one DimensionValueNotPermitted error, with code 13, for each node whose text fails
    /// the resolved pattern. Regex.IsMatch accepts a match anywhere in the text unless the pattern
    /// itself is anchored.
    /// </summary>
    private void ReportPatternViolations(string section, XmlNodeList nodes, bool useParent)
    {
        string elementName = string.Empty;
        string pattern = StringResolver.ResolveString(-1195662015);
        for (int i = 0; i < nodes.Count; i++)
        {
            // CurrentContextRef is overwritten for each node and passed to AddError, so each error
            // carries the context of the node being reported.
            this.CurrentContextRef = this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195682983));
            // With useParent the parent element's name is reported instead, so a node under
            // "ns:Item" is reported as "ns_Item".
            if (useParent)
            {
                elementName = nodes[i].ParentNode.Name.Replace(':', '_');
            }
            else
            {
                elementName = nodes[i].Name.Replace(':', '_');
            }
            if (!Regex.IsMatch(ValueConverter.ToText(nodes[i].InnerText), pattern))
            {
                // When this attribute is empty, the message and the details carry only one
                // attribute. Otherwise the message includes the attribute's value, and the details
                // array also carries three more attributes and the section.
                if (this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195682996)) == string.Empty)
                {
                    this.AddError(section, StringResolver.ResolveString(-1195662035) + nodes[i].InnerText + StringResolver.ResolveString(-1195662063) + this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195644745)) + StringResolver.ResolveString(-1195697387), 13, elementName, this.CurrentContextRef, InstanceValidator.ValidationRule.DimensionValueNotPermitted, this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195644745)), new string[] { this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195683505)) });
                }
                else
                {
                    this.AddError(section, StringResolver.ResolveString(-1195662035) + nodes[i].InnerText + StringResolver.ResolveString(-1195661856) + this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195682996)) + StringResolver.ResolveString(-1195697387), 13, elementName, this.CurrentContextRef, InstanceValidator.ValidationRule.DimensionValueNotPermitted, this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195644745)), new string[] { this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195683505)), this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195682996)), this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195683037)), this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195683496)), section });
                }
            }
        }
    }

    /// <summary>
    /// Flags each node whose text, read as a double, is above 100 or below 0. Both bounds are
    /// allowed, so "0" and "100" pass, while "100.5" and "-1" raise a
    /// PercentShallbeNumericFrom0To100 error with code 5.
    /// </summary>
    private void ReportPercentageOutOfRange(string section, XmlNodeList nodes, bool useParent)
    {
        string elementName = string.Empty;
        string elementLabel = string.Empty;
        for (int i = 0; i < nodes.Count; i++)
        {
            this.CurrentContextRef = this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195682983));
            // The label is appended to the message and is also passed to AddError as the element
            // argument.
            elementLabel = this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195644745));
            // CaptionText is shared state and is reset to empty when useParent is false, so a
            // previous node's parent name does not carry over.
            if (useParent)
            {
                this.CaptionText = nodes[i].ParentNode.Name.Replace(':', '_');
            }
            else
            {
                this.CaptionText = string.Empty;
            }
            if ((ValueConverter.ToDouble(nodes[i].InnerText) > 100.0) || (ValueConverter.ToDouble(nodes[i].InnerText) < 0.0))
            {
                this.AddError(section, StringResolver.ResolveString(-1195671454) + nodes[i].InnerText + StringResolver.ResolveString(-1195661900) + elementLabel, 5, elementName, this.CurrentContextRef, InstanceValidator.ValidationRule.PercentShallbeNumericFrom0To100, elementLabel, new string[] { this.GetAttributeValue(nodes[i], StringResolver.ResolveString(-1195683505)), string.Empty, string.Empty, string.Empty });
            }
        }
    }

    /// <summary>
    /// Reports values that occur more than once in the list as
    /// FootnoteDefinedMultipleTimesWithSameId errors with code 10. Every position is compared
    /// against every other, so the work grows quadratically, and lists with fewer than two entries
    /// are skipped.
    /// </summary>
    private void ReportDuplicateValues(string section, string elementName, System.Collections.Generic.List<string> values, string contextRef, string relatedText, string relatedName, string relatedId, string periodLabel)
    {
        bool flag = false;
        string text = string.Empty;
        if (values.Count > 1)
        {
            for (int i = 0; i < values.Count; i++)
            {
                flag = false;
                for (int j = 0; j < values.Count; j++)
                {
                    // The i != j test keeps a value from matching itself. The inner loop stops at
                    // the first equal partner, since only the duplicated text goes into the
                    // message.
                    if ((i != j) && (values[i] == values[j]))
                    {
                        flag = true;
                        text = values[i];
                        break;
                    }
                }
                if (flag)
                {
                    // Without related text, the message names only the value and the formatted
                    // period. With it, the related text is included after two resolved substrings
                    // are stripped out, and the details array also carries relatedText and
                    // relatedId.
                    if (relatedText == string.Empty)
                    {
                        string message = StringResolver.ResolveString(-1195671454) + text + StringResolver.ResolveString(-1195661945) + this.FormatContextPeriod(periodLabel, contextRef) + StringResolver.ResolveString(-1195697387);
                        // The error table is searched with a filter built from the escaped element
                        // name and message, and a row is added only when none matches. For
                        // ["A","B","A"], i=0 and i=2 build the same message, so the second search
                        // finds the row the first one added and only one error results.
                        if (this.errorTable.Select(StringResolver.ResolveString(-1195669981) + SqlEscaper.Escape(elementName.Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195678522))) + StringResolver.ResolveString(-1195660679) + SqlEscaper.Escape(message) + StringResolver.ResolveString(-1195674986)).Length <= 0)
                        {
                            // AddError returns the error table, and it is assigned back so that
                            // the next Select sees the new row.
                            this.errorTable = this.AddError(elementName, message, 10, elementName.Replace(':', '_'), string.Empty, InstanceValidator.ValidationRule.FootnoteDefinedMultipleTimesWithSameId, contextRef, new string[] { periodLabel });
                        }
                    }
                    else
                    {
                        string message = StringResolver.ResolveString(-1195671454) + text + StringResolver.ResolveString(-1195660718) + relatedText.Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty) + StringResolver.ResolveString(-1195682301) + this.FormatContextPeriod(periodLabel, contextRef) + StringResolver.ResolveString(-1195697387);
                        if (this.errorTable.Select(StringResolver.ResolveString(-1195669981) + SqlEscaper.Escape(elementName.Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195678522))) + StringResolver.ResolveString(-1195660679) + SqlEscaper.Escape(message) + StringResolver.ResolveString(-1195674986)).Length <= 0)
                        {
                            this.errorTable = this.AddError(elementName, message, 10, elementName.Replace(':', '_'), string.Empty, InstanceValidator.ValidationRule.FootnoteDefinedMultipleTimesWithSameId, contextRef, new string[] { periodLabel, relatedText, string.Empty, relatedId });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prepares report-level state. It returns true after recording an error that stops loading,
    /// and false once the entity name, nature and report area are set.
    /// </summary>
    private bool LoadReportContext()
    {
        XmlNodeList list;
        string contextKey = string.Empty;
        ReportContext objPeriod_current = new ReportContext();
        // When a current instant context exists but no previous one, a previous-year instant
        // context is created at periodEnd, stored in Context under its path, and given the current
        // context's key. With periodEnd in 2023, the path is the resolved prefix, "2022", the
        // resolved middle and "2023".
        if ((this.currentInstantContext != null) && (this.previousInstantContext == null))
        {
            contextKey = string.Empty;
            objPeriod_current.SetPeriodKind(ReportFactory.PeriodKind.Instant);
            objPeriod_current.SetInstantDate(ValueConverter.ToDateTime(this.periodEnd));
            string previousYear = ValueConverter.ToText(this.periodEnd.Year - 1);
            objPeriod_current.SetContextPath(StringResolver.ResolveString(-1195660738) + previousYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(this.periodEnd.Year));
            contextKey = StringResolver.ResolveString(-1195660738) + previousYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(this.periodEnd.Year);
            this.Context[contextKey] = objPeriod_current;
            this.previousInstantContext = objPeriod_current;
            objPeriod_current.SetContextKey(this.currentInstantContext.GetContextKey());
        }
        // The same happens for the duration pair, dated at priorPeriodEnd; this created context is
        // also marked Instant.
        if ((this.currentDurationContext != null) && (this.previousDurationContext == null))
        {
            // A new object is needed here, because reusing the one above would overwrite the
            // previous instant context already stored in Context.
            objPeriod_current = new ReportContext();
            contextKey = string.Empty;
            objPeriod_current.SetPeriodKind(ReportFactory.PeriodKind.Instant);
            objPeriod_current.SetInstantDate(ValueConverter.ToDateTime(this.priorPeriodEnd));
            string previousYear = ValueConverter.ToText(this.priorPeriodEnd.Year - 1);
            objPeriod_current.SetContextPath(StringResolver.ResolveString(-1195660738) + previousYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(this.priorPeriodEnd.Year));
            contextKey = StringResolver.ResolveString(-1195660738) + previousYear + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(this.priorPeriodEnd.Year);
            this.Context[contextKey] = objPeriod_current;
            this.previousDurationContext = objPeriod_current;
            objPeriod_current.SetContextKey(this.currentDurationContext.GetContextKey());
        }
        // Both blocks above run before this check, so the created contexts may already exist when
        // loading stops for a missing instant context.
        if (this.currentInstantContext == null)
        {
            this.AddError(StringResolver.ResolveString(-1195660783), StringResolver.ResolveString(-1195660791) + this.periodStart.ToString(StringResolver.ResolveString(-1195665413)) + StringResolver.ResolveString(-1195665430) + this.periodEnd.ToString(StringResolver.ResolveString(-1195665413)) + StringResolver.ResolveString(-1195697387), 0, string.Empty, string.Empty, InstanceValidator.ValidationRule.NoContextFound, string.Empty, new string[0]);
            return true;
        }
        // Each lookup is an XPath query scoped to the current instant context's path, and only the
        // first match is used.
        list = this.instanceDocument.SelectNodes(StringResolver.ResolveString(-1195660577) + this.currentInstantContext.GetContextPath() + StringResolver.ResolveString(-1195666635), this.namespaceManager);
        if (list.Count == 0)
        {
            this.AddError(StringResolver.ResolveString(-1195660651), StringResolver.ResolveString(-1195660659), 0, string.Empty, string.Empty, InstanceValidator.ValidationRule.ContentOfReport, string.Empty, new string[0]);
            return true;
        }
        this.EntityName = list[0].InnerText;
        // The entity name is lowercased for the comparison, so any casing of the resolved value is
        // replaced.
        if (this.EntityName.ToLower() == StringResolver.ResolveString(-1195660475))
        {
            this.EntityName = StringResolver.ResolveString(-1195650276);
        }
        list = this.instanceDocument.SelectNodes(StringResolver.ResolveString(-1195660482) + this.currentInstantContext.GetContextPath() + StringResolver.ResolveString(-1195666635), this.namespaceManager);
        // The footer is optional: with no match, FooterText stays empty and no error is recorded,
        // unlike the entity name and the report nature.
        this.FooterText = string.Empty;
        if (list.Count > 0)
        {
            this.FooterText = list[0].InnerText;
        }
        list = this.instanceDocument.SelectNodes(StringResolver.ResolveString(-1195660292) + this.currentInstantContext.GetContextPath() + StringResolver.ResolveString(-1195666635), this.namespaceManager);
        if (list.Count == 0)
        {
            this.AddError(StringResolver.ResolveString(-1195660383), StringResolver.ResolveString(-1195660386), 0, string.Empty, string.Empty, InstanceValidator.ValidationRule.NatureOfReport, string.Empty, new string[0]);
            return true;
        }
        this.ReportNature = list[0].InnerText;
        // Only a case-insensitive match with the text of Standalone selects that area; every other
        // nature text selects Consolidated.
        if (this.ReportNature.ToLower() == ValueConverter.ToText(ReportFactory.ConsolidationLevel.Standalone).ToLower())
        {
            this.taxonomy.ReportArea = ReportFactory.ConsolidationLevel.Standalone;
            return false;
        }
        this.taxonomy.ReportArea = ReportFactory.ConsolidationLevel.Consolidated;
        return false;
    }
}
