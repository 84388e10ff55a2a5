/*
 * These checks read facts from a report instance document and record problems with AddError,
 * tagging each with a validation rule and a numeric code. ParseLatestDate picks the latest
 * day-month-year date from a comma-separated value, using CompareDates for the ordering. Three
 * reporters walk XML node lists or member-id lists and flag non-matching text, percentages outside
 * 0 to 100, and repeated explicit members. LoadReportHeader fills in missing comparative contexts,
 * then reads the report code, scope and nature from facts under the current instant context and
 * sets taxonomy.ReportArea; its true result means it stopped early after logging an error.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

internal sealed partial class ReportChecker : InstanceValidator
{
    #region Private variables and functions

    /// <summary>
    /// Compare two dates in DMY string format
    /// </summary>
    private int CompareDates(string s1, string s2)
    {
        // The result is negative, zero or positive, like string.Compare. The strings must hold a
        // two-digit day at index 0, month at 3 and four-digit year at 6; other text lengths or
        // layouts are not handled here.
        int n;

        // Year is compared first, then month, then day, so "05-03-2021" vs "28-02-2021" gives 0 on
        // year, then "03" > "02" on month, making the first date later despite its smaller day.
        n = string.Compare(s1, 6, s2, 6, 4);

        if (n == 0)
            n = string.Compare(s1, 3, s2, 3, 2);

        if (n == 0)
            n = string.Compare(s1, 0, s2, 0, 2);

        return n;
    }

    /// <summary>
    /// Determine value date
    /// </summary>
    public DateTime ParseLatestDate(object a)
    {
        string[] sarr;
        string min, max;
        DateTime d;

        string s = ValueConverter.ToText(a);
        // Trimming commas first stops a leading or trailing comma from yielding an empty entry, so
        // "01-01-2020,31-12-2020," splits into two dates; an inner ",," would still give an empty
        // entry.
        sarr = s.Trim(new char[]{','}).Split(new char[]{','});

        // Both bounds start from resolved strings and are replaced only by entries that compare
        // beyond them; only max is used for the result.
        min = StringResolver.ResolveString(-1195661977);
        max = StringResolver.ResolveString(-1195661994);

        // determine max end date
        foreach (string s1 in sarr)
        {
            if (CompareDates(s1, min) < 0)
                min = s1;

            if (CompareDates(s1, max) > 0)
                max = s1;
        }

        // ParseExact with a null provider uses the current culture and throws FormatException when
        // max does not fit the resolved format exactly.
        d = DateTime.ParseExact(max, StringResolver.ResolveString(-1195665413), null);
        return d;
    }

    /// <summary>
    /// ReportMissingValues
    /// </summary>
    private void ReportMissingValues(string sConceptuzonderMap, XmlNodeList n, bool useParentName)
    {
        string sconcept = string.Empty;
        string emQual = StringResolver.ResolveString(-1195662015);

        for (int i = 0; i < n.Count; i++)
        {
            // NodeKey is an instance field, overwritten for every node before AddError is called
            // for it.
            NodeKey = GetAttributeValue(n[i], StringResolver.ResolveString(-1195682983));

            // The concept name comes from the parent element or the node itself, with ':' turned
            // into '_', e.g. "ns:Item" becomes "ns_Item".
            if (useParentName == true)
            {
                sconcept = n[i].ParentNode.Name.Replace(':', '_');
            }
            else
            {
                sconcept = n[i].Name.Replace(':', '_');
            }

            // Regex.IsMatch succeeds on a match anywhere in the text unless the resolved pattern
            // is anchored; only nodes with no match are reported.
            if (!System.Text.RegularExpressions.Regex.IsMatch(ValueConverter.ToText(n[i].InnerText), emQual))
            {
                // When this attribute is empty, the message names another attribute and the detail
                // array has one entry; otherwise the message names this attribute and the array
                // carries five values, ending with the concept passed in. Both branches use code
                // 13 and the ReportingStructure rule.
                if (GetAttributeValue(n[i], StringResolver.ResolveString(-1195682996)) == string.Empty)
                {
                    AddError(sConceptuzonderMap, StringResolver.ResolveString(-1195662035) + n[i].InnerText + StringResolver.ResolveString(-1195662063) +
                    GetAttributeValue(n[i], StringResolver.ResolveString(-1195644745)) + StringResolver.ResolveString(-1195697387), 13, 
                    sconcept, NodeKey, InstanceValidator.ValidationRule.ReportingStructure, GetAttributeValue(n[i], StringResolver.ResolveString(-1195644745)), new string[] { GetAttributeValue(n[i], StringResolver.ResolveString(-1195683505)) });
                }
                else
                {
                    AddError(sConceptuzonderMap, StringResolver.ResolveString(-1195662035) + n[i].InnerText + StringResolver.ResolveString(-1195661856) +
                    GetAttributeValue(n[i], StringResolver.ResolveString(-1195682996)) + StringResolver.ResolveString(-1195697387), 13, 
                    sconcept, NodeKey, InstanceValidator.ValidationRule.ReportingStructure, GetAttributeValue(n[i], StringResolver.ResolveString(-1195644745)), new string[] { GetAttributeValue(n[i], StringResolver.ResolveString(-1195683505)), GetAttributeValue(n[i], StringResolver.ResolveString(-1195682996)), GetAttributeValue(n[i], StringResolver.ResolveString(-1195683037)), GetAttributeValue(n[i], StringResolver.ResolveString(-1195683496)), sConceptuzonderMap });
                }
            }
        }
    }   // ReportMissingValues

    /// <summary>
    /// ReportOutOfRange
    /// </summary>
    private void ReportOutOfRange(string sConceptuzonderMap, XmlNodeList n, bool useParentName)
    {
        string sconcept = string.Empty;
        string sDimensionMemberId = string.Empty;

        for (int i = 0; i < n.Count; i++)
        {
            NodeKey = GetAttributeValue(n[i], StringResolver.ResolveString(-1195682983));
            sDimensionMemberId = GetAttributeValue(n[i], StringResolver.ResolveString(-1195644745));

            // ParentNodeName is a shared field; it is cleared when useParentName is false so a
            // value from an earlier node or call does not linger.
            if (useParentName == true)
            {
                ParentNodeName = n[i].ParentNode.Name.Replace(':', '_');
            }
            else
            {
                ParentNodeName = string.Empty;
            }

            // The bounds are exclusive: 0 and 100 pass, while 100.5 or -1 are reported with code 5
            // under the ValueRange rule.
            if (ValueConverter.ToDouble(n[i].InnerText) > 100.0 || ValueConverter.ToDouble(n[i].InnerText) < 0)
            {
                AddError(sConceptuzonderMap, StringResolver.ResolveString(-1195671454) + n[i].InnerText + StringResolver.ResolveString(-1195661900) +
                sDimensionMemberId, 5, string.Empty, NodeKey, InstanceValidator.ValidationRule.ValueRange, sDimensionMemberId, new string[]
                {
                    GetAttributeValue(n[i], StringResolver.ResolveString(-1195683505)), string.Empty, string.Empty, string.Empty
                });
            }
        }
    }   // ReportOutOfRange

    /// <summary>
    /// ReportDuplicates
    /// </summary>
    private void ReportDuplicates(string sConceptuzonderMap, string sv, List<string> lsMemberId, string sd, string sFromDate, string sConcept, string sToDate, string sLabel)
    {
        // Zoek duplicate leden
        bool duplicate = false;
        string smDuplicate = string.Empty;
        string sEan = string.Empty;

        // Controleer of er dubbele expliciete leden zijn
        if (lsMemberId.Count > 1)
        {
            // Every pair is compared both ways, so each copy of a repeated id is flagged: for
            // ["a","b","a"] both i=0 and i=2 find a match.
            for (int i = 0; i < lsMemberId.Count; i++)
            {
                // The flag is reset for every i so one duplicate does not mark later, unique ids.
                duplicate = false;

                for (int j = 0; j < lsMemberId.Count; j++)
                {
                    if (i != j)
                    {
                        if (lsMemberId[i] == lsMemberId[j])
                        {
                            duplicate = true;
                            smDuplicate = lsMemberId[i];
                            break;
                        }
                    }
                }   // for

                if (duplicate == true)
                {
                    // Without a from-date the message holds only the formatted period; otherwise
                    // the from-date, with three resolved substrings removed, is also embedded.
                    if (sFromDate == string.Empty)
                    {
                        sEan = StringResolver.ResolveString(-1195671454) + smDuplicate + StringResolver.ResolveString(-1195661945) +
                        FormatContextPeriod(sLabel, sd) + StringResolver.ResolveString(-1195697387);

                        // Both values are escaped with SqlEscaper before going into the DataTable
                        // filter expression; the error is added only when no existing row matches,
                        // which stops each further copy of the same id from adding the same
                        // message twice.
                        if (this.errorTable.Select(StringResolver.ResolveString(-1195669981) + SqlEscaper.Escape(sv.Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195678522))) + StringResolver.ResolveString(-1195660679) +
                        SqlEscaper.Escape(sEan) + StringResolver.ResolveString(-1195674986)).Length <= 0)
                        {
                            // AddError's return value replaces errorTable, so later lookups see
                            // the new row.
                            this.errorTable = AddError(sv, sEan, 10, sv.Replace(':', '_'), string.Empty, InstanceValidator.ValidationRule.DimensionsStructure, sd, new string[] { sLabel });
                        }
                    }
                    else
                    {
                        sEan = StringResolver.ResolveString(-1195671454) + smDuplicate + StringResolver.ResolveString(-1195660718) +
                        sFromDate.Replace(StringResolver.ResolveString(-1195688008), string.Empty).Replace(StringResolver.ResolveString(-1195687994), string.Empty).Replace(StringResolver.ResolveString(-1195688034), string.Empty) +
                        StringResolver.ResolveString(-1195682301) + FormatContextPeriod(sLabel, sd) + StringResolver.ResolveString(-1195697387);

                        if (this.errorTable.Select(StringResolver.ResolveString(-1195669981) + SqlEscaper.Escape(sv.Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195678522))) + StringResolver.ResolveString(-1195660679) +
                        SqlEscaper.Escape(sEan) + StringResolver.ResolveString(-1195674986)).Length <= 0)
                        {
                            // This variant also passes the raw from and to dates in the detail
                            // array.
                            this.errorTable = AddError(sv, sEan, 10, sv.Replace(':', '_'), string.Empty, InstanceValidator.ValidationRule.DimensionsStructure, sd, new string[] { sLabel, sFromDate, string.Empty, sToDate });
                        }
                    }
                }
            }   // for
        }   // if lsMemberId.Count>1
    }   // ReportDuplicates

    /// <summary>
    /// Check mapping
    /// </summary>
    private bool LoadReportHeader()
    {
        XmlNodeList n;
        string sKey = string.Empty;
        // A true return means a required fact or context was missing and an error was logged;
        // false means the header was read fully.
        ReportContext o = new ReportContext();

        // A missing previous instant context is built from periodEnd, with a path and key made
        // from the year before and the year itself (for 2023, "2022" then "2023" between resolved
        // pieces). It is stored in Context and takes the current instant context's key when one
        // exists.
        if (previousInstantContext == null)
        {
            sKey = string.Empty;
            o.SetPeriodKind(ReportFactory.PeriodKind.Instant);
            o.SetInstantDate(ValueConverter.ToDateTime(periodEnd));
            string y = ValueConverter.ToText(periodEnd.Year - 1);
            o.SetContextPath(StringResolver.ResolveString(-1195660738) + y + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(periodEnd.Year));
            sKey = StringResolver.ResolveString(-1195660738) + y + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(periodEnd.Year);
            Context[sKey] = o;
            previousInstantContext = o;
            if (currentInstantContext != null)
                o.SetContextKey(currentInstantContext.GetContextKey());
        }

        // The comparative context for durations is created only when a current duration context
        // exists, using priorPeriodEnd, and always takes that current context's key.
        if (currentDurationContext != null && previousDurationContext == null)
        {
            // Determine if the comparative object does not exist
            o = new ReportContext();
            sKey = string.Empty;
            o.SetPeriodKind(ReportFactory.PeriodKind.Instant);
            o.SetInstantDate(ValueConverter.ToDateTime(priorPeriodEnd));
            string y = ValueConverter.ToText(priorPeriodEnd.Year - 1);
            o.SetContextPath(StringResolver.ResolveString(-1195660738) + y + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(priorPeriodEnd.Year));
            sKey = StringResolver.ResolveString(-1195660738) + y + StringResolver.ResolveString(-1195660755) + ValueConverter.ToText(priorPeriodEnd.Year);
            Context[sKey] = o;
            previousDurationContext = o;
            o.SetContextKey(currentDurationContext.GetContextKey());
        }

        // Every later lookup needs currentInstantContext's path, so its absence ends the method
        // after logging the period range under NoContextFound.
        if (currentInstantContext == null)
        {
            AddError(StringResolver.ResolveString(-1195660783), StringResolver.ResolveString(-1195660791) + periodStart.ToString(StringResolver.ResolveString(-1195665413)) +
            StringResolver.ResolveString(-1195665430) + periodEnd.ToString(StringResolver.ResolveString(-1195665413)) + StringResolver.ResolveString(-1195697387), 0, string.Empty, string.Empty,
            InstanceValidator.ValidationRule.NoContextFound, string.Empty, new string[] { });
            return true;
        }

        //Verslag inhoud coderingen
        n = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195660577) + currentInstantContext.GetContextPath() + StringResolver.ResolveString(-1195666635), namespaceManager);

        // The report code is required; without it the ContentOfReport error is logged and the
        // method stops.
        if (n.Count == 0)
        {
            AddError(StringResolver.ResolveString(-1195660651), StringResolver.ResolveString(-1195660659),
            0, string.Empty, string.Empty, InstanceValidator.ValidationRule.ContentOfReport, string.Empty, new string[] { });
            return true;
        }

        ReportCode = n[0].InnerText;

        // The code is matched lowercase against one resolved value and, on a match, replaced by
        // another resolved value.
        if (ReportCode.ToLower() == StringResolver.ResolveString(-1195660475)) 
        {
            ReportCode = StringResolver.ResolveString(-1195650276);
        }

        n = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195660482) + currentInstantContext.GetContextPath() + StringResolver.ResolveString(-1195666635), namespaceManager);
        // Scope is optional: it stays empty when no node is found and no error is logged.
        ReportScope = String.Empty;

        if (n.Count > 0)
        {
            ReportScope = n[0].InnerText;
        }

        //Verslag soortcodes
        n = instanceDocument.SelectNodes(StringResolver.ResolveString(-1195660292) + currentInstantContext.GetContextPath() + StringResolver.ResolveString(-1195666635), namespaceManager);

        // The report nature is required; its absence logs a NatureOfReport error and stops.
        if (n.Count == 0)
        {
            AddError(StringResolver.ResolveString(-1195660383), StringResolver.ResolveString(-1195660386), 0, string.Empty, string.Empty,
            InstanceValidator.ValidationRule.NatureOfReport, string.Empty, new string[] { });
            return true;
        }

        ReportNature = n[0].InnerText;

        // Matching is case-insensitive against the Standalone enum's text; any other nature, even
        // an unknown one, sets Consolidated.
        if (ReportNature.ToLower() == ValueConverter.ToText(ReportFactory.ConsolidationLevel.Standalone).ToLower() )
        {
            taxonomy.ReportArea = ReportFactory.ConsolidationLevel.Standalone;
        }
        else
        {
            taxonomy.ReportArea = ReportFactory.ConsolidationLevel.Consolidated;
        }

        // Reaching here means code, nature and the needed contexts were all found.
        return false;
    }

    #endregion
}
