/*
 * Manages product activation state kept in the Windows registry. LoadActivationState reads the
 * encrypted activation code and activation value, sets the AppConfig usage flags from the code's
 * prefix, then verifies the pair with a two-step hash through the registration helper. For
 * usage-limited keys, LoadEntries fills EntryTable from a separate entries key. SaveActivation
 * writes new values and seeds an entry record, ActivateEntry uses up one count from the first
 * entry with capacity left, and ClearActivation blanks the stored pair. The flags must be set
 * before VerifyActivation runs, because PassesIxbrlChecks branches on them.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using PrjEvnolixIXBRLRegDLL;

#endregion

sealed class ActivationManager
{
    /// <summary>
    /// Resolved once when the type initializes and passed by reference to every Hash and DHash
    /// call, so both hashing steps share the same pair of parameters.
    /// </summary>
    private static string SensCheck = StringResolver.ResolveString(-1195676897);
    private static string SensDec = StringResolver.ResolveString(-1195676922);
    /// <summary>
    /// Holds the verified usage entries. InitializeEvnolixTable replaces this instance, so any
    /// caller that kept a reference to the earlier table still sees the old rows.
    /// </summary>
    public static DataTable EntryTable = new DataTable();

    public ActivationManager()
    {
    }

    /// <summary>
    /// Returns a fixed schema number; nothing in this class reads it.
    /// </summary>
    public static int GetSchemaVersion()
    {
        return 1;
    }

    //generic function to verify the type of the activation key
    public static bool IsSupportedKeyPrefix(string s_KeyToValidate)
    {
        // The comparison ignores case because of ToUpper, so "#s123" is accepted just like
        // "#S123". A null key throws here rather than returning false.
        if (s_KeyToValidate.ToUpper().StartsWith("#T") ||
            s_KeyToValidate.ToUpper().StartsWith("#S") ||
            s_KeyToValidate.ToUpper().StartsWith("#L"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A "#S" key is also usage-limited, because IsSupportedKeyPrefix accepts the same prefix;
    /// LoadActivationState sets both flags from one code.
    /// </summary>
    public static bool IsBsplKey(string s_KeyToValidate)
    {
        if (s_KeyToValidate.ToUpper().StartsWith("#S"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsCaccKey(string s_KeyToValidate)
    {
        if (s_KeyToValidate.ToUpper().StartsWith("#L"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //check if the activation or the trial is valid
    public static bool VerifyActivation(string i_Sens, string i_Dec)
    {
        string m_SensInit = "";

        // The prefix checks run on i_Dec, the activation code, before any hashing. A failure here
        // returns false without computing a hash.
        if (PassesIxbrlChecks(i_Dec) == false)
        {
            return false;
        }

        ClsEvnolixReg objSensReg = new ClsEvnolixReg();
        // The seed is the seven characters 251, 252, 253, 254, 255, 9, 13. The second step below
        // uses the same characters in reverse order, so the two seeds must stay mirror images for
        // the comparison to match stored values.
        m_SensInit = System.Convert.ToChar(251).ToString() +
                     System.Convert.ToChar(252).ToString() +
                     System.Convert.ToChar(253).ToString() +
                     System.Convert.ToChar(254).ToString() +
                     System.Convert.ToChar(255).ToString() +
                     System.Convert.ToChar(9).ToString() +
                     System.Convert.ToChar(13).ToString();
        // The first step hashes the activation value; its result is the input of DHash below.
        string m_SensCheck = objSensReg.Hash(ref i_Sens, ref SensCheck, ref SensDec, ref m_SensInit);

        m_SensInit = System.Convert.ToChar(13).ToString() +
                     System.Convert.ToChar(9).ToString() +
                     System.Convert.ToChar(255).ToString() +
                     System.Convert.ToChar(254).ToString() +
                     System.Convert.ToChar(253).ToString() +
                     System.Convert.ToChar(252).ToString() +
                     System.Convert.ToChar(251).ToString();

        string m_SensDec = objSensReg.DHash(ref m_SensCheck, ref SensCheck, ref SensDec, ref m_SensInit);

        // Activation holds only when the activation code equals the DHash of the Hash of the
        // activation value. Both strings are compared exactly, so the comparison is
        // case-sensitive.
        if (i_Dec == m_SensDec)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool PassesIxbrlChecks(string i_Sens)
    {
        ClsEvnolixReg objSensReg = new ClsEvnolixReg();
        // The branches run in order, so the trial flag wins over the beta flag. As set by
        // LoadActivationState, a "#S" code takes the BSPL check, "#L" takes CACC, "#T" takes the
        // Lite check, and an unprefixed code takes the general check.
        if (AppConfig.IsTrialBuild)
        {
            return (!objSensReg.IXBRLCheckFailed_BSPL(ref i_Sens));
        }
        else if (AppConfig.IsBetaBuild)
        {
            return (!objSensReg.IXBRLCheckFailed_CACC(ref i_Sens));
        }
        else if (!AppConfig.IsUsageLimited &&
                objSensReg.IXBRLCheckFailed(ref i_Sens))
        {
            return false;
        }
        else if (AppConfig.IsUsageLimited &&
                  objSensReg.IXBRLCheckFailed_Lite(ref i_Sens))
        {
            return false;
        }
        // This is reached when the matching check did not fail.
        return true;
    }

    public static string BuildDeactivationKey(string deactivation_key)
    {
        ClsEvnolixReg objSensReg = new ClsEvnolixReg();
        return ValueConverter.ToText(objSensReg.CreateDeactivationKey(deactivation_key));
    }

    /// <summary>
    /// Repeats only the first hashing step of VerifyActivation, with the same forward seed, and
    /// returns that intermediate value.
    /// </summary>
    public static string ComputeHash(string i_Sens)
    {
        string m_SensInit = System.Convert.ToChar(251).ToString() +
                            System.Convert.ToChar(252).ToString() +
                            System.Convert.ToChar(253).ToString() +
                            System.Convert.ToChar(254).ToString() +
                            System.Convert.ToChar(255).ToString() +
                            System.Convert.ToChar(9).ToString() +
                            System.Convert.ToChar(13).ToString();
        ClsEvnolixReg objSensReg = new ClsEvnolixReg();
        return objSensReg.Hash(ref i_Sens, ref SensCheck, ref SensDec, ref m_SensInit);
    }

    //registry function: check reg
    public static bool LoadActivationState()
    {
        RegistryKey rkRootKey = GetRegistryRoot();
        try
        {
            // If the product key or a value is missing, OpenSubKey or GetValue leads to an
            // exception, which the catch turns into a false result.
            string SensDecFromReg = ValueConverter.Decrypt(
                ValueConverter.ToText(rkRootKey.OpenSubKey(GetProductKeyPath()).GetValue("Activate")));

            string SensSet = ValueConverter.Decrypt(
                ValueConverter.ToText(rkRootKey.OpenSubKey(GetProductKeyPath()).GetValue("ActivationCode")));

            // The flags are set before VerifyActivation because PassesIxbrlChecks reads them. For
            // "#L9", IsUsageLimited and IsBetaBuild become true and IsTrialBuild stays false.
            AppConfig.IsUsageLimited = IsSupportedKeyPrefix(SensSet);
            AppConfig.IsTrialBuild = IsBsplKey(SensSet);
            AppConfig.IsBetaBuild = IsCaccKey(SensSet);

            // The stored "Activate" value is the hash input, and "ActivationCode" is the value it
            // must reproduce.
            bool isActivated = VerifyActivation(SensDecFromReg, SensSet);
            AppConfig.IsOverrideEnabled = isActivated;
            AppConfig.StatusText = SensDecFromReg;
            AppConfig.PendingMessage = SensSet;

            if (isActivated)
            {
                AppConfig.IsOverrideEnabled = true;
                AppConfig.IsSupportEnabled = false;
            }
            // Only verified usage-limited activations turn on IsDebugMode, which ActivateEntry
            // needs before it counts anything, and load the entry table.
            if (AppConfig.IsUsageLimited)
            {
                if (isActivated)
                {
                    AppConfig.IsDebugMode = true;
                    LoadEntries();
                }
            }
            return AppConfig.IsOverrideEnabled;
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    //registry function: reg file
    public static bool SaveActivation(bool NewKey, string strActivationCode, string strActivation,
        int multiplyIfEvnolix, string Expiration)
    {
        try
        {
            RegistryKey regLocalKey = GetRegistryRoot();

            // When NewKey is false, the pair is written and the in-memory state is set as
            // activated without running verification. When NewKey is true, only the entry record
            // below may be written.
            if (NewKey == false)
            {
                regLocalKey.CreateSubKey(GetProductKeyPath()).SetValue("ActivationCode", ValueConverter.Encrypt(strActivationCode));
                regLocalKey.CreateSubKey(GetProductKeyPath()).SetValue("Activate", ValueConverter.Encrypt(strActivation));
                // An empty Expiration skips the write, so any expiration value stored earlier
                // remains.
                if (Expiration != System.String.Empty)
                {
                    regLocalKey.CreateSubKey(GetProductKeyPath()).SetValue("Expiration", Expiration);
                }
                AppConfig.PendingMessage = strActivationCode;
                AppConfig.StatusText = strActivation;
                AppConfig.IsOverrideEnabled = true;
                AppConfig.IsSupportEnabled = false;
            }
            // This reads IsUsageLimited as it already stands; nothing in this method derives it
            // from strActivationCode.
            if (AppConfig.IsUsageLimited)
            {
                AppConfig.IsDebugMode = true;

                regLocalKey = GetRegistryRoot();
                regLocalKey = regLocalKey.CreateSubKey(GetEntriesKeyPath());
                if (regLocalKey == null)
                {
                    regLocalKey = GetRegistryRoot().CreateSubKey(GetEntriesKeyPath());
                }

                // The value name is the encrypted activation code, so a code that already has a
                // record keeps its existing counts and is not reset.
                object objRegValue = regLocalKey.GetValue(ValueConverter.Encrypt(strActivationCode));
                if (objRegValue == null)
                {
                    // The new record holds the multiplier, a separator, the activation value and a
                    // trailing "+". LoadEntries reads up to the first "+", so the part after it
                    // starts out empty.
                    regLocalKey.SetValue(ValueConverter.Encrypt(strActivationCode), ValueConverter.Encrypt(multiplyIfEvnolix +
                        StringResolver.ResolveString(-1195678500) + strActivation + "+"));

                    LoadEntries();
                }
            }
            return true;
        }
        catch (System.Exception)
        {
            Dialogs.ShowError("Activation codes could NOT be written to the registry!");
            return false;
        }
    }

    //sets the registry value to nothing: clears reg
    public static bool ClearActivation()
    {
        try
        {
            RegistryKey regLocalKey = GetRegistryRoot();
            // Both values are set to empty strings instead of being deleted, so the product key
            // itself remains.
            regLocalKey.CreateSubKey(GetProductKeyPath()).SetValue("Activate", String.Empty);
            regLocalKey.CreateSubKey(GetProductKeyPath()).SetValue("ActivationCode", String.Empty);
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static void InitializeEvnolixTable()
    {
        EntryTable = new DataTable();
        EntryTable.Columns.Add("Key");
        EntryTable.Columns.Add("Hashed");
        // Multiplier is the number of uses allowed and Count the number used; ActivateEntry picks
        // a row while Multiplier minus Count is above zero.
        EntryTable.Columns.Add("Multiplier", typeof(System.Int32));
        EntryTable.Columns.Add("Count", typeof(System.Int32));
        EntryTable.Columns.Add("Input");
    }

    //method: loads reg values to the local collection
    public static void LoadEntries()
    {
        InitializeEvnolixTable();

        // Both totals restart at zero, so repeated loads do not add onto earlier sums.
        AppConfig.SetRetryCount(0);
        AppConfig.SetBatchSize(0);
        RegistryKey regLocalKey = GetRegistryRoot();
        try
        {
            regLocalKey = regLocalKey.OpenSubKey(GetEntriesKeyPath());
            if (regLocalKey == null)
            {
                return;
            }

            string[] regSubKeyNames = regLocalKey.GetValueNames();

            for (int i = 0; i < regSubKeyNames.Length; i++)
            {
                string value = ValueConverter.Decrypt(ValueConverter.ToText(regLocalKey.GetValue(regSubKeyNames[i])));

                if (value.Contains("+"))
                {
                    // Only the text before the first "+" holds the fields. For "5#2#abc+_X_", x is
                    // ["5","2","abc"], which gives Multiplier 5, Count 2 and Hashed "abc".
                    string inputEvnolixKey = value.Substring(0, value.IndexOf("+"));
                    string[] x = inputEvnolixKey.Split('#');

                    if (x.Length >= 3)
                    {
                        string inputEvnolixHash2 = value.Substring(value.IndexOf("+"));
                        // Trim removes underscores and spaces from both ends but not the leading
                        // "+", so the "+_X_" part becomes Input "+_X".
                        value = inputEvnolixHash2.Trim(new Char[] { '_', ' ' });

                        DataRow row = EntryTable.NewRow();
                        row["Key"] = ValueConverter.Decrypt(regSubKeyNames[i]);
                        row["Multiplier"] = ValueConverter.ToInteger(x[0]);
                        row["Count"] = ValueConverter.ToInteger(x[1]);
                        row["Hashed"] = ValueConverter.ToText(x[2]);
                        row["Input"] = value;

                        // A row is kept only if its hashed field and its decrypted value name pass
                        // the same check as the main activation.
                        if (VerifyActivation(ValueConverter.ToText(row["Hashed"]), ValueConverter.ToText(row["Key"])))
                        {
                            EntryTable.Rows.Add(row);
                        }

                        // The totals add every parsed record, including records whose row was not
                        // added to the table.
                        AppConfig.SetRetryCount(AppConfig.GetRetryCount() + ValueConverter.ToInteger(x[1]));
                        AppConfig.SetBatchSize(AppConfig.GetBatchSize() + ValueConverter.ToInteger(x[0]));
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    //records one more use of a trial key for the given entry
    public static bool ActivateEntry(string s_Entry, string s_EntryValue)
    {
        // Outside debug mode every entry is allowed and nothing is counted.
        if (!AppConfig.IsDebugMode)
        {
            return true;
        }

        for (int i = 0; i < EntryTable.Rows.Count; i++)
        {
            DataRow row = EntryTable.Rows[i];
            // An entry already present in some row's Input, between the two resolved markers and
            // uppercased, returns true without using up another count.
            if (ValueConverter.ToText(row["Input"]).Contains(StringResolver.ResolveString(-1195678414) + s_Entry.ToUpper() + StringResolver.ResolveString(-1195678427)))
            {
                return true;
            }
        }

        for (int i = 0; i < EntryTable.Rows.Count; i++)
        {
            DataRow row = EntryTable.Rows[i];
            // Only the first row with capacity left is charged. For Multiplier 5 and Count 2,
            // three uses remain, and Count becomes 3 below.
            if (ValueConverter.ToInteger(row["Multiplier"]) - ValueConverter.ToInteger(row["Count"]) > 0)
            {
                RegistryKey regLocalKey = GetRegistryRoot();
                try
                {
                    regLocalKey = regLocalKey.CreateSubKey(GetEntriesKeyPath());
                    if (regLocalKey == null)
                    {
                        Dialogs.ShowError(StringResolver.ResolveString(-1195678420));
                        return false;
                    }

                    // The record is read again from the registry rather than from the row, so the
                    // rewrite starts from the stored text.
                    object objRegValue = regLocalKey.GetValue(ValueConverter.Encrypt(ValueConverter.ToText(row["Key"])));
                    if (objRegValue == null)
                    {
                        Dialogs.ShowError(StringResolver.ResolveString(-1195678229));
                        return false;
                    }

                    string value = ValueConverter.Decrypt(ValueConverter.ToText(objRegValue));
                    if (!value.Contains("+"))
                    {
                        Dialogs.ShowError(StringResolver.ResolveString(-1195678229));
                        return false;
                    }

                    string[] x = value.Substring(0, value.IndexOf("+")).Split('#');
                    if (x.Length < 3)
                    {
                        Dialogs.ShowError(StringResolver.ResolveString(-1195678229));
                        return false;
                    }

                    // The new entry and its value are appended to the existing record text after
                    // the resolved labels.
                    string input = value.Substring(value.IndexOf("+")).Trim(new Char[] { '_', ' ' }) +
                        StringResolver.ResolveString(-1195678275) + s_Entry +
                        StringResolver.ResolveString(-1195678303) + s_EntryValue;

                    int newCount = ValueConverter.ToInteger(x[1]) + 1;
                    // The record is rebuilt with the multiplier unchanged, the count raised by one
                    // and the same hash, in the field order LoadEntries parses.
                    value = ValueConverter.ToInteger(x[0]) + StringResolver.ResolveString(-1195674818) +
                        newCount + StringResolver.ResolveString(-1195674818) +
                        ValueConverter.ToText(x[2]) + "+" + input.Trim('$');

                    regLocalKey.SetValue(ValueConverter.Encrypt(ValueConverter.ToText(row["Key"])), ValueConverter.Encrypt(value));
                    // The cached row and the retry total are updated only after the registry write
                    // has succeeded.
                    row["Count"] = newCount;
                    row["Input"] = input.Trim('$');
                    AppConfig.SetRetryCount(AppConfig.GetRetryCount() + 1);
                    return true;
                }
                catch (System.Exception)
                {
                    Dialogs.ShowError(StringResolver.ResolveString(-1195678293));
                    return false;
                }
            }
        }

        // This is reached when no row has capacity left, which includes an empty table.
        Dialogs.ShowError(StringResolver.ResolveString(-1195677076));
        return false;
    }

    public static RegistryKey GetRegistryRoot()
    {
        bool blRKLM = false;
        RegistryKey rkRootKey;
        try
        {
            // LocalMachine is chosen only if a probe value can be written under it. Each call
            // repeats this write, so choosing the root always modifies the registry.
            rkRootKey = Registry.LocalMachine;
            rkRootKey.CreateSubKey(StringResolver.ResolveString(-1195676987)).SetValue("Key", "Value");
        }
        catch
        {
            blRKLM = true;
        }

        if (blRKLM)
        {
            try
            {
                rkRootKey = Registry.CurrentUser;
                rkRootKey.CreateSubKey(StringResolver.ResolveString(-1195676987)).SetValue("Key", "Value");
                rkRootKey = Registry.CurrentUser;
            }
            catch
            {
                // Reached when neither LocalMachine nor CurrentUser accepts the probe write;
                // callers with a catch turn this into a false result.
                throw new Exception("Evnolix registry error!");
            }
        }
        else
        {
            return Registry.LocalMachine;
        }
        return rkRootKey;
    }

    public static string GetBaseKeyPath()
    {
        return "SOFTWARE\\Evnolix";
    }
    public static string GetProductKeyPath()
    {
        // The product key path depends on AppConfig.GetUpdateUrl, so a different value there
        // points every read and write at a different key.
        return "SOFTWARE\\Evnolix" + AppConfig.GetUpdateUrl();
    }

    public static string GetEntriesKeyPath()
    {
        // The entries key is the product path plus a fixed seven-character suffix, so entry
        // records sit in a separate key and never mix with the activation values.
        return "SOFTWARE\\Evnolix" + AppConfig.GetUpdateUrl() + (char)251 + (char)255 + (char)255 + (char)253 + (char)251 +
            (char)253 + (char)255;
    }
}
