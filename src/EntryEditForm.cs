/*
 * A Telerik WinForms dialog that creates or edits one report row and the folder rows linked to it,
 * reading and writing through a single IDataGateway. Callers set the mode, record id and company
 * code before the form loads. The Load handler then fills the lookup lists, settles the mode radio
 * buttons for the build, loads the stored row in update mode and marks folder rows in the grid.
 * The mode radio buttons drive ApplyMode, which rewrites the document label, the import field and
 * the generated report name. On OK, ValidateInput gates the save; the row is then inserted or
 * updated, and SaveReportDocuments replaces the linked folder rows with the grid rows that are
 * checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class EntryEditForm : RadForm
{
    private IContainer components = null;
    private RadMultiColumnComboBox entityComboBox;
    private RadButton okButton;
    private RadLabel entityNameLabel;
    private RadLabel currencyLabel;
    private RadLabel reportNameLabel;
    private RadTextBox reportNameTextBox;
    private RadDropDownList currencyDropDown;
    private RadDropDownList entityDropDown;
    private RadGroupBox foldersGroupBox;
    private RadButton cancelButton;
    private RadGridView foldersGridView;
    private RadPanel buttonPanel;
    private RadButton browseFolderButton;
    private RadTextBox folderTextBox;
    private RadLabel folderLabel;
    private RadGroupBox propertiesGroupBox;
    private RadDropDownList dataTypeDropDown;
    private RadLabel dataTypeLabel;
    private RadDropDownList unitDropDown;
    private RadDropDownList reportKindDropDown;
    private RadDropDownList currencyCodeDropDown;
    private RadLabel reportKindLabel;
    private RadDropDownList languageDropDown;
    private RadLabel languageLabel;
    private RadioButton managerModeRadioButton;
    private RadioButton auditorModeRadioButton;
    private RadLabel periodSeparatorLabel;
    private RadLabel periodLabel;
    private RadDateTimePicker periodStartPicker;
    private RadDateTimePicker periodEndPicker;
    private RadPanel importPanel;
    private RadLabel importLabel;
    private RadButton browseFileButton;
    private RadTextBox importFileTextBox;
    private RadDropDownList checkSettingsDropDown;
    private RadLabel documentNumberLabel;
    private RadLabel documentNumberValueLabel;
    private CheckBox enterContentCheckBox;
    private LinkLabel adminPasswordLinkLabel;
    private RadButton helpButton;
    private RadLabel modeLabel;
    private CheckBox createPackageCheckBox;
    private RadioButton unauditedModeRadioButton;
    /// <summary>
    /// Compared against two resolved strings: one makes OnOkClick insert and one makes it update.
    /// Any other value skips both writes but still saves folder rows.
    /// </summary>
    private string mode = null;
    /// <summary>
    /// Key of the row being edited. In insert mode OnOkClick replaces it with a fresh GUID, so the
    /// insert and the folder rows share one key.
    /// </summary>
    private string recordId = null;
    /// <summary>
    /// Used by the company info query in LoadLookups and written into every insert and update, so
    /// it must be set before the form loads.
    /// </summary>
    private string companyCode = null;
    /// <summary>
    /// One gateway per form instance, shared by every query and statement below.
    /// </summary>
    private IDataGateway dataGateway = DataAccessFactory.Create();
    /// <summary>
    /// Filled by LoadLookups from the company info row and reused by ApplyMode. If ApplyMode ran
    /// before LoadLookups, the generated report name would be built with an empty language part.
    /// </summary>
    private string languageName = string.Empty;

    public EntryEditForm()
    {
        this.InitializeComponent();

        // Shows the import panel only for one edition. Otherwise the panel is hidden and the
        // client area shrinks by its height so no blank band is left: 650 minus the designer
        // height of 43 gives 607.
        if (AppConfig.GetEdition() == StringResolver.ResolveString(-1195676218))
        {
            importPanel.Visible = true;
        }
        else
        {
            importPanel.Visible = false;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height - importPanel.Height);
        }
    }

    public string GetMode()
    {
        return mode;
    }
    /// <summary>
    /// Must be called before the form is shown, because OnFormLoad and LoadFolderPaths branch on
    /// this value.
    /// </summary>
    public void SetMode(string value)
    {
        mode = value;
    }

    public string GetRecordId()
    {
        return recordId;
    }
    public void SetRecordId(string value)
    {
        recordId = value;
    }

    public string GetCompanyCode()
    {
        return companyCode;
    }
    /// <summary>
    /// Must be set before Load, because LoadLookups queries the company info row with it.
    /// </summary>
    public void SetCompanyCode(string value)
    {
        companyCode = value;
    }

    void OnBrowseFileClick(object sender, EventArgs e)
    {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Title = StringResolver.ResolveString(-1195762388);
        ofd.InitialDirectory = Application.StartupPath;
        ofd.Filter = StringResolver.ResolveString(-1195762425);
        // FilterIndex is 1-based, so this preselects the second description/pattern pair in the
        // filter string.
        ofd.FilterIndex = 2;
        // RestoreDirectory puts the process's current directory back after the dialog closes, so
        // later relative paths still resolve as before.
        ofd.RestoreDirectory = true;
        if (ofd.ShowDialog() == DialogResult.OK)
        {
            importFileTextBox.Text = ofd.FileName;
        }

        // Returns focus to this form after the modal dialog closes; the same steps run after
        // either dialog result.
        this.BringToFront();
        this.Activate();
    }

    /// <summary>
    /// Binds the entity, currency and check-settings lists from queries, fills the fixed-item
    /// lists, then reads the company info row to seed the report name, folder path, entity and
    /// currency. It is called from OnFormLoad after the company code is set, and before any mode
    /// change calls ApplyMode.
    /// </summary>
    void LoadLookups()
    {
        string sql = string.Empty;

        sql = StringResolver.ResolveString(-1195715388);
        DataTable dtcln = dataGateway.QueryDataTable(sql);
        entityDropDown.DisplayMember = StringResolver.ResolveString(-1195715424);
        entityDropDown.ValueMember = StringResolver.ResolveString(-1195768016);
        entityDropDown.DataSource = dtcln;

        sql = StringResolver.ResolveString(-1195715437);
        DataTable dtsoft = dataGateway.QueryDataTable(sql);
        currencyDropDown.DisplayMember = StringResolver.ResolveString(-1195689096);
        currencyDropDown.ValueMember = StringResolver.ResolveString(-1195673120);
        currencyDropDown.DataSource = dtsoft;

        sql = StringResolver.ResolveString(-1195715266);
        DataTable dt = dataGateway.QueryDataTable(sql);

        // Three fixed rows are inserted at positions 0, 1 and 2, ahead of the queried rows, with
        // values 100, 0 and 2 in the value column.
        DataRow dr1 = dt.NewRow();
        dr1[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195715085);
        dr1[StringResolver.ResolveString(-1195671949)] = 100;
        dt.Rows.InsertAt(dr1, 0);

        dr1 = dt.NewRow();
        dr1[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696163);
        dr1[StringResolver.ResolveString(-1195671949)] = 0;
        dt.Rows.InsertAt(dr1, 1);

        dr1 = dt.NewRow();
        dr1[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696196);
        dr1[StringResolver.ResolveString(-1195671949)] = 2;
        dt.Rows.InsertAt(dr1, 2);

        checkSettingsDropDown.DisplayMember = StringResolver.ResolveString(-1195689126);
        checkSettingsDropDown.ValueMember = StringResolver.ResolveString(-1195704048);
        checkSettingsDropDown.DataSource = dt;
        // Preselects by value rather than by index, so the selection depends on a row with that
        // value being present after the inserts.
        checkSettingsDropDown.SelectedValue = StringResolver.ResolveString(-1195650187);

        languageDropDown.Items.Add(StringResolver.ResolveString(-1195663799));
        languageDropDown.Items.Add(StringResolver.ResolveString(-1195715097));
        // Each fixed list starts on its first item. InsertReport and UpdateReport read
        // SelectedItem.Text from these lists, so an empty list would fail there.
        languageDropDown.SelectedIndex = 0;

        currencyCodeDropDown.Items.Add(StringResolver.ResolveString(-1195691554));
        currencyCodeDropDown.Items.Add(StringResolver.ResolveString(-1195691684));
        currencyCodeDropDown.SelectedIndex = 0;

        unitDropDown.Items.Add(StringResolver.ResolveString(-1195690263));
        unitDropDown.Items.Add(StringResolver.ResolveString(-1195690418));
        unitDropDown.SelectedIndex = 0;

        dataTypeDropDown.Items.Add(StringResolver.ResolveString(-1195690199));
        dataTypeDropDown.Items.Add(StringResolver.ResolveString(-1195690926));
        dataTypeDropDown.Items.Add(StringResolver.ResolveString(-1195690235));
        dataTypeDropDown.SelectedIndex = 0;

        reportKindDropDown.Items.Add(StringResolver.ResolveString(-1195704007));
        reportKindDropDown.Items.Add(StringResolver.ResolveString(-1195684902));
        reportKindDropDown.Items.Add(StringResolver.ResolveString(-1195704020));
        reportKindDropDown.Items.Add(StringResolver.ResolveString(-1195684966));
        reportKindDropDown.Items.Add(StringResolver.ResolveString(-1195685784));
        reportKindDropDown.Items.Add(StringResolver.ResolveString(-1195685838));
        reportKindDropDown.SelectedIndex = 0;

        sql = StringResolver.ResolveString(-1195715120) + ValueConverter.ToSqlText(this.GetCompanyCode()) + StringResolver.ResolveString(-1195674986);
        // The company info query must return at least one row. With none, Rows[0] below throws
        // before any field is seeded.
        DataTable dtinfo = dataGateway.QueryDataTable(sql);

        this.languageName = ValueConverter.ToText(dtinfo.Rows[0][StringResolver.ResolveString(-1195704107)]).Trim();

        // The report name is start year, separator, end year, language, plus a suffix that depends
        // on the mode (none for the manager button). Trim removes edge spaces left when a piece is
        // empty. ApplyMode repeats the same rules.
        if (unauditedModeRadioButton.Checked == true)
        {
            this.reportNameTextBox.Text = (StringResolver.ResolveString(-1195715166) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195655449) + this.languageName + StringResolver.ResolveString(-1195715180)).Trim();
        }
        else if (managerModeRadioButton.Checked == true)
        {
            this.reportNameTextBox.Text = (StringResolver.ResolveString(-1195715166) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195655449) + this.languageName).Trim();
        }
        else if (auditorModeRadioButton.Checked == true)
        {
            this.reportNameTextBox.Text = (StringResolver.ResolveString(-1195715166) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195655449) + this.languageName + StringResolver.ResolveString(-1195715174)).Trim();
        }

        // The folder path is built from the company row and the trial years, then cleaned.
        // Backslash and colon are kept, so a drive-rooted path survives.
        folderTextBox.Text = this.RemoveInvalidFileNameChars(StringResolver.ResolveString(-1195713931) + ValueConverter.ToText(dtinfo.Rows[0][StringResolver.ResolveString(-1195689688)]) + StringResolver.ResolveString(-1195713943) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year);

        // The entity and currency selections default to the company's own values. In update mode
        // OnFormLoad overwrites them later with the stored row.
        entityDropDown.SelectedValue = ValueConverter.ToText(dtinfo.Rows[0][StringResolver.ResolveString(-1195715525)]);
        currencyDropDown.SelectedValue = ValueConverter.ToText(dtinfo.Rows[0][StringResolver.ResolveString(-1195704213)]);
    }

    /// <summary>
    /// Strips each character that Path.GetInvalidFileNameChars reports, except backslash and colon,
    /// so a full path keeps its separators and drive letter. For example, "C:\Out\Q1*2020" becomes
    /// "C:\Out\Q12020". Forward slash is in that set on Windows and is removed.
    /// </summary>
    private string RemoveInvalidFileNameChars(string text)
    {
        char[] Str_invalids = System.IO.Path.GetInvalidFileNameChars();

        for (int i = 0; i < Str_invalids.Length; i++)
        {
            if (Str_invalids[i] != '\\' && Str_invalids[i] != ':')
            {
                text = text.Replace(Str_invalids[i].ToString(), string.Empty);
            }
        }

        return text;
    }

    /// <summary>
    /// The save sequence runs in a fixed order: validate, ensure the folder exists, assign the key,
    /// write the row, write the folder rows, warn, and close.
    /// </summary>
    void OnOkClick(object sender, EventArgs e)
    {
        if (!ValidateInput())
        {
            return;
        }

        // Any exception while creating the folder is caught and discarded, so the save continues
        // whether or not the directory now exists.
        try
        {
            string directoryname = RemoveInvalidFileNameChars(folderTextBox.Text);
            if (!System.IO.Directory.Exists(directoryname))
            {
                System.IO.Directory.CreateDirectory(directoryname);
            }
        }
        catch { }

        // The key is generated after validation and before InsertReport, so the insert and
        // SaveReportDocuments use the same new key.
        if (this.GetMode() == StringResolver.ResolveString(-1195675712))
            this.SetRecordId(Guid.NewGuid().ToString());


        bool failed = false;

        if (this.GetMode() == StringResolver.ResolveString(-1195675712))
            failed = InsertReport();
        else if (this.GetMode() == StringResolver.ResolveString(-1195687104))
            failed = UpdateReport();

        // A true result stops the save and shows the gateway's connection-string text as the error
        // message. The folder rows are then left unchanged.
        if (failed)
        {
            Dialogs.ShowError(dataGateway.GetConnectionString());
            return;
        }

        // Runs for both modes, and also when the mode matches neither value and no row write took
        // place.
        SaveReportDocuments();

        if (unauditedModeRadioButton.Checked == true)
        {
            Dialogs.ShowWarning(StringResolver.ResolveString(-1195713966));
        }

        // Both branches close the form, so the mode does not change the outcome here.
        if (this.GetMode() == StringResolver.ResolveString(-1195675712))
        {
            this.Close();
        }
        else
        {
            this.Close();
        }
    }

    /// <summary>
    /// The checks run in order and stop at the first failure, each showing its own dialog. They
    /// cover the period, the name, the import file, at least one checked folder, and the name being
    /// unused by another row of the same company.
    /// </summary>
    private bool ValidateInput()
    {
        // Equal dates fail too: the end must be strictly after the start.
        if (periodEndPicker.Value <= periodStartPicker.Value)
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195713859));
            return false;
        }
        if (reportNameTextBox.Text == string.Empty)
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195713905));
            return false;
        }
        // An empty import field fails here. Whitespace-only text passes this test but is caught by
        // the Trim check below, which shows a different message.
        if (importFileTextBox.Text == string.Empty)
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195713687));
            return false;
        }
        else
        {
            // A period before 1980 is rejected even when the start and end are in the right order.
            if (periodStartPicker.Value.Year < 1980 || periodEndPicker.Value.Year < 1980)
            {
                Dialogs.ShowError(StringResolver.ResolveString(-1195713739));
                return false;
            }
            else
            {
                if (importFileTextBox.Text.Trim() != string.Empty)
                {
                    // Text that contains the resolved marker is checked as given. Otherwise it is
                    // looked up under Application.StartupPath joined with a resolved prefix.
                    if (importFileTextBox.Text.Contains(StringResolver.ResolveString(-1195704299)))
                    {
                        if (!System.IO.File.Exists(importFileTextBox.Text))
                        {
                            Dialogs.ShowWarning(StringResolver.ResolveString(-1195713766));
                            return false;
                        }
                    }
                    else
                    {
                        if (!System.IO.File.Exists(Application.StartupPath + StringResolver.ResolveString(-1195682220) + importFileTextBox.Text))
                        {
                            Dialogs.ShowWarning(StringResolver.ResolveString(-1195713766));
                            return false;
                        }
                    }
                }
                else
                {
                    Dialogs.ShowError(StringResolver.ResolveString(-1195713556));
                    return false;
                }
            }
        }

        bool selected = false;
        // Each grid row's bound DataRowView is read. The check column's value must be true in at
        // least one row.
        for (int i = 0; i < foldersGridView.Rows.Count; i++)
        {
            DataRowView row = foldersGridView.Rows[i].DataBoundItem as DataRowView;

            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195716343)]))
            {
                selected = true;
            }
        }
        if (selected == false)
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195713610));
            return false;
        }

        // Looks for another row with the same report name and company code but a different key.
        // Any match blocks the save.
        string sql = StringResolver.ResolveString(-1195713644) + ValueConverter.ToSqlText(reportNameTextBox.Text) + StringResolver.ResolveString(-1195714473) + ValueConverter.ToSqlText(this.GetCompanyCode()) + StringResolver.ResolveString(-1195714482) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195674986);

        DataTable dt = dataGateway.QueryDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195714515));
            return false;
        }
        else { return true; }
    }

    /// <summary>
    /// Builds one insert statement from every field on the form, stamping it with DateTime.Now and
    /// both period dates in the same resolved format. Checkbox and radio states are stored as
    /// integers.
    /// </summary>
    private bool InsertReport()
    {
        string sql = StringResolver.ResolveString(-1195714310) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(reportNameTextBox.Text) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(ValueConverter.ToText(entityDropDown.SelectedValue)) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(ValueConverter.ToText(currencyDropDown.SelectedValue)) + StringResolver.ResolveString(-1195695518) +
                                    ValueConverter.ToInteger(checkSettingsDropDown.SelectedValue) + StringResolver.ResolveString(-1195695493) + ValueConverter.ToSqlText(importFileTextBox.Text) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(this.GetCompanyCode()) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(folderTextBox.Text) + StringResolver.ResolveString(-1195753463) + DateTime.Now.ToString(StringResolver.ResolveString(-1195753229)) +
                                    StringResolver.ResolveString(-1195753235) + periodStartPicker.Value.ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753235) + periodEndPicker.Value.ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753257) + ValueConverter.ToSqlText(reportKindDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(currencyCodeDropDown.SelectedItem.Text) +
                                    StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(unitDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(dataTypeDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(languageDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195695518) + ValueConverter.ToInteger(auditorModeRadioButton.Checked) + StringResolver.ResolveString(-1195681293) + ValueConverter.ToInteger(enterContentCheckBox.Checked) + StringResolver.ResolveString(-1195681293) + ValueConverter.ToInteger(createPackageCheckBox.Checked) + StringResolver.ResolveString(-1195714122) + ValueConverter.ToInteger(unauditedModeRadioButton.Checked) +
                                    StringResolver.ResolveString(-1195674766);

        dataGateway.CountRows(sql);

        // The result depends only on GetConnectionString after the statement runs. Empty text
        // gives false and any other text gives true, which OnOkClick treats as failure. The
        // CountRows return value is not read.
        if (ValueConverter.IsEmpty(dataGateway.GetConnectionString()) == true)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Updates every editable column of the row with the current key, then runs a second statement
    /// keyed on the same id. The unaudited flag is not among the updated values.
    /// </summary>
    private bool UpdateReport()
    {
        string sql = StringResolver.ResolveString(-1195714120) + ValueConverter.ToSqlText(reportNameTextBox.Text) + StringResolver.ResolveString(-1195714161) + ValueConverter.ToSqlText(ValueConverter.ToText(entityDropDown.SelectedValue)) + StringResolver.ResolveString(-1195712927) + ValueConverter.ToSqlText(ValueConverter.ToText(currencyDropDown.SelectedValue)) + StringResolver.ResolveString(-1195712933) + ValueConverter.ToInteger(checkSettingsDropDown.SelectedValue) +
                    StringResolver.ResolveString(-1195712963) + ValueConverter.ToSqlText(importFileTextBox.Text) + StringResolver.ResolveString(-1195713003) + ValueConverter.ToSqlText(folderTextBox.Text) + StringResolver.ResolveString(-1195713022) + ValueConverter.ToSqlText(this.GetCompanyCode()) + StringResolver.ResolveString(-1195712775) + periodStartPicker.Value.ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195712809) + periodEndPicker.Value.ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195712829) + ValueConverter.ToSqlText(reportKindDropDown.SelectedItem.Text) +
                    StringResolver.ResolveString(-1195712836) + ValueConverter.ToSqlText(currencyCodeDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195712855) + ValueConverter.ToSqlText(unitDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195712870) + ValueConverter.ToSqlText(dataTypeDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195712649) + ValueConverter.ToSqlText(languageDropDown.SelectedItem.Text) + StringResolver.ResolveString(-1195712658) + ValueConverter.ToInteger(auditorModeRadioButton.Checked) + StringResolver.ResolveString(-1195712699) + ValueConverter.ToInteger(enterContentCheckBox.Checked) +
                    StringResolver.ResolveString(-1195712707) + ValueConverter.ToInteger(createPackageCheckBox.Checked) + StringResolver.ResolveString(-1195712726) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195674986);

        dataGateway.CountRows(sql);

        sql = StringResolver.ResolveString(-1195712754) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195674986);
        dataGateway.CountRows(sql);

        // Same result rule as InsertReport: non-empty connection-string text means failure.
        if (ValueConverter.IsEmpty(dataGateway.GetConnectionString()) == true)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Returns the stored row for the current key. OnFormLoad reads only row 0 and skips loading
    /// when the result is empty.
    /// </summary>
    private System.Data.DataTable LoadReport()
    {
        string sql = StringResolver.ResolveString(-1195713251) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195674986);
        return dataGateway.QueryDataTable(sql);
    }

    /// <summary>
    /// Replaces the folder rows linked to the current key. Checked grid rows are gathered into a
    /// comma-joined list, all existing rows for the key are deleted, and each entry is inserted
    /// again with its own new GUID.
    /// </summary>
    private void SaveReportDocuments()
    {
        string checkValues = string.Empty;

        int RowC = foldersGridView.Rows.Count;

        for (int j = 0; j < RowC; j++)
        {
            // Reads the check column straight from the grid cells rather than the bound rows. The
            // saved value comes from the hidden column defined in InitializeComponent.
            if (ValueConverter.ToBoolean(this.foldersGridView.Rows[j].Cells[StringResolver.ResolveString(-1195716343)].Value) == true)
            {
                checkValues = checkValues + StringResolver.ResolveString(-1195674986) + ValueConverter.ToSqlText(this.foldersGridView.Rows[j].Cells[StringResolver.ResolveString(-1195675901)].Value) + StringResolver.ResolveString(-1195695518);
            }
        }

        // Trim(',') drops leading and trailing commas, and the entries are then split on commas.
        checkValues = checkValues.Trim(',');

        string[] checkValue = checkValues.Split(',');

        string sql = string.Empty;

        sql = StringResolver.ResolveString(-1195713142) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195674986);
        // The delete runs even when nothing is checked, so saving with no checked rows removes
        // every linked row.
        dataGateway.CountRows(sql);

        // Splitting an empty string yields one empty element, so this guard is what stops an
        // insert with no folder value.
        if (checkValues != string.Empty)
        {
            for (int i = 0; i < checkValue.Length; i++)
            {
                sql = StringResolver.ResolveString(-1195720117) + Guid.NewGuid().ToString() + StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195695518) + ValueConverter.ToText(checkValue[i]) + StringResolver.ResolveString(-1195674766);
                dataGateway.CountRows(sql);
            }
        }
    }

    /// <summary>
    /// Fills the folder grid. In unaudited mode it first ensures a matching row exists. In update
    /// mode it checks rows whose hidden column matches a stored selection; otherwise it checks rows
    /// whose date equals the trial start or one year before it.
    /// </summary>
    private void LoadFolderPaths()
    {
        string sql = StringResolver.ResolveString(-1195719977) + ValueConverter.ToSqlText(this.GetRecordId()) + StringResolver.ResolveString(-1195684526);
        DataTable dtSelection = dataGateway.QueryDataTable(sql);

        string cy = StringResolver.ResolveString(-1195720047);

        DataTable dtfolderpath = dataGateway.QueryDataTable(cy);

        if (this.unauditedModeRadioButton.Checked == true)
        {
            // If the filter finds no rows, one is inserted with a new unique key and two identical
            // dates parsed from a resolved string. The filter is then cleared and the table
            // re-queried so the new row is included.
            dtfolderpath.DefaultView.RowFilter = StringResolver.ResolveString(-1195719737);
            if (dtfolderpath.DefaultView.Count <= 0)
            {
                string xbrl = DateRangeDialog.CreateUniqueKey();
                sql = StringResolver.ResolveString(-1195719784) + ValueConverter.ToSqlText(xbrl) + StringResolver.ResolveString(-1195753463) + ValueConverter.ToDateTime(StringResolver.ResolveString(-1195720634)).ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753235) + ValueConverter.ToDateTime(StringResolver.ResolveString(-1195720634)).ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195720655);
                dataGateway.CountRows(sql);
            }
            dtfolderpath.DefaultView.RowFilter = string.Empty;
            cy = StringResolver.ResolveString(-1195720047);
            dtfolderpath = dataGateway.QueryDataTable(cy);
        }

        if (this.GetMode() == StringResolver.ResolveString(-1195687104))
        {
            if (dtSelection.Rows.Count > 0)
            {
                // The outer loop walks the folder table and the inner loop the stored selections,
                // despite the variable names. Each equal pair sets the folder row's check column
                // to true. Rows with no match keep their queried value.
                for (int selectionRow = 0; selectionRow < dtfolderpath.Rows.Count; selectionRow++)
                {
                    for (int folderPathRow = 0; folderPathRow < dtSelection.Rows.Count; folderPathRow++)
                    {
                        string folderPathDir = ValueConverter.ToText(dtfolderpath.Rows[selectionRow][StringResolver.ResolveString(-1195675901)]);
                        string selectionPath = ValueConverter.ToText(dtSelection.Rows[folderPathRow][StringResolver.ResolveString(-1195720648)]);

                        if (folderPathDir == selectionPath)
                        {
                            dtfolderpath.Rows[selectionRow][StringResolver.ResolveString(-1195716343)] = true;
                        }
                    }
                }
            }
            foldersGridView.DataSource = dtfolderpath;
        }
        else
        {
            // The table is queried again before marking, so any edits made above are not carried
            // into this branch.
            sql = StringResolver.ResolveString(-1195720047);
            dtfolderpath = dataGateway.QueryDataTable(sql);
            for (int i = 0; i < dtfolderpath.Rows.Count; i++)
            {
                DateTime modifiedDate = ValueConverter.ToDateTime(dtfolderpath.Rows[i][StringResolver.ResolveString(-1195688306)]);
                if (modifiedDate != AppConfig.GetTrialStartDate())
                {
                    // Rows whose date is neither the trial start nor the trial start minus 365 or
                    // 366 days stay unchecked. The day count follows the start year alone: with a
                    // start of 2020-04-01, 2020 is a leap year, so 366 days are subtracted and
                    // 2019-04-01 also matches.
                    if (modifiedDate != AppConfig.GetTrialStartDate().Subtract(new TimeSpan(DateTime.IsLeapYear(AppConfig.GetTrialStartDate().Year) ? 366 : 365, 0, 0, 0)))
                        continue;
                }
                dtfolderpath.Rows[i][StringResolver.ResolveString(-1195716343)] = true;
            }
            foldersGridView.DataSource = dtfolderpath;
        }
    }

    /// <summary>
    /// Builds a caption-only screen tip with a delay of 100. The main text is left empty and custom
    /// sizing is off.
    /// </summary>
    void OnScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;

        RadOffice2007ScreenTipElement element = new RadOffice2007ScreenTipElement();

        element.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        element.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        element.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        element.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);

        string text = StringResolver.ResolveString(-1195720662);

        element.CaptionLabel.Text = text;
        element.MainTextLabel.Text = string.Empty;
        element.EnableCustomSize = false;

        e.Item.ScreenTip = element;
    }

    /// <summary>
    /// Same layout as OnScreenTipNeeded with a different caption. It is wired to the help button's
    /// ScreenTipNeeded event.
    /// </summary>
    void OnHelpScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;

        RadOffice2007ScreenTipElement element = new RadOffice2007ScreenTipElement();

        element.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        element.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        element.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        element.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);

        string text = StringResolver.ResolveString(-1195701543);

        element.CaptionLabel.Text = text;
        element.MainTextLabel.Text = string.Empty;
        element.EnableCustomSize = false;

        e.Item.ScreenTip = element;
    }

    void OnCancelClick(object sender, EventArgs e)
    {
        this.Close();
    }

    void OnBrowseFolderClick(object sender, EventArgs e)
    {
        // ShowNewFolderButton lets the user create the target folder inside the dialog. Only an OK
        // result overwrites the path field.
        FolderBrowserDialog dialog = new FolderBrowserDialog();
        dialog.ShowNewFolderButton = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            folderTextBox.Text = dialog.SelectedPath;
        }

        this.BringToFront();
        this.Activate();
    }

    /// <summary>
    /// Opens the settings dialog modally. Its result is not read, and nothing on this form is
    /// refreshed afterwards.
    /// </summary>
    void OnAdminPasswordLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        SettingsDialog settingsDialog = new SettingsDialog();
        settingsDialog.ShowDialog();
    }

    /// <summary>
    /// Both controls start hidden in the designer and follow this checkbox, including when
    /// OnFormLoad restores the stored value.
    /// </summary>
    void OnEnterContentCheckedChanged(object sender, EventArgs e)
    {
        checkSettingsDropDown.Visible = enterContentCheckBox.Checked;
        adminPasswordLinkLabel.Visible = enterContentCheckBox.Checked;
    }

    /// <summary>
    /// The order matters. The pickers and lookups are filled first. The build flags may then force
    /// a mode, and in update mode the stored row overrides the fields. The folder grid is loaded
    /// last because it depends on the final mode. The document label is finally synced with the
    /// import field.
    /// </summary>
    void OnFormLoad(object sender, EventArgs e)
    {
        if (unauditedModeRadioButton.Checked)
        {
            documentNumberValueLabel.Text = AppConfig.GetConnectionStringName();
            importFileTextBox.Text = AppConfig.GetConnectionStringName();
        }
        else if (managerModeRadioButton.Checked)
        {
            documentNumberValueLabel.Text = AppConfig.GetLicenseTypeName();
            importFileTextBox.Text = AppConfig.GetLicenseTypeName();
        }
        else
        {
            documentNumberValueLabel.Text = AppConfig.GetDatabaseName();
            importFileTextBox.Text = AppConfig.GetDatabaseName();
        }

        // MaxDate is set before Value, so a trial start after the expiry date meets the new bound
        // when assigned.
        periodStartPicker.MaxDate = AppConfig.GetLicenseExpiryDate();
        periodStartPicker.Value = AppConfig.GetTrialStartDate();
        periodEndPicker.Value = AppConfig.GetTrialEndDate();

        LoadLookups();

        // Beta builds show only the auditor option and trial builds only the other two, with
        // unaudited selected. In both cases modeLabel shows the chosen button's text, and
        // ApplyMode is called directly so the fields match even if no CheckedChanged fires.
        if (AppConfig.IsBetaBuild)
        {
            managerModeRadioButton.Checked = false;
            unauditedModeRadioButton.Checked = false;
            managerModeRadioButton.Visible = false;
            unauditedModeRadioButton.Visible = false;
            auditorModeRadioButton.Visible = true;
            auditorModeRadioButton.Checked = true;
            modeLabel.Visible = true;
            modeLabel.Text = auditorModeRadioButton.Text;
            ApplyMode();
        }
        else if (AppConfig.IsTrialBuild)
        {
            auditorModeRadioButton.Visible = false;
            auditorModeRadioButton.Checked = false;
            unauditedModeRadioButton.Visible = true;
            managerModeRadioButton.Visible = true;
            managerModeRadioButton.Checked = false;
            unauditedModeRadioButton.Checked = true;
            modeLabel.Visible = true;
            modeLabel.Text = unauditedModeRadioButton.Text;
            ApplyMode();
        }

        if (this.GetMode() == StringResolver.ResolveString(-1195687104))
        {
            DataTable dtReport = LoadReport();
            if (dtReport.Rows.Count > 0)
            {
                // The radio button is set before the name and import fields, because a change of
                // the checked button runs ApplyMode, which overwrites both. Loading them
                // afterwards keeps the stored values.
                if (ValueConverter.ToBoolean(dtReport.Rows[0][StringResolver.ResolveString(-1195715356)]))
                {
                    unauditedModeRadioButton.Checked = true;
                }
                else if (ValueConverter.ToBoolean(dtReport.Rows[0][StringResolver.ResolveString(-1195715350)]))
                {
                    auditorModeRadioButton.Checked = true;
                }
                else
                {
                    managerModeRadioButton.Checked = true;
                }
                reportNameTextBox.Text = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195715506)]);
                entityDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195715525)]);
                currencyDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195704213)]);
                checkSettingsDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195704255)]);
                // The stored import value is used only when the panel is visible. Otherwise the
                // mode-derived text set earlier remains.
                if (importPanel.Visible)
                {
                    importFileTextBox.Text = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195704258)]);
                }
                languageDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195704097)]);
                reportKindDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195703034)]);
                currencyCodeDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195715567)]);
                unitDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195715578)]);
                dataTypeDropDown.SelectedValue = ValueConverter.ToText(dtReport.Rows[0][StringResolver.ResolveString(-1195715337)]);
                periodStartPicker.Value = ValueConverter.ToDateTime(dtReport.Rows[0][StringResolver.ResolveString(-1195696650)]);
                periodEndPicker.Value = ValueConverter.ToDateTime(dtReport.Rows[0][StringResolver.ResolveString(-1195696672)]);
                enterContentCheckBox.Checked = ValueConverter.ToBoolean(dtReport.Rows[0][StringResolver.ResolveString(-1195696872)]);
                createPackageCheckBox.Checked = ValueConverter.ToBoolean(dtReport.Rows[0][StringResolver.ResolveString(-1195692466)]);
            }
            // Once a row exists, its mode is fixed: all three buttons are disabled in update mode.
            managerModeRadioButton.Enabled = false;
            auditorModeRadioButton.Enabled = false;
            unauditedModeRadioButton.Enabled = false;
        }

        LoadFolderPaths();

        // The focus calls go to the inner TextBoxElement because the control itself has TabStop
        // set to false.
        reportNameTextBox.TextBoxElement.Focus();
        reportNameTextBox.TextBoxElement.Select();

        // Copies the final import text into the label, so in update mode the label shows the
        // stored value rather than the mode-derived one.
        documentNumberValueLabel.Text = importFileTextBox.Text;
    }

    /// <summary>
    /// Only the manager and auditor buttons are wired to this handler. Checking or unchecking the
    /// unaudited button still changes one of those two, since sibling radio buttons on the form
    /// uncheck each other, so ApplyMode runs on every switch.
    /// </summary>
    void OnModeCheckedChanged(object sender, EventArgs e)
    {
        ApplyMode();
    }

    /// <summary>
    /// Sets the document label and import field to a configuration name chosen by mode. It enables
    /// the language and data type lists except in auditor mode, then rebuilds the report name by
    /// the same rules as LoadLookups, replacing any name the user typed.
    /// </summary>
    private void ApplyMode()
    {
        if (unauditedModeRadioButton.Checked == true)
        {
            this.documentNumberValueLabel.Text = AppConfig.GetConnectionStringName();
            this.importFileTextBox.Text = AppConfig.GetConnectionStringName();

            this.languageDropDown.Enabled = true;
            this.dataTypeDropDown.Enabled = true;
        }
        else if (managerModeRadioButton.Checked == true)
        {
            this.documentNumberValueLabel.Text = AppConfig.GetLicenseTypeName();
            this.importFileTextBox.Text = AppConfig.GetLicenseTypeName();

            this.languageDropDown.Enabled = true;
            this.dataTypeDropDown.Enabled = true;
        }
        else
        {
            this.documentNumberValueLabel.Text = AppConfig.GetDatabaseName();
            this.importFileTextBox.Text = AppConfig.GetDatabaseName();

            this.languageDropDown.Enabled = false;
            this.dataTypeDropDown.Enabled = false;
        }

        if (unauditedModeRadioButton.Checked == true)
        {
            this.reportNameTextBox.Text = (StringResolver.ResolveString(-1195715166) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195655449) + this.languageName + StringResolver.ResolveString(-1195715180)).Trim();
        }
        else if (managerModeRadioButton.Checked == true)
        {
            this.reportNameTextBox.Text = (StringResolver.ResolveString(-1195715166) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195655449) + this.languageName).Trim();
        }
        else
        {
            this.reportNameTextBox.Text = (StringResolver.ResolveString(-1195715166) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) + AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195655449) + this.languageName + StringResolver.ResolveString(-1195715174)).Trim();
        }
    }

    /// <summary>
    /// Disposes the designer component container when present, then the base form and its child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the controls, and wires the OK, Cancel, browse, help tip, link, content
    /// checkbox, manager/auditor radio and Load handlers. AutoGenerateColumns is off, so the grid
    /// shows only the check column and the visible name column. The hidden value column is the one
    /// SaveReportDocuments reads. The unaudited button starts checked, and the check-settings list,
    /// link, unit and currency code lists start hidden.
    /// </summary>
    private void InitializeComponent()
    {
        Telerik.WinControls.UI.GridViewCheckBoxColumn checkBoxColumn = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn folderFullNameColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn folderNameColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        entityComboBox = new Telerik.WinControls.UI.RadMultiColumnComboBox();
        okButton = new Telerik.WinControls.UI.RadButton();
        entityNameLabel = new Telerik.WinControls.UI.RadLabel();
        currencyLabel = new Telerik.WinControls.UI.RadLabel();
        reportNameLabel = new Telerik.WinControls.UI.RadLabel();
        entityDropDown = new Telerik.WinControls.UI.RadDropDownList();
        currencyDropDown = new Telerik.WinControls.UI.RadDropDownList();
        reportNameTextBox = new Telerik.WinControls.UI.RadTextBox();
        foldersGroupBox = new Telerik.WinControls.UI.RadGroupBox();
        foldersGridView = new Telerik.WinControls.UI.RadGridView();
        cancelButton = new Telerik.WinControls.UI.RadButton();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        browseFolderButton = new Telerik.WinControls.UI.RadButton();
        folderTextBox = new Telerik.WinControls.UI.RadTextBox();
        folderLabel = new Telerik.WinControls.UI.RadLabel();
        propertiesGroupBox = new Telerik.WinControls.UI.RadGroupBox();
        createPackageCheckBox = new System.Windows.Forms.CheckBox();
        helpButton = new Telerik.WinControls.UI.RadButton();
        adminPasswordLinkLabel = new System.Windows.Forms.LinkLabel();
        enterContentCheckBox = new System.Windows.Forms.CheckBox();
        reportKindLabel = new Telerik.WinControls.UI.RadLabel();
        checkSettingsDropDown = new Telerik.WinControls.UI.RadDropDownList();
        languageDropDown = new Telerik.WinControls.UI.RadDropDownList();
        languageLabel = new Telerik.WinControls.UI.RadLabel();
        reportKindDropDown = new Telerik.WinControls.UI.RadDropDownList();
        dataTypeDropDown = new Telerik.WinControls.UI.RadDropDownList();
        dataTypeLabel = new Telerik.WinControls.UI.RadLabel();
        unitDropDown = new Telerik.WinControls.UI.RadDropDownList();
        currencyCodeDropDown = new Telerik.WinControls.UI.RadDropDownList();
        managerModeRadioButton = new System.Windows.Forms.RadioButton();
        auditorModeRadioButton = new System.Windows.Forms.RadioButton();
        periodSeparatorLabel = new Telerik.WinControls.UI.RadLabel();
        periodLabel = new Telerik.WinControls.UI.RadLabel();
        periodStartPicker = new Telerik.WinControls.UI.RadDateTimePicker();
        periodEndPicker = new Telerik.WinControls.UI.RadDateTimePicker();
        importPanel = new Telerik.WinControls.UI.RadPanel();
        importLabel = new Telerik.WinControls.UI.RadLabel();
        browseFileButton = new Telerik.WinControls.UI.RadButton();
        importFileTextBox = new Telerik.WinControls.UI.RadTextBox();
        documentNumberLabel = new Telerik.WinControls.UI.RadLabel();
        documentNumberValueLabel = new Telerik.WinControls.UI.RadLabel();
        modeLabel = new Telerik.WinControls.UI.RadLabel();
        unauditedModeRadioButton = new System.Windows.Forms.RadioButton();
        ((System.ComponentModel.ISupportInitialize)(entityComboBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(entityComboBox.EditorControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(entityComboBox.EditorControl.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(okButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(entityNameLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(currencyLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(reportNameLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(entityDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(currencyDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(reportNameTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(foldersGroupBox)).BeginInit();
        foldersGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(foldersGridView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(foldersGridView.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(buttonPanel)).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(browseFolderButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(folderTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(folderLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(propertiesGroupBox)).BeginInit();
        propertiesGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(helpButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(reportKindLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(checkSettingsDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(languageDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(languageLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(reportKindDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(dataTypeDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(dataTypeLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(unitDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(currencyCodeDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(periodSeparatorLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(periodLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(periodStartPicker)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(periodEndPicker)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(importPanel)).BeginInit();
        importPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(importLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(browseFileButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(importFileTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(documentNumberLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(documentNumberValueLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(modeLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // entityComboBox
        // 
        // 
        // 
        // 
        this.entityComboBox.EditorControl.BackColor = System.Drawing.SystemColors.Window;
        this.entityComboBox.EditorControl.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683231), 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.entityComboBox.EditorControl.ForeColor = System.Drawing.SystemColors.ControlText;
        this.entityComboBox.EditorControl.Location = new System.Drawing.Point(0, 0);
        // 
        // 
        // 
        this.entityComboBox.EditorControl.MasterTemplate.AllowAddNewRow = false;
        this.entityComboBox.EditorControl.MasterTemplate.AllowCellContextMenu = false;
        this.entityComboBox.EditorControl.MasterTemplate.AllowColumnChooser = false;
        this.entityComboBox.EditorControl.MasterTemplate.EnableGrouping = false;
        this.entityComboBox.EditorControl.MasterTemplate.ShowFilteringRow = false;
        this.entityComboBox.EditorControl.Name = StringResolver.ResolveString(-1195720540);
        this.entityComboBox.EditorControl.ReadOnly = true;
        this.entityComboBox.EditorControl.ShowGroupPanel = false;
        this.entityComboBox.EditorControl.Size = new System.Drawing.Size(240, 150);
        this.entityComboBox.EditorControl.TabIndex = 0;
        this.entityComboBox.Location = new System.Drawing.Point(381, 364);
        this.entityComboBox.Name = StringResolver.ResolveString(-1195720548);
        // 
        // 
        // 
        this.entityComboBox.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
        this.entityComboBox.Size = new System.Drawing.Size(415, 20);
        this.entityComboBox.TabIndex = 11;
        this.entityComboBox.TabStop = false;
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(427, 5);
        this.okButton.Name = StringResolver.ResolveString(-1195720334);
        this.okButton.Size = new System.Drawing.Size(73, 24);
        this.okButton.TabIndex = 0;
        this.okButton.Text = StringResolver.ResolveString(-1195720349);
        this.okButton.Click += new System.EventHandler(this.OnOkClick);
        // 
        // entityNameLabel
        // 
        this.entityNameLabel.Location = new System.Drawing.Point(12, 124);
        this.entityNameLabel.Name = StringResolver.ResolveString(-1195687337);
        this.entityNameLabel.Size = new System.Drawing.Size(96, 18);
        this.entityNameLabel.TabIndex = 4;
        this.entityNameLabel.Text = StringResolver.ResolveString(-1195720361);
        this.entityNameLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // currencyLabel
        // 
        this.currencyLabel.Location = new System.Drawing.Point(12, 147);
        this.currencyLabel.Name = StringResolver.ResolveString(-1195680372);
        this.currencyLabel.Size = new System.Drawing.Size(90, 18);
        this.currencyLabel.TabIndex = 6;
        this.currencyLabel.Text = StringResolver.ResolveString(-1195720372);
        this.currencyLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // reportNameLabel
        // 
        this.reportNameLabel.Location = new System.Drawing.Point(12, 100);
        this.reportNameLabel.Name = StringResolver.ResolveString(-1195720411);
        this.reportNameLabel.Size = new System.Drawing.Size(81, 18);
        this.reportNameLabel.TabIndex = 2;
        this.reportNameLabel.Text = StringResolver.ResolveString(-1195720422);
        this.reportNameLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // entityDropDown
        // 
        this.entityDropDown.DropDownAnimationEnabled = true;
        this.entityDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.entityDropDown.Location = new System.Drawing.Point(163, 122);
        this.entityDropDown.Name = StringResolver.ResolveString(-1195720202);
        this.entityDropDown.ShowImageInEditorArea = true;
        this.entityDropDown.Size = new System.Drawing.Size(290, 20);
        this.entityDropDown.TabIndex = 2;
        // 
        // currencyDropDown
        // 
        this.currencyDropDown.DropDownAnimationEnabled = true;
        this.currencyDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.currencyDropDown.Location = new System.Drawing.Point(163, 146);
        this.currencyDropDown.Name = StringResolver.ResolveString(-1195720216);
        this.currencyDropDown.ShowImageInEditorArea = true;
        this.currencyDropDown.Size = new System.Drawing.Size(200, 20);
        this.currencyDropDown.TabIndex = 3;
        // 
        // reportNameTextBox
        // 
        this.reportNameTextBox.Location = new System.Drawing.Point(163, 98);
        this.reportNameTextBox.Name = StringResolver.ResolveString(-1195720254);
        this.reportNameTextBox.Size = new System.Drawing.Size(415, 20);
        this.reportNameTextBox.TabIndex = 1;
        this.reportNameTextBox.TabStop = false;
        // 
        // foldersGroupBox
        // 
        this.foldersGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.foldersGroupBox.Controls.Add(this.foldersGridView);
        this.foldersGroupBox.FooterImageIndex = -1;
        this.foldersGroupBox.FooterImageKey = "";
        this.foldersGroupBox.HeaderImageIndex = -1;
        this.foldersGroupBox.HeaderImageKey = "";
        this.foldersGroupBox.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.foldersGroupBox.HeaderText = StringResolver.ResolveString(-1195720261);
        this.foldersGroupBox.Location = new System.Drawing.Point(0, 226);
        this.foldersGroupBox.Name = StringResolver.ResolveString(-1195720290);
        this.foldersGroupBox.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        // 
        // 
        // 
        this.foldersGroupBox.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.foldersGroupBox.Size = new System.Drawing.Size(587, 162);
        this.foldersGroupBox.TabIndex = 9;
        this.foldersGroupBox.Text = StringResolver.ResolveString(-1195720261);
        // 
        // foldersGridView
        // 
        this.foldersGridView.AllowDrop = true;
        this.foldersGridView.Location = new System.Drawing.Point(16, 21);
        // 
        // 
        // 
        this.foldersGridView.MasterTemplate.AllowAddNewRow = false;
        this.foldersGridView.MasterTemplate.AllowColumnReorder = false;
        this.foldersGridView.MasterTemplate.AllowColumnResize = false;
        this.foldersGridView.MasterTemplate.AllowDeleteRow = false;
        this.foldersGridView.MasterTemplate.AllowDragToGroup = false;
        this.foldersGridView.MasterTemplate.AllowRowReorder = true;
        this.foldersGridView.MasterTemplate.AllowRowResize = false;
        this.foldersGridView.MasterTemplate.AutoGenerateColumns = false;
        this.foldersGridView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        checkBoxColumn.AllowFiltering = false;
        checkBoxColumn.AllowGroup = false;
        checkBoxColumn.AllowHide = false;
        checkBoxColumn.AllowResize = false;
        checkBoxColumn.AllowSort = false;
        checkBoxColumn.Expression = "";
        checkBoxColumn.FieldName = StringResolver.ResolveString(-1195716343);
        checkBoxColumn.FormatString = "";
        checkBoxColumn.HeaderText = StringResolver.ResolveString(-1195716101);
        checkBoxColumn.Name = StringResolver.ResolveString(-1195716343);
        checkBoxColumn.Width = 80;
        folderFullNameColumn.FieldName = StringResolver.ResolveString(-1195720311);
        folderFullNameColumn.FormatString = "";
        folderFullNameColumn.HeaderText = StringResolver.ResolveString(-1195720311);
        folderFullNameColumn.Name = StringResolver.ResolveString(-1195720311);
        folderFullNameColumn.ReadOnly = true;
        folderFullNameColumn.Width = 482;
        folderNameColumn.AcceptsReturn = true;
        folderNameColumn.AcceptsTab = true;
        folderNameColumn.AllowFiltering = false;
        folderNameColumn.AllowGroup = false;
        folderNameColumn.AllowHide = false;
        folderNameColumn.AllowResize = false;
        folderNameColumn.AllowSort = false;
        folderNameColumn.FieldName = StringResolver.ResolveString(-1195675901);
        folderNameColumn.HeaderText = StringResolver.ResolveString(-1195675901);
        folderNameColumn.IsVisible = false;
        folderNameColumn.Name = StringResolver.ResolveString(-1195675901);
        folderNameColumn.ReadOnly = true;
        this.foldersGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
        checkBoxColumn,
        folderFullNameColumn,
        folderNameColumn});
        this.foldersGridView.MasterTemplate.EnableGrouping = false;
        this.foldersGridView.MasterTemplate.EnableSorting = false;
        this.foldersGridView.MasterTemplate.ShowFilteringRow = false;
        this.foldersGridView.MasterTemplate.ShowGroupedColumns = true;
        this.foldersGridView.MasterTemplate.ShowRowHeaderColumn = false;
        this.foldersGridView.Name = StringResolver.ResolveString(-1195719041);
        this.foldersGridView.Size = new System.Drawing.Size(562, 133);
        this.foldersGridView.TabIndex = 13;
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(506, 5);
        this.cancelButton.Name = StringResolver.ResolveString(-1195675943);
        this.cancelButton.Size = new System.Drawing.Size(73, 24);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = StringResolver.ResolveString(-1195675960);
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 615);
        this.buttonPanel.Name = StringResolver.ResolveString(-1195683215);
        this.buttonPanel.Size = new System.Drawing.Size(587, 35);
        this.buttonPanel.TabIndex = 12;
        // 
        // browseFolderButton
        // 
        this.browseFolderButton.Location = new System.Drawing.Point(505, 195);
        this.browseFolderButton.Name = StringResolver.ResolveString(-1195719058);
        this.browseFolderButton.Size = new System.Drawing.Size(73, 24);
        this.browseFolderButton.TabIndex = 8;
        this.browseFolderButton.Text = StringResolver.ResolveString(-1195648749);
        this.browseFolderButton.Click += new System.EventHandler(this.OnBrowseFolderClick);
        // 
        // folderTextBox
        // 
        this.folderTextBox.Location = new System.Drawing.Point(163, 170);
        this.folderTextBox.Multiline = true;
        this.folderTextBox.Name = StringResolver.ResolveString(-1195719074);
        // 
        // 
        // 
        this.folderTextBox.RootElement.StretchVertically = true;
        this.folderTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.folderTextBox.Size = new System.Drawing.Size(340, 49);
        this.folderTextBox.TabIndex = 7;
        this.folderTextBox.TabStop = false;
        // 
        // folderLabel
        // 
        this.folderLabel.AutoSize = false;
        this.folderLabel.Location = new System.Drawing.Point(12, 185);
        this.folderLabel.Name = StringResolver.ResolveString(-1195680343);
        this.folderLabel.Size = new System.Drawing.Size(136, 34);
        this.folderLabel.TabIndex = 19;
        this.folderLabel.Text = StringResolver.ResolveString(-1195719090);
        this.folderLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // propertiesGroupBox
        // 
        this.propertiesGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.propertiesGroupBox.Controls.Add(this.createPackageCheckBox);
        this.propertiesGroupBox.Controls.Add(this.helpButton);
        this.propertiesGroupBox.Controls.Add(this.adminPasswordLinkLabel);
        this.propertiesGroupBox.Controls.Add(this.enterContentCheckBox);
        this.propertiesGroupBox.Controls.Add(this.reportKindLabel);
        this.propertiesGroupBox.Controls.Add(this.checkSettingsDropDown);
        this.propertiesGroupBox.Controls.Add(this.languageDropDown);
        this.propertiesGroupBox.Controls.Add(this.languageLabel);
        this.propertiesGroupBox.Controls.Add(this.reportKindDropDown);
        this.propertiesGroupBox.Controls.Add(this.dataTypeDropDown);
        this.propertiesGroupBox.Controls.Add(this.dataTypeLabel);
        this.propertiesGroupBox.Controls.Add(this.unitDropDown);
        this.propertiesGroupBox.Controls.Add(this.currencyCodeDropDown);
        this.propertiesGroupBox.FooterImageIndex = -1;
        this.propertiesGroupBox.FooterImageKey = "";
        this.propertiesGroupBox.HeaderImageIndex = -1;
        this.propertiesGroupBox.HeaderImageKey = "";
        this.propertiesGroupBox.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.propertiesGroupBox.HeaderText = StringResolver.ResolveString(-1195719144);
        this.propertiesGroupBox.Location = new System.Drawing.Point(0, 391);
        this.propertiesGroupBox.Name = StringResolver.ResolveString(-1195718915);
        this.propertiesGroupBox.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        // 
        // 
        // 
        this.propertiesGroupBox.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.propertiesGroupBox.Size = new System.Drawing.Size(587, 176);
        this.propertiesGroupBox.TabIndex = 10;
        this.propertiesGroupBox.Text = StringResolver.ResolveString(-1195719144);
        // 
        // createPackageCheckBox
        // 
        this.createPackageCheckBox.AutoSize = true;
        this.createPackageCheckBox.Location = new System.Drawing.Point(14, 103);
        this.createPackageCheckBox.Name = StringResolver.ResolveString(-1195718932);
        this.createPackageCheckBox.Size = new System.Drawing.Size(527, 17);
        this.createPackageCheckBox.TabIndex = 33;
        this.createPackageCheckBox.Text = StringResolver.ResolveString(-1195718958);
        this.createPackageCheckBox.UseVisualStyleBackColor = true;
        // 
        // helpButton
        // 
        this.helpButton.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195697640), 9F, System.Drawing.FontStyle.Bold);
        this.helpButton.Location = new System.Drawing.Point(424, 124);
        this.helpButton.Name = StringResolver.ResolveString(-1195683628);
        this.helpButton.Size = new System.Drawing.Size(23, 21);
        this.helpButton.TabIndex = 32;
        this.helpButton.Text = StringResolver.ResolveString(-1195682252);
        this.helpButton.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.OnHelpScreenTipNeeded);
        // 
        // adminPasswordLinkLabel
        // 
        this.adminPasswordLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.adminPasswordLinkLabel.AutoSize = true;
        this.adminPasswordLinkLabel.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F, System.Drawing.FontStyle.Bold);
        this.adminPasswordLinkLabel.Location = new System.Drawing.Point(295, 152);
        this.adminPasswordLinkLabel.Name = StringResolver.ResolveString(-1195649871);
        this.adminPasswordLinkLabel.Size = new System.Drawing.Size(82, 13);
        this.adminPasswordLinkLabel.TabIndex = 31;
        this.adminPasswordLinkLabel.TabStop = true;
        this.adminPasswordLinkLabel.Text = StringResolver.ResolveString(-1195699622);
        this.adminPasswordLinkLabel.Visible = false;
        this.adminPasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAdminPasswordLinkClicked);
        // 
        // enterContentCheckBox
        // 
        this.enterContentCheckBox.AutoSize = true;
        this.enterContentCheckBox.Location = new System.Drawing.Point(14, 127);
        this.enterContentCheckBox.Name = StringResolver.ResolveString(-1195718786);
        this.enterContentCheckBox.Size = new System.Drawing.Size(412, 17);
        this.enterContentCheckBox.TabIndex = 23;
        this.enterContentCheckBox.Text = StringResolver.ResolveString(-1195718805);
        this.enterContentCheckBox.UseVisualStyleBackColor = true;
        this.enterContentCheckBox.CheckedChanged += new System.EventHandler(this.OnEnterContentCheckedChanged);
        // 
        // reportKindLabel
        // 
        this.reportKindLabel.Location = new System.Drawing.Point(12, 79);
        this.reportKindLabel.Name = StringResolver.ResolveString(-1195680406);
        this.reportKindLabel.Size = new System.Drawing.Size(99, 18);
        this.reportKindLabel.TabIndex = 22;
        this.reportKindLabel.Text = StringResolver.ResolveString(-1195718905);
        // 
        // checkSettingsDropDown
        // 
        this.checkSettingsDropDown.DropDownAnimationEnabled = true;
        this.checkSettingsDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.checkSettingsDropDown.Location = new System.Drawing.Point(39, 148);
        this.checkSettingsDropDown.Name = StringResolver.ResolveString(-1195718657);
        this.checkSettingsDropDown.ShowImageInEditorArea = true;
        this.checkSettingsDropDown.Size = new System.Drawing.Size(250, 20);
        this.checkSettingsDropDown.TabIndex = 30;
        this.checkSettingsDropDown.Visible = false;
        // 
        // languageDropDown
        // 
        this.languageDropDown.DropDownAnimationEnabled = true;
        this.languageDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.languageDropDown.Location = new System.Drawing.Point(170, 23);
        this.languageDropDown.Name = StringResolver.ResolveString(-1195718704);
        this.languageDropDown.ShowImageInEditorArea = true;
        this.languageDropDown.Size = new System.Drawing.Size(231, 20);
        this.languageDropDown.TabIndex = 18;
        // 
        // languageLabel
        // 
        this.languageLabel.Location = new System.Drawing.Point(12, 25);
        this.languageLabel.Name = StringResolver.ResolveString(-1195680752);
        this.languageLabel.Size = new System.Drawing.Size(93, 18);
        this.languageLabel.TabIndex = 19;
        this.languageLabel.Text = StringResolver.ResolveString(-1195718720);
        // 
        // reportKindDropDown
        // 
        this.reportKindDropDown.DropDownAnimationEnabled = true;
        this.reportKindDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.reportKindDropDown.Location = new System.Drawing.Point(170, 75);
        this.reportKindDropDown.Name = StringResolver.ResolveString(-1195718727);
        this.reportKindDropDown.ShowImageInEditorArea = true;
        this.reportKindDropDown.Size = new System.Drawing.Size(231, 20);
        this.reportKindDropDown.TabIndex = 11;
        // 
        // dataTypeDropDown
        // 
        this.dataTypeDropDown.DropDownAnimationEnabled = true;
        this.dataTypeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.dataTypeDropDown.Location = new System.Drawing.Point(170, 49);
        this.dataTypeDropDown.Name = StringResolver.ResolveString(-1195718739);
        this.dataTypeDropDown.ShowImageInEditorArea = true;
        this.dataTypeDropDown.Size = new System.Drawing.Size(231, 20);
        this.dataTypeDropDown.TabIndex = 4;
        // 
        // dataTypeLabel
        // 
        this.dataTypeLabel.Location = new System.Drawing.Point(12, 51);
        this.dataTypeLabel.Name = StringResolver.ResolveString(-1195680632);
        this.dataTypeLabel.Size = new System.Drawing.Size(153, 18);
        this.dataTypeLabel.TabIndex = 17;
        this.dataTypeLabel.Text = StringResolver.ResolveString(-1195718753);
        // 
        // unitDropDown
        // 
        this.unitDropDown.DropDownAnimationEnabled = true;
        this.unitDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.unitDropDown.Location = new System.Drawing.Point(485, 73);
        this.unitDropDown.Name = StringResolver.ResolveString(-1195719559);
        this.unitDropDown.ShowImageInEditorArea = true;
        this.unitDropDown.Size = new System.Drawing.Size(62, 20);
        this.unitDropDown.TabIndex = 3;
        this.unitDropDown.Visible = false;
        // 
        // currencyCodeDropDown
        // 
        this.currencyCodeDropDown.DropDownAnimationEnabled = true;
        this.currencyCodeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.currencyCodeDropDown.Location = new System.Drawing.Point(485, 47);
        this.currencyCodeDropDown.Name = StringResolver.ResolveString(-1195719573);
        this.currencyCodeDropDown.ShowImageInEditorArea = true;
        this.currencyCodeDropDown.Size = new System.Drawing.Size(62, 20);
        this.currencyCodeDropDown.TabIndex = 2;
        this.currencyCodeDropDown.Visible = false;
        // 
        // managerModeRadioButton
        // 
        this.managerModeRadioButton.AutoSize = true;
        this.managerModeRadioButton.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F, System.Drawing.FontStyle.Bold);
        this.managerModeRadioButton.ForeColor = System.Drawing.Color.Red;
        this.managerModeRadioButton.Location = new System.Drawing.Point(212, 7);
        this.managerModeRadioButton.Name = StringResolver.ResolveString(-1195719611);
        this.managerModeRadioButton.Size = new System.Drawing.Size(175, 17);
        this.managerModeRadioButton.TabIndex = 23;
        this.managerModeRadioButton.Text = StringResolver.ResolveString(-1195719607);
        this.managerModeRadioButton.UseVisualStyleBackColor = true;
        this.managerModeRadioButton.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
        // 
        // auditorModeRadioButton
        // 
        this.auditorModeRadioButton.AutoSize = true;
        this.auditorModeRadioButton.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F, System.Drawing.FontStyle.Bold);
        this.auditorModeRadioButton.ForeColor = System.Drawing.Color.Red;
        this.auditorModeRadioButton.Location = new System.Drawing.Point(393, 7);
        this.auditorModeRadioButton.Name = StringResolver.ResolveString(-1195719633);
        this.auditorModeRadioButton.Size = new System.Drawing.Size(191, 17);
        this.auditorModeRadioButton.TabIndex = 24;
        this.auditorModeRadioButton.Text = StringResolver.ResolveString(-1195719661);
        this.auditorModeRadioButton.UseVisualStyleBackColor = true;
        this.auditorModeRadioButton.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
        // 
        // periodSeparatorLabel
        // 
        this.periodSeparatorLabel.Location = new System.Drawing.Point(269, 43);
        this.periodSeparatorLabel.Name = StringResolver.ResolveString(-1195680438);
        this.periodSeparatorLabel.Size = new System.Drawing.Size(19, 18);
        this.periodSeparatorLabel.TabIndex = 28;
        this.periodSeparatorLabel.Text = StringResolver.ResolveString(-1195762434);
        // 
        // periodLabel
        // 
        this.periodLabel.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F, System.Drawing.FontStyle.Bold);
        this.periodLabel.Location = new System.Drawing.Point(12, 41);
        this.periodLabel.Name = StringResolver.ResolveString(-1195680470);
        this.periodLabel.Size = new System.Drawing.Size(50, 18);
        this.periodLabel.TabIndex = 27;
        this.periodLabel.Text = StringResolver.ResolveString(-1195719437);
        // 
        // periodStartPicker
        // 
        this.periodStartPicker.Culture = new System.Globalization.CultureInfo(StringResolver.ResolveString(-1195753108));
        this.periodStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.periodStartPicker.Location = new System.Drawing.Point(163, 41);
        this.periodStartPicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
        this.periodStartPicker.MinDate = new System.DateTime(((long)(0)));
        this.periodStartPicker.Name = StringResolver.ResolveString(-1195753136);
        this.periodStartPicker.NullableValue = new System.DateTime(2011, 8, 1, 0, 0, 0, 0);
        this.periodStartPicker.NullDate = new System.DateTime(((long)(0)));
        this.periodStartPicker.Size = new System.Drawing.Size(98, 20);
        this.periodStartPicker.TabIndex = 26;
        this.periodStartPicker.TabStop = false;
        this.periodStartPicker.Value = new System.DateTime(2011, 8, 1, 0, 0, 0, 0);
        // 
        // periodEndPicker
        // 
        this.periodEndPicker.Culture = new System.Globalization.CultureInfo(StringResolver.ResolveString(-1195753108));
        this.periodEndPicker.CustomFormat = "";
        this.periodEndPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.periodEndPicker.Location = new System.Drawing.Point(296, 41);
        this.periodEndPicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
        this.periodEndPicker.MinDate = new System.DateTime(((long)(0)));
        this.periodEndPicker.Name = StringResolver.ResolveString(-1195753140);
        this.periodEndPicker.NullableValue = new System.DateTime(2011, 8, 1, 0, 0, 0, 0);
        this.periodEndPicker.NullDate = new System.DateTime(((long)(0)));
        this.periodEndPicker.Size = new System.Drawing.Size(98, 20);
        this.periodEndPicker.TabIndex = 25;
        this.periodEndPicker.TabStop = false;
        this.periodEndPicker.Value = new System.DateTime(2011, 8, 1, 0, 0, 0, 0);
        // 
        // importPanel
        // 
        this.importPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
        this.importPanel.Controls.Add(this.importLabel);
        this.importPanel.Controls.Add(this.browseFileButton);
        this.importPanel.Controls.Add(this.importFileTextBox);
        this.importPanel.Location = new System.Drawing.Point(0, 568);
        this.importPanel.Name = StringResolver.ResolveString(-1195719456);
        this.importPanel.Size = new System.Drawing.Size(587, 43);
        this.importPanel.TabIndex = 29;
        // 
        // importLabel
        // 
        this.importLabel.Location = new System.Drawing.Point(10, 17);
        this.importLabel.Name = StringResolver.ResolveString(-1195680309);
        this.importLabel.Size = new System.Drawing.Size(91, 18);
        this.importLabel.TabIndex = 13;
        this.importLabel.Text = StringResolver.ResolveString(-1195719459);
        this.importLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // browseFileButton
        // 
        this.browseFileButton.Location = new System.Drawing.Point(503, 11);
        this.browseFileButton.Name = StringResolver.ResolveString(-1195719477);
        this.browseFileButton.Size = new System.Drawing.Size(73, 24);
        this.browseFileButton.TabIndex = 12;
        this.browseFileButton.Text = StringResolver.ResolveString(-1195648749);
        this.browseFileButton.Click += new System.EventHandler(this.OnBrowseFileClick);
        // 
        // importFileTextBox
        // 
        this.importFileTextBox.Location = new System.Drawing.Point(161, 11);
        this.importFileTextBox.Multiline = true;
        this.importFileTextBox.Name = StringResolver.ResolveString(-1195719494);
        // 
        // 
        // 
        this.importFileTextBox.RootElement.StretchVertically = true;
        this.importFileTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.importFileTextBox.Size = new System.Drawing.Size(340, 24);
        this.importFileTextBox.TabIndex = 11;
        this.importFileTextBox.TabStop = false;
        // 
        // documentNumberLabel
        // 
        this.documentNumberLabel.Location = new System.Drawing.Point(12, 69);
        this.documentNumberLabel.Name = StringResolver.ResolveString(-1195719523);
        this.documentNumberLabel.Size = new System.Drawing.Size(45, 18);
        this.documentNumberLabel.TabIndex = 31;
        this.documentNumberLabel.Text = StringResolver.ResolveString(-1195654916);
        this.documentNumberLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // documentNumberValueLabel
        // 
        this.documentNumberValueLabel.Location = new System.Drawing.Point(161, 69);
        this.documentNumberValueLabel.Name = StringResolver.ResolveString(-1195719552);
        this.documentNumberValueLabel.Size = new System.Drawing.Size(71, 18);
        this.documentNumberValueLabel.TabIndex = 32;
        this.documentNumberValueLabel.Text = StringResolver.ResolveString(-1195719300);
        this.documentNumberValueLabel.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // modeLabel
        // 
        this.modeLabel.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F, System.Drawing.FontStyle.Bold);
        this.modeLabel.Location = new System.Drawing.Point(14, 8);
        this.modeLabel.Name = StringResolver.ResolveString(-1195686068);
        this.modeLabel.Size = new System.Drawing.Size(30, 18);
        this.modeLabel.TabIndex = 33;
        this.modeLabel.Text = StringResolver.ResolveString(-1195649476);
        this.modeLabel.Visible = false;
        // 
        // unauditedModeRadioButton
        // 
        this.unauditedModeRadioButton.AutoSize = true;
        this.unauditedModeRadioButton.Checked = true;
        this.unauditedModeRadioButton.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F, System.Drawing.FontStyle.Bold);
        this.unauditedModeRadioButton.ForeColor = System.Drawing.Color.Red;
        this.unauditedModeRadioButton.Location = new System.Drawing.Point(12, 7);
        this.unauditedModeRadioButton.Name = StringResolver.ResolveString(-1195719314);
        this.unauditedModeRadioButton.Size = new System.Drawing.Size(198, 17);
        this.unauditedModeRadioButton.TabIndex = 34;
        this.unauditedModeRadioButton.TabStop = true;
        this.unauditedModeRadioButton.Text = StringResolver.ResolveString(-1195719329);
        this.unauditedModeRadioButton.UseVisualStyleBackColor = true;
        // 
        // EntryEditForm
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(587, 650);
        this.Controls.Add(this.unauditedModeRadioButton);
        this.Controls.Add(this.documentNumberValueLabel);
        this.Controls.Add(this.documentNumberLabel);
        this.Controls.Add(this.importPanel);
        this.Controls.Add(this.periodSeparatorLabel);
        this.Controls.Add(this.periodLabel);
        this.Controls.Add(this.periodStartPicker);
        this.Controls.Add(this.periodEndPicker);
        this.Controls.Add(this.auditorModeRadioButton);
        this.Controls.Add(this.managerModeRadioButton);
        this.Controls.Add(this.propertiesGroupBox);
        this.Controls.Add(this.folderLabel);
        this.Controls.Add(this.browseFolderButton);
        this.Controls.Add(this.folderTextBox);
        this.Controls.Add(this.buttonPanel);
        this.Controls.Add(this.foldersGroupBox);
        this.Controls.Add(this.reportNameLabel);
        this.Controls.Add(this.reportNameTextBox);
        this.Controls.Add(this.entityDropDown);
        this.Controls.Add(this.entityNameLabel);
        this.Controls.Add(this.currencyDropDown);
        this.Controls.Add(this.currencyLabel);
        this.Controls.Add(this.modeLabel);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = StringResolver.ResolveString(-1195719367);
        // 
        // 
        // 
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.ShowItemToolTips = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringResolver.ResolveString(-1195719402);
        this.Load += new System.EventHandler(this.OnFormLoad);
        ((System.ComponentModel.ISupportInitialize)(entityComboBox.EditorControl.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(entityComboBox.EditorControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(entityComboBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(okButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(entityNameLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(currencyLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(reportNameLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(entityDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(currencyDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(reportNameTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(foldersGroupBox)).EndInit();
        foldersGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(foldersGridView.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(foldersGridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(buttonPanel)).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(browseFolderButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(folderTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(folderLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(propertiesGroupBox)).EndInit();
        propertiesGroupBox.ResumeLayout(false);
        propertiesGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(helpButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(reportKindLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(checkSettingsDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(languageDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(languageLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(reportKindDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(dataTypeDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(dataTypeLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(unitDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(currencyCodeDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(periodSeparatorLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(periodLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(periodStartPicker)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(periodEndPicker)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(importPanel)).EndInit();
        importPanel.ResumeLayout(false);
        importPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(importLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(browseFileButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(importFileTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(documentNumberLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(documentNumberValueLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(modeLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
