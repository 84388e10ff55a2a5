using System;
using System.Resources;
using System.Xml.Schema;

/// <summary>
/// A plain holder for one context; every setter stores its argument as given, with no validation
/// and no link between fields.
/// </summary>
public sealed class ReportContext
{
    /// <summary>
    /// Private
    /// </summary>
    private string _contextPath;

    /// <summary>
    /// Private
    /// </summary>
    private ReportFactory.PeriodKind _PeriodType;

    /// <summary>
    /// Private
    /// </summary>
    private DateTime _startDate;

    /// <summary>
    /// Private
    /// </summary>
    private DateTime _endDate;

    /// <summary>
    /// Private
    /// </summary>
    private DateTime _instantDate;

    /// <summary>
    /// Private
    /// </summary>
    private bool _isAmended;

    /// <summary>
    /// Private
    /// </summary>
    private string _contextKey;

    /// <summary>
    /// Private
    /// </summary>
    private string _contextSource;

    /// <summary>
    /// Until set, strings are null, all three dates are DateTime.MinValue, the amended flag is
    /// false and the period kind is the enum's zero value.
    /// </summary>
    public ReportContext()
    {
    }

    /// <summary>
    /// Get the path of the context.
    /// </summary>
    /// <returns>The path of the context.</returns>
    public string GetContextPath()
    {
        return _contextPath;
    }

    /// <summary>
    /// Set the path of the context.
    /// </summary>
    /// <param name="id">The path.</param>
    public void SetContextPath(string id)
    {
        _contextPath = id;
    }

    /// <summary>
    /// Get the PeriodType (Instant or Duration).
    /// </summary>
    /// <returns>The PeriodType (Instant or Duration).</returns>
    public ReportFactory.PeriodKind GetPeriodKind()
    {
        // Nothing here ties the period kind to the dates, so callers must read the start and end
        // dates or the instant date to match it.
        return _PeriodType;
    }

    /// <summary>
    /// Set the PeriodType to parameter periodType.
    /// </summary>
    /// <param name="periodType">Instant or Duration.</param>
    public void SetPeriodKind(ReportFactory.PeriodKind periodType)
    {
        _PeriodType = periodType;
    }

    /// <summary>
    /// Get the StartDate of a Period.
    /// </summary>
    /// <returns>The StartDate of a Period.</returns>
    public DateTime GetStartDate()
    {
        return _startDate;
    }

    /// <summary>
    /// Set the StartDate to the parameter.
    /// </summary>
    /// <param name="startDate">The StartDate.</param>
    public void SetStartDate(DateTime startDate)
    {
        // The start date is not checked against the end date here.
        _startDate = startDate;
    }

    /// <summary>
    /// Get the EndDate of a Period.
    /// </summary>
    /// <returns>The EndDate of a Period.</returns>
    public DateTime GetEndDate()
    {
        return _endDate;
    }

    /// <summary>
    /// Set the EndDate of a Period to the parameter endDate given.
    /// </summary>
    /// <param name="endDate">The EndDate for a Period.</param>
    public void SetEndDate(DateTime endDate)
    {
        // An end date before the start date is stored as given.
        _endDate = endDate;
    }

    /// <summary>
    /// Get the InstantDate.
    /// </summary>
    /// <returns>The instantDate.</returns>
    public DateTime GetInstantDate()
    {
        return _instantDate;
    }

    /// <summary>
    /// Set the instantDate to the given parameter.
    /// </summary>
    /// <param name="instantDate">The instantDate.</param>
    public void SetInstantDate(DateTime instantDate)
    {
        // Stored apart from the start and end dates; setting one never clears the others.
        _instantDate = instantDate;
    }

    /// <summary>
    /// Get the amended flag.
    /// </summary>
    /// <returns>The amended flag.</returns>
    public bool GetIsAmended()
    {
        return _isAmended;
    }


    /// <summary>
    /// Set the amended flag to the parameter marked.
    /// </summary>
    /// <param name="marked">The amended flag.</param>
    public void SetIsAmended(bool marked)
    {
        _isAmended = marked;
    }

    /// <summary>
    /// Get the key of the context.
    /// </summary>
    /// <returns>The key of the context.</returns>
    public string GetContextKey()
    {
        return _contextKey;
    }

    /// <summary>
    /// Set the key of the context.
    /// </summary>
    /// <param name="filingIndicator">The key of the context.</param>
    public void SetContextKey(string filingIndicator)
    {
        // Null and empty keys are accepted and returned unchanged.
        _contextKey = filingIndicator;
    }

    /// <summary>
    /// Get the source of the context.
    /// </summary>
    /// <returns>The source of the context.</returns>
    public string GetContextSource()
    {
        return _contextSource;
    }

    /// <summary>
    /// Set the source of the context.
    /// </summary>
    /// <param name="entityId">The source of the context.</param>
    public void SetContextSource(string entityId)
    {
        _contextSource = entityId;

    }



}
