/*
 * Tailors taxonomy report generation for cost audit and cost compliance filings on top of
 * TaxonomyLoader. Each instance loads a mapping table from the database when it is constructed and
 * exposes it as the supplementary table. LoadTaxonomy appends one extra fact record and keeps its
 * row number, which BuildRelations later uses to re-link a relation row. ExportReport records the
 * report kind and, for the audit module, loads a keyed label table before delegating to the base
 * export. The per-row overrides then use that state: IsRowSkipped filters rows, while
 * CreateRowFromSource, OnPeriodEvaluated, SelectLabel and FormatFactValue shape the values of the
 * rows that are kept.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

#endregion

/// <summary>
/// Both static code lists and AcceptsFile compare element identifiers after lower-casing or exact
/// matching, so the casing of the resolved constants decides whether a match can ever occur.
/// </summary>
public sealed class CostRecordSet : TaxonomyLoader
{
    #region Variables and Constants

    /// <summary>
    /// Only loaded by ExportReport when isAuditModule is true, and reset to null at the start of
    /// every export; it gets a single-column primary key so that Rows.Find can look rows up by
    /// element.
    /// </summary>
    private DataTable _dtLabels;
    /// <summary>
    /// Queried once in each constructor and returned as-is by GetSupplementaryTable; the same table
    /// instance is handed to every caller.
    /// </summary>
    private DataTable _dtMapping;

    /// <summary>
    /// Copied from the isAuditModule argument of the latest ExportReport; IsRowSkipped only reaches
    /// the label table lookup while this is true, which is also the only case in which _dtLabels
    /// was loaded.
    /// </summary>
    private bool checkForUnLabelledRows;
    /// <summary>
    /// Row number of the fact record that LoadTaxonomy adds; it stays 0 until LoadTaxonomy has run
    /// on this instance.
    /// </summary>
    private int isDefaultRowNo;

    #endregion

    #region Constructors
    /// <summary>
    /// Opens a data access object and fills the mapping table with a fixed query; any query failure
    /// propagates out of the constructor.
    /// </summary>
    public CostRecordSet()
    {
        _dtMapping = null;
        var db = DataAccessFactory.Create(true);
        var sQuery = StringResolver.ResolveString(-1195710288);
        _dtMapping = db.QueryDataTable(sQuery);
    }

    /// <summary>
    /// Same mapping-table load as the parameterless constructor, with the file number passed on to
    /// the base loader first.
    /// </summary>
    public CostRecordSet(string fileNumber) : base(fileNumber)
    {
        _dtMapping = null;
        var db = DataAccessFactory.Create(true);
        var sQuery = StringResolver.ResolveString(-1195710288);
        _dtMapping = db.QueryDataTable(sQuery);
    }
    #endregion

    #region Methods

    /// <summary>
    /// Lets the base load the taxonomy first, then appends one fact record and reads its row-number
    /// column so BuildRelations can find the matching relation row later.
    /// </summary>
    public override void LoadTaxonomy(string iDocumentType)
    {
        base.LoadTaxonomy(iDocumentType);

        var dr = AddFactRecord(StringResolver.ResolveString(-1195710106), StringResolver.ResolveString(-1195652531), StringResolver.ResolveString(-1195710178), 1.99999, string.Empty);
        isDefaultRowNo = ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195690522)]);
    }

    /// <summary>
    /// After the base relations exist, it finds the first fact-index row for a fixed key and builds
    /// a relation key from a prefix plus that row's integer column. It then looks that relation row
    /// up, removes the relation row whose primary key equals isDefaultRowNo, and writes
    /// isDefaultRowNo into a column of the found row. Any exception from these steps is caught and
    /// ignored, so the base relations remain as far as the steps got.
    /// </summary>
    public override void BuildRelations(bool isTxtFile)
    {
        base.BuildRelations(isTxtFile);

        try
        {
            var dr = FindFirstRow(FactIndexTable, StringResolver.ResolveString(-1195710075));
            // string.Concat turns the integer into text, so a value of 7 yields the resolved
            // prefix followed by "7".
            var stRows = string.Concat(StringResolver.ResolveString(-1195645607), ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195690631)]));
            var drStc = FindFirstRow(RelationTable, stRows);
            // Rows.Find needs RelationTable to have a primary key; the key looked up is the row
            // number saved in LoadTaxonomy.
            var drRows = RelationTable.Rows.Find(isDefaultRowNo);
            RelationTable.Rows.Remove(drRows);
            drStc[StringResolver.ResolveString(-1195702747)] = isDefaultRowNo;
        }
        catch
        {

        }
    }

    public override DataTable GetSupplementaryTable()
    {
        return _dtMapping;
    }

    /// <summary>
    /// Decides whether an element in a given dimension is included; isAuthority is true when the
    /// caller's context is the period end. The checks run in order and the first hit wins: a
    /// dimension containing either role substring, with the element in the matching role list, is
    /// accepted outright, ahead of every optional-group rule. For example, an element in
    /// OptionalElements returns true with isAuthority true and false otherwise, while an element in
    /// no list is accepted.
    /// </summary>
    public override bool AcceptsFile(string iFilenumber, string iDimension, bool isAuthority)
    {
        _dtMapping.Select(StringResolver.ResolveString(-1195687958) + SqlEscaper.Escape(iFilenumber.Replace(StringResolver.ResolveString(-1195687994), StringResolver.ResolveString(-1195688011)).Replace(StringResolver.ResolveString(-1195688008), StringResolver.ResolveString(-1195688023)).Replace(StringResolver.ResolveString(-1195665586), StringResolver.ResolveString(-1195665601))) + StringResolver.ResolveString(-1195674986));

        // iDimension is lower-cased before the substring test, but the group lists below use
        // Array.IndexOf, which matches the exact, case-sensitive text.
        if ((iDimension.ToLower().Contains(StringResolver.ResolveString(-1195708700)))
            && (Array.IndexOf(ExclusionLists.AuditRoleElements, iFilenumber) >= 0))
        {
            return true;
        }
        if ((iDimension.ToLower().Contains(StringResolver.ResolveString(-1195708719)))
            && (Array.IndexOf(ExclusionLists.ComplianceRoleElements, iFilenumber) >= 0))
        {
            return true;
        }

        // Optional groups and optional detail groups exclude the whole dimension, unless the
        // context is the period end.
        if ((Array.IndexOf(ExclusionLists.OptionalGroups, iDimension) >= 0) && !isAuthority)
        {
            return false;
        }

        if ((Array.IndexOf(ExclusionLists.OptionalDetailGroups, iDimension) >= 0) && !isAuthority)
        {
            return false;
        }

        // For listed optional elements the result is simply isAuthority.
        if ((Array.IndexOf(ExclusionLists.OptionalElements, iFilenumber) >= 0))
        {
            if (isAuthority)
            {
                return true;
            }

            return false;
        }
        if ((Array.IndexOf(ExclusionLists.OptionalDetailElements, iFilenumber) >= 0))
        {
            if (isAuthority)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Overrides the period type for a few elements and otherwise returns iPeriodType unchanged.
    /// The element is lower-cased first. One element gets its own type name, another gets a second
    /// one, and four elements share a third.
    /// </summary>
    public override string MapTypeName(string iFilenumber, string iPeriodType)
    {
        iFilenumber = iFilenumber.ToLower();

        if (iFilenumber == StringResolver.ResolveString(-1195642063))
        {
            return StringResolver.ResolveString(-1195689291);
        }
        if (iFilenumber == StringResolver.ResolveString(-1195641936))
        {
            return StringResolver.ResolveString(-1195718465);
        }
        if ((iFilenumber == StringResolver.ResolveString(-1195642068)) || (iFilenumber == StringResolver.ResolveString(-1195642086)) || (iFilenumber == StringResolver.ResolveString(-1195641865)) ||
            (iFilenumber == StringResolver.ResolveString(-1195641875)))
        {
            return StringResolver.ResolveString(-1195689288);
        }

        return iPeriodType;
    }

    /// <summary>
    /// Returns 100 for the same five lower-cased elements that get a forced type in MapTypeName,
    /// apart from the first one there; every other element keeps the accounting-policy value passed
    /// in.
    /// </summary>
    public override int ResolveDecimals(string iFilenumber, int iAccountingPolicyNumber)
    {
        iFilenumber = iFilenumber.ToLower();

        if (iFilenumber == StringResolver.ResolveString(-1195641936))
        {
            return 100;
        }

        if ((iFilenumber == StringResolver.ResolveString(-1195642068)) || (iFilenumber == StringResolver.ResolveString(-1195642086)) || (iFilenumber == StringResolver.ResolveString(-1195641865)) || (iFilenumber == StringResolver.ResolveString(-1195641875)))
        {
            return 100;
        }

        return iAccountingPolicyNumber;
    }

    /// <summary>
    /// Prepares per-export state and then calls the base export with every argument unchanged. The
    /// fields are set first because IsRowSkipped and SelectLabel read ReportKind and
    /// checkForUnLabelledRows during the rows' processing.
    /// </summary>
    public override bool ExportReport(bool isFiledWithHMRC, DataTable dtFilingIndicator, DataTable contextDT, DataTable dimensionsDT, DataTable DimensionTypedDT, DataTable dtunits, string iPeriodFromDate, string iPeriodToDate, ReportFactory.ReportType documentType, bool isAuditModule, string iNumberOfRecommendations, out string errorMsg)
    {
        _dtLabels = null;

        ReportKind = documentType;

        checkForUnLabelledRows = isAuditModule;

        if (isAuditModule)
        {
            var jDatabase = DataAccessFactory.Create(true);

            // CostAudit selects the first query fragment; every other report type, CostCompliance
            // included, selects the second.
            string query = StringResolver.ResolveString(-1195708734) + (documentType == ReportFactory.ReportType.CostAudit ? StringResolver.ResolveString(-1195708587) : StringResolver.ResolveString(-1195708576)) + StringResolver.ResolveString(-1195674986);
            _dtLabels = jDatabase.QueryDataTable(query);

            // The primary key makes _dtLabels.Rows.Find in IsRowSkipped a keyed lookup by element;
            // duplicate keys in the query result would make this assignment throw.
            _dtLabels.PrimaryKey = new[] { _dtLabels.Columns[StringResolver.ResolveString(-1195718145)] };
        }

        return base.ExportReport(isFiledWithHMRC, dtFilingIndicator, contextDT, dimensionsDT, DimensionTypedDT, dtunits, iPeriodFromDate, iPeriodToDate, documentType, isAuditModule, iNumberOfRecommendations, out errorMsg);
    }

    protected override LocalSchemaResolver CreateResolver()
    {
        return base.CreateResolver();
    }

    /// <summary>
    /// Merges one answer row into drCurrent for the answer's context and returns that same row,
    /// changed in place. It returns null when the answer has no context number or when drCurrent's
    /// table has no value column for that context. Otherwise it first copies every column whose
    /// name both tables share. It then copies each answer column into the current column named
    /// after it plus a separator and the context number, for example a context of 2 targets names
    /// ending in the separator and 2. Finally it fills the context-specific and shared columns.
    /// </summary>
    protected override DataRow CreateRowFromSource(DataRow drAnswer, DataRow drCurrent)
    {
        var contextNumber = ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195683505)]);

        if ((contextNumber == string.Empty) || !drCurrent.Table.Columns.Contains(StringResolver.ResolveString(-1195702586) + contextNumber))
        {
            return null;
        }

        int j;
        for (j = 0; j < drCurrent.Table.Columns.Count; j++)
        {
            if (drAnswer.Table.Columns.Contains(drCurrent.Table.Columns[j].ColumnName))
            {
                drCurrent[j] = drAnswer[drCurrent.Table.Columns[j].ColumnName];
            }
        }

        int k;
        for (k = 0; k < drAnswer.Table.Columns.Count; k++)
        {
            // Concatenating a DataColumn with a string uses its ToString, which for DataColumn is
            // its column name.
            if (drCurrent.Table.Columns.Contains(drAnswer.Table.Columns[k] + StringResolver.ResolveString(-1195678522) + contextNumber))
            {
                drCurrent[drAnswer.Table.Columns[k] + StringResolver.ResolveString(-1195678522) + contextNumber] = drAnswer[k];
            }
        }

        drCurrent[StringResolver.ResolveString(-1195702586) + contextNumber] = drAnswer[StringResolver.ResolveString(-1195639254)];
        drCurrent[StringResolver.ResolveString(-1195702569) + contextNumber] = drAnswer[StringResolver.ResolveString(-1195686665)];
        // Marks the context as present; IsRowSkipped treats a false flag here as a row to skip.
        drCurrent[StringResolver.ResolveString(-1195702602) + contextNumber] = true;
        drCurrent[StringResolver.ResolveString(-1195702661)] = drAnswer[StringResolver.ResolveString(-1195674667)];
        drCurrent[StringResolver.ResolveString(-1195682996)] = drAnswer[StringResolver.ResolveString(-1195672010)];
        drCurrent[StringResolver.ResolveString(-1195702677)] = drAnswer[StringResolver.ResolveString(-1195675116)];
        // The same source column feeds two target columns, so both stay equal unless the dimension
        // lookup below overwrites one of them.
        drCurrent[StringResolver.ResolveString(-1195703925)] = drAnswer[StringResolver.ResolveString(-1195675116)];

        if (UseInlineFormat)
        {
            // In inline format, two specific elements get their key column rebuilt as the
            // concatenation of two answer values, replacing the value copied above.
            if ((ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195708578))
                || (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195708639)))
            {
                drCurrent[StringResolver.ResolveString(-1195702661)] = (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195675116)]) + ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195674667)]));
            }
        }

        // Looks up a row in drCurrent's own table by the answer's integer key, which requires that
        // table to have a primary key. When no row matches, the two columns keep the values copied
        // earlier.
        var drDimensions = drCurrent.Table.Rows.Find(ValueConverter.ToInteger(drAnswer[StringResolver.ResolveString(-1195682983)]));
        if (drDimensions != null)
        {
            drCurrent[StringResolver.ResolveString(-1195703908)] = drDimensions[StringResolver.ResolveString(-1195703908)];
            drCurrent[StringResolver.ResolveString(-1195674004)] = drDimensions[StringResolver.ResolveString(-1195674004)];
        }

        return drCurrent;
    }


    /// <summary>
    /// Returns true when the answer row must not be emitted for this context. The first rule that
    /// applies decides. Four elements in default dimensions under inline format are always kept,
    /// before any other rule runs. For example, with ReportKind CostAudit, a row that is flagged
    /// for the context, has a value, is not yet rendered and carries a code from IsCostAuditCode is
    /// kept (false). The same row with a code outside that list is skipped.
    /// </summary>
    protected override bool IsRowSkipped(DataRow drAnswer, string iContextNumber, bool isDefaultDimensions)
    {
        if (isDefaultDimensions && UseInlineFormat)
        {
            if (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195666892) || ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195708495) || ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195708523) || ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195709315))
            {
                return false;
            }
        }

        // Inline or comparative output always drops one fixed context.
        if (UseInlineFormat || IsComparative)
        {
            if (iContextNumber == StringResolver.ResolveString(-1195688296))
            {
                return true;
            }
        }

        // The period-end context is passed as isAuthority, so optional groups and elements only
        // survive there.
        if (!AcceptsFile(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195703925)]), iContextNumber == PeriodEnd))
        {
            return true;
        }

        // This branch covers rows without a value flag for the context, only in the audit module,
        // and only for elements present in the label table. The label lookup is last in the &&
        // chain, so it is evaluated only when checkForUnLabelledRows is true and _dtLabels was
        // loaded. It uses the same three replacements as the mapping filter in AcceptsFile. Inside
        // the branch only numeric rows outside the fixed context can survive, and then only when
        // their code matches the current report kind.
        if ((!ValueConverter.ToBoolean(drAnswer[StringResolver.ResolveString(-1195702602) + iContextNumber])) && checkForUnLabelledRows && ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686015)]).ToLower() != StringResolver.ResolveString(-1195673683).ToLower() && !HasRenderedKey(drAnswer, iContextNumber) && _dtLabels.Rows.Find(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]).Replace(StringResolver.ResolveString(-1195687994), StringResolver.ResolveString(-1195688011)).Replace(StringResolver.ResolveString(-1195688008), StringResolver.ResolveString(-1195688023)).Replace(StringResolver.ResolveString(-1195665586), StringResolver.ResolveString(-1195665601))) != null)
        {
            if (!TaxonomyLoader.IsNumericType(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195674004)])))
            {
                return true;
            }

            if (iContextNumber == StringResolver.ResolveString(-1195688296))
            {
                return true;
            }

            if (ReportKind == ReportFactory.ReportType.CostAudit && IsCostAuditCode(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195703925)])))
            {
                return false;
            }

            if (ReportKind == ReportFactory.ReportType.CostCompliance && IsComplianceCode(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195703925)])))
            {
                return false;
            }

            return true;
        }

        // This element is always kept at the period end, ahead of the blank-value and flag rules
        // below.
        if (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195717025) && iContextNumber == PeriodEnd)
        {
            return false;
        }

        // A flagged context with both value columns blank produces nothing, so it is skipped.
        if ((ValueConverter.ToBoolean(drAnswer[StringResolver.ResolveString(-1195702602) + iContextNumber]))
            && (ValueConverter.IsBlank(drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber])) && (ValueConverter.IsBlank(drAnswer[StringResolver.ResolveString(-1195702569) + iContextNumber])))
        {
            return true;
        }

        // Unflagged contexts and keys already emitted are skipped, which prevents the same fact
        // being written twice.
        if (!ValueConverter.ToBoolean(drAnswer[StringResolver.ResolveString(-1195702602) + iContextNumber]) || HasRenderedKey(drAnswer, iContextNumber))
        {
            return true;
        }

        if (ValueConverter.ToBoolean(drAnswer[StringResolver.ResolveString(-1195702602) + iContextNumber]) && ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686015)]).ToLower() == StringResolver.ResolveString(-1195673683).ToLower())
        {
            return true;
        }

        // Rows whose code does not belong to the current report kind are filtered out; other
        // report kinds skip both checks.
        if (ReportKind == ReportFactory.ReportType.CostAudit && !IsCostAuditCode(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195703925)])))
        {
            return true;
        }

        if (ReportKind == ReportFactory.ReportType.CostCompliance && !IsComplianceCode(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195703925)])))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the key from the key column, the element and the context, joined by a separator, and
    /// checks it against ProcessedKeys. Rows whose type column equals the special value have their
    /// context replaced by a fixed one, so they produce a single key across all contexts and are
    /// emitted at most once.
    /// </summary>
    protected override bool HasRenderedKey(DataRow drAnswer, string iContextNumber)
    {
        if (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686015)]).ToLower() == StringResolver.ResolveString(-1195673683).ToLower())
        {
            iContextNumber = StringResolver.ResolveString(-1195688296);
        }

        return ProcessedKeys.ContainsKey(ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195702661)]) + StringResolver.ResolveString(-1195682220) +
                                         ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682220) + iContextNumber);
    }

    /// <summary>
    /// Case-insensitive membership test against seven fixed codes; a null argument throws on
    /// ToLower.
    /// </summary>
    public static bool IsComplianceCode(string iFilenumber)
    {
        iFilenumber = iFilenumber.ToLower();

        if ((iFilenumber == StringResolver.ResolveString(-1195709364).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195709212).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195709295).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195709118).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195708963).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732369).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732450).ToLower())
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Case-insensitive membership test against thirty fixed codes; a null argument throws on
    /// ToLower.
    /// </summary>
    public static bool IsCostAuditCode(string iFilenumber)
    {
        iFilenumber = iFilenumber.ToLower();

        if ((iFilenumber == StringResolver.ResolveString(-1195732282).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732108).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732179).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732033).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195710106).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732881).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732745).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732835).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732698).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195732560).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731398).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731234).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731088).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731198).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731055).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731940).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731809).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731633).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195731491).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730334).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730420).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730269).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730081).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195729930).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730025).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730889).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730729).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730569).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730665).ToLower())
            || (iFilenumber == StringResolver.ResolveString(-1195730465).ToLower()))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Substitutes iAnswer, wrapped in two fixed strings, for each occurrence of a token in the
    /// row's key column; text without the token is returned unchanged.
    /// </summary>
    protected override string GetRowKey(DataRow drAnswer, string iAnswer)
    {
        return ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195702661)]).Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195682301) + iAnswer + StringResolver.ResolveString(-1195711109));
    }

    /// <summary>
    /// Picks the text written for a fact. One element gets fixed text when ReportKind is the enum
    /// default or PL; for other report kinds it falls through to the plain context value. For other
    /// elements the type is read from drCurrent, not from the answer row. Yes-flag types return the
    /// value lower-cased, and token types return the second value column instead of the first.
    /// </summary>
    protected override string SelectLabel(DataRow drAnswer, DataRow drCurrent, string iContextNumber)
    {
        if (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195717025))
        {
            if (ReportKind == default(ReportFactory.ReportType))
            {
                return StringResolver.ResolveString(-1195763173);
            }
            if (ReportKind == ReportFactory.ReportType.PL)
            {
                return StringResolver.ResolveString(-1195730553);
            }
        }
        else
        {
            if (TaxonomyLoader.IsYesFlag(ValueConverter.ToText(drCurrent[StringResolver.ResolveString(-1195674004)])))
            {
                return ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber]).ToLower();
            }
            if (TaxonomyLoader.IsIntegerType(ValueConverter.ToText(drCurrent[StringResolver.ResolveString(-1195674004)])) || TaxonomyLoader.IsPercentType(ValueConverter.ToText(drCurrent[StringResolver.ResolveString(-1195674004)])))
            {
                // Integer and percent types are divided by 100 and rounded to four places, so
                // 12.34567 becomes 0.1235 and 50 becomes 0.5.
                return decimal.Round(ValueConverter.ToDecimal(drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber]) / 100, 4).ToString();
            }
            if (TaxonomyLoader.IsTokenType(ValueConverter.ToText(drCurrent[StringResolver.ResolveString(-1195674004)])))
            {
                return ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195702569) + iContextNumber]);
            }
        }
        return ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber]);
    }

    /// <summary>
    /// When support is enabled, one element is replaced by fixed text; every other answer passes
    /// through unchanged.
    /// </summary>
    protected override string FormatFactValue(DataRow drAnswer, DataRow drCurrent, string iContextNumber, string iAnswer)
    {
        if (AppConfig.IsSupportEnabled && ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195646399).ToLower())
        {
            return StringResolver.ResolveString(-1195646405);
        }

        return iAnswer;
    }

    /// <summary>
    /// Fills the value column of the answer for the context from dimension data or period dates. It
    /// only acts when one column holds one of three values, two of which are also the first entries
    /// of the compliance and cost audit code lists. Each branch returns after writing, so the first
    /// matching element wins. A branch whose element matches but whose inner period-end test fails
    /// falls through to the later checks. Empty source values leave the existing answer untouched.
    /// </summary>
    public override void OnPeriodEvaluated(DataRow drAnswer, DataRow drDim, DataRow drDimTyped, string iContextNumber, DateTime iPeriodFromDate, DateTime iPeriodToDate, ReportFactory.ConsolidationLevel iEntityIdentifierType)
    {
        var questionNumber = ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195686680)]).ToLower();

        if (ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195675164)]).ToLower() == StringResolver.ResolveString(-1195729310).ToLower()
            || ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195675164)]).ToLower() == StringResolver.ResolveString(-1195732282).ToLower()
            || ValueConverter.ToText(drAnswer[StringResolver.ResolveString(-1195675164)]).ToLower() == StringResolver.ResolveString(-1195709364).ToLower())
        {
            if (questionNumber == StringResolver.ResolveString(-1195646399).ToLower()
                || questionNumber == StringResolver.ResolveString(-1195711161).ToLower())
            {
                if (iContextNumber == PeriodEnd)
                {
                    if (ValueConverter.IsEmpty(drDim[StringResolver.ResolveString(-1195683374)]))
                    {
                        return;
                    }

                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDim[StringResolver.ResolveString(-1195683374)]);
                    return;
                }
            }

            if (questionNumber == StringResolver.ResolveString(-1195673797).ToLower() || questionNumber == StringResolver.ResolveString(-1195711173).ToLower())
            {
                if (iContextNumber == PeriodEnd)
                {
                    if (ValueConverter.IsEmpty(drDim[StringResolver.ResolveString(-1195704107)]))
                    {
                        return;
                    }

                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDim[StringResolver.ResolveString(-1195704107)]);
                    return;
                }
            }

            if (questionNumber == StringResolver.ResolveString(-1195711005).ToLower() && iContextNumber == PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(drDim[StringResolver.ResolveString(-1195711052)]))
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDim[StringResolver.ResolveString(-1195711052)]);
                }

                return;
            }

            if (questionNumber == StringResolver.ResolveString(-1195672575).ToLower() || questionNumber == StringResolver.ResolveString(-1195711042).ToLower())
            {
                if (iContextNumber == PeriodEnd)
                {
                    // The second condition can never be true here, because the enclosing check
                    // already requires the period end.
                    if (ValueConverter.IsEmpty(drDim[StringResolver.ResolveString(-1195709846)]) || iContextNumber != PeriodEnd)
                    {
                        return;
                    }

                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDim[StringResolver.ResolveString(-1195709846)]);
                    return;
                }
            }

            if (questionNumber == StringResolver.ResolveString(-1195709864).ToLower() && iContextNumber == PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(drDim[StringResolver.ResolveString(-1195709891)]))
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDim[StringResolver.ResolveString(-1195709891)]);
                }

                return;
            }

            // Applies in every context: both dates are formatted with one format and joined by a
            // separator.
            if (questionNumber == StringResolver.ResolveString(-1195709912).ToLower())
            {
                drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                    iPeriodFromDate.ToString(StringResolver.ResolveString(-1195675018)) + StringResolver.ResolveString(-1195702421) + iPeriodToDate.ToString(StringResolver.ResolveString(-1195675018));
                return;
            }

            // The start date is written only when the typed dimension column has a value, while
            // the end date below is written unconditionally and in any context.
            if (questionNumber == StringResolver.ResolveString(-1195709703).ToLower() || questionNumber == StringResolver.ResolveString(-1195709760).ToLower())
            {
                if (!ValueConverter.IsEmpty(drDimTyped[StringResolver.ResolveString(-1195696650)]))
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        iPeriodFromDate.ToString(StringResolver.ResolveString(-1195673635));
                }

                return;
            }

            if (questionNumber == StringResolver.ResolveString(-1195709803).ToLower() || questionNumber == StringResolver.ResolveString(-1195709582).ToLower())
            {
                drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                    iPeriodToDate.ToString(StringResolver.ResolveString(-1195673635));
                return;
            }

            // Writes the enum member name of the consolidation level as text.
            if (questionNumber == StringResolver.ResolveString(-1195709627).ToLower() && iContextNumber == PeriodEnd)
            {
                drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                    (iEntityIdentifierType).ToString();
                return;
            }

            if (questionNumber == StringResolver.ResolveString(-1195709676).ToLower() || questionNumber == StringResolver.ResolveString(-1195709446).ToLower())
            {
                if (iContextNumber == PeriodEnd)
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        StringResolver.ResolveString(-1195671521);
                    return;
                }
            }

            if (questionNumber == StringResolver.ResolveString(-1195709502).ToLower() || questionNumber == StringResolver.ResolveString(-1195709543).ToLower())
            {
                if (iContextNumber == PeriodEnd)
                {
                    if (ValueConverter.IsEmpty(drDimTyped[StringResolver.ResolveString(-1195703162)]))
                    {
                        return;
                    }

                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDimTyped[StringResolver.ResolveString(-1195703162)]);
                    return;
                }
            }

            // The final three cases use else-if and do not return; nothing follows them, so the
            // method simply ends.
            if (questionNumber == StringResolver.ResolveString(-1195710357).ToLower() && iContextNumber == PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(drDimTyped[StringResolver.ResolveString(-1195710392)]))
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDimTyped[StringResolver.ResolveString(-1195710392)]);
                }
            }
            else if (questionNumber == StringResolver.ResolveString(-1195710407).ToLower() && iContextNumber == PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(drDimTyped[StringResolver.ResolveString(-1195710437)]))
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDimTyped[StringResolver.ResolveString(-1195710437)]);
                }
            }
            else if (questionNumber == StringResolver.ResolveString(-1195710456).ToLower() && iContextNumber == PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(drDimTyped[StringResolver.ResolveString(-1195710252)]))
                {
                    drAnswer[StringResolver.ResolveString(-1195702538) + iContextNumber] =
                        ValueConverter.ToText(drDimTyped[StringResolver.ResolveString(-1195710252)]);
                }
            }
        }
    }
    #endregion
}
