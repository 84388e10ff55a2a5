using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Telerik.WinControls.UI;
using Xunit;

// The report editor (MainForm3) on a report that EntryEditForm added for the company, opened as the program's child
// mode opens it (new MainForm3(report, company) on the company's database) and shown in the window its host gives it.
public partial class DialogTests
{
    private const string EditorCin = "L12345MH2010PLC123456";

    // A company with the periods of this year and the last, and a manager report for both, added by EntryEditForm.
    private static string EditorReport()
    {
        DataAccessFactory.Create().CountRows("INSERT INTO Company (CompID, CompanyName, CIN) VALUES ('C-1', 'First Company', '" + EditorCin + "')");
        DataAccessFactory.Create().CountRows("INSERT INTO Periods (PeriodID, StartDate, EndDate) VALUES ('20152016', '2015-04-01', '2016-03-31')");
        return AddReport("C-1");
    }

    private static MainForm3 OpenEditor(string report)
    {
        MainForm3 editor = new MainForm3(report, "C-1");
        Assert.False(editor.IsDirty);
        editor.FormBorderStyle = FormBorderStyle.None;
        return editor;
    }

    // Shown as the child program shows it, in the bounds its host gives it.
    private static void ShowEditor(MainForm3 editor)
    {
        editor.Show();
        editor.Bounds = Screen.PrimaryScreen.WorkingArea;
    }

    private static RadTreeNode ConceptNode(MainForm3 editor, string label)
    {
        return Field<RadTreeView>(editor, "NavigationTree").Nodes.SelectMany(n => new[] { n }.Concat(Descendants(n))).First(n => n.Text == label);
    }

    // The step that chooses a concept in the editor's tree, once the editor is shown.
    private static Func<bool> ChooseConcept(MainForm3 editor, string label)
    {
        return () =>
        {
            if (!editor.Visible) return false;
            Field<RadTreeView>(editor, "NavigationTree").SelectedNode = ConceptNode(editor, label);
            return true;
        };
    }

    private static IEnumerable<RadTreeNode> Descendants(RadTreeNode node)
    {
        return node.Nodes.SelectMany(n => new[] { n }.Concat(Descendants(n)));
    }

    // Keys typed in the grid, as its window gets them (a character message each): a key starts the edit of the
    // current cell, or goes on into the text of the cell's open editor, and Enter ends the edit.
    private static void TypeInGrid(RadGridView grid, string text)
    {
        DataGridView host = grid.Controls.OfType<DataGridView>().Single();
        MethodInfo windowProcedure = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (char key in text)
        {
            Control editor = host.Controls.Cast<Control>().SingleOrDefault(c => c is UpDownBase || c is TextBoxBase);
            Control target = editor == null ? host : editor as TextBoxBase ?? editor.Controls.OfType<TextBoxBase>().Single();
            windowProcedure.Invoke(target, new object[] { Message.Create(target.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) });
        }
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(host.Controls.Cast<Control>().Single(c => c is UpDownBase || c is TextBoxBase), new object[] { new KeyEventArgs(Keys.Enter) });
    }

    // The steps that type a value into this year's cell of the share capital: its concept chosen in the tree, then the
    // cell clicked with the mouse, which makes it current, and clicked again, which opens its editor, empty; then the keys.
    private static Func<bool>[] TypeShareCapital(MainForm3 editor, string text)
    {
        List<Exception> thrown = new List<Exception>();
        Func<bool> click = () => Mouse(editor.MainGrid, host => host["Value_20162017", host.CurrentCell.RowIndex], thrown, "OnMouseDown", "OnMouseUp", "OnMouseClick");
        return new Func<bool>[]
        {
            ChooseConcept(editor, "Share capital"),
            click,
            () => editor.MainGrid.CurrentColumn.Name == "Value_20162017" && click(),
            () =>
            {
                UpDownBase box = editor.MainGrid.Controls.OfType<DataGridView>().Single().Controls.OfType<UpDownBase>().SingleOrDefault();
                if (box == null) return false;
                Assert.Equal(string.Empty, box.Text);
                Assert.Empty(thrown);
                TypeInGrid(editor.MainGrid, text);
                return true;
            }
        };
    }

    [Fact]
    public void TheEditorOpensTheReportWithTheConceptsOfTheTaxonomyAndItsPeriods()
    {
        MainForm3 editor = OpenEditor(EditorReport());
        List<string> roles = null;
        List<string> rows = new List<string>();
        List<string> columns = null;
        string expander = null;

        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                AssertDrawn(editor);
                roles = Field<RadTreeView>(editor, "NavigationTree").Nodes.Select(n => n.Text).ToList();
                foreach (GridViewRowInfo row in editor.MainGrid.Rows)
                {
                    rows.Add(ValueConverter.ToText(row.Cells["Label"].Value));
                }
                columns = editor.MainGrid.Columns.Cast<GridViewDataColumn>().Where(c => c.IsVisible).Select(c => c.HeaderText).ToList();
                RadTreeView tree = Field<RadTreeView>(editor, "NavigationTree");
                ClickNode(tree, "Directors", true);
                TreeNode directors = tree.Controls.OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single(n => n.Text == "Directors");
                expander = tree.SelectedNode.Text + "; Directors " + (directors.IsExpanded ? "expanded" : "collapsed");
                return true;
            });

        Assert.False(editor.IsDirty);
        Assert.Equal(new[] { "General information", "Balance sheet", "Statement of profit and loss", "Directors", "Revenue by product" }, roles);
        Assert.Equal(new[] { "Share capital", "Reserves and surplus", "Shareholders funds" }, Descendants(ConceptNode(editor, "Balance sheet")).Skip(1).Select(n => n.Text));
        Assert.Contains("Name of company", rows);
        Assert.Contains("Significant accounting policies", rows);
        Assert.Equal(new[] { "Particulars", "01-04-2016 - 31-03-2017", "01-04-2015 - 31-03-2016" }, columns);
        // A click on a section's expander opens it and leaves the section shown as it was.
        Assert.Equal("General information; Directors expanded", expander);
    }

    [Fact]
    public void AValueEnteredInTheGridIsSavedWithItsTotal()
    {
        string report = EditorReport();
        MainForm3 editor = OpenEditor(report);
        List<string> messages = new List<string>();
        // With the backup's interval at 0, Save also starts the timed backup (Backup.exe) of the company's database.
        AppConfig.SetGracePeriodDays(0);
        string backup = Path.Combine(Application.StartupPath, "Backup_" + AppConfig.GetUpdateUrl() + ".zip");
        File.Delete(backup);
        byte[] backedUp = null;

        Drive(() => ShowEditor(editor), TypeShareCapital(editor, "1500000").Concat(new Func<bool>[]
        {
            () =>
            {
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(messages),
            () =>
            {
                try
                {
                    using (ZipFile zip = new ZipFile(backup))
                    using (MemoryStream entry = new MemoryStream())
                    {
                        zip.GetInputStream(zip.GetEntry(Path.GetFileName(companyDatabase))).CopyTo(entry);
                        backedUp = entry.ToArray();
                    }
                }
                catch (Exception e) when (e is IOException || e is ZipException)
                {
                    // Not there yet, or still being written.
                    return false;
                }
                Assert.True(editor.Visible);
                return true;
            }
        }).ToArray());

        Assert.Equal(new[] { "The report has been saved." }, messages);
        Assert.Equal(File.ReadAllBytes(companyDatabase), backedUp);
        Assert.Equal(new[] { "sample_ShareCapital 20162017 1500000 INR", "sample_ShareholdersFunds 20162017 1500000 INR" },
            Query("SELECT Element, Period, Value, Unit FROM Facts WHERE ReportID = '" + report + "' ORDER BY Element").Rows.Cast<DataRow>()
                .Select(r => r[0] + " " + r[1] + " " + ValueConverter.ToDouble(r[2]) + " " + r[3]));
    }

    [Fact]
    public void AValueMultipliedAndAUnitChosenFromTheCellMenuAreSavedAndACellLeftWithEscapeOrGivenLettersStaysEmpty()
    {
        string report = EditorReport();
        MainForm3 editor = OpenEditor(report);
        RadDropDownMenu menu = Field<RadContextMenu>(editor, "CellContextMenu").DropDown;

        Drive(() => ShowEditor(editor), TypeShareCapital(editor, "1500.25").Concat(new Func<bool>[]
        {
            () =>
            {
                ClickCell(editor.MainGrid, "Share capital", "Value_20162017", MouseButtons.Right);
                return true;
            },
            () =>
            {
                if (!menu.Visible) return false;
                ToolStripMenuItem multiply = (ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Multiply by");
                ToolStripItem thousand = multiply.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Thousand");
                // The menu's first list is the unit of the value.
                ToolStripComboBox units = menu.Items.OfType<ToolStripComboBox>().First();
                units.SelectedIndex = units.FindStringExact("US dollar");
                editor.BeginInvoke(new MethodInvoker(() =>
                {
                    thousand.PerformClick();
                    menu.Close(ToolStripDropDownCloseReason.ItemClicked);
                }));
                return true;
            },
            () =>
            {
                // The editor of the reserves opened with F2, as the grid's window gets the key, and left with Escape.
                DataGridView host = editor.MainGrid.Controls.OfType<DataGridView>().Single();
                host.CurrentCell = host["Value_20162017", host.CurrentCell.RowIndex + 1];
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(host, new object[] { Message.Create(host.Handle, 0x0100, (IntPtr)(int)Keys.F2, IntPtr.Zero) });
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(host.Controls.Cast<Control>().Single(c => c is UpDownBase), new object[] { new KeyEventArgs(Keys.Escape) });
                // Letters typed into the reserves, then Enter, enter nothing.
                TypeInGrid(editor.MainGrid, "xy");
                Click(editor, "saveButton");
                return true;
            },
            () => Answer(new List<string>())
        }).ToArray());

        Assert.Equal(new[] { "sample_ShareCapital 1500250 USD", "sample_ShareholdersFunds 1500250 INR" },
            Query("SELECT Element, Value, Unit FROM Facts WHERE ReportID = '" + report + "' ORDER BY Element").Rows.Cast<DataRow>()
                .Select(r => r[0] + " " + ValueConverter.ToDouble(r[1]) + " " + r[2]));
    }

    // A value of the report as the editor saves it: one row per concept, place (role) and period.
    private static void SavedFact(string report, string element, string role, string value, string period = "20162017")
    {
        DataAccessFactory.Create().CountRows("INSERT INTO Facts (FactID, ReportID, Period, Element, TuplePath, LabelRole, Prefix, ParentTuple, Decimals, Unit, Value) VALUES ('" +
            Guid.NewGuid() + "', '" + report + "', '" + period + "', '" + element + "', '', 'http://www.xbrl.org/2003/role/label', 'http://www.alsavel.example/taxonomy/2016/role/" + role + "', '', 2, 'INR', '" + value + "')");
    }

    // Clicks Validate and answers the message it ends with, or closes the results it shows as the user closes them, clicks
    // Validate again and takes the results shown again: each finding as its element and message under the window's
    // headings, then the concept that a double-click on the last finding chooses in the editor.
    private static string Validate(MainForm3 editor, out string message, out List<string> findings)
    {
        DateTime start = DateTime.Now.AddSeconds(-1);
        string shown = null;
        List<string> listed = new List<string>();
        HelpForm results = null;
        IAsyncResult pending = null;
        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                Click(editor, "exportSplitButton");
                return true;
            },
            () =>
            {
                Form box = OpenMessageBox();
                results = Open<HelpForm>();
                if (box != null)
                {
                    shown = Field<string>(box, "msgbox_text");
                    box.Close();
                }
                else if (results != null)
                {
                    results.Close();
                    pending = Click(editor, "exportSplitButton");
                }
                return box != null || results != null;
            },
            () =>
            {
                if (results != null)
                {
                    if (!pending.IsCompleted) return false;
                    Assert.Same(results, Open<HelpForm>());
                    RadGridView grid = Field<RadGridView>(results, "resultsGridView");
                    foreach (GridViewRowInfo row in grid.Rows)
                    {
                        listed.Add(grid.Columns["ErrorDescription"].HeaderText + " " + ValueConverter.ToText(row.Cells["ErrorDescription"].Value) + ", " +
                            grid.Columns["Element"].HeaderText + " " + ValueConverter.ToText(row.Cells["Element"].Value));
                    }
                    AssertDrawn(results);
                    pending = DoubleClick(grid, grid.Rows.Count - 1);
                }
                return true;
            },
            () =>
            {
                if (results != null)
                {
                    if (!pending.IsCompleted) return false;
                    listed.Add("Chosen " + Field<RadTreeView>(editor, "NavigationTree").SelectedNode.Text);
                    results.Close();
                }
                return true;
            });
        message = shown;
        findings = listed;
        string[] instances = Directory.GetFiles(Path.GetTempPath(), "XBRL_*.xml").Where(f => File.GetLastWriteTime(f) >= start).OrderBy(File.GetLastWriteTime).ToArray();
        string xml = File.ReadAllText(instances.Last());
        foreach (string instance in instances)
        {
            File.Delete(instance);
        }
        return xml;
    }

    // Mono's date picker does with the key what it does with a key typed into it.
    [Fact]
    public void TheKeyThatStartsTheEditOfADateCellReachesItsDatePicker()
    {
        MainForm3 editor = OpenEditor(EditorReport());
        List<char> pressed = new List<char>();

        Drive(() => ShowEditor(editor),
            () =>
            {
                if (!editor.Visible) return false;
                DataGridView host = editor.MainGrid.Controls.OfType<DataGridView>().Single();
                host.ControlAdded += (s, e) => e.Control.KeyPress += (k, key) => pressed.Add(key.KeyChar);
                host.CurrentCell = host["Value_20162017", Enumerable.Range(0, host.RowCount).First(r => editor.MainGrid.Rows[r].Cells["Label"].Value.ToString().Trim() == "Date of board meeting")];
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(host, new object[] { Message.Create(host.Handle, 0x0102, (IntPtr)'1', IntPtr.Zero) });
                Assert.IsAssignableFrom<DateTimePicker>(host.Controls.Cast<Control>().Single(c => c.Visible));
                return true;
            });

        Assert.Equal(new[] { '1' }, pressed);
    }

    [Fact]
    public void TheInstanceOfTheReportIsGeneratedAndValidated()
    {
        string report = EditorReport();
        SavedFact(report, "sample_Expenses", "ProfitLoss", "4200000");
        string message;
        List<string> findings;

        string xml = Validate(OpenEditor(report), out message, out findings);

        Assert.Equal("No errors were found in the report.", message);
        Assert.Empty(findings);
        Assert.Contains("<identifier scheme=\"http://www.mca.gov.in/CIN\">" + EditorCin + "</identifier>", xml);
        Assert.Matches("<sample:Expenses [^>]*contextRef=\"Dur_20160401_20170331\"[^>]*unitRef=\"INR\"[^>]*>4200000</sample:Expenses>", xml);
    }

    [Fact]
    public void ValuesThatDisagreeInTwoPlacesOfTheReportAreListedInTheResults()
    {
        string report = EditorReport();
        SavedFact(report, "sample_Revenue", "ProfitLoss", "5000000");
        SavedFact(report, "sample_Revenue", "ProductRevenue", "4500000");
        string message;
        List<string> findings;

        Validate(OpenEditor(report), out message, out findings);

        Assert.Null(message);
        Assert.Equal(new[] { "Element sample_Revenue, Message This element has different values in different places of the report for the same period. Enter the same value wherever it appears.",
            "Chosen Revenue from operations" }, findings);
    }

    [Fact]
    public void AFindingOfTheValidatorIsListedUnderItsElementAndTakesTheEditorToItsFact()
    {
        string report = EditorReport();
        SavedFact(report, "sample_CompanyCINNumber", "GeneralInformation", "L12345MH2010PLC12345");
        string message;
        List<string> findings;

        Validate(OpenEditor(report), out message, out findings);

        Assert.Contains(findings, f => f.StartsWith("Element sample_CompanyCINNumber, Message The format of"));
        Assert.Equal("Chosen Corporate identity number", findings.Last());
    }

    [Fact]
    public void TheInputTemplateIsACopyOfTheDataEntryWorkbookWithTheReportsValues()
    {
        string report = EditorReport();
        SavedFact(report, "sample_Revenue", "ProfitLoss", "5000000");
        MainForm3 editor = OpenEditor(report);
        // The copies written from here on (a copy is named after the second it is made in, which another may share).
        Dictionary<string, DateTime> before = Directory.GetFiles(Path.GetTempPath(), "Workbook_*.xls").ToDictionary(f => f, File.GetLastWriteTimeUtc);
        Func<IEnumerable<string>> written = () => Directory.GetFiles(Path.GetTempPath(), "Workbook_*.xls").Where(f => !before.ContainsKey(f) || File.GetLastWriteTimeUtc(f) != before[f]);

        // The copy is opened with the desktop's opener, which this machine may lack.
        using (DialogCloser dialogs = new DialogCloser())
        {
            Drive(() => ShowEditor(editor),
                () =>
                {
                    if (!editor.Visible) return false;
                    Click(editor, "resetButton");
                    return true;
                },
                () => written().Any());
        }

        string copy = written().Single();
        FarPoint.Win.Spread.FpSpread spread = new FarPoint.Win.Spread.FpSpread();
        spread.OpenExcel(copy);
        FarPoint.Win.Spread.SheetView sheet = spread.Sheets.Find("Profit and loss");
        Assert.Equal("sample_Revenue", sheet.Cells[4, ReportExporter.CodeColumn].Value);
        Assert.Equal(5000000, ValueConverter.ToDouble(sheet.Cells[4, ReportExporter.FirstPeriodColumn].Value));
        File.Delete(copy);
    }
}
