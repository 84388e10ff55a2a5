/*
 * Holds process-wide application settings as static state and moves them to and from the
 * executable's configuration file and a per-product registry key. LoadConfiguration fills the
 * static fields from appSettings, applies defaults, and creates the data directory, and
 * SaveConfiguration writes most of them back. The license mode and auto-start flag are each kept
 * in two places, the registry and appSettings, under encrypted names and values, and the read
 * methods combine the two copies. Paths are built by appending resolved suffixes to the startup
 * directory, and build-dependent strings are picked from the Trial, Beta and Lite flags.
 */
using System;

public sealed partial class AppConfig
{
    public static int StatusCode;
    /// <summary>
    /// Set and read only through SetProfile and GetProfile, and null until SetProfile is called.
    /// </summary>
    private static UserProfile _profile;
    private static bool _sessionActive;
    private static string _edition;
    private static int _retryCount;
    private static int _batchSize;
    private static string _dataDirectory;
    private static string _exportDirectory;
    private static string _logDirectory;
    private static string _backupDirectory;
    private static string _serverName;
    private static string _clientName;
    private static string _userName;
    private static bool _legacyMode;
    /// <summary>
    /// Filled by LoadConfiguration, which replaces a stored 0 or -1 with 15.
    /// </summary>
    private static int _gracePeriodDays;

    /// <summary>
    /// These three are resolved once, during static initialization of the class. ReleaseFileName is
    /// the last segment of GetRemoteUrl.
    /// </summary>
    public static string ReleaseFileName = StringResolver.ResolveString(-1195798260);
    public static string ServiceEndpoint = StringResolver.ResolveString(-1195736926);
    public static string ManifestName = StringResolver.ResolveString(-1195798032);
    public static bool IsSupportEnabled = true;
    /// <summary>
    /// GetBuildSuffix and GetBuildTag check these flags in the order Trial, Beta, Lite. With Trial
    /// and Beta both true, the Trial string wins.
    /// </summary>
    public static bool IsLiteBuild = false;
    public static bool IsTrialBuild = false;
    public static bool IsBetaBuild = false;
    public static bool IsOverrideEnabled = false;
    public static bool IsDebugMode = false;
    public static string PendingMessage = string.Empty;
    public static string LastError = string.Empty;
    public static string StatusText = string.Empty;

    public static string GetSupportPageUrl()
    {
        return StringResolver.ResolveString(-1195676703);
    }

    public static string GetUpdateUrl()
    {
        return StringResolver.ResolveString(-1195676694);
    }

    public static string GetFeedbackUrl()
    {
        return StringResolver.ResolveString(-1195676705);
    }

    /// <summary>
    /// Fixed constants that no setting changes. The warning value, 12000, is twice the limit value,
    /// 6000.
    /// </summary>
    public static double GetWarningThreshold()
    {
        return 12000;
    }

    public static double GetLimitThreshold()
    {
        return 6000;
    }

    /// <summary>
    /// StartupPath has no trailing separator, so the appended suffix has to begin with one for the
    /// result to be a child path. The same holds for every StartupPath-based getter below.
    /// </summary>
    public static string GetAppDirectoryPath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195774743);
    }

    public static UserProfile GetProfile()
    {
        return _profile;
    }

    public static void SetProfile(UserProfile inValue)
    {
        _profile = inValue;
    }

    /// <summary>
    /// Built from four parts in order: a base string, the build suffix with one substring replaced
    /// by another, a separator string, and ReleaseFileName. Changing any build flag therefore
    /// changes the URL.
    /// </summary>
    public static string GetRemoteUrl()
    {
        return StringResolver.ResolveString(-1195774782) + GetBuildSuffix().Replace(StringResolver.ResolveString(-1195675002), StringResolver.ResolveString(-1195774800)) + StringResolver.ResolveString(-1195774789) + ReleaseFileName;
    }

    /// <summary>
    /// Returns one of four resolved strings: Trial if IsTrialBuild is set, else Beta, else Lite,
    /// else the default.
    /// </summary>
    public static string GetBuildSuffix()
    {
        bool isTrialBuild = IsTrialBuild;
                    bool flag = isTrialBuild;
        string result;
        if (flag)
        {
            result = StringResolver.ResolveString(-1195774814);
        }
        else
        {
            bool flag3 = IsBetaBuild;
            bool flag4 = flag3;
            if (flag4)
            {
                result = StringResolver.ResolveString(-1195774619);
            }
            else
            {
                bool flag5 = IsLiteBuild;
                bool flag6 = flag5;
                if (flag6)
                {
                    result = StringResolver.ResolveString(-1195774668);
                }
                else
                {
                    result = StringResolver.ResolveString(-1195774680);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Uses the same flag order and the same four resolved strings as GetBuildSuffix, so both
    /// return equal values for any flag setting.
    /// </summary>
    public static string GetBuildTag()
    {
        bool isTrialBuild = IsTrialBuild;
        bool flag = isTrialBuild;
        string result;
        if (flag)
        {
            result = StringResolver.ResolveString(-1195774814);
        }
        else
        {
            bool flag3 = IsBetaBuild;
            bool flag4 = flag3;
            if (flag4)
            {
                result = StringResolver.ResolveString(-1195774619);
            }
            else
            {
                bool flag5 = IsLiteBuild;
                bool flag6 = flag5;
                if (flag6)
                {
                    result = StringResolver.ResolveString(-1195774668);
                }
                else
                {
                    result = StringResolver.ResolveString(-1195774680);
                }
            }
        }
        return result;
    }

    public static string GetSettingsFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195774719);
    }

    public static string GetProfileFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195774495);
    }

    public static string GetCacheFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195774526);
    }

    public static string GetLicenseTypeName()
    {
        return StringResolver.ResolveString(-1195774589);
    }

    public static string GetRegistryKeyName()
    {
        return StringResolver.ResolveString(-1195797951);
    }

    public static string GetDatabaseFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195798009);
    }

    public static string GetDatabaseName()
    {
        return StringResolver.ResolveString(-1195797816);
    }

    public static string GetReportFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195797646);
    }

    public static string GetTempFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195797689);
    }

    public static string GetExportFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195797739);
    }

    public static string GetImportFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195797532);
    }

    public static string GetConnectionStringName()
    {
        return StringResolver.ResolveString(-1195797600);
    }

    public static string GetPluginFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195798419);
    }

    /// <summary>
    /// Resolves the same key as GetReportFilePath, so both return the same path.
    /// </summary>
    public static string GetArchiveFilePath()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195797646);
    }

    /// <summary>
    /// Only SetSessionActive changes this flag. It starts false.
    /// </summary>
    public static bool IsSessionActive()
    {
        return _sessionActive;
    }

    public static void SetSessionActive(bool inValue)
    {
        _sessionActive = inValue;
    }

    /// <summary>
    /// These return fixed dates that do not depend on configuration.
    /// </summary>
    public static DateTime GetTrialStartDate()
    {
        return new DateTime(2016, 4, 1);
    }

    public static DateTime GetTrialEndDate()
    {
        return new DateTime(2017, 3, 31);
    }

    public static DateTime GetLicenseExpiryDate()
    {
        return new DateTime(2017, 3, 31);
    }

    public static string GetEdition()
    {
        return _edition;
    }

    public static void SetEdition(string inValue)
    {
        _edition = inValue;
    }

    public static int GetRetryCount()
    {
        return _retryCount;
    }

    public static void SetRetryCount(int inValue)
    {
        _retryCount = inValue;
    }

    public static int GetBatchSize()
    {
        return _batchSize;
    }

    public static void SetBatchSize(int inValue)
    {
        _batchSize = inValue;
    }

    /// <summary>
    /// Reads the stored license value from the registry and from appSettings and combines them. A
    /// copy that is missing or fails to read stays Unknown. A copy that is present counts as
    /// Licensed only when its decrypted value equals the one resolved licensed string.
    /// </summary>
    public static LicenseMode DetermineLicenseMode()
    {
        LicenseMode registryMode = LicenseMode.Unknown;
        LicenseMode configMode = LicenseMode.Unknown;
        // A null root skips the registry read entirely, so registryMode stays Unknown.
        Microsoft.Win32.RegistryKey registryKeyCU = ActivationManager.GetRegistryRoot();
        bool flag = registryKeyCU != null;
        if (flag)
        {
            try
            {
                // If the product subkey is missing, OpenSubKey returns null and the GetValue call
                // throws. The empty catch turns that into Unknown.
                object value = registryKeyCU.OpenSubKey(ActivationManager.GetProductKeyPath()).GetValue(ValueConverter.Encrypt(StringResolver.ResolveString(-1195758273)));
                if (value != null)
                {
                    registryMode = (ValueConverter.Decrypt(ValueConverter.ToText(value)) == StringResolver.ResolveString(-1195820789)) ? LicenseMode.Licensed : LicenseMode.Unlicensed;
                }
            }
            catch
            {
            }
        }
        try
        {
            System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            // Looks up the setting under the same encrypted name that SaveLicenseMode writes.
            System.Configuration.KeyValueConfigurationElement element = configuration.AppSettings.Settings[ValueConverter.Encrypt(StringResolver.ResolveString(-1195758273))];
            if (element != null)
            {
                configMode = (ValueConverter.Decrypt(ValueConverter.ToText(element.Value)) == StringResolver.ResolveString(-1195820789)) ? LicenseMode.Licensed : LicenseMode.Unlicensed;
            }
        }
        catch
        {
        }
        // The result depends only on the two copies. Both Unknown gives Unknown.
        if (registryMode == LicenseMode.Unknown && configMode == LicenseMode.Unknown)
        {
            return LicenseMode.Unknown;
        }
        // A registry-only Licensed value is accepted only when the edition set by SetEdition
        // matches one resolved string. Example: registry Licensed, config missing, edition
        // different gives Unlicensed.
        if (registryMode == LicenseMode.Licensed && configMode == LicenseMode.Unknown && GetEdition() == StringResolver.ResolveString(-1195676218))
        {
            return LicenseMode.Licensed;
        }
        // Any other mix, such as config Licensed with registry Unknown, or registry Licensed with
        // config Unlicensed, falls through to Unlicensed.
        if (registryMode == LicenseMode.Licensed && configMode == LicenseMode.Licensed)
        {
            return LicenseMode.Licensed;
        }
        return LicenseMode.Unlicensed;
    }

    /// <summary>
    /// Writes both copies that DetermineLicenseMode reads. The registry write is skipped silently
    /// if the root is null or the write throws, but the config write is not inside a try.
    /// </summary>
    public static void SaveLicenseMode(LicenseMode inValue)
    {
        Microsoft.Win32.RegistryKey registryKeyCU = ActivationManager.GetRegistryRoot();
        bool flag = registryKeyCU != null;
        if (flag)
        {
            try
            {
                // The registry gets the licensed string only for Licensed. Both Unlicensed and
                // Unknown store the other string there.
                registryKeyCU.CreateSubKey(ActivationManager.GetProductKeyPath()).SetValue(ValueConverter.Encrypt(StringResolver.ResolveString(-1195758273)), ValueConverter.Encrypt(inValue == LicenseMode.Licensed ? StringResolver.ResolveString(-1195820789) : StringResolver.ResolveString(-1195740168)));
            }
            catch
            {
            }
        }
        System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        // The entry is removed before any Add so that the key ends up holding only the new value.
        // For Unknown, nothing is added back, which makes the config copy read as Unknown.
        configuration.AppSettings.Settings.Remove(ValueConverter.Encrypt(StringResolver.ResolveString(-1195758273)));
        if (inValue != LicenseMode.Unknown)
        {
            configuration.AppSettings.Settings.Add(ValueConverter.Encrypt(StringResolver.ResolveString(-1195758273)), ValueConverter.Encrypt(inValue == LicenseMode.Licensed ? StringResolver.ResolveString(-1195820789) : StringResolver.ResolveString(-1195740168)));
        }
        // ConfigurationSaveMode.Modified writes only the changed settings to the exe's .config
        // file.
        configuration.Save(System.Configuration.ConfigurationSaveMode.Modified);
        // RefreshSection drops the cached section, so later ConfigurationManager.AppSettings reads
        // in this process see the values just saved.
        System.Configuration.ConfigurationManager.RefreshSection(StringResolver.ResolveString(-1195798453));
    }

    /// <summary>
    /// Returns true if either copy holds the resolved "on" string: the registry copy is checked
    /// first, then the config copy. Missing or unreadable registry data counts as false.
    /// </summary>
    public static bool IsAutoStartEnabled()
    {
        bool result = false;
        bool flag = false;
        Microsoft.Win32.RegistryKey registryKeyCU = ActivationManager.GetRegistryRoot();
        bool flag2 = registryKeyCU != null;
        bool flag3 = flag2;
        if (flag3)
        {
            try
            {
                result = (ValueConverter.Decrypt(ValueConverter.ToText(registryKeyCU.OpenSubKey(ActivationManager.GetProductKeyPath()).GetValue(ValueConverter.Encrypt(StringResolver.ResolveString(-1195798491))))) == StringResolver.ResolveString(-1195820789));
            }
            catch
            {
            }
        }
        // The config copy is read through the cached ConfigurationManager.AppSettings, so it
        // reflects the last RefreshSection rather than reading the file again.
        flag = (ValueConverter.Decrypt(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[ValueConverter.Encrypt(StringResolver.ResolveString(-1195798491))])) == StringResolver.ResolveString(-1195820789));
        // A registry true is enough on its own. Otherwise the config value decides.
        bool flag4 = !result;
        bool result2;
        if (flag4)
        {
            result2 = flag;
        }
        else
        {
            result2 = true;
        }
        return result2;
    }

    /// <summary>
    /// Stores the flag encrypted in the registry, when the root is available, and in appSettings.
    /// Remove-then-Add keeps a single value for the key.
    /// </summary>
    public static void SetAutoStartEnabled(bool inValue)
    {
        Microsoft.Win32.RegistryKey registryKeyCU = ActivationManager.GetRegistryRoot();
        bool flag = registryKeyCU != null;
        bool flag2 = flag;
        if (flag2)
        {
            try
            {
                registryKeyCU.CreateSubKey(ActivationManager.GetProductKeyPath()).SetValue(ValueConverter.Encrypt(StringResolver.ResolveString(-1195798491)), ValueConverter.Encrypt(inValue ? StringResolver.ResolveString(-1195820789) : StringResolver.ResolveString(-1195740168)));
            }
            catch
            {
            }
        }
        System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        configuration.AppSettings.Settings.Remove(ValueConverter.Encrypt(StringResolver.ResolveString(-1195798491)));
        configuration.AppSettings.Settings.Add(ValueConverter.Encrypt(StringResolver.ResolveString(-1195798491)), ValueConverter.Encrypt(inValue ? StringResolver.ResolveString(-1195820789) : StringResolver.ResolveString(-1195740168)));
        configuration.Save(System.Configuration.ConfigurationSaveMode.Modified);
        System.Configuration.ConfigurationManager.RefreshSection(StringResolver.ResolveString(-1195798453));
    }

    /// <summary>
    /// Reads a file from the directory of GetSettingsFilePath plus a resolved name. Any I/O
    /// failure, such as a missing file, returns the resolved fallback text instead of throwing.
    /// </summary>
    public static string ReadSettingsFile()
    {
        string result = StringResolver.ResolveString(-1195672026);
        try
        {
            result = System.IO.File.ReadAllText(System.IO.Path.GetDirectoryName(GetSettingsFilePath()) + StringResolver.ResolveString(-1195798509));
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Same fallback behavior as ReadSettingsFile, with the directory taken from GetProfileFilePath
    /// and the same appended name.
    /// </summary>
    public static string ReadProfileFile()
    {
        string result = StringResolver.ResolveString(-1195672026);
        try
        {
            result = System.IO.File.ReadAllText(System.IO.Path.GetDirectoryName(GetProfileFilePath()) + StringResolver.ResolveString(-1195798509));
        }
        catch
        {
        }
        return result;
    }

    public static string GetDefaultDataDirectory()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195798516);
    }

    public static string GetDefaultLogDirectory()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195798276);
    }

    public static string GetDefaultServerName()
    {
        return StringResolver.ResolveString(-1195798292);
    }

    public static string GetDefaultClientName()
    {
        return StringResolver.ResolveString(-1195798336);
    }

    public static string GetDefaultArchiveDirectory()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195798364);
    }

    public static string GetDefaultBackupDirectory()
    {
        return System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195798369);
    }

    /// <summary>
    /// The directory getters and setters below store raw values and apply no defaults.
    /// LoadConfiguration applies a default only to the data directory.
    /// </summary>
    public static string GetDataDirectory()
    {
        return _dataDirectory;
    }

    public static void SetDataDirectory(string inValue)
    {
        _dataDirectory = inValue;
    }

    public static string GetExportDirectory()
    {
        return _exportDirectory;
    }

    public static void SetExportDirectory(string inValue)
    {
        _exportDirectory = inValue;
    }

    public static string GetLogDirectory()
    {
        return _logDirectory;
    }

    public static void SetLogDirectory(string inValue)
    {
        _logDirectory = inValue;
    }

    public static string GetBackupDirectory()
    {
        return _backupDirectory;
    }

    public static void SetBackupDirectory(string inValue)
    {
        _backupDirectory = inValue;
    }

    public static string GetServerName()
    {
        return _serverName;
    }

    public static void SetServerName(string inValue)
    {
        _serverName = inValue;
    }

    public static string GetClientName()
    {
        return _clientName;
    }

    public static void SetClientName(string inValue)
    {
        _clientName = inValue;
    }

    public static string GetUserName()
    {
        return _userName;
    }

    public static void SetUserName(string inValue)
    {
        _userName = inValue;
    }

    public static bool IsLegacyMode()
    {
        return _legacyMode;
    }

    public static void SetLegacyMode(bool inValue)
    {
        _legacyMode = inValue;
    }

    /// <summary>
    /// Returns true for UNC paths, or when the path's drive root belongs to a drive of type
    /// Network. inPath must be absolute, since new Uri throws on a relative string, and must be at
    /// least three characters long.
    /// </summary>
    public static bool IsNetworkPath(string inPath)
    {
        bool isUnc = new Uri(inPath).IsUnc;
        bool flag = isUnc;
        bool result;
        if (flag)
        {
            result = true;
        }
        else
        {
            // The first three characters form a drive root such as "X:\", which matches the format
            // of DriveInfo.Name.
            string target = inPath.Substring(0, 3);
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            for (int i = 0; i < drives.Length; i++)
            {
                // The comparison ignores case, so "x:\" matches a drive named "X:\". The loop
                // returns on the first match, whatever its drive type.
                bool flag2 = drives[i].Name.ToLower() == target.ToLower();
                bool flag3 = flag2;
                if (flag3)
                {
                    bool flag4 = drives[i].DriveType == System.IO.DriveType.Network;
                    bool flag5 = flag4;
                    if (flag5)
                    {
                        result = true;
                        return result;
                    }
                    else
                    {
                        result = false;
                        return result;
                    }
                }
            }
            // A root that matches no present drive counts as a local path.
            result = false;
        }
        return result;
    }

    public static int GetGracePeriodDays()
    {
        return _gracePeriodDays;
    }

    public static void SetGracePeriodDays(int inValue)
    {
        _gracePeriodDays = inValue;
    }

    /// <summary>
    /// Loads settings in a fixed order. The data directory has to be set and created before the
    /// license and network check at the end uses it. Reads go through
    /// ConfigurationManager.AppSettings, so they reflect the last refresh of the section.
    /// </summary>
    public static void LoadConfiguration()
    {
        SetGracePeriodDays(ValueConverter.ToInteger(System.Configuration.ConfigurationManager.AppSettings[StringResolver.ResolveString(-1195798146)]));
        // A missing or unparsable value is treated the same as 0 or -1 here, on the condition that
        // ToInteger yields one of those for it.
        bool flag = GetGracePeriodDays() == 0 || GetGracePeriodDays() == -1;
        bool flag2 = flag;
        if (flag2)
        {
            // The in-memory value becomes 15, and the config entry is rewritten with a separately
            // resolved string. The saved value is therefore not the 15 set here, and no
            // RefreshSection follows.
            SetGracePeriodDays(15);
            System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            configuration.AppSettings.Settings.Remove(StringResolver.ResolveString(-1195798146));
            configuration.AppSettings.Settings.Add(StringResolver.ResolveString(-1195798146), StringResolver.ResolveString(-1195672026));
            configuration.Save(System.Configuration.ConfigurationSaveMode.Modified);
        }
        SetDataDirectory(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[StringResolver.ResolveString(-1195798166)]));
        // An empty configured data directory falls back to StartupPath plus the default suffix.
        bool flag3 = ValueConverter.IsEmpty(GetDataDirectory());
        bool flag4 = flag3;
        if (flag4)
        {
            SetDataDirectory(GetDefaultDataDirectory());
        }
        bool flag5 = !System.IO.Directory.Exists(GetDataDirectory());
        bool flag6 = flag5;
        if (flag6)
        {
            try
            {
                System.IO.Directory.CreateDirectory(GetDataDirectory());
            }
            catch (Exception ex)
            {
                // A failed directory creation is shown to the user, and loading continues with the
                // uncreated path.
                Dialogs.ShowException(ex);
            }
        }
        // Unlicensed installs get an error dialog when the data directory is on a network drive or
        // a UNC share. Loading still continues. An Unknown license mode does not trigger the
        // check.
        bool flag7 = DetermineLicenseMode() == LicenseMode.Unlicensed && IsNetworkPath(GetDataDirectory());
        bool flag8 = flag7;
        if (flag8)
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195729810));
        }
        SetLogDirectory(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[StringResolver.ResolveString(-1195798207)]));
        SetBackupDirectory(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[StringResolver.ResolveString(-1195798220)]));
        // Server and client names are stored under encrypted keys with encrypted values, so both
        // the key and the value go through the converter, in opposite directions.
        SetServerName(ValueConverter.Decrypt(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[ValueConverter.Encrypt(StringResolver.ResolveString(-1195690522))])));
        SetClientName(ValueConverter.Decrypt(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[ValueConverter.Encrypt(StringResolver.ResolveString(-1195798209))])));
        // The user name is loaded here but never written by SaveConfiguration.
        SetUserName(ValueConverter.ToText(System.Configuration.ConfigurationManager.AppSettings[StringResolver.ResolveString(-1195798239)]));
        // The log and backup directories are taken as stored, with no default and no creation
        // step.
        SetLegacyMode(ValueConverter.ToBoolean(System.Configuration.ConfigurationManager.AppSettings[StringResolver.ResolveString(-1195798232)]));
    }

    /// <summary>
    /// Writes data, log and backup directories, server and client names, and the legacy flag back
    /// to the exe's config file. Each key is removed before it is added, so the file never holds
    /// two values for one key.
    /// </summary>
    public static void SaveConfiguration()
    {
        System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        // This key is removed but not written back, so saving deletes it from the config file.
        configuration.AppSettings.Settings.Remove(StringResolver.ResolveString(-1195798253));
        configuration.AppSettings.Settings.Remove(StringResolver.ResolveString(-1195798166));
        configuration.AppSettings.Settings.Remove(StringResolver.ResolveString(-1195798207));
        configuration.AppSettings.Settings.Remove(StringResolver.ResolveString(-1195798220));
        configuration.AppSettings.Settings.Remove(ValueConverter.Encrypt(StringResolver.ResolveString(-1195690522)));
        configuration.AppSettings.Settings.Remove(ValueConverter.Encrypt(StringResolver.ResolveString(-1195798209)));
        configuration.AppSettings.Settings.Remove(StringResolver.ResolveString(-1195798232));
        configuration.AppSettings.Settings.Add(StringResolver.ResolveString(-1195798166), GetDataDirectory());
        configuration.AppSettings.Settings.Add(StringResolver.ResolveString(-1195798207), GetLogDirectory());
        configuration.AppSettings.Settings.Add(StringResolver.ResolveString(-1195798220), GetBackupDirectory());
        // Encrypts both the key and the value, matching the Decrypt-on-read path in
        // LoadConfiguration.
        configuration.AppSettings.Settings.Add(ValueConverter.Encrypt(StringResolver.ResolveString(-1195690522)), ValueConverter.Encrypt(GetServerName()));
        configuration.AppSettings.Settings.Add(ValueConverter.Encrypt(StringResolver.ResolveString(-1195798209)), ValueConverter.Encrypt(GetClientName()));
        // The flag is stored as the text of an integer, and LoadConfiguration reads it back with
        // ValueConverter.ToBoolean.
        configuration.AppSettings.Settings.Add(StringResolver.ResolveString(-1195798232), ValueConverter.ToInteger(IsLegacyMode()).ToString());
        configuration.Save(System.Configuration.ConfigurationSaveMode.Modified);
        // Without this refresh, LoadConfiguration and the other AppSettings reads in this process
        // would keep seeing the values cached before the save.
        System.Configuration.ConfigurationManager.RefreshSection(StringResolver.ResolveString(-1195798453));
    }
}
