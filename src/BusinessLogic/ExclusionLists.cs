// Element ids and groups (role codes) that CostRecordSet accepts only in some reports.
internal static class ExclusionLists
{
    // Elements accepted in the roles of the cost audit report and of the compliance report.
    public static string[] AuditRoleElements = new string[] { };
    public static string[] ComplianceRoleElements = new string[] { };

    // Groups and elements taken only when optional ones are included.
    public static string[] OptionalGroups = new string[] { };
    public static string[] OptionalDetailGroups = new string[] { };
    public static string[] OptionalElements = new string[] { };
    public static string[] OptionalDetailElements = new string[] { };
}
