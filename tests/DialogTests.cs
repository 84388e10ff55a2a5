using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.WinControls.UI;
using Xunit;

// The program's settings (AppConfig) and its open forms are shared by the whole process: the test classes run
// one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The dashboard's dialogs, opened the way the dashboard (and the start of the program) opens them, on a
// company made from the template database; each is driven through its own controls.
public partial class DialogTests : IDisposable
{
    private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "AlsaVelDialogTests-" + Guid.NewGuid().ToString("N"));
    private readonly string companyDatabase;
    private readonly List<KeyValuePair<RegistryKey, string>> createdKeys = new List<KeyValuePair<RegistryKey, string>>();
    // The interval of the editor's timed backup (minutes) that the program's start reads from its settings; a test that
    // changes it has it put back when it ends.
    private static readonly int BackupInterval = ValueConverter.ToInteger(System.Configuration.ConfigurationManager.AppSettings["BackupInterval"]);

    public DialogTests()
    {
        AppConfig.SetBackupDirectory(StringResolver.ResolveString(-1195762014));
        AppConfig.SetUserName(string.Empty);
        AppConfig.SetLegacyMode(false);
        AppConfig.SetDataDirectory(dataDirectory);
        AppConfig.SetGracePeriodDays(BackupInterval);
        companyDatabase = CreateCompany("First Company");
        AppConfig.SetExportDirectory(companyDatabase);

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
        AppConfig.IsSupportEnabled = true;
        AppConfig.IsOverrideEnabled = false;
        AppConfig.IsUsageLimited = false;
        AppConfig.IsTrialBuild = false;
        AppConfig.IsBetaBuild = false;
        AppConfig.IsDebugMode = false;
    }

    public void Dispose()
    {
        foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
        {
            form.Dispose();
        }
        foreach (KeyValuePair<RegistryKey, string> key in createdKeys)
        {
            if (key.Key.OpenSubKey(key.Value) != null)
            {
                key.Key.DeleteSubKeyTree(key.Value);
            }
        }
        AppConfig.IsSupportEnabled = true;
        AppConfig.IsOverrideEnabled = false;
        AppConfig.SetGracePeriodDays(BackupInterval);
        Directory.Delete(dataDirectory, true);
    }

    // A company as the dashboard lists it: its folder under the data directory with a copy of the template.
    private string CreateCompany(string name)
    {
        string folder = Path.Combine(dataDirectory, name);
        Directory.CreateDirectory(folder);
        string database = Path.Combine(folder, AppConfig.GetDefaultServerName());
        File.Copy(AppConfig.GetDefaultBackupDirectory(), database);
        return database;
    }

    private static DataTable Query(string sql)
    {
        return DataAccessFactory.Create().QueryDataTable(sql);
    }

    private static T Field<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
    }

    private static T Open<T>() where T : Form
    {
        foreach (Form form in Application.OpenForms)
        {
            if (form is T && form.Visible)
            {
                return (T)form;
            }
        }
        return null;
    }

    // Opens a dialog with open (ShowDialog or Show) and runs the steps one after the other while it is up:
    // each step is tried on a timer until it says it is done. Whatever is still open at the end is closed.
    private static void Drive(Action open, params Func<bool>[] steps)
    {
        int step = 0;
        int ticks = 0;
        Exception failure = null;
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            ticks++;
            try
            {
                if (step < steps.Length && steps[step]())
                {
                    step++;
                }
            }
            catch (Exception e)
            {
                failure = e;
                step = steps.Length + 1;
            }
            if (step >= steps.Length || ticks > 600)
            {
                timer.Stop();
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    form.Close();
                }
            }
        };
        timer.Start();
        open();
        DateTime end = DateTime.Now.AddSeconds(35);
        while (timer.Enabled && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        timer.Stop();
        if (failure != null)
        {
            throw new Exception("step " + step + " failed", failure);
        }
        Assert.True(step == steps.Length, "stopped at step " + step + " of " + steps.Length);
    }

    // Each control of a shown form has its window and has been painted on the screen of the X server.
    private static void AssertDrawn(Form form)
    {
        foreach (Control control in AllControls(form))
        {
            Assert.True(control.IsHandleCreated, control.Name + " has no window");
        }
        int colours = 0;
        for (int attempt = 0; attempt < 40 && colours <= 3; attempt++)
        {
            form.Refresh();
            Application.DoEvents();
            colours = ColoursOnScreen(form);
            System.Threading.Thread.Sleep(25);
        }
        Assert.True(colours > 3, form.Name + " shows nothing");
    }

    private static int ColoursOnScreen(Form form)
    {
        using (Bitmap screen = new Bitmap(form.Width, form.Height))
        {
            using (Graphics graphics = Graphics.FromImage(screen))
            {
                graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
            }
            HashSet<int> colours = new HashSet<int>();
            for (int x = 0; x < screen.Width; x += 3)
            {
                for (int y = 0; y < screen.Height; y += 3)
                {
                    colours.Add(screen.GetPixel(x, y).ToArgb());
                }
            }
            return colours.Count;
        }
    }

    private static IEnumerable<Control> AllControls(Control parent)
    {
        foreach (Control control in parent.Controls)
        {
            if (!control.Visible)
            {
                continue;
            }
            yield return control;
            foreach (Control child in AllControls(control))
            {
                yield return child;
            }
        }
    }

    // Clicks the button once the current step has returned, so that a dialog it opens runs its own loop.
    // A user clicks only a button that is drawn: shown, and inside each of its containers.
    private static IAsyncResult Click(Form form, string button)
    {
        Button target = Field<Button>(form, button);
        Rectangle bounds = target.Bounds;
        for (Control control = target; control.Parent != null; control = control.Parent)
        {
            Assert.True(control.Visible && control.Parent.ClientRectangle.Contains(bounds), button + " is out of reach in " + control.Parent.Name);
            bounds.Offset(control.Parent.Location);
        }
        return form.BeginInvoke(new MethodInvoker(() => target.PerformClick()));
    }

    [Fact]
    public void ActivationWithAKeyIsRefusedAndTheProgramGoesOnInDemoMode()
    {
        List<string> messages = new List<string>();
        ApplicationForm application = null;
        string requestCode = null;

        Assert.False(ActivationManager.LoadActivationState());
        Drive(() => { application = new ApplicationForm(); application.ShowDialog(); },
            () =>
            {
                if (Open<ApplicationForm>() == null) return false;
                AssertDrawn(application);
                Field<RadTextBox>(application, "RadTextBox_ActivationCode").Text = "alsa-2016-0001";
                Click(application, "RadButton_Activate");
                return true;
            },
            () =>
            {
                PasswordDialog keyDialog = Open<PasswordDialog>();
                if (keyDialog == null) return false;
                Assert.False(application.Visible);
                AssertDrawn(keyDialog);
                requestCode = Field<RadTextBox>(keyDialog, "RadTextBox_ValueToBeGiven").Text;
                Field<RadTextBox>(keyDialog, "RadTextBox_AnswerByUser").Text = requestCode;
                Click(keyDialog, "RadButton_OK_GiveValue");
                return true;
            },
            () =>
            {
                Form box = OpenMessageBox();
                if (box == null) return false;
                messages.Add(Field<string>(box, "msgbox_text"));
                box.Close();
                return true;
            },
            () =>
            {
                PasswordDialog keyDialog = Open<PasswordDialog>();
                Assert.NotNull(keyDialog);
                keyDialog.Close();
                return true;
            },
            () =>
            {
                if (!application.Visible) return false;
                Click(application, "RadButton_Demo");
                return true;
            });

        Assert.Equal(ActivationManager.ComputeHash("ALSA-2016-0001"), requestCode);
        Assert.Equal(new[] { StringResolver.ResolveString(-1195715473) }, messages);
        Assert.False(application.IsActivated);
        Assert.True(AppConfig.IsSupportEnabled || AppConfig.IsOverrideEnabled);
        Assert.True(AppConfig.IsSupportEnabled);
        Assert.False(AppConfig.IsOverrideEnabled);
        RegistryKey product = ActivationManager.GetRegistryRoot().OpenSubKey(ActivationManager.GetProductKeyPath());
        Assert.True(product == null || product.GetValue("ActivationCode") == null);
        Assert.False(ActivationManager.LoadActivationState());
    }

    [Fact]
    public void InfoDialogShowsTheNoticeAtStartUntilItIsClosed()
    {
        InfoDialog dialog = new InfoDialog();
        string notice = null;

        Drive(() => dialog.ShowDialog(),
            () =>
            {
                if (!dialog.Visible) return false;
                AssertDrawn(dialog);
                notice = Field<RadLabel>(dialog, "radLabel1").Text;
                Click(dialog, "rbiptal");
                return true;
            },
            () => dialog.IsDisposed || !dialog.Visible);

        Assert.Equal(StringResolver.ResolveString(-1195699176), notice);
    }

    [Fact]
    public void TheProgramStartsInDemoModeOnTheDashboardOfCompanies()
    {
        string folder = Path.Combine(AppConfig.GetDefaultDataDirectory(), "Started Company");
        Directory.CreateDirectory(folder);
        AppConfig.SetExportDirectory(Path.Combine(folder, AppConfig.GetDefaultServerName()));
        File.Copy(AppConfig.GetDefaultBackupDirectory(), AppConfig.GetExportDirectory());
        DataAccessFactory.Create().CountRows("INSERT INTO Company (CompID, CompanyName) VALUES ('C-9', 'Started Company')");
        // The editor's child process, which the program ends when it closes.
        Process editor = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
        AppConfig.StatusCode = editor.Id;
        List<string> companies = new List<string>();
        string confirmation = null;
        try
        {
            Drive(() => typeof(MainForm).Assembly.GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null),
                () =>
                {
                    ApplicationForm application = Open<ApplicationForm>();
                    if (application == null) return false;
                    AssertDrawn(application);
                    Click(application, "RadButton_Demo");
                    return true;
                },
                () =>
                {
                    InfoDialog notice = Open<InfoDialog>();
                    if (notice == null) return false;
                    notice.Close();
                    return true;
                },
                () =>
                {
                    MainForm dashboard = Open<MainForm>();
                    if (dashboard == null || Open<InfoDialog>() != null) return false;
                    AssertDrawn(dashboard);
                    foreach (GridViewRowInfo row in Field<RadGridView>(dashboard, "recordsGrid").Rows)
                    {
                        companies.Add(ValueConverter.ToText(row.Cells[0].Value));
                    }
                    Open<MainForm2>().BeginInvoke(new MethodInvoker(Open<MainForm2>().Close));
                    return true;
                },
                () =>
                {
                    Form box = OpenMessageBox();
                    if (box == null) return false;
                    confirmation = Field<string>(box, "msgbox_text");
                    box.DialogResult = DialogResult.Yes;
                    box.Close();
                    return true;
                },
                () => Application.OpenForms.Count == 0);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
        Assert.True(AppConfig.IsSupportEnabled);
        Assert.Equal(new[] { "Started Company" }, companies);
        Assert.Contains("Do you want to close this program?", confirmation);
        Assert.True(editor.WaitForExit(5000));
    }

    [Fact]
    public void LaunchDialogShowsTheTextOfItsResource()
    {
        Form dashboard = new Form();
        LaunchDialog dialog = new LaunchDialog();
        string text = null;

        Drive(() => { dashboard.Show(); dialog.Show(dashboard); },
            () =>
            {
                if (!dialog.Visible) return false;
                AssertDrawn(dialog);
                text = Field<RadPanel>(dialog, "messagePanel").Text;
                return true;
            });

        Assert.Contains("Viewer/Viewer.exe", text);
        Assert.Contains("Converter/Converter.exe", text);
    }

    [Fact]
    public void LaunchDialogReportsAMissingProgramAndCloses()
    {
        LaunchDialog dialog = new LaunchDialog { UseAlternatePath = true };
        List<string> messages = new List<string>();
        Assert.False(File.Exists(AppConfig.GetProfileFilePath()));

        Drive(() => dialog.Show(),
            () =>
            {
                if (!dialog.Visible) return false;
                Click(dialog, "openButton");
                return true;
            },
            () =>
            {
                Form box = OpenMessageBox();
                if (box == null) return false;
                messages.Add(Field<string>(box, "msgbox_text"));
                box.Close();
                return true;
            },
            () => dialog.IsDisposed);

        Assert.Single(messages);
    }

    [Fact]
    public void AboutShowsTheVersionAndTheDemoMode()
    {
        AboutForm form = new AboutForm();
        List<string> texts = new List<string>();

        Drive(() => form.ShowDialog(),
            () =>
            {
                if (!form.Visible) return false;
                AssertDrawn(form);
                foreach (string label in new[] { "titleLabel", "yearLabel", "licenceLabel", "supportLabel" })
                {
                    texts.Add(Field<RadLabel>(form, label).Text);
                }
                Click(form, "okButton");
                return true;
            },
            () => !form.Visible);

        Assert.Equal(AppConfig.GetRemoteUrl(), texts[0]);
        Assert.EndsWith(AppConfig.ReleaseFileName, texts[0]);
        Assert.Contains(AppConfig.GetTrialEndDate().ToShortDateString(), texts[1]);
        Assert.Contains("demo mode", texts[2]);
        Assert.Contains(AppConfig.ServiceEndpoint, texts[3]);
    }

    [Fact]
    public void GuideOpensBesideTheDashboardWithItsSteps()
    {
        Form dashboard = new Form();
        GuideForm form = new GuideForm();
        string guide = null;

        Drive(() => { dashboard.Show(); form.Show(dashboard); },
            () =>
            {
                if (!form.Visible) return false;
                AssertDrawn(form);
                guide = Field<RadPanel>(form, "guidePanel").Text;
                return true;
            });

        Assert.StartsWith("1. ", guide);
        Assert.Contains("7. ", guide);
    }

    // A counted key's registry entry as ActivationManager writes it: allowed#used#answer+entries.
    private static void StoreCountedEntry(string code, int allowed, int used)
    {
        RegistryKey entries = ActivationManager.GetRegistryRoot().CreateSubKey(ActivationManager.GetEntriesKeyPath());
        entries.SetValue(ValueConverter.Encrypt(code), ValueConverter.Encrypt(allowed + "#" + used + "#" + ActivationManager.ComputeHash(code) + "+$1=First Company"));
    }

    [Fact]
    public void CounterShowsTheUsageOfTheCountedKeys()
    {
        StoreCountedEntry("#T-2016-0001", 5, 2);
        StoreCountedEntry("#T-2016-0002", 3, 0);
        CounterForm form = new CounterForm();
        string totals = null;
        int rows = -1;

        Drive(() => form.ShowDialog(),
            () =>
            {
                if (!form.Visible) return false;
                AssertDrawn(form);
                totals = Field<RadLabel>(form, "totalsLabel").Text;
                rows = Field<RadGridView>(form, "entriesGridView").Rows.Count;
                form.Close();
                return true;
            });

        Assert.Equal("Allowed: 8    Used: 2    Remaining: 6", totals);
        // No key verifies with the licence server's stand-in, so none is listed as a usable key.
        Assert.Equal(0, rows);
        Assert.Equal(8, AppConfig.GetBatchSize());
        Assert.Equal(2, AppConfig.GetRetryCount());
    }

    private static DateRangeDialog SetDates(DateRangeDialog dialog, DateTime start, DateTime end)
    {
        Field<RadDateTimePicker>(dialog, "radDateTimePickerTarih1").Value = start;
        Field<RadDateTimePicker>(dialog, "radDateTimePickerTarih2").Value = end;
        return dialog;
    }

    private static GridViewRowInfo RowOf(RadGridView grid, string periodId)
    {
        foreach (GridViewRowInfo row in grid.Rows)
        {
            if (ValueConverter.ToText(row.Cells["PeriodID"].Value) == periodId)
            {
                return row;
            }
        }
        return null;
    }

    [Fact]
    public void PeriodIsAddedAndEditedThroughThePeriodsOfTheCompany()
    {
        Assert.Equal(1, DataAccessFactory.Create().CountRows("INSERT INTO Company (CompID, CompanyName) VALUES ('C-1', 'First Company')"));
        PageManagerForm form = new PageManagerForm();
        form.Text = "First Company - periods";
        RadGridView grid = Field<RadGridView>(form, "periodsGridView");
        List<string> titles = new List<string>();
        DateTime loadedStart = DateTime.MinValue;
        string newPeriod = null;

        Drive(() => form.ShowDialog(),
            () =>
            {
                if (!form.Visible) return false;
                AssertDrawn(form);
                Assert.Equal(1, grid.Rows.Count);
                Click(form, "addButton");
                return true;
            },
            () =>
            {
                DateRangeDialog dialog = Open<DateRangeDialog>();
                if (dialog == null) return false;
                AssertDrawn(dialog);
                titles.Add(dialog.Text);
                Click(SetDates(dialog, new DateTime(2015, 4, 1), new DateTime(2016, 3, 31)), "rbok");
                return true;
            },
            () =>
            {
                if (Open<DateRangeDialog>() != null || grid.Rows.Count != 2) return false;
                foreach (GridViewRowInfo row in grid.Rows)
                {
                    if (ValueConverter.ToText(row.Cells["PeriodID"].Value) != "20162017")
                    {
                        newPeriod = ValueConverter.ToText(row.Cells["PeriodID"].Value);
                    }
                }
                grid.CurrentRow = RowOf(grid, newPeriod);
                Click(form, "editButton");
                return true;
            },
            () =>
            {
                DateRangeDialog dialog = Open<DateRangeDialog>();
                if (dialog == null) return false;
                titles.Add(dialog.Text);
                loadedStart = Field<RadDateTimePicker>(dialog, "radDateTimePickerTarih1").Value;
                Assert.True(Field<Button>(dialog, "rbok").Enabled);
                Click(SetDates(dialog, new DateTime(2015, 1, 1), new DateTime(2015, 12, 31)), "rbok");
                return true;
            },
            () => Open<DateRangeDialog>() == null);

        Assert.Equal(new[] { "Add period", "Edit period" }, titles);
        Assert.Equal(new DateTime(2015, 4, 1), loadedStart);
        DataTable periods = Query("SELECT PeriodID, StartDate, EndDate, CompanyCode FROM Periods ORDER BY StartDate");
        Assert.Equal(2, periods.Rows.Count);
        Assert.Equal("C-1", ValueConverter.ToText(periods.Rows[0]["CompanyCode"]));
        Assert.Equal(newPeriod, ValueConverter.ToText(periods.Rows[0]["PeriodID"]));
        Assert.Equal(new DateTime(2015, 1, 1), ValueConverter.ToDateTime(periods.Rows[0]["StartDate"]));
        Assert.Equal(new DateTime(2015, 12, 31), ValueConverter.ToDateTime(periods.Rows[0]["EndDate"]));
        Assert.Equal("20162017", ValueConverter.ToText(periods.Rows[1]["PeriodID"]));
        Assert.Equal(new DateTime(2017, 3, 31), ValueConverter.ToDateTime(periods.Rows[1]["EndDate"]));
    }

    [Fact]
    public void FinancialYearOfTheVersionCannotBeEdited()
    {
        PageManagerForm form = new PageManagerForm();
        RadGridView grid = Field<RadGridView>(form, "periodsGridView");
        bool okEnabled = true;

        Drive(() => form.ShowDialog(),
            () =>
            {
                if (!form.Visible || grid.Rows.Count == 0) return false;
                grid.CurrentRow = RowOf(grid, AppConfig.GetUpdateUrl() + AppConfig.GetSupportPageUrl());
                Click(form, "editButton");
                return true;
            },
            () =>
            {
                DateRangeDialog dialog = Open<DateRangeDialog>();
                if (dialog == null) return false;
                okEnabled = Field<Button>(dialog, "rbok").Enabled;
                Click(dialog, "rbiptal");
                return true;
            },
            () => Open<DateRangeDialog>() == null);

        Assert.False(okEnabled);
        DataTable periods = Query("SELECT StartDate, EndDate FROM Periods");
        Assert.Equal(1, periods.Rows.Count);
        Assert.Equal(AppConfig.GetTrialStartDate(), ValueConverter.ToDateTime(periods.Rows[0]["StartDate"]));
    }

    [Fact]
    public void SettingsDialogLoadsAndAnswersOk()
    {
        SettingsDialog dialog = new SettingsDialog();
        DialogResult result = DialogResult.None;

        Drive(() => result = dialog.ShowDialog(),
            () =>
            {
                if (!dialog.Visible) return false;
                AssertDrawn(dialog);
                Click(dialog, "button2");
                return true;
            },
            () => !dialog.Visible);

        Assert.Equal(DialogResult.OK, result);
    }

    // The command line as the started program gets it (Environment.GetCommandLineArgs): the program, then
    // the arguments split at white space outside double quotes.
    private static string[] CommandLine(ProcessStartInfo info)
    {
        List<string> args = new List<string> { info.FileName };
        string current = null;
        bool quoted = false;
        foreach (char c in info.Arguments + " ")
        {
            if (c == '"')
            {
                quoted = !quoted;
                current = current ?? string.Empty;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (current != null)
                {
                    args.Add(current);
                }
                current = null;
            }
            else
            {
                current = (current ?? string.Empty) + c;
            }
        }
        return args.ToArray();
    }

    [Fact]
    public void RecordIsOpenedInAChildProgramWithTheArgumentsItReads()
    {
        string company = Path.GetFileName(Path.GetDirectoryName(companyDatabase)).Replace(" ", StringResolver.ResolveString(-1195676231));
        Form browser = new Form();
        EmbeddedProcessForm form = new EmbeddedProcessForm("R-1", "T-1", company, "Annual%20report", "Yes", companyDatabase.Replace(" ", "%20"));
        Process child = null;
        bool shown = false;
        form.Shown += delegate { shown = true; };

        Drive(() => { browser.Show(); form.ShowDialog(browser); },
            () =>
            {
                if (!shown) return false;
                AssertDrawn(form);
                return true;
            },
            () =>
            {
                child = Field<Process>(form, "Process");
                return child != null;
            });

        string[] args = CommandLine(child.StartInfo);
        try
        {
            child.Kill();
        }
        catch (InvalidOperationException)
        {
        }
        // What Program.Main reads in child mode.
        Assert.Equal(Application.ExecutablePath, args[0]);
        Assert.True(args.Length > 6);
        Assert.Equal(StringResolver.ResolveString(-1195676234), args[1].ToUpper());
        Assert.Equal("R-1", args[2]);
        Assert.Equal("T-1", args[3]);
        Assert.Contains(args[4], companyDatabase.Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195676231)));
        Assert.Equal(companyDatabase.Replace(" ", "%20"), args[7]);
        Assert.Equal("Annual%20report", args[5]);
        Assert.Equal("Yes", args[6]);
    }

    [Fact]
    public void PagesAreChosenForTheCompany()
    {
        PageSelectDialog dialog = new PageSelectDialog();
        dialog.Text = "First Company - pages";
        RadGridView grid = Field<RadGridView>(dialog, "booksGridView");
        List<string> pages = new List<string>();
        int specialPages = -1;

        Drive(() => dialog.ShowDialog(),
            () =>
            {
                if (!dialog.Visible || grid.Rows.Count == 0) return false;
                AssertDrawn(dialog);
                foreach (GridViewRowInfo row in grid.Rows)
                {
                    pages.Add(ValueConverter.ToText(row.Cells["HESAP_ADI"].Value) + "=" + ValueConverter.ToBoolean(row.Cells["Seçiniz"].Value));
                }
                Field<RadDropDownList>(dialog, "scopeDropDownList").SelectedIndex = 1;
                return true;
            },
            () =>
            {
                specialPages = grid.Rows.Count;
                if (specialPages != 2) return false;
                grid.Rows[0].Cells["Seçiniz"].Value = true;
                Click(dialog, "okButton");
                return true;
            },
            () => !dialog.Visible);

        Assert.Equal(new[] { "General information about the company=True", "Balance sheet=True", "Statement of profit and loss=True",
            "Cash flow statement=True", "Notes to the financial statements=True" }, pages);
        Assert.Equal(2, specialPages);
        Assert.Equal("07=0 06=1 01=1", string.Join(" ", Query("SELECT HESAP, SILINDI FROM MY_DIGER_FIRMA_DONEM WHERE HESAP IN ('06','07','01') ORDER BY HESAP DESC")
            .Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1])));
    }

    [Fact]
    public void CategoriesAreChosen()
    {
        SelectionDialog dialog = new SelectionDialog();
        RadGridView grid = Field<RadGridView>(dialog, "radTreeListView1");
        List<string> categories = new List<string>();

        Drive(() => dialog.ShowDialog(),
            () =>
            {
                if (!dialog.Visible || grid.Rows.Count == 0) return false;
                AssertDrawn(dialog);
                foreach (GridViewRowInfo row in grid.Rows)
                {
                    categories.Add(ValueConverter.ToText(row.Cells["Category"].Value));
                    Assert.False(ValueConverter.ToBoolean(row.Cells["Select"].Value));
                }
                grid.Rows[1].Cells["Select"].Value = true;
                grid.Rows[4].Cells["Select"].Value = true;
                Click(dialog, "radButtonOk");
                return true;
            },
            () => !dialog.Visible);

        Assert.Equal(new[] { "GeneralInformation", "BalanceSheet", "ProfitAndLoss", "CashFlow", "Notes", "DirectorsReport", "AuditorsReport" }, categories);
        Assert.Equal("BalanceSheet Notes", string.Join(" ", Query("SELECT XMLChildName FROM STTblFeatRegHeader WHERE SILINDI = 'CategorySelect' ORDER BY XMLChildName")
            .Rows.Cast<DataRow>().Select(r => r[0])));
        Assert.Equal(5, Query("SELECT XMLChildName FROM STTblFeatRegHeader WHERE SILINDI = 'CategoryDeselect'").Rows.Count);
    }

    private static Form OpenMessageBox()
    {
        foreach (Form form in Application.OpenForms)
        {
            if (form.Visible && form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null)
            {
                return form;
            }
        }
        return null;
    }
}
