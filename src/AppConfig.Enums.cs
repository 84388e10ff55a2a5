using System;

public sealed partial class AppConfig
{
    public static bool IsUsageLimited = false;

    public enum LicenseMode
    {
        Unknown,
        Licensed,
        Unlicensed
    }

    public enum UserProfile
    {
        Standard,
        Extended,
        Alternate,
        Consolidation,
        ESTB,
        SebiAmended,
        Standalone,
        NepalSebiAmended
    }
}
