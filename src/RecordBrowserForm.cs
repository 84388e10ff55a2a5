/*
 * Lists the reports stored for one owner code in a Telerik grid and lets the user add, edit,
 * remove, open, import or export them. RefreshGrid queries the Reports table by owner code and
 * binds the result. Load and the add, edit and remove paths call it, so the grid is reloaded after
 * their dialogs close. Double-click and the export-and-upload button open a record. The two left
 * buttons share btnExternalFile_Click, which sets up a floating options panel whose action buttons
 * lead to radButton9_Click (workbook import) or btnExport_Click (template export). The owner code
 * and folder name must be set before the form is shown, because Load reads them.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class RecordBrowserForm : RadForm
{
    #region Declarations
    /// <summary>
    /// Owner code. RefreshGrid uses it as the CompID filter, and it is passed to EntryEditForm as
    /// the company code.
    /// </summary>
    private string _brxID;
    /// <summary>
    /// Folder name. It is shown in the header label, prefixed to child dialog titles and passed on
    /// by the open-record path.
    /// </summary>
    private string _brxCode;
    /// <summary>
    /// Replaced by a new ReportExporter on each import or export, so it only ever holds the most
    /// recent one.
    /// </summary>
    private ReportExporter _exporter;
    #endregion
    #region Constructor
    /// <summary>
    /// Builds the designer controls first, then runs Bootstrapper.EnsureUpgraded before the form
    /// can load.
    /// </summary>
    public RecordBrowserForm()
    {
        this.InitializeComponent();
        var b = new Bootstrapper();
        b.EnsureUpgraded();
    }
    #endregion
    #region Accessors
    /// <summary>
    /// The owner code is read by RefreshGrid during Load, so SetOwnerCode must be called before the
    /// form is shown or the query filters on an empty or null value.
    /// </summary>
    public string GetOwnerCode()
    {
        return _brxID;
    }
    public void SetOwnerCode(string value)
    {
        _brxID = value;
    }
    /// <summary>
    /// The folder name feeds the "GROUP :" header and the titles of the add and edit dialogs.
    /// </summary>
    public string GetFolderName()
    {
        return _brxCode;
    }
    public void SetFolderName(string value)
    {
        _brxCode = value;
    }

    #endregion
    #region Methods
    /// <summary>
    /// Also runs on Enter, because the designer makes this button the AcceptButton. EntryEditForm
    /// gets mode "No" and no record id. The grid is reloaded after the modal dialog closes,
    /// whatever the user did in it.
    /// </summary>
    private void btnAdd_Click(object sender, EventArgs e)
    {
        EntryEditForm f = new EntryEditForm();
        f.SetMode("No");
        f.SetCompanyCode(this.GetOwnerCode());
        f.Text = this._brxCode + " (Add Tag)";
        f.ShowDialog(this);
        RefreshGrid();
    }
    /// <summary>
    /// Does nothing when no row is current. Otherwise it opens EntryEditForm in mode "Yes" for the
    /// hidden Id column of the current row, then reloads the grid after the dialog closes.
    /// </summary>
    private void btnEdit_Click(object sender, EventArgs e)
    {
        if (gridView.CurrentRow != null)
        {
            EntryEditForm f = new EntryEditForm();
            f.SetMode("Yes");
            string rId = ValueConverter.ToText(gridView.CurrentRow.Cells["Id"].Value);

            // Ids shorter than 8 characters are refused. For example, Id "4521" (length 4) shows
            // the warning and returns without opening the dialog or refreshing.
            if (rId.Length < 8)
            {
                Dialogs.ShowWarning("NOT EDITABLE.");
                return;
            }

            f.SetRecordId(rId);
            f.SetCompanyCode(this.GetOwnerCode());
            f.Text = this._brxCode + " (Add Tag)";
            f.ShowDialog(this);
            RefreshGrid();
        }
    }
    /// <summary>
    /// Runs only when a row is current and the user answers Yes to the confirmation. It applies the
    /// same 8-character Id guard as editing.
    /// </summary>
    private void radButton1_Click(object sender, EventArgs e)
    {
        if (gridView.CurrentRow != null && Dialogs.AskYesNoInfo(StringResolver.ResolveString(-1195676636)) == DialogResult.Yes)
        {
            string rId = ValueConverter.ToText(gridView.CurrentRow.Cells["Id"].Value);

            if (rId.Length < 8)
            {
                Dialogs.ShowWarning("NOT EDITABLE.");
                return;
            }

            IDataGateway _DBConn = DataAccessFactory.Create();
            // Three statements are built by wrapping the Id, passed through ToSqlText, in resolved
            // text, and each is run through CountRows. Each call overwrites count, so only the
            // third result is tested below.
            string s = StringResolver.ResolveString(-1195832852) + ValueConverter.ToSqlText(rId) + StringResolver.ResolveString(-1195674986);
            int count = _DBConn.CountRows(s);
            s = StringResolver.ResolveString(-1195832904) + ValueConverter.ToSqlText(rId) + StringResolver.ResolveString(-1195674986);
            count = _DBConn.CountRows(s);
            s = StringResolver.ResolveString(-1195831695) + ValueConverter.ToSqlText(rId) + StringResolver.ResolveString(-1195674986);
            count = _DBConn.CountRows(s);
            // CountRows returning -1 is treated as a failure: the error is shown and the grid is
            // not refreshed.
            if (count == -1)
            {
                Dialogs.ShowError(StringResolver.ResolveString(-1195676455));
                return;
            }
            RefreshGrid();
        }
    }
    /// <summary>
    /// Rebuilds the grid from the database. The query aliases columns to the grid's FieldNames (Id,
    /// TableId, Tag, Label, Unit, Context, Checked). It also selects STOREDATA (a second copy of
    /// Template), Template, IsDraft and IsAuditor, which have no grid columns but stay reachable
    /// through the row's DataRowView. For example, owner code AB gives WHERE CompID = 'AB'.
    /// </summary>
    private void RefreshGrid()
    {
        this.lblHdr.Text = "GROUP : " + this.GetFolderName();
        IDataGateway _DBConn = DataAccessFactory.Create();
        string s = "SELECT ReportID AS Id, CompID AS TableId, Folder AS Tag, ReportName AS Label, Taxonomy AS Unit, Currency AS Context, DataType AS Checked, Template AS STOREDATA, Template, IsDraft, IsAuditor FROM Reports WHERE CompID = '" + ValueConverter.ToSqlText(this.GetOwnerCode()) + "'";
        DataTable _dt = _DBConn.QueryDataTable(s);
        this.gridView.DataSource = _dt;
    }
    /// <summary>
    /// Shows EmbeddedProcessForm modally with the row's values, then retitles the owner form and
    /// closes this one. this.Owner is dereferenced, so this form must have been shown with an
    /// owner.
    /// </summary>
    private void ExecuteData(string pId, string pTableId, string pFolderName, string pLabel, string pChecked, string pExportDirectory)
    {
        EmbeddedProcessForm form = new EmbeddedProcessForm(pId, pTableId, pFolderName, pLabel, pChecked, pExportDirectory);

        form.ShowDialog(this);
        Form fOwner = this.Owner;
        // Swaps back the separator substitution that gridView_CellDoubleClick applied before
        // calling. The folder name gets the original separator again, and the substituted text is
        // removed from the label. The parts are then joined with the separator.
        fOwner.Text = pFolderName.Replace(StringResolver.ResolveString(-1195676231), StringResolver.ResolveString(-1195682301))
            + StringResolver.ResolveString(-1195682301)
            + pLabel.Replace(StringResolver.ResolveString(-1195676231), string.Empty)
            + StringResolver.ResolveString(-1195682301)
            + pChecked;
        this.Close();
    }
    #endregion
    #region Events
    /// <summary>
    /// Also handles Esc, because the designer makes this button the CancelButton.
    /// </summary>
    private void btnDBG_Click(object sender, EventArgs e)
    {
        this.Close();
    }
    /// <summary>
    /// Loading the grid here, rather than in the constructor, lets the caller set the owner code
    /// and folder name after construction.
    /// </summary>
    private void frmBRD_Load(object sender, EventArgs e)
    {
        RefreshGrid();
    }
    /// <summary>
    /// Also wired to the "Export and upload tag" button, which is why the parameter is plain
    /// EventArgs. The cursor is set to wait and is reset on every early return.
    /// </summary>
    private void gridView_CellDoubleClick(object sender, EventArgs e)
    {
        if (gridView.CurrentRow != null)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // The check is case-insensitive and matches a substring. STOREDATA of "NULL", "Null"
            // or any text containing "null" is refused before any window is opened.
            if (ValueConverter.ToText(((DataRowView)gridView.CurrentRow.DataBoundItem)["STOREDATA"]).ToLower().Contains("NULL".ToLower()))
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Dialogs.ShowWarning("UNABLE TO OPEN PARENT FILE.");
                return;
            }

            // Looks for an open MainForm3 whose CurrentUser equals the row's Id, walking OpenForms
            // backwards. If one is found it is maximized and activated instead of opening a second
            // window.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                MainForm3 _form = Application.OpenForms[i] as MainForm3;
                if (_form != null && _form.CurrentUser == ValueConverter.ToText(gridView.CurrentRow.Cells["Id"].Value))
                {
                    _form.WindowState = FormWindowState.Maximized;
                    _form.BringToFront();
                    _form.Activate();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
            }

            // With a debugger attached, the record opens in-process as a modeless MainForm3 owned
            // by this form, titled from the folder name, Checked value and label. If the new form
            // reports IsDirty, nothing is shown and the method just resets the cursor.
            if (Debugger.IsAttached)
            {
                MainForm3 _frm = new MainForm3(
                    ValueConverter.ToText(gridView.CurrentRow.Cells["Id"].Value),
                    ValueConverter.ToText(gridView.CurrentRow.Cells["TableId"].Value));
                if (!_frm.IsDirty)
                {
                    _frm.Text = this._brxCode
                        + StringResolver.ResolveString(-1195676253)
                        + gridView.CurrentRow.Cells["Checked"].Value
                        + StringResolver.ResolveString(-1195682301)
                        + ValueConverter.ToText(gridView.CurrentRow.Cells["Label"].Value);
                    _frm.Show(this);
                    _frm.BringToFront();
                    _frm.Activate();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }

            // Otherwise the folder name, label, Checked value and export directory have the
            // separator substituted before being handed to ExecuteData. That call closes this
            // form.
            ExecuteData(ValueConverter.ToText(gridView.CurrentRow.Cells["Id"].Value),
                ValueConverter.ToText(gridView.CurrentRow.Cells["TableId"].Value),
                this._brxCode.Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195676231)),
                ValueConverter.ToText(gridView.CurrentRow.Cells["Label"].Value).Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195676231)),
                ValueConverter.ToText(gridView.CurrentRow.Cells["Checked"].Value).Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195676231)),
                AppConfig.GetExportDirectory().Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195676231)));
        }
    }
    /// <summary>
    /// Shared by "View tags" and "Export to excel". Which button was pressed is found by comparing
    /// the sender's Name with Instantiate.Name. It resets the checkbox captions and hides the four
    /// extra checkboxes, then shapes the options panel for the case. An empty grid is refused
    /// first.
    /// </summary>
    private void btnExternalFile_Click(object sender, EventArgs e)
    {
        if (gridView.RowCount <= 0)
        {
            Dialogs.ShowWarning(StringResolver.ResolveString(-1195831648));
            return;
        }

        this.chk_IFRS8.Text = "DisclosureForIFRS8Table";
        this.chk_DM_TotalAsset.Text = "DMTotalAssetTotalUSDAmount";
        this.chk_Uncertainty.Text = "SignificantJudgmentsAndSourcesOf";
        this.chk_Agency.Visible = false;
        this.chk_PST.Visible = false;
        this.chk_BSIT.Visible = false;
        this.chk_Other.Visible = false;
        DataRowView row = (DataRowView)gridView.CurrentRow.DataBoundItem;
        this.panelDetail.Visible = true;
        this.chk_Final.Top = 183;
        radPanelExportOptions.Height = 240;
        // Places the panel just above the bottom button bar. With radPanel1.Top at 304 and a
        // height of 240, Top = 304 - 240 + 5 = 69.
        radPanelExportOptions.Top = radPanel1.Top - radPanelExportOptions.Height + 5;

        // Export path. If the row's template flag (the first resolved column) is true, the panel
        // is hidden and a "cannot be exported" warning is shown instead.
        if (Instantiate.Name == ((RadButton)sender).Name)
        {
            if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195696688)]))
            {
                this.radPanelExportOptions.Visible = false;
                string tag = string.Empty;
                if (((RadButton)sender).Name.Replace("btnExport", string.Empty) == StringResolver.ResolveString(-1195833904))
                {
                    tag = "DETAIL";
                }
                else
                {
                    tag = "TEMPLATE";
                }
                Dialogs.ShowWarning(tag + " CANNOT BE EXPORTED!");
                return;
            }
            // Switches captions from Include to Export and hides AdCap. btnExport is shown in the
            // action slot next to radButton7. btnExport and btnImport share the same designer
            // location, so exactly one is made visible.
            radPanelExportOptions.Left = Instantiate.Left;
            this.chk_comm.Text = this.chk_comm.Text.Replace("Include", "Export").Replace("Loan", "Platform");
            this.chk_IFRS8.Text = this.chk_IFRS8.Text.Replace("Include", "Export");
            this.chk_DM_TotalAsset.Text = this.chk_DM_TotalAsset.Text.Replace("Include", "Export");
            this.chk_DM.Text = this.chk_DM.Text.Replace("Include", "Export");
            this.chk_dm_TotalAssetEOI.Text = this.chk_dm_TotalAssetEOI.Text.Replace("Include", "Export");
            this.chk_Uncertainty.Text = this.chk_Uncertainty.Text.Replace("Include", "Export");

            this.chk_AdCap.Visible = false;
            this.chk_DM.Visible = true;
            this.chk_dm_TotalAssetEOI.Visible = true;
            this.chk_Uncertainty.Visible = true;

            this.btnImport.Visible = false;
            this.btnExport.Visible = true;
            this.btnExport.Top = this.radButton7.Top;
        }
        else if (ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195696688)]))
        {
            radPanelExportOptions.Left = radButton6.Left;

            this.chk_comm.Text = this.chk_comm.Text.Replace("Export", "Include").Replace("Platform", "Loan");
            this.chk_IFRS8.Text = StringResolver.ResolveString(-1195831326);
            this.chk_DM_TotalAsset.Text = StringResolver.ResolveString(-1195831365);
            this.chk_AdCap.Text = this.chk_AdCap.Text.Replace("Export", "Include");

            this.chk_AdCap.Visible = true;
            this.chk_DM.Visible = true;
            this.chk_dm_TotalAssetEOI.Visible = true;
            this.chk_Uncertainty.Visible = false;
            this.chk_Uncertainty.Text = StringResolver.ResolveString(-1195831414);
            this.chk_Uncertainty.Visible = true;
            this.btnImport.Visible = true;
            this.btnExport.Visible = false;
            this.btnImport.Top = this.radButton7.Top;
            this.chk_Agency.Visible = true;
            this.chk_PST.Visible = true;
            this.chk_BSIT.Visible = true;
            this.chk_Other.Visible = true;
        }
        else
        {
            radPanelExportOptions.Left = radButton6.Left;
            this.chk_comm.Text = this.chk_comm.Text.Replace("Export", "Include").Replace("Platform", "Loan");
            this.chk_IFRS8.Text = this.chk_IFRS8.Text.Replace("Export", "Include");
            this.chk_DM_TotalAsset.Text = this.chk_DM_TotalAsset.Text.Replace("Export", "Include");
            this.chk_DM.Text = this.chk_DM.Text.Replace("Export", "Include");
            this.chk_dm_TotalAssetEOI.Text = this.chk_dm_TotalAssetEOI.Text.Replace("Export", "Include");
            this.chk_Uncertainty.Text = this.chk_Uncertainty.Text.Replace("Export", "Include");

            this.chk_AdCap.Visible = false;
            this.chk_DM.Visible = true;
            this.chk_dm_TotalAssetEOI.Visible = true;
            this.chk_Uncertainty.Visible = true;
            this.btnImport.Visible = true;
            this.btnExport.Visible = false;
            this.btnImport.Top = this.radButton7.Top;
        }

        if (gridView.CurrentRow == null)
        {
            Dialogs.ShowError("Select a template first!");
            return;
        }

        DataRowView dr = gridView.CurrentRow.DataBoundItem as DataRowView;

        // The second resolved column (the flag radButton9_Click calls isAnalytical) is false here.
        // chk_Final starts unchecked and hidden. On the view path, the third resolved column
        // decides whether chk_Final is shown unchecked (flag true) or kept hidden but checked
        // (flag false). Then the full panel opens.
        if (!ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195715350)]))
        {
            this.chk_Final.Checked = false;
            this.chk_Final.Visible = false;
            if (Instantiate.Name != ((RadButton)sender).Name)
            {
                if (!ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195832302)]))
                {
                    this.chk_Final.Checked = true;
                    this.chk_Final.Visible = false;
                }
                else
                {
                    this.chk_Final.Checked = false;
                    this.chk_Final.Visible = true;
                }
            }
            radPanelExportOptions.Visible = true;
            return;
        }

        // Analytical rows cannot use the export path.
        if (Instantiate.Name == ((RadButton)sender).Name)
        {
            Dialogs.ShowWarning("ANALITICAL TABLE CANNOT BE UPLOADED!");
            return;
        }

        // An analytical row whose third flag is false skips the panel. It forces the final flag on
        // and starts the import straight away.
        if (!ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195832302)]))
        {
            this.chk_Final.Checked = true;
            this.chk_Final.Visible = false;
            radButton9_Click(null, null);
            return;
        }

        // Otherwise only the final-version choice is offered. The panel shrinks to 80 pixels with
        // the detail list hidden, so Top = 304 - 80 + 5 = 229.
        this.chk_Final.Checked = false;
        this.chk_Final.Visible = true;
        this.chk_Final.Top = this.panelDetail.Top;
        radPanelExportOptions.Height = 80;
        radPanelExportOptions.Visible = true;
        this.panelDetail.Visible = false;
        radPanelExportOptions.Top = radPanel1.Top - radPanelExportOptions.Height + 5;
    }
    /// <summary>
    /// On every close, whatever the reason, each open MainForm gets its actions re-enabled.
    /// </summary>
    private void frmBRD_FormClosing(object sender, FormClosingEventArgs e)
    {
        for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
        {
            MainForm _form = Application.OpenForms[i] as MainForm;
            if (_form != null)
            {
                _form.SetActionsEnabled(true);
            }
        }
    }
    /// <summary>
    /// The "Yes" button only hides the options panel.
    /// </summary>
    private void radButton10_Click(object sender, EventArgs e)
    {
        radPanelExportOptions.Visible = false;
    }
    /// <summary>
    /// Imports a workbook into the current report. The Ctrl key state is captured on entry and
    /// passed to ImportWorkbook, so holding Ctrl when clicking changes the import.
    /// </summary>
    private void radButton9_Click(object sender, EventArgs e)
    {
        bool ControlModifier = (ModifierKeys & Keys.Control) == Keys.Control;
        if (this.gridView.CurrentRow != null)
        {
            DataRowView drv = this.gridView.CurrentRow.DataBoundItem as DataRowView;
            bool isTemplate = false;

            if (ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195696688)]))
            {
                isTemplate = true;
            }

            Hashtable p_htbResult = new Hashtable();
            string tag = string.Empty;
            string label = string.Empty;
            // Analytical rows skip the tag list completely. tag stays empty and no options are
            // added to p_htbResult.
            bool isAnalytical = ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195715350)]);
            if (!isAnalytical)
            {
                // Checkboxes are read by Checked, not Visible. Hidden boxes keep their designer
                // default (checked) and still add tags. AdCap, Agency, PST, BSIT and Other only
                // contribute for template rows.
                if (this.chk_comm.Checked)
                {
                    tag += "GroupKPIHomeCurrency" + ",";
                }
                if (this.chk_IFRS8.Checked)
                {
                    if (isTemplate)
                    {
                        tag += "DisclosureForIFRS8Table" + ",";
                        label += StringResolver.ResolveString(-1195831937);
                    }
                    else
                    {
                        tag += "MortgageLoanDisclosureTable" + ",";
                        label += StringResolver.ResolveString(-1195832050);
                    }
                }
                if (chk_DM_TotalAsset.Checked)
                {
                    if (isTemplate)
                    {
                        tag += "DMTotalAssetTotalUSDAmount,";
                        label += StringResolver.ResolveString(-1195831917);
                    }
                    else
                    {
                        tag += "DMTotalAssetTotalUSDAmount,";
                        label += StringResolver.ResolveString(-1195822522);
                    }
                }
                if (chk_DM.Checked)
                {
                    if (isTemplate)
                    {
                        tag += "DMTotalAssetTreasuryAndInterbank,";
                        label += StringResolver.ResolveString(-1195822353);
                    }
                    else
                    {
                        tag += "TreasuryAndInterbankLoans,";
                        label += StringResolver.ResolveString(-1195822274);
                    }
                }
                if (chk_dm_TotalAssetEOI.Checked)
                {
                    if (isTemplate)
                    {
                        tag += StringResolver.ResolveString(-1195822321);
                        label += StringResolver.ResolveString(-1195822152);
                    }
                    else
                    {
                        tag += StringResolver.ResolveString(-1195822983);
                        label += StringResolver.ResolveString(-1195822850);
                    }
                }
                if (chk_Uncertainty.Checked)
                {
                    if (isTemplate)
                    {
                        tag += StringResolver.ResolveString(-1195822907);
                        label += StringResolver.ResolveString(-1195822949);
                    }
                    else
                    {
                        tag += StringResolver.ResolveString(-1195822743);
                        label += StringResolver.ResolveString(-1195822803);
                    }
                }
                if (chk_AdCap.Checked)
                {
                    if (isTemplate)
                    {
                        tag += StringResolver.ResolveString(-1195822596);
                        label += StringResolver.ResolveString(-1195822668);
                    }
                }
                if (chk_Agency.Checked)
                {
                    if (isTemplate)
                    {
                        tag += StringResolver.ResolveString(-1195821449);
                        label += StringResolver.ResolveString(-1195821489);
                    }
                }
                if (chk_PST.Checked)
                {
                    if (isTemplate)
                    {
                        tag += StringResolver.ResolveString(-1195821543);
                        label += StringResolver.ResolveString(-1195821359);
                    }
                }
                if (chk_BSIT.Checked)
                {
                    if (isTemplate)
                    {
                        tag += "BalanceSheetAndIncomeStatement,";
                        label += StringResolver.ResolveString(-1195821242);
                    }
                }
                if (chk_Other.Checked)
                {
                    if (isTemplate)
                    {
                        tag += StringResolver.ResolveString(-1195821311);
                        label += StringResolver.ResolveString(-1195821117);
                    }
                }

                // Each tag ends with a comma, and the trailing one is trimmed here. For example,
                // chk_comm and chk_DM on a template row give
                // "GroupKPIHomeCurrency,DMTotalAssetTreasuryAndInterbank".
                tag = tag.Trim(',');
                if (this.chk_comm.Checked)
                {
                    // ReplaceAmounts is only added when chk_comm is checked, and IncludeLabels
                    // only when the label has text beyond commas. ImportWorkbook receives just the
                    // keys that apply.
                    p_htbResult["ReplaceAmounts"] = this.chk_comm.Checked;
                }
                if (label.Trim(',') != string.Empty)
                {
                    p_htbResult["IncludeLabels"] = label;
                }
                if (tag == string.Empty)
                {
                    Dialogs.ShowWarning("Please select a tag.");
                    return;
                }
            }
            // The confirmation wording depends on chk_comm. For analytical rows the word "Group's"
            // is left out of the warning.
            if (this.chk_comm.Checked)
            {
                if (Dialogs.AskYesNo("Export purpose xBRL template? (Data for " + (isAnalytical ? string.Empty : "Group's") + " KPIs will be replaced with empty value.)") == DialogResult.No)
                {
                    return;
                }
            }
            else
            {
                if (Dialogs.AskYesNo("Export xBRL template?") == DialogResult.No)
                {
                    return;
                }
            }
            // Rows whose third flag is true ask once more before a final (non-draft) import.
            if (ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195832302)]) && this.chk_Final.Checked
                && Dialogs.AskYesNo(StringResolver.ResolveString(-1195821723) + this.chk_Final.Text.Replace(StringResolver.ResolveString(-1195682244), string.Empty) + StringResolver.ResolveString(-1195821782)) == DialogResult.No)
            {
                return;
            }
            OpenFileDialog excelFileDialog = new OpenFileDialog();
            excelFileDialog.Title = StringResolver.ResolveString(-1195821628);
            excelFileDialog.Filter = StringResolver.ResolveString(-1195689053);
            excelFileDialog.FileName = string.Empty;
            // Cancelling the file dialog ends the method silently, leaving the panel open.
            if (excelFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = excelFileDialog.FileName;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ExportLog log = new ExportLog();
                try
                {
                    // The exporter is built from the row's Unit, a resolved column and the
                    // analytical flag. An unchecked chk_Final makes the import a draft.
                    this._exporter = new ReportExporter(ValueConverter.ToText(drv["Unit"]), ValueConverter.ToText(drv[StringResolver.ResolveString(-1195704258)]), isAnalytical);
                    this._exporter.IsDraft = !this.chk_Final.Checked;
                    this._exporter.ImportWorkbook(log, fileName, ControlModifier,
                        ValueConverter.ToText(drv["TableId"]),
                        ValueConverter.ToText(drv["Id"]),
                        false, tag, string.Empty, string.Empty, null, p_htbResult);
                    Dialogs.ShowInfo(StringResolver.ResolveString(-1195821660));
                }
                catch (Exception ex)
                {
                    log.Write(ex.Message + StringResolver.ResolveString(-1195688881) + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
                    Dialogs.ShowException(ex);
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.radPanelExportOptions.Visible = false;
                log.Display();
            }
        }
    }
    /// <summary>
    /// Exports the current row's template to an .xls file. Tags always use the non-template names.
    /// The default file name ends in a "yyyyMMddhhmmss" stamp with a 12-hour hour, so 14:05:09 ends
    /// in "020509".
    /// </summary>
    private void btnExport_Click(object sender, EventArgs e)
    {
        SaveFileDialog excelFileDialog = new SaveFileDialog();
        excelFileDialog.InitialDirectory = @"C:\";
        excelFileDialog.FileName = StringResolver.ResolveString(-1195821690) + ValueConverter.ToText(DateTime.Now.ToString("yyyyMMddhhmmss"));
        excelFileDialog.Filter = "Excel | *.xls";
        DataRowView drv = gridView.CurrentRow.DataBoundItem as DataRowView;
        string tableId = ValueConverter.ToText(drv["TableId"]);
        string id = ValueConverter.ToText(drv["Id"]);
        bool isAnalytical = ValueConverter.ToBoolean(drv[StringResolver.ResolveString(-1195715350)]);
        string tag = string.Empty;
        string label = string.Empty;
        if (!isAnalytical)
        {
            if (chk_comm.Checked)
            {
                tag += "GroupKPIHomeCurrency,";
            }
            if (chk_IFRS8.Checked)
            {
                tag += "MortgageLoanDisclosureTable,";
                label += StringResolver.ResolveString(-1195832050);
            }
            if (chk_DM_TotalAsset.Checked)
            {
                tag += "DMTotalAssetTotalUSDAmount,";
                label += StringResolver.ResolveString(-1195822522);
            }
            if (chk_DM.Checked)
            {
                tag += "TreasuryAndInterbankLoans,";
                label += StringResolver.ResolveString(-1195822274);
            }
            if (chk_dm_TotalAssetEOI.Checked)
            {
                tag += StringResolver.ResolveString(-1195822983);
                label += StringResolver.ResolveString(-1195822850);
            }
            if (chk_Uncertainty.Checked)
            {
                tag += StringResolver.ResolveString(-1195820470);
                label += StringResolver.ResolveString(-1195822803);
            }

            // The trailing comma is trimmed. An empty tag list stops non-analytical exports before
            // the save dialog opens.
            tag = tag.Trim(',');

            if (tag == string.Empty)
            {
                Dialogs.ShowWarning("Please select a tag.");
                return;
            }
            // When any label was collected, a warning is shown, but the export still continues.
            if (label != string.Empty)
            {
                Dialogs.ShowWarning(StringResolver.ResolveString(-1195820529));
            }
        }
        if (excelFileDialog.ShowDialog() == DialogResult.OK)
        {
            string result = string.Empty;
            if (excelFileDialog.FileName != string.Empty && gridView.CurrentRow != null)
            {
                this._exporter = new ReportExporter(ValueConverter.ToText(drv["Unit"]), ValueConverter.ToText(drv[StringResolver.ResolveString(-1195704258)]), isAnalytical);
                // TryExportTemplate reports success as its return value and puts the failure text
                // in result, which is shown after "ERROR! ". The panel is hidden afterwards in
                // either case.
                if (this._exporter.TryExportTemplate(tableId, id, tag, label, excelFileDialog.FileName, isAnalytical, out result))
                {
                    Dialogs.ShowInfo("Template exported.");
                }
                else
                {
                    Dialogs.ShowError("ERROR! " + result);
                }
                radPanelExportOptions.Visible = false;
            }
        }
    }
    #endregion
}
