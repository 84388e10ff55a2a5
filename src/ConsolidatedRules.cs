/*
 * Decides, for the base taxonomy loader, which elements and data rows go into an export and how
 * some values are typed, labelled and filled in. Each constructor loads a rules table, which
 * GetSupplementaryTable returns and AcceptsFile searches before it falls back to per-area code
 * lists. ExportReport records the report kind and the filter switch, and may load a keyed filter
 * table, before it hands off to the base export. IsRowSkipped reads that state row by row,
 * together with the keys of rows already rendered and the code checks. OnPeriodEvaluated writes
 * per-period values from a source row, a company row or the period dates.
 */
using System;
using System.Data;
using System.Windows.Forms;

public sealed class ConsolidatedRules : TaxonomyLoader
{
    /// <summary>
    /// Set to null at the start of every ExportReport call and loaded there only when filtering is
    /// requested; IsRowSkipped looks rows up in it only while useFilter is true.
    /// </summary>
    DataTable filterTable;
    /// <summary>
    /// Loaded once by whichever constructor runs and not reloaded afterwards; AcceptsFile selects
    /// from it on every call.
    /// </summary>
    DataTable rulesTable;
    /// <summary>
    /// Copy of the last filterElements argument to ExportReport; it is false until that method has
    /// run.
    /// </summary>
    bool useFilter;

	#region Constructor
	/// <summary>
	/// Both constructors run the same rules query; this one leaves the base name to the base
	/// default constructor.
	/// </summary>
	public ConsolidatedRules()
	{
		rulesTable = null;
		IDataGateway gateway = DataAccessFactory.Create(true);
		string str = StringResolver.ResolveString(-1195779893);
		rulesTable = gateway.QueryDataTable(str);
	}

    /// <summary>
    /// The name goes to the base constructor; the rest matches the parameterless constructor.
    /// </summary>
    public ConsolidatedRules(string name) : base(name) 
	{
		rulesTable = null;
		IDataGateway gateway = DataAccessFactory.Create(true);
		string str = StringResolver.ResolveString(-1195779893);
		rulesTable = gateway.QueryDataTable(str);
	} 
	#endregion

	#region Overriden Functions

    public override DataTable GetSupplementaryTable()
    {
        return rulesTable;
    }
    
    /// <summary>
    /// Returns false as soon as a matching rules row carries the marker value, in the Consolidated
    /// area, or outside it when includeOptional is false. Otherwise the area's lists decide in a
    /// fixed order: included elements give true, optional elements give includeOptional, excluded
    /// groups give false, and optional groups give false only without includeOptional. Anything
    /// unlisted is accepted. Elements are checked before groups, so an included element passes even
    /// if its group is excluded. An optional element in an excluded group is still accepted when
    /// includeOptional is true.
    /// </summary>
    public override bool AcceptsFile(string elementName, string groupName, bool includeOptional)
    {
        // The element name gets two replacements and is escaped, then wrapped in a fixed prefix
        // and suffix to form a DataTable.Select filter. IsRowSkipped applies the same two
        // replacements before its filterTable lookup.
        foreach (DataRow row in rulesTable.Select(StringResolver.ResolveString(-1195687958) + SqlEscaper.Escape(elementName.Replace(StringResolver.ResolveString(-1195687994), StringResolver.ResolveString(-1195688011)).Replace(StringResolver.ResolveString(-1195688008), StringResolver.ResolveString(-1195688023))) + StringResolver.ResolveString(-1195674986)))
        {
            // Both sides are lowercased, so the marker matches in any case. A matching row without
            // the marker decides nothing, and the loop moves on.
            if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195666182)]).ToLower() == StringResolver.ResolveString(-1195742493).ToLower())
            {
                if (ReportArea == ReportFactory.ConsolidationLevel.Consolidated)
                {
                    return false;
                }
                else
                {
                    if (includeOptional == false)
                    {
                        return false;
                    }
                }
            }
        }
        if (this.ReportArea == ReportFactory.ConsolidationLevel.Consolidated)
        {
            if (Array.IndexOf(CodeLists.ConsolidatedIncludedElements, elementName) >= 0) 
                return true;
            if (Array.IndexOf(CodeLists.ConsolidatedOptionalElements, elementName) >= 0)
            {
                if (includeOptional == true)
                    return true;
                else
                    return false;
            }
            if (Array.IndexOf(CodeLists.ConsolidatedExcludedGroups, groupName) >= 0) 
                return false;
            // An optional group with includeOptional true falls through to the final true.
            if (Array.IndexOf(CodeLists.ConsolidatedOptionalGroups, groupName) >= 0)
            {
                if (includeOptional == false)
                    return false;
            }
        }
        else if (this.ReportArea == ReportFactory.ConsolidationLevel.Standalone)
        {
            if (Array.IndexOf(CodeLists.StandaloneIncludedElements, elementName) >= 0) 
                return true;
            if (Array.IndexOf(CodeLists.StandaloneOptionalElements, elementName) >= 0)
            {
                if (includeOptional == true)
                    return true;
                else
                    return false;
            }
            if (Array.IndexOf(CodeLists.StandaloneExcludedGroups, groupName) >= 0) 
                return false;
            if (Array.IndexOf(CodeLists.StandaloneOptionalGroups, groupName) >= 0)
            {
                if (includeOptional == false)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The incoming type name is lowercased and compared with fixed names. Three of those names
    /// share one result, and any other name returns defaultType unchanged.
    /// </summary>
    public override string MapTypeName(string typeName, string defaultType)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195642063))
            return StringResolver.ResolveString(-1195689291);
        else if (typeName == StringResolver.ResolveString(-1195641936))
            return StringResolver.ResolveString(-1195718465);
        else if (typeName == StringResolver.ResolveString(-1195642068) || typeName == StringResolver.ResolveString(-1195642086) || typeName == StringResolver.ResolveString(-1195641875))
            return StringResolver.ResolveString(-1195689288);
        return defaultType;
    }

    /// <summary>
    /// Returns 100 for exactly the names that MapTypeName maps in its second and third branches.
    /// The name in its first branch keeps defaultScale, as does any unmatched name.
    /// </summary>
    public override int ResolveDecimals(string typeName, int defaultScale)
    {
        typeName = typeName.ToLower();
        if (typeName == StringResolver.ResolveString(-1195641936))
            return 100;
        else if (typeName == StringResolver.ResolveString(-1195642068) || typeName == StringResolver.ResolveString(-1195642086) || typeName == StringResolver.ResolveString(-1195641875))
            return 100;
        return defaultScale;
    }

    public override bool ExportReport(bool validate, DataTable dataTable, DataTable contextTable, DataTable unitTable, DataTable elementTable, DataTable periodTable, string outputPath, string templatePath, ReportFactory.ReportType reportType, bool filterElements, string companyId, out string errorMessage)
    {
        // Cleared on every call, so a table from an earlier filtered export is never reused by an
        // unfiltered one.
        filterTable = null;
        this.ReportKind = reportType;
        useFilter = filterElements;
        if (filterElements)
        {
            IDataGateway gateway = DataAccessFactory.Create(true);
            string str = StringResolver.ResolveString(-1195779958);
            filterTable = gateway.QueryDataTable(str);
            // DataRowCollection.Find, used in IsRowSkipped, needs a primary key, and this
            // assignment throws if the key column holds duplicate or null values.
            filterTable.PrimaryKey = new DataColumn[] { filterTable.Columns[StringResolver.ResolveString(-1195718145)] };
        }
        // All arguments, including the out error message, pass unchanged to the base export.
        return base.ExportReport(validate, dataTable, contextTable, unitTable, elementTable, periodTable, outputPath, templatePath, reportType, filterElements, companyId, out errorMessage);
    }
    #endregion
    #region Virtual Methods


    /// <summary>
    /// Returns the base resolver unchanged.
    /// </summary>
    protected override LocalSchemaResolver CreateResolver()
    {
        return base.CreateResolver();
    }
    #endregion
    #region Protected Methods

    /// <summary>
    /// True means the row is left out for this period. Checks run in order and the first decisive
    /// one wins. Value and flag columns are named by a fixed prefix followed by the period id, so a
    /// period id of "P1" reads the columns prefix+"P1". A row whose flag is false survives only
    /// through the filter branch's code exceptions or the single element kept at PeriodEnd;
    /// otherwise the check near the end skips it.
    /// </summary>
    protected override bool IsRowSkipped(DataRow row, string period, bool strict)
    {
        // With inline format or comparative output, the one fixed period is skipped for every row.
        if ((UseInlineFormat || IsComparative))
        {
            if ((period == StringResolver.ResolveString(-1195688296)))
            {
                return true;
            }
        }
        // Reached for that period only when neither UseInlineFormat nor IsComparative is set; four
        // element names are dropped there.
        if ((period == StringResolver.ResolveString(-1195688296)))
        {
            if ((ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195718167).ToLower()) || (ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195718196).ToLower()) || (ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195718225).ToLower()) || ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195718271).ToLower())
            {
                return true;
            }
        }
        // On a BalanceSheet these two elements are skipped when their value for the period is zero
        // or negative, for example 0 or -250.
        if ((ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195696121).ToLower() || ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195695891).ToLower()))
        {
            if (this.ReportKind == ReportFactory.ReportType.BalanceSheet)
            {
                if (ValueConverter.ToDouble(row[StringResolver.ResolveString(-1195702538) + period]) <= 0)
                {
                    return true;
                }
            }
        }
        // The filter branch applies only to unflagged rows while filtering is on. It also needs a
        // kind other than the marker, a key not yet rendered, and an element name present in
        // filterTable.
        if ((!ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + period]) && this.useFilter))
        {
            if ((((ValueConverter.ToText(row[StringResolver.ResolveString(-1195686015)]).ToLower() != StringResolver.ResolveString(-1195673683).ToLower()) && !this.HasRenderedKey(row, period)) && filterTable.Rows.Find(ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).Replace(StringResolver.ResolveString(-1195687994), StringResolver.ResolveString(-1195688011)).Replace(StringResolver.ResolveString(-1195688008), StringResolver.ResolveString(-1195688023))) != null))
            {
                if ((period == StringResolver.ResolveString(-1195688296)))
                {
                    return true;
                }
                // Returning false keeps the row at once and skips every later check. That happens
                // for a PL row with a standard code, or a BalanceSheet row with an excluded code.
                if (ReportKind == ReportFactory.ReportType.PL)
                {
                    if ((IsStandardCode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)]))))
                    {
                        return false;
                    }
                }
                if (this.ReportKind == ReportFactory.ReportType.BalanceSheet)
                {
                    if ((IsCodeExcluded(ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)]))))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        // This element is compared without lowercasing. It is kept at PeriodEnd whatever its flag
        // or values.
        if ((ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195717025) && period == this.PeriodEnd))
            return false;
        // A flagged row whose main and secondary value columns are both blank has nothing to
        // write.
        if ((ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + period]) && (ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195702538) + period]) && ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195702569) + period]))))
        {
            return true;
        }
        if ((!ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + period]) || this.HasRenderedKey(row, period)))
        {
            return true;
        }
        // Rows of the marker kind are skipped even when flagged; they also never enter the filter
        // branch above.
        if ((ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + period]) && ValueConverter.ToText(row[StringResolver.ResolveString(-1195686015)]).ToLower() == StringResolver.ResolveString(-1195673683).ToLower()))
        {
            return true;
        }
        if (this.ReportKind == ReportFactory.ReportType.PL)
        {
            // A PL row is kept only when its code is standard and its lowercased element is not in
            // ProfitLossElements.
            if (!IsStandardCode(ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)])) || Array.IndexOf(CodeLists.ProfitLossElements, ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower()) > -1)
            {
                return true;
            }
        }
        if(this.ReportKind == ReportFactory.ReportType.BalanceSheet)
        {
            // A BalanceSheet row is kept only when IsCodeExcluded is true for its code and its
            // element is not in BalanceSheetElements.
            if (!IsCodeExcluded(ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)])) || Array.IndexOf(CodeLists.BalanceSheetElements, ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower()) > -1)
            {
                return true;
            }
        }
        // Other report kinds that pass every earlier check are kept.
        return false;


    }

    /// <summary>
    /// False for any row whose code column matches neither of two fixed values. For those two, true
    /// only when no column whose name contains the value prefix holds a number above zero. For
    /// example, values 0 and -5 give true, and a single 3 gives false.
    /// </summary>
    private bool HasNoPositiveValues(DataRow row)
    {
        if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)]) != StringResolver.ResolveString(-1195700551) && ValueConverter.ToText(row[StringResolver.ResolveString(-1195703925)]) != StringResolver.ResolveString(-1195764317))
        {
            return false;
        }
        bool flag = true;
        DataTable table = row.Table;
        for (int i = 0; i < table.Columns.Count; i++)
        {
            if (table.Columns[i].ColumnName.Contains(StringResolver.ResolveString(-1195702538)) && ValueConverter.ToDouble(row[i]) > 0)
            {
                flag = false;
            }
        }
        return flag;
    }

    /// <summary>
    /// True for the fixed period or an already rendered key. Otherwise it finds two reference rows
    /// in the same table and checks both for positive value columns; columns ending in a fixed
    /// suffix are ignored. When both reference rows have a positive value, it returns true.
    /// Otherwise it returns true on the first flag column that is false in both the current row and
    /// its chosen reference row, and false if there is none.
    /// </summary>
    private bool HasMatchingTotals(DataRow currentRow, string period)
    {
        if (period == StringResolver.ResolveString(-1195688296))
        {
            return true;
        }
        if (this.HasRenderedKey(currentRow, period))
        {
            return true;
        }
        DataTable table = currentRow.Table;
        DataRow row = null;
        DataRow row2 = null;
        DataRow row3 = null;
        row3 = this.FindFirstRow(table, StringResolver.ResolveString(-1195716881));
        row2 = this.FindFirstRow(table, StringResolver.ResolveString(-1195716856));

        // The current element picks which reference row the flag comparison in the second loop
        // uses.
        if (ValueConverter.ToText(currentRow[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195717591).ToLower())
        {
            row = row3;
        }
        else if (ValueConverter.ToText(currentRow[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195717622).ToLower())
        {
            row = row2;
        }
        bool flag = false;
        bool flag2 = false;
        for (int i = 0; i < table.Columns.Count; i++)
        {
            if (currentRow.Table.Columns[i].ColumnName.StartsWith(StringResolver.ResolveString(-1195702538)) && !currentRow.Table.Columns[i].ColumnName.EndsWith(StringResolver.ResolveString(-1195717397)))
            {
                if (ValueConverter.ToDouble(row2[table.Columns[i].ColumnName]) > 0)
                {
                    flag = true;
                }
                if (ValueConverter.ToDouble(row3[table.Columns[i].ColumnName]) > 0)
                {
                    flag2 = true;
                }
            }
        }
        if (flag2)
        {
            if (flag)
            {
                return true;
            }
        }
        for (int j = 0; j < table.Columns.Count; j++)
        {
            if (table.Columns[j].ColumnName.StartsWith(StringResolver.ResolveString(-1195702602)) && !table.Columns[j].ColumnName.EndsWith(StringResolver.ResolveString(-1195717397)) && (!ValueConverter.ToBoolean(row[table.Columns[j].ColumnName]) && !ValueConverter.ToBoolean(currentRow[table.Columns[j].ColumnName])))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// False only for rows of one of two fixed types that have at least one value-prefix column
    /// above zero. Every other case returns true, including the fixed period and rows already
    /// rendered. The scan stops at the first positive value.
    /// </summary>
    private bool HasNoValueForType(DataRow row, string period)
    {
        if (period == StringResolver.ResolveString(-1195688296))
        {
            return true;
        }
        if (this.HasRenderedKey(row, period))
        {
            return true;
        }
        if(ValueConverter.ToText(row[StringResolver.ResolveString(-1195675164)]) == StringResolver.ResolveString(-1195691844) || ValueConverter.ToText(row[StringResolver.ResolveString(-1195675164)]) == StringResolver.ResolveString(-1195691755))
        {
            bool pOffset = false;
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                if (row.Table.Columns[i].ColumnName.StartsWith(StringResolver.ResolveString(-1195702538)) && ValueConverter.ToDouble(row[row.Table.Columns[i].ColumnName]) > 0)
                {
                    pOffset = true;
                    break;
                }
            }
            return !pOffset;
        }
        return true;
    }

    /// <summary>
    /// The lookup key joins the row's key column, its element and the period with a fixed
    /// separator. Rows of the marker kind always use the fixed period, so they share one key across
    /// all periods, and rendering one period counts for all of them.
    /// </summary>
    protected override bool HasRenderedKey(DataRow row, string period)
    {
        if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195686015)]).ToLower() == StringResolver.ResolveString(-1195673683).ToLower())
        {
            period = StringResolver.ResolveString(-1195688296);
        }
        return this.ProcessedKeys.ContainsKey(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)]) + StringResolver.ResolveString(-1195682220) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682220) + period);
    }

    /// <summary>
    /// True when the code is not standard, or when it is in the special list. One code appears in
    /// both lists, so it counts as excluded although it is standard.
    /// </summary>
    public bool IsCodeExcluded(string code)
    {
        code = code.ToLower();
        if (!IsStandardCode(code) || this.IsSpecialCode(code))
            return true;
        return false ;
    }


    /// <summary>
    /// Case-insensitive membership test, because both the code and every listed value are
    /// lowercased.
    /// </summary>
    public bool IsStandardCode(string code)
    {
        code = code.ToLower();
        if (code == StringResolver.ResolveString(-1195691631).ToLower() || code == StringResolver.ResolveString(-1195690440).ToLower() || code == StringResolver.ResolveString(-1195779820).ToLower() || code == StringResolver.ResolveString(-1195779631).ToLower() || code == StringResolver.ResolveString(-1195779687).ToLower() || code == StringResolver.ResolveString(-1195778508).ToLower() || code == StringResolver.ResolveString(-1195778322).ToLower() || code == StringResolver.ResolveString(-1195728322).ToLower() || code == StringResolver.ResolveString(-1195778427).ToLower() || code == StringResolver.ResolveString(-1195728831).ToLower())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Case-insensitive membership test, in the same way as IsStandardCode.
    /// </summary>
    public bool IsSpecialCode(string code)
    {
        code = code.ToLower();
        if (code == StringResolver.ResolveString(-1195728831).ToLower() || code == StringResolver.ResolveString(-1195778229).ToLower() || code == StringResolver.ResolveString(-1195778091).ToLower() || code == StringResolver.ResolveString(-1195778956).ToLower() || code == StringResolver.ResolveString(-1195779029).ToLower() || code == StringResolver.ResolveString(-1195728247).ToLower() || code == StringResolver.ResolveString(-1195778879).ToLower() || code == StringResolver.ResolveString(-1195778933).ToLower() || code == StringResolver.ResolveString(-1195778755).ToLower() || code == StringResolver.ResolveString(-1195778563).ToLower() || code == StringResolver.ResolveString(-1195778649).ToLower() || code == StringResolver.ResolveString(-1195785642).ToLower() || code == StringResolver.ResolveString(-1195785704).ToLower() || code == StringResolver.ResolveString(-1195785524).ToLower() || code == StringResolver.ResolveString(-1195785352).ToLower() || code == StringResolver.ResolveString(-1195785450).ToLower() || code == StringResolver.ResolveString(-1195785291).ToLower())
        {
            return true;
        }
        return false;
    }

    protected override string GetRowKey(DataRow row, string period)
    {
        // Each occurrence of a fixed marker in the row's key is replaced by the period, wrapped in
        // fixed text, so each period gets its own key. A key without the marker comes back
        // unchanged and is the same for every period.
        return ValueConverter.ToText(row[StringResolver.ResolveString(-1195702661)]).Replace(StringResolver.ResolveString(-1195682236), StringResolver.ResolveString(-1195682301) + period + StringResolver.ResolveString(-1195711109));
    }

    /// <summary>
    /// One element gets fixed text for BalanceSheet and PL reports; for other kinds it falls
    /// through to the plain value. For other elements, the element's type decides the text.
    /// Yes-flag types give the lowercased value. Integer and percent types divide by 100 and round
    /// to four places, so 1250 becomes 12.5. Token types read the secondary value column instead.
    /// </summary>
    protected override string SelectLabel(DataRow row, DataRow element, string period)
    {
        if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195717025))
        {
            if (this.ReportKind == ReportFactory.ReportType.BalanceSheet)
            {
                return StringResolver.ResolveString(-1195763173);
            }
            if (this.ReportKind == ReportFactory.ReportType.PL)
            {
                return StringResolver.ResolveString(-1195786113);
            }
        }
        else
        {
            if (TaxonomyLoader.IsYesFlag(ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)])))
            {
                return ValueConverter.ToText(row[StringResolver.ResolveString(-1195702538) + period]).ToLower();
            }
            if (TaxonomyLoader.IsIntegerType(ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)])) || TaxonomyLoader.IsPercentType(ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)])))
            {
                return decimal.Round(ValueConverter.ToDecimal(row[StringResolver.ResolveString(-1195702538) + period]) / 100, 4).ToString();
            }
            if (TaxonomyLoader.IsTokenType(ValueConverter.ToText(element[StringResolver.ResolveString(-1195674004)])))
            {
                return ValueConverter.ToText(row[StringResolver.ResolveString(-1195702569) + period]);
            }
        }
        return ValueConverter.ToText(row[StringResolver.ResolveString(-1195702538) + period]);
    }

    protected override string FormatFactValue(DataRow row, DataRow element, string period, string value)
    {
        // When support is enabled, one element's value is replaced by fixed text; every other
        // value passes through unchanged.
        if (AppConfig.IsSupportEnabled == true && ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower() == StringResolver.ResolveString(-1195646399).ToLower())
        {
            return StringResolver.ResolveString(-1195646405);
        }
        return value;
    }

    /// <summary>
    /// Acts only on rows of one fixed type and writes that row's value column for the period. Most
    /// elements are written only when the period is PeriodEnd and the source or company field is
    /// not empty. An empty field leaves the row as it was. The date-range element and the end-date
    /// element are written for every period. Each write returns at once.
    /// </summary>
    public override void OnPeriodEvaluated(DataRow row, DataRow source, DataRow company, string period, DateTime startDate, DateTime endDate, ReportFactory.ConsolidationLevel level)
    {
        string str = ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]).ToLower();
        if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195675164)]).ToLower() == StringResolver.ResolveString(-1195729310).ToLower())
        {
            if (str == StringResolver.ResolveString(-1195646399).ToLower() && period == this.PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(source[StringResolver.ResolveString(-1195683374)]))
                {
                    row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(source[StringResolver.ResolveString(-1195683374)]);
                    return;
                }
            }
            else if ((str == StringResolver.ResolveString(-1195673797).ToLower() && period == this.PeriodEnd))
            {
                if(!ValueConverter.IsEmpty(source[StringResolver.ResolveString(-1195704107)]))
                {
                    row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(source[StringResolver.ResolveString(-1195704107)]);
                    return;
                }
            }
            else if (str == StringResolver.ResolveString(-1195711005).ToLower() && period == this.PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(source[StringResolver.ResolveString(-1195711052)]))
                {
                    row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(source[StringResolver.ResolveString(-1195711052)]);
                    return;
                }
            }
            else if (str == StringResolver.ResolveString(-1195672575).ToLower() && period == this.PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(source[StringResolver.ResolveString(-1195709846)]) && period == this.PeriodEnd)
                {
                    row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(source[StringResolver.ResolveString(-1195709846)]);
                    return;
                }
            }
            else if (str == StringResolver.ResolveString(-1195709864).ToLower() && period == this.PeriodEnd)
            {
                if (!ValueConverter.IsEmpty(source[StringResolver.ResolveString(-1195709891)]))
                {
                    row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(source[StringResolver.ResolveString(-1195709891)]);
                    return;
                }
            }
            else
            {
                if (str == StringResolver.ResolveString(-1195709912).ToLower())
                {
                    // The start and end dates use the same format and are joined by a fixed
                    // separator.
                    row[StringResolver.ResolveString(-1195702538) + period] = startDate.ToString(StringResolver.ResolveString(-1195675018)) + StringResolver.ResolveString(-1195702421) + endDate.ToString(StringResolver.ResolveString(-1195675018));
                    return;
                }
                if (str == StringResolver.ResolveString(-1195709703).ToLower())
                {
                    // The company field only gates the write; the written value comes from
                    // startDate.
                    if(!ValueConverter.IsEmpty(company[StringResolver.ResolveString(-1195696650)]))
                    {
                        row[StringResolver.ResolveString(-1195702538) + period] = startDate.ToString(StringResolver.ResolveString(-1195673635));
                        return;
                    }
                }
                else
                {
                    if (str == StringResolver.ResolveString(-1195709803).ToLower())
                    {
                        row[StringResolver.ResolveString(-1195702538) + period] = endDate.ToString(StringResolver.ResolveString(-1195673635));
                        return;
                    }
                    if (str == StringResolver.ResolveString(-1195709627).ToLower() && period == this.PeriodEnd)
                    {
                        // The enum name is written, either "Standalone" or "Consolidated".
                        row[StringResolver.ResolveString(-1195702538) + period] = level.ToString();
                        return;
                    }
                    if (str == StringResolver.ResolveString(-1195709676).ToLower() && period == this.PeriodEnd)
                    {
                        row[StringResolver.ResolveString(-1195702538) + period] = StringResolver.ResolveString(-1195671521);
                        return;
                    }
                    if (str == StringResolver.ResolveString(-1195709502).ToLower() && period == this.PeriodEnd)
                    {
                        if(!ValueConverter.IsEmpty(company[StringResolver.ResolveString(-1195703162)]))
                        {
                            row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(company[StringResolver.ResolveString(-1195703162)]);
                            return;
                        }
                    }
                    else if (str == StringResolver.ResolveString(-1195710357).ToLower() && period == this.PeriodEnd)
                    {
                        if(!ValueConverter.IsEmpty(company[StringResolver.ResolveString(-1195710392)]))
                        {
                            row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(company[StringResolver.ResolveString(-1195710392)]);
                            return;
                        }
                    }
                    else if (str == StringResolver.ResolveString(-1195710407).ToLower() && period == this.PeriodEnd)
                    {
                        if(!ValueConverter.IsEmpty(company[StringResolver.ResolveString(-1195710437)]))
                        {
                            row[StringResolver.ResolveString(-1195702538) + period] = ValueConverter.ToText(company[StringResolver.ResolveString(-1195710437)]);
                            return;
                        }
                    }
                    else if (str == StringResolver.ResolveString(-1195710456).ToLower() && period == this.PeriodEnd
                        && !ValueConverter.IsEmpty(company[StringResolver.ResolveString(-1195710252)]))
                    {
                        row[StringResolver.ResolveString(-1195702538) + period] =
                            ValueConverter.ToText(company[StringResolver.ResolveString(-1195710252)]);
                        return;
                    }
                }
            }
        }
        


    }

	#endregion
}
