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

    // The levels of a report's dimensional values that a report kept in auditor mode carries into the next
    // period when its company is migrated (Bootstrapper): every category, nothing left out.
    public static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>> GetDefinitions()
    {
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>> levels = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>();
        levels.Add(1, Level(StringResolver.ResolveString(-1195811043)));
        levels.Add(2, Level(StringResolver.ResolveString(-1195810877)));
        levels.Add(3, Level(StringResolver.ResolveString(-1195811738)));
        levels.Add(4, Level(StringResolver.ResolveString(-1195811829)));
        levels.Add(5, Level(StringResolver.ResolveString(-1195811693)));
        return levels;
    }

    private static System.Collections.Generic.Dictionary<string, string> Level(string category)
    {
        System.Collections.Generic.Dictionary<string, string> level = new System.Collections.Generic.Dictionary<string, string>();
        level[StringResolver.ResolveString(-1195672010)] = category;
        level[StringResolver.ResolveString(-1195675116)] = string.Empty;
        level[StringResolver.ResolveString(-1195810852)] = string.Empty;
        level[StringResolver.ResolveString(-1195675712)] = string.Empty;
        return level;
    }
}
