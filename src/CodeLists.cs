using System.Collections.Generic;

// Element ids and groups (role codes) of the taxonomy that the rules treat apart.
internal static class CodeLists
{
    // The categories of company that the company lookup service may return (LookupService.FetchExtendedDetails).
    public static string[] CompanyCategories = new string[] { };

    // Elements whose value is a unit of measure: their type becomes the unit type of the taxonomy.
    public static string[] UnitElements = new string[] { "sample_UnitOfMeasureOfProduct" };

    // Elements whose facts in the given role take no hypercube.
    public static Dictionary<string, string> HypercubeExcludedRoles = new Dictionary<string, string>();

    public static string[] ConsolidatedIncludedElements = new string[] { };
    public static string[] ConsolidatedOptionalElements = new string[] { };
    public static string[] ConsolidatedExcludedGroups = new string[] { };
    public static string[] ConsolidatedOptionalGroups = new string[] { };
    public static string[] StandaloneIncludedElements = new string[] { };
    public static string[] StandaloneOptionalElements = new string[] { };
    public static string[] StandaloneExcludedGroups = new string[] { };
    public static string[] StandaloneOptionalGroups = new string[] { };

    // Elements (lower case) left out of the profit and loss and of the balance sheet.
    public static string[] ProfitLossElements = new string[] { };
    public static string[] BalanceSheetElements = new string[] { };
}
