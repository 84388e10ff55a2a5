/*
 * Shows library entries in a tree and, depending on a mode string, either saves a source file into
 * a chosen library folder or exports a chosen entry to an archive file. LoadNodes must run before
 * the form is shown: it stores the mode, fetches rows through BackupManager.LoadDataTable and
 * turns each row into a tree node via Fillindata. The save handler then branches on the same mode,
 * and the Load handler picks the window texts from it. CellStyle is a separate helper that
 * captures a spreadsheet cell's border and back color and writes them back later.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Drawing;
using FarPoint.Win.Spread;
using Telerik.WinControls;

/// <summary>
/// Cell border color and border type clss
/// </summary>
public sealed class CellStyle
{
    /// <summary>
    /// Cell border
    /// </summary>
    private FarPoint.Win.IBorder border;
    /// <summary>
    /// Cell color
    /// </summary>
    private Color color = Color.Gray;

    public CellStyle()
    {
    }

    /// <summary>
    /// Save border in cell
    /// </summary>
    /// <param name="cll">Spread sheet cell</param>
    /// <returns>Return border object</returns>
    public static CellStyle Capture(FarPoint.Win.Spread.Cell cll)
    {
        // Holds the cell's current Border reference and BackColor in a new instance, replacing the
        // Gray default, so Apply can restore them later.
        CellStyle fon = new CellStyle();
        fon.border = cll.Border;
        fon.color = cll.BackColor;
        return fon;
    }

    /// <summary>
    /// Set border in cell
    /// </summary>
    /// <param name="cll">Spread sheet cell</param>
    /// <param name="fon">Border object</param>
    public static void Apply(FarPoint.Win.Spread.Cell cll, CellStyle fon)
    {
        // A null style leaves the cell's border and color untouched instead of throwing.
        if (fon != null)
        {
            cll.Border = fon.border;
            cll.BackColor = fon.color;
        }
    }
}

/// <summary>
/// Returns its outcome through DialogResult: Yes after a successful library save and Cancel from
/// the cancel button. The export path closes without setting a result.
/// </summary>
public sealed class FileExportForm : RadForm
{
    private System.ComponentModel.IContainer components;
    private RadButton saveButton;
    private RadButton cancelButton;
    private RadPanel SaveButtonPanel;
    private RadTreeView LibraryTreeView;
    private RadPanel SavedPossitionPanel;
    private RadRadioButton radRadioAtSameLocation;
    private RadRadioButton rdRadioSelectLocation;
    private RadLabel lblWarning;
    private System.Windows.Forms.Panel chkButtomPanel;
    private RadRadioButton rdCreateNewFolderBelow;
    private RadRadioButton rdRadioUpdateExistingDocument;
    private System.Data.OleDb.OleDbConnection oleDbConnection1;
    bool chkOverride = false;
    /// <summary>
    /// One confirmation dialog is reused for every click. Its ShowDialog result (Abort, Yes, No or
    /// OK) selects the save path.
    /// </summary>
    SyncLock updateForm = new SyncLock();
    System.Data.DataSet dataSet11 = new System.Data.DataSet();
    System.Data.DataTable TreeTable = new System.Data.DataTable();
    System.Data.DataTable Trees = new System.Data.DataTable();
    string ParentIdTag = "";
    string ParentNameTag = "";
    string FolderLocation = "";
    string TempPath = "";
    string FolderName = "";
    string DocumentName = "";
    string NewFolderName = "";
    /// <summary>
    /// Holds the second argument of LoadNodes. It is compared with the resolved string and with the
    /// empty string to choose the save branch, the node Tag column and the Load texts.
    /// </summary>
    string mode = "";

    /// <summary>
    /// In the resolved mode this receives LoadDataTable's out path. The save handler copies this
    /// file into the library and then deletes it.
    /// </summary>
    public string SourceFile = "";

    public FileExportForm()
    {
        // Handlers are wired here while mode is still empty, so the Load texts depend on LoadNodes
        // having been called before the form is shown.
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Form controls initialization
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileExportForm));
        this.saveButton = new Telerik.WinControls.UI.RadButton();
        this.cancelButton = new Telerik.WinControls.UI.RadButton();
        this.SaveButtonPanel = new Telerik.WinControls.UI.RadPanel();
        this.LibraryTreeView = new Telerik.WinControls.UI.RadTreeView();
        this.SavedPossitionPanel = new Telerik.WinControls.UI.RadPanel();
        this.chkButtomPanel = new System.Windows.Forms.Panel();
        this.rdCreateNewFolderBelow = new Telerik.WinControls.UI.RadRadioButton();
        this.rdRadioUpdateExistingDocument = new Telerik.WinControls.UI.RadRadioButton();
        this.lblWarning = new Telerik.WinControls.UI.RadLabel();
        this.radRadioAtSameLocation = new Telerik.WinControls.UI.RadRadioButton();
        this.rdRadioSelectLocation = new Telerik.WinControls.UI.RadRadioButton();
        ((System.ComponentModel.ISupportInitialize)(this.saveButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.SaveButtonPanel)).BeginInit();
        this.SaveButtonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LibraryTreeView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.SavedPossitionPanel)).BeginInit();
        this.SavedPossitionPanel.SuspendLayout();
        this.chkButtomPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rdCreateNewFolderBelow)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rdRadioUpdateExistingDocument)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblWarning)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radRadioAtSameLocation)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rdRadioSelectLocation)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // saveButton
        // 
        this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.saveButton.Location = new System.Drawing.Point(379, 3);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new System.Drawing.Size(100, 24);
        this.saveButton.TabIndex = 1;
        this.saveButton.Click += new System.EventHandler((e, s) =>
            {
                try
                {
                    if (this.LibraryTreeView.Nodes.Count > 0)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        if (mode == StringResolver.ResolveString(-1195751795))
                        {
                            System.Data.DataTable treeTable = SqlEscaper.GetDataTable();
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            string selectCommand = ("select * from Library" + AppConfig.GetUpdateUrl() + " where Inputfile=true order by pname, inputfile desc, ID asc");
                            IDataGateway a = DataAccessFactory.Create(StringResolver.ResolveString(-1195751594) + SourceFile + StringResolver.ResolveString(-1195751633));
                            System.Data.DataTable dt = a.QueryDataTable(selectCommand);
                            if (dt == null)
                            {
                                Dialogs.ShowError("Error while opening Library, Please check you are keeping Library (.mdb) and XBRL Helper (.exe) in same folder.");
                                this.Close();
                                return;
                            }

                            RadTreeNode sNode = LibraryTreeView.SelectedNode;
                            if (sNode == null)
                            {
                                Dialogs.ShowWarning("Please select folder.");
                                return;
                            }
                            bool b = false;
                            DialogResult apply = DialogResult.OK;
                            DataRow[] drUp = treeTable.Select("Pname='" + SqlEscaper.Escape(sNode.Text) + "' and Inputfile=true and FileLocation='" + SqlEscaper.Escape(ValueConverter.ToText(sNode.Tag)) + "'  ");
                            if (!ValueConverter.ToBoolean(sNode.Tag) && drUp.Length > 0)
                            {
                                string msg = "Do you really want to override '" + sNode.Text + "'?";
                                updateForm.LableDisplayMsg(msg);
                                updateForm.ToCheckBoxVisible(0);
                                apply = updateForm.ShowDialog();
                            }

                            if (apply == DialogResult.Abort)
                            {
                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                Dialogs.ShowWarning("Save operation cancelled.");
                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                return;
                            }
                            else
                            {
                                if (apply == DialogResult.Yes)
                                {
                                    string fileFath = ValueConverter.ToText(drUp[0]["FileLocation"]);
                                    if (BackupManager.BackupFile(fileFath))
                                    {
                                        try
                                        {
                                            System.IO.File.Delete(fileFath);
                                            System.IO.File.Copy(SourceFile, fileFath);
                                            this.Cursor = System.Windows.Forms.Cursors.Default;
                                            b = true;
                                            Dialogs.ShowInfo("" + ValueConverter.ToText(sNode.Value) + " override successfully.");
                                        }
                                        catch (Exception ex)
                                        {
                                            Dialogs.ShowException(ex);
                                        }
                                    }
                                    else
                                    {
                                        Dialogs.ShowError("Can not override, because the folder you selected doesn’t exist");
                                    }
                                }
                                else
                                {
                                    if (apply == DialogResult.No)
                                    {
                                        NewFolderName = ValueConverter.ToText(sNode.Text);
                                        int Count = 0;
                                        while (treeTable.Select("PName='" + SqlEscaper.Escape(NewFolderName) + "'  ").Length > 0)
                                        {
                                            NewFolderName = ValueConverter.ToText(sNode.Text) + "_TemporaryName_" + (++Count) + "";
                                        }

                                        try
                                        {
                                            string insert = "insert into Library" + AppConfig.GetUpdateUrl() + "(PName,ParentID) values "
                                                    + " ('" + ValueConverter.ToSqlText(NewFolderName) + "' , '" + ValueConverter.ToSqlText(sNode.Text) + "')";
                                            a.CountRows(insert);
                                            string locationPath = SqlEscaper.BuildFolderPath(NewFolderName, ValueConverter.ToText(sNode.Tag));
                                            System.IO.Directory.CreateDirectory(locationPath);
                                            System.IO.File.Copy(SourceFile, System.IO.Path.Combine(locationPath, AppConfig.GetDefaultServerName()));
                                            this.Cursor = System.Windows.Forms.Cursors.Default;
                                            b = true;
                                            Dialogs.ShowInfo("Report'" + ValueConverter.ToText(sNode.Text) + "' have been successfully saved as '" + NewFolderName + "' at root location.");
                                        }
                                        catch (Exception ex)
                                        {
                                            Dialogs.ShowException(ex);
                                        }
                                    }
                                    else if (apply == DialogResult.OK)
                                    {
                                        try
                                        {
                                            string locationPath = SqlEscaper.BuildFolderPath(sNode.Text, ValueConverter.ToText(sNode.Tag));
                                            System.IO.Directory.CreateDirectory(locationPath);
                                            System.IO.File.Copy(SourceFile, System.IO.Path.Combine(locationPath, AppConfig.GetDefaultServerName()));
                                            this.Cursor = System.Windows.Forms.Cursors.Default;
                                            b = true;
                                            Dialogs.ShowInfo("" + ValueConverter.ToText(sNode.Value) + " saved at selection location.");
                                        }
                                        catch (Exception ex)
                                        {
                                            Dialogs.ShowException(ex);
                                        }
                                    }
                                }
                            }
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            try
                            {
                                System.IO.File.Delete(SourceFile);
                            }
                            catch { }
                            if (b)
                            {
                                this.DialogResult = DialogResult.Yes;
                                this.Close();
                            }
                        }
                        else
                        {
                            RadTreeNode sNode = LibraryTreeView.SelectedNode;
                            if (sNode == null)
                            {
                                Dialogs.ShowWarning("Please select folder.");
                                return;
                            }

                            System.Windows.Forms.SaveFileDialog sf = new System.Windows.Forms.SaveFileDialog();
                            sf.Title = "Save XBRL Document to:";
                            sf.DefaultExt = ".ixbrl";
                            sf.Filter = "Helper XBRL Documents (.ixbrl)|*.ixbrl|All files (.*)|*.*";
                            sf.FileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/" + System.DateTime.Now.ToString("yyMMdd_hhmmss") + "_XbrlDocument.ixbrl";
                            if (sf.ShowDialog() == DialogResult.OK)
                            {
                                if (BackupManager.CompressToArchive(ValueConverter.ToText(sNode.Tag), sf.FileName))
                                {
                                    Dialogs.ShowInfo("Your XBRL document downloaded successfully.");
                                }
                                else
                                {
                                    Dialogs.ShowError("Problem during Download XBRL document.");
                                }

                                this.Close();
                            }
                        }
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
                catch { }
            });
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(484, 3);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(100, 24);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.Click += new System.EventHandler((e, s) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            });
        // 
        // SaveButtonPanel
        // 
        this.SaveButtonPanel.Controls.Add(this.saveButton);
        this.SaveButtonPanel.Controls.Add(this.cancelButton);
        this.SaveButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.SaveButtonPanel.Location = new System.Drawing.Point(0, 292);
        this.SaveButtonPanel.Name = "panel1";
        this.SaveButtonPanel.Size = new System.Drawing.Size(589, 30);
        this.SaveButtonPanel.TabIndex = 9;
        // 
        // LibraryTreeView
        // 
        this.LibraryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.LibraryTreeView.Location = new System.Drawing.Point(0, 4);
        this.LibraryTreeView.Name = "LibraryTreeView";
        this.LibraryTreeView.Size = new System.Drawing.Size(589, 288);
        this.LibraryTreeView.SpacingBetweenNodes = -1;
        this.LibraryTreeView.TabIndex = 11;
        this.LibraryTreeView.Text = "Library tree view";
        // 
        // SavedPossitionPanel
        // 
        this.SavedPossitionPanel.Controls.Add(this.chkButtomPanel);
        this.SavedPossitionPanel.Controls.Add(this.lblWarning);
        this.SavedPossitionPanel.Controls.Add(this.radRadioAtSameLocation);
        this.SavedPossitionPanel.Controls.Add(this.rdRadioSelectLocation);
        this.SavedPossitionPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.SavedPossitionPanel.Location = new System.Drawing.Point(0, 0);
        this.SavedPossitionPanel.Name = "panel2";
        this.SavedPossitionPanel.Size = new System.Drawing.Size(589, 4);
        this.SavedPossitionPanel.TabIndex = 12;
        // 
        // chkButtomPanel
        // 
        this.chkButtomPanel.Controls.Add(this.rdCreateNewFolderBelow);
        this.chkButtomPanel.Controls.Add(this.rdRadioUpdateExistingDocument);
        this.chkButtomPanel.Location = new System.Drawing.Point(226, 27);
        this.chkButtomPanel.Name = "chkButtomPanel";
        this.chkButtomPanel.Size = new System.Drawing.Size(361, 20);
        this.chkButtomPanel.TabIndex = 12;
        this.chkButtomPanel.Visible = false;
        // 
        // rdCreateNewFolderBelow
        // 
        this.rdCreateNewFolderBelow.Location = new System.Drawing.Point(279, 1);
        this.rdCreateNewFolderBelow.Name = "rdCreateNewFolderBelow";
        this.rdCreateNewFolderBelow.Size = new System.Drawing.Size(80, 18);
        this.rdCreateNewFolderBelow.TabIndex = 3;
        this.rdCreateNewFolderBelow.Text = "Create new folder below:";
        // 
        // rdRadioUpdateExistingDocument
        // 
        this.rdRadioUpdateExistingDocument.Location = new System.Drawing.Point(205, 1);
        this.rdRadioUpdateExistingDocument.Name = "rdRadioUpdateExistingDocument";
        this.rdRadioUpdateExistingDocument.Size = new System.Drawing.Size(73, 18);
        this.rdRadioUpdateExistingDocument.TabIndex = 2;
        this.rdRadioUpdateExistingDocument.Text = "Update existing document at this location:";
        // 
        // lblSavedPossition
        // 
        this.lblWarning.Location = new System.Drawing.Point(4, 27);
        this.lblWarning.Name = "lblSavedPossition";
        this.lblWarning.Size = new System.Drawing.Size(2, 2);
        this.lblWarning.TabIndex = 11;
        // 
        // radRadioAtSameLocation
        // 
        this.radRadioAtSameLocation.Location = new System.Drawing.Point(240, 6);
        this.radRadioAtSameLocation.Name = "radRadioAtSameLocation";
        this.radRadioAtSameLocation.Size = new System.Drawing.Size(110, 18);
        this.radRadioAtSameLocation.TabIndex = 1;
        this.radRadioAtSameLocation.Text = "At same location";
        this.radRadioAtSameLocation.Visible = false;
        // 
        // rdRadioSelectLocation
        // 
        this.rdRadioSelectLocation.Location = new System.Drawing.Point(6, 6);
        this.rdRadioSelectLocation.Name = "rdRadioSelectLocation";
        this.rdRadioSelectLocation.Size = new System.Drawing.Size(213, 18);
        this.rdRadioSelectLocation.TabIndex = 0;
        this.rdRadioSelectLocation.Text = "Location to save document:";
        this.rdRadioSelectLocation.Visible = false;
        // 
        // FileExportForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(589, 322);
        this.ControlBox = false;
        this.Controls.Add(this.LibraryTreeView);
        this.Controls.Add(this.SavedPossitionPanel);
        this.Controls.Add(this.SaveButtonPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.Name = "DownLoadLibraryForm";
        this.RootElement.ApplyShapeToControl = true;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Save Location";
        this.ThemeName = "Office2007Black";
        this.Load += new System.EventHandler((e, s) =>
            {
                if (mode == string.Empty)
                {
                    this.Text = "Select folder location to save your XBRL document in file system";
                    saveButton.Text = "Download \r\nFile";
                    SaveButtonPanel.Text = "Download Location";
                    rdRadioSelectLocation.Text = "Create new folder below";
                    lblWarning.Text = "Input folder:";
                }
                else
                {
                    this.Text = "Save Location";
                    saveButton.Text = "Save\r\nDocument";
                    SaveButtonPanel.Text = "Save Location";
                    rdRadioSelectLocation.Text = "Location to save document:";
                    lblWarning.Text = "Warning: Existing data in folder will be replaced.";
                }
                radRadioAtSameLocation.IsChecked = true;
                LibraryTreeView.ExpandAll();
            });
        ((System.ComponentModel.ISupportInitialize)(this.saveButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.SaveButtonPanel)).EndInit();
        this.SaveButtonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.LibraryTreeView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.SavedPossitionPanel)).EndInit();
        this.SavedPossitionPanel.ResumeLayout(false);
        this.SavedPossitionPanel.PerformLayout();
        this.chkButtomPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rdCreateNewFolderBelow)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rdRadioUpdateExistingDocument)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblWarning)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radRadioAtSameLocation)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rdRadioSelectLocation)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Display tree structure in tree view control
    /// </summary>
    /// <param name="SelectionMode">Selection Mode</param>
    /// <param name="excelPath">Excel File Path</param>
    public void LoadNodes(string SelectionMode, string excelPath)
    {
        // "hh" is a 12-hour clock, so the same name can come up twice a day. The delete below
        // clears any leftover file with that name.
        string tempfilepath = System.IO.Path.GetTempPath() + "/" + System.DateTime.Now.ToString("yyMMdd_hhmmss") + "_XbrlTemporaryFile";
        //Clear Tree
        this.LibraryTreeView.Nodes.Clear();
        // The second parameter, not the first, becomes mode. The first is stored and also passed
        // on as LoadDataTable's first argument.
        this.FolderLocation = SelectionMode;
        this.mode = excelPath;
        // In the resolved mode, the temp path goes to LoadDataTable and its out value becomes
        // SourceFile, the file the save button later copies.
        if (excelPath == StringResolver.ResolveString(-1195751795))
        {
            if (System.IO.File.Exists(tempfilepath))
                System.IO.File.Delete(tempfilepath);

            Trees = BackupManager.LoadDataTable(SelectionMode, tempfilepath, out SourceFile, excelPath);
        }
        else
        {
            // In other modes an empty path is passed and the out value lands in TempPath, so
            // SourceFile keeps whatever it held before.
            Trees = BackupManager.LoadDataTable(SelectionMode, string.Empty, out TempPath, excelPath);
        }
        // An empty table leaves the tree cleared. The save button then does nothing because it
        // requires at least one node.
        if (Trees.Rows.Count > 0)
            Fillindata(Trees);
    }

    /// <summary>
    /// Cancel button event
    /// </summary>
    /// <param name="sender">source of event</param>
    /// <param name="e">event arguments</param>
    private void OnCancelButtonClick(object sender, System.EventArgs e)
    {
        // Setting Cancel before closing lets a ShowDialog caller tell this apart from a successful
        // save, which sets Yes.
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    /// <summary>
    /// Save button click event
    /// </summary>
    /// <param name="sender">source of event</param>
    /// <param name="e">event arguments</param>
    private void OnSaveButtonClick(object sender, System.EventArgs e)
    {
        // An exception not handled by an inner catch is swallowed here, and the cursor reset at
        // the end is then skipped.
        try
        {
            if (this.LibraryTreeView.Nodes.Count > 0)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The resolved mode copies SourceFile into the library. Any other mode, including
                // empty, exports the selected entry to a file.
                if (mode == StringResolver.ResolveString(-1195751795))
                {
                    System.Data.DataTable treeTable = SqlEscaper.GetDataTable();
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    string selectCommand = ("select * from Library" + AppConfig.GetUpdateUrl() + " where Inputfile=true order by pname, inputfile desc, ID asc");
                    // The gateway is built from SourceFile between two resolved strings. The query
                    // result serves only as a check: null closes the form before anything is
                    // written.
                    IDataGateway a = DataAccessFactory.Create(StringResolver.ResolveString(-1195751594) + SourceFile + StringResolver.ResolveString(-1195751633));
                    System.Data.DataTable dt = a.QueryDataTable(selectCommand);
                    if (dt == null)
                    {
                        Dialogs.ShowError("Error while opening Library, Please check you are keeping Library (.mdb) and XBRL Helper (.exe) in same folder.");
                        this.Close();
                        return;
                    }

                    RadTreeNode sNode = LibraryTreeView.SelectedNode;
                    if (sNode == null)
                    {
                        Dialogs.ShowWarning("Please select folder.");
                        return;
                    }
                    bool b = false;
                    DialogResult apply = DialogResult.OK;
                    // Finds library rows whose Pname equals the node text and whose FileLocation
                    // equals the node Tag, with Inputfile true. Both values are escaped before
                    // they go into the filter.
                    DataRow[] drUp = treeTable.Select("Pname='" + SqlEscaper.Escape(sNode.Text) + "' and Inputfile=true and FileLocation='" + SqlEscaper.Escape(ValueConverter.ToText(sNode.Tag)) + "'  ");
                    // The prompt appears only when a matching row exists. Otherwise apply stays OK
                    // and the file is copied into the node's folder without asking.
                    if (!ValueConverter.ToBoolean(sNode.Tag) && drUp.Length > 0)
                    {
                        string msg = "Do you really want to override '" + sNode.Text + "'?";
                        updateForm.LableDisplayMsg(msg);
                        updateForm.ToCheckBoxVisible(0);
                        apply = updateForm.ShowDialog();
                    }

                    // Abort returns before the SourceFile delete below, so the file and the form
                    // both remain for another attempt.
                    if (apply == DialogResult.Abort)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        Dialogs.ShowWarning("Save operation cancelled.");
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }
                    else
                    {
                        if (apply == DialogResult.Yes)
                        {
                            // Yes can only come from the prompt, which requires at least one
                            // match, so drUp[0] exists here.
                            string fileFath = ValueConverter.ToText(drUp[0]["FileLocation"]);
                            // The existing file is deleted only after its backup reports success.
                            // On failure b stays false and the form stays open.
                            if (BackupManager.BackupFile(fileFath))
                            {
                                try
                                {
                                    System.IO.File.Delete(fileFath);
                                    System.IO.File.Copy(SourceFile, fileFath);
                                    this.Cursor = System.Windows.Forms.Cursors.Default;
                                    b = true;
                                    Dialogs.ShowInfo("" + ValueConverter.ToText(sNode.Value) + " override successfully.");
                                }
                                catch (Exception ex)
                                {
                                    Dialogs.ShowException(ex);
                                }
                            }
                            else
                            {
                                Dialogs.ShowError("Can not override, because the folder you selected doesn’t exist");
                            }
                        }
                        else
                        {
                            if (apply == DialogResult.No)
                            {
                                // Picks a PName not yet in the table. For example, if "Report" and
                                // "Report_TemporaryName_1" exist, the loop ends at
                                // "Report_TemporaryName_2". Each candidate is rebuilt from the
                                // original text, so suffixes never pile up.
                                NewFolderName = ValueConverter.ToText(sNode.Text);
                                int Count = 0;
                                while (treeTable.Select("PName='" + SqlEscaper.Escape(NewFolderName) + "'  ").Length > 0)
                                {
                                    NewFolderName = ValueConverter.ToText(sNode.Text) + "_TemporaryName_" + (++Count) + "";
                                }

                                try
                                {
                                    // Adds the new folder row with the selected node's text as
                                    // ParentID. CountRows executes the statement, and its return
                                    // value is ignored.
                                    string insert = "insert into Library" + AppConfig.GetUpdateUrl() + "(PName,ParentID) values "
                                            + " ('" + ValueConverter.ToSqlText(NewFolderName) + "' , '" + ValueConverter.ToSqlText(sNode.Text) + "')";
                                    a.CountRows(insert);
                                    // The file goes into a directory built from the new name and
                                    // the node Tag, under the default server name as file name.
                                    string locationPath = SqlEscaper.BuildFolderPath(NewFolderName, ValueConverter.ToText(sNode.Tag));
                                    System.IO.Directory.CreateDirectory(locationPath);
                                    System.IO.File.Copy(SourceFile, System.IO.Path.Combine(locationPath, AppConfig.GetDefaultServerName()));
                                    this.Cursor = System.Windows.Forms.Cursors.Default;
                                    b = true;
                                    Dialogs.ShowInfo("Report'" + ValueConverter.ToText(sNode.Text) + "' have been successfully saved as '" + NewFolderName + "' at root location.");
                                }
                                catch (Exception ex)
                                {
                                    Dialogs.ShowException(ex);
                                }
                            }
                            else if (apply == DialogResult.OK)
                            {
                                try
                                {
                                    // The OK path uses the node's own name, so an existing file of
                                    // that name in the directory makes File.Copy throw. That
                                    // exception is shown and b stays false.
                                    string locationPath = SqlEscaper.BuildFolderPath(sNode.Text, ValueConverter.ToText(sNode.Tag));
                                    System.IO.Directory.CreateDirectory(locationPath);
                                    System.IO.File.Copy(SourceFile, System.IO.Path.Combine(locationPath, AppConfig.GetDefaultServerName()));
                                    this.Cursor = System.Windows.Forms.Cursors.Default;
                                    b = true;
                                    Dialogs.ShowInfo("" + ValueConverter.ToText(sNode.Value) + " saved at selection location.");
                                }
                                catch (Exception ex)
                                {
                                    Dialogs.ShowException(ex);
                                }
                            }
                        }
                    }
                    // Runs after every non-Abort outcome, including failures. Errors from the
                    // delete are ignored, and after a failure SourceFile is no longer there to
                    // copy.
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    try
                    {
                        System.IO.File.Delete(SourceFile);
                    }
                    catch { }
                    // The form closes only after a successful copy, reporting Yes to the caller.
                    if (b)
                    {
                        this.DialogResult = DialogResult.Yes;
                        this.Close();
                    }
                }
                else
                {
                    RadTreeNode sNode = LibraryTreeView.SelectedNode;
                    if (sNode == null)
                    {
                        Dialogs.ShowWarning("Please select folder.");
                        return;
                    }

                    System.Windows.Forms.SaveFileDialog sf = new System.Windows.Forms.SaveFileDialog();
                    sf.Title = "Save XBRL Document to:";
                    sf.DefaultExt = ".ixbrl";
                    sf.Filter = "Helper XBRL Documents (.ixbrl)|*.ixbrl|All files (.*)|*.*";
                    // Suggests a timestamped .ixbrl name on the Desktop. The same 12-hour "hh"
                    // format is used as in LoadNodes.
                    sf.FileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/" + System.DateTime.Now.ToString("yyMMdd_hhmmss") + "_XbrlDocument.ixbrl";
                    if (sf.ShowDialog() == DialogResult.OK)
                    {
                        // In this mode the node Tag holds the filePath column, which is compressed
                        // into the chosen file.
                        if (BackupManager.CompressToArchive(ValueConverter.ToText(sNode.Tag), sf.FileName))
                        {
                            Dialogs.ShowInfo("Your XBRL document downloaded successfully.");
                        }
                        else
                        {
                            Dialogs.ShowError("Problem during Download XBRL document.");
                        }
                        // Closes whether compression succeeded or not. Cancelling the file dialog
                        // keeps the form open.
                        this.Close();
                    }
                }
                // Resets the cursor on the paths that reach here, including a cancelled file
                // dialog.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        catch { }
    }

    /// <summary>
    /// Display data in tree view control
    /// </summary>
    /// <param name="dt">Data table object</param>
    private void Fillindata(System.Data.DataTable dt)
    {
        // Every row becomes a root-level node, so the tree is flat. Text and Name come from PName
        // and Value from FileVarName.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            RadTreeNode node = new RadTreeNode(ValueConverter.ToText(dt.Rows[i]["PName"]));
            node.Value = ValueConverter.ToText(dt.Rows[i]["FileVarName"]);
            node.Name = ValueConverter.ToText(dt.Rows[i]["pname"]);
            // The Tag column follows the mode so that the save handler finds a FileLocation in the
            // resolved mode and a filePath otherwise.
            if (mode == StringResolver.ResolveString(-1195751795))
                node.Tag = ValueConverter.ToText(dt.Rows[i]["FileLocation"]);
            else
                node.Tag = ValueConverter.ToText(dt.Rows[i]["filePath"]);

            LibraryTreeView.Nodes.Add(node);
        }
    }

    /// <summary>
    /// Set controls label name based on selection mode
    /// </summary>
    /// <param name="sender">source of event</param>
    /// <param name="e">arguments of event</param>
    private void FormLoadEvent(object sender, EventArgs e)
    {
        // Only an empty mode gets the download texts. Any other value, including the resolved one,
        // gets the save texts and the overwrite warning.
        if (mode == string.Empty)
        {
            this.Text = "Select folder location to save your XBRL document in file system";
            saveButton.Text = "Download \r\nFile";
            SaveButtonPanel.Text = "Download Location";
            rdRadioSelectLocation.Text = "Create new folder below";
            lblWarning.Text = "Input folder:";
        }
        else
        {
            this.Text = "Save Location";
            saveButton.Text = "Save\r\nDocument";
            SaveButtonPanel.Text = "Save Location";
            rdRadioSelectLocation.Text = "Location to save document:";
            lblWarning.Text = "Warning: Existing data in folder will be replaced.";
        }
        radRadioAtSameLocation.IsChecked = true;
        LibraryTreeView.ExpandAll();
    }
}
