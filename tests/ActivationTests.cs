using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Microsoft.Win32;
using Xunit;

// Activation and licence mode on a machine with no activation: what the licence-server stand-in
// refuses, and what stays in the registry and the exe.config (both put back after each test).
public class ActivationTests : IDisposable
{
    private readonly List<KeyValuePair<RegistryKey, string>> createdKeys = new List<KeyValuePair<RegistryKey, string>>();
    private readonly string configPath;
    private readonly byte[] configBytes;

    public ActivationTests()
    {
        foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
        {
            Assert.Null(root.OpenSubKey(ActivationManager.GetProductKeyPath()));
            if (root.OpenSubKey("SOFTWARE") == null)
            {
                createdKeys.Add(new KeyValuePair<RegistryKey, string>(root, "SOFTWARE"));
                continue;
            }
            foreach (string path in new[] { ActivationManager.GetBaseKeyPath(), StringResolver.ResolveString(-1195676987),
                ActivationManager.GetProductKeyPath(), ActivationManager.GetEntriesKeyPath() })
            {
                if (root.OpenSubKey(path) == null)
                {
                    createdKeys.Add(new KeyValuePair<RegistryKey, string>(root, path));
                }
            }
        }
        configPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
        configBytes = File.Exists(configPath) ? File.ReadAllBytes(configPath) : null;

        AppConfig.IsSupportEnabled = true;
        AppConfig.IsOverrideEnabled = false;
        AppConfig.IsUsageLimited = false;
        AppConfig.IsTrialBuild = false;
        AppConfig.IsBetaBuild = false;
        AppConfig.IsDebugMode = false;
        AppConfig.SetEdition(null);
    }

    public void Dispose()
    {
        foreach (KeyValuePair<RegistryKey, string> key in createdKeys)
        {
            if (key.Key.OpenSubKey(key.Value) != null)
            {
                key.Key.DeleteSubKeyTree(key.Value);
            }
        }
        if (configBytes != null)
        {
            File.WriteAllBytes(configPath, configBytes);
        }
        else if (File.Exists(configPath))
        {
            File.Delete(configPath);
        }
        ConfigurationManager.RefreshSection("appSettings");
        AppConfig.IsSupportEnabled = true;
        AppConfig.IsOverrideEnabled = false;
        AppConfig.SetEdition(null);
    }

    private static void StoreActivation(string code, string answer)
    {
        RegistryKey product = ActivationManager.GetRegistryRoot().CreateSubKey(ActivationManager.GetProductKeyPath());
        product.SetValue("ActivationCode", ValueConverter.Encrypt(code));
        product.SetValue("Activate", ValueConverter.Encrypt(answer));
    }

    [Fact]
    public void CleanMachineIsNotActivatedAndRunsInDemoMode()
    {
        Assert.False(ActivationManager.LoadActivationState());

        Assert.True(AppConfig.IsSupportEnabled);
        Assert.False(AppConfig.IsOverrideEnabled);
    }

    [Fact]
    public void MadeUpAnswerIsRefusedAndNothingIsSaved()
    {
        string code = "ALSA-2016-0001";
        string request = ActivationManager.ComputeHash(code);
        Assert.False(string.IsNullOrEmpty(request));

        foreach (string answer in new[] { request, "0000-0000-0000", code })
        {
            Assert.False(ActivationManager.VerifyActivation(answer, code));
        }

        RegistryKey product = ActivationManager.GetRegistryRoot().OpenSubKey(ActivationManager.GetProductKeyPath());
        Assert.True(product == null || product.GetValue("ActivationCode") == null);
        Assert.False(ActivationManager.LoadActivationState());
        Assert.True(AppConfig.IsSupportEnabled);
        Assert.False(AppConfig.IsOverrideEnabled);
    }

    [Theory]
    [InlineData("ALSA-2016-0001", false, false, false)]
    [InlineData("#T-2016-0001", true, false, false)]
    [InlineData("#S-2016-0001", true, true, false)]
    [InlineData("#L-2016-0001", true, false, true)]
    public void StoredActivationIsRefusedAtStartForEveryKeyKind(string code, bool counted, bool bspl, bool cacc)
    {
        StoreActivation(code, ActivationManager.ComputeHash(code));

        Assert.False(ActivationManager.LoadActivationState());

        Assert.Equal(counted, AppConfig.IsUsageLimited);
        Assert.Equal(bspl, AppConfig.IsTrialBuild);
        Assert.Equal(cacc, AppConfig.IsBetaBuild);
        Assert.False(AppConfig.IsDebugMode);
        Assert.False(AppConfig.IsOverrideEnabled);
        Assert.True(AppConfig.IsSupportEnabled);
        Assert.Equal(code, AppConfig.PendingMessage);
    }

    [Fact]
    public void ReportsAreNotCountedWhenNoCountedKeyIsActive()
    {
        Assert.True(ActivationManager.ActivateEntry("1", "Company"));
        Assert.Null(ActivationManager.GetRegistryRoot().OpenSubKey(ActivationManager.GetEntriesKeyPath()));
    }

    [Fact]
    public void LicenseModeIsUnknownUntilStored()
    {
        Assert.Equal(AppConfig.LicenseMode.Unknown, AppConfig.DetermineLicenseMode());

        AppConfig.SaveLicenseMode(AppConfig.LicenseMode.Unlicensed);

        Assert.Equal(AppConfig.LicenseMode.Unlicensed, AppConfig.DetermineLicenseMode());
    }

    [Fact]
    public void LicensedModeNeedsTheConfigToAgreeOrTheEditionMarker()
    {
        ActivationManager.GetRegistryRoot().CreateSubKey(ActivationManager.GetProductKeyPath()).SetValue(
            ValueConverter.Encrypt(StringResolver.ResolveString(-1195758273)), ValueConverter.Encrypt(StringResolver.ResolveString(-1195820789)));
        Assert.Equal(AppConfig.LicenseMode.Unlicensed, AppConfig.DetermineLicenseMode());

        AppConfig.SetEdition(StringResolver.ResolveString(-1195676218));
        Assert.Equal(AppConfig.LicenseMode.Licensed, AppConfig.DetermineLicenseMode());

        AppConfig.SetEdition(null);
        AppConfig.SaveLicenseMode(AppConfig.LicenseMode.Licensed);
        Assert.Equal(AppConfig.LicenseMode.Licensed, AppConfig.DetermineLicenseMode());
    }
}
