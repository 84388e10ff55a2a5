/*
 * Dialog that creates or edits one module entry point record. It fills its dropdowns from database
 * queries, can pull role and target namespace values from a taxonomy URL, validates the inputs and
 * sends an insert or update command through the data gateway. Before showing the form, the caller
 * must set the mode and the in-memory entry table, plus the user name when editing. Load reads the
 * mode to choose its path, and OK reads the table to check for duplicates. After each command, a
 * non-empty GetConnectionString value is treated as an error message, and an empty one as success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

/// <summary>
/// Form whose public getter and setter pairs carry the caller's mode, record key, record id and
/// entry table into the dialog, and carry the generated key back out after an insert.
/// </summary>
public sealed class EntryForm : RadForm
{

    #region "WINDOWS FORM DESIGNER"
    // Required designer variable.
    private System.ComponentModel.IContainer components = null;


    // NOTE: The following procedure is required by the Windows Form Designer
    // It can be modified using the Windows Form Designer.  
    // Do not modify it using the code editor.
    private RadLabel lblRoleUri;
    private RadLabel lblTaxonomyUrl;
    private RadLabel lblFrameworkUrl;
    /// <summary>
    /// Filled by the Get button or from the stored record; OK refuses an empty value and writes it
    /// to both the command and the in-memory row.
    /// </summary>
    private RadTextBox txtRoleUri;
    private RadButton btnCancel;
    private RadButton btnOK;
    private RadDropDownList cboFramework;
    private RadPanel panel4;
    private RadGroupBox grpRoleMaster;
    /// <summary>
    /// Its text is the lookup input for Get, the duplicate key in the entry table and a required
    /// value on OK.
    /// </summary>
    private RadTextBox txtTaxonomyUrl;
    private RadDropDownList cboUnit;
    private RadLabel lblUnit;
    private RadLabel lblNewTargetNs;
    /// <summary>
    /// Multiline so that a long namespace text returned by the lookup stays readable.
    /// </summary>
    private RadTextBox txtNewTargetNs;
    private RadLabel lblFilename;
    private RadTextBox txtFilename;
    private RadGroupBox grpModuleInformation;
    private RadDropDownList cboDocumentType;
    private RadLabel lblDocumentType;
    private RadDropDownList cboFilingIndicator;
    private RadLabel lblFilingIndicator;
    /// <summary>
    /// Hidden, but bound on load, and its selected value is written as an integer in both commands.
    /// </summary>
    private RadDropDownList cboDecimals;
    /// <summary>
    /// Hidden, yet Load fills it, and OK checks any non-empty text in it as a template file path.
    /// </summary>
    private RadTextBox txtFile;
    private RadButton btnBrowse;
    /// <summary>
    /// Shown only while the existing-taxonomy option is checked.
    /// </summary>
    private RadButton btnTest2;
    private RadButton btnFile;
    /// <summary>
    /// Both options share one CheckedChanged handler, so a switch runs it for each button.
    /// </summary>
    private System.Windows.Forms.RadioButton rdoNewTaxo;
    private System.Windows.Forms.RadioButton rdoExtTaxo;



    //Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        // components stays null unless the designer added non-control components, so the check
        // avoids disposing nothing.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //Required by the Windows Form Designer
    //Do not modify the procedure below using the code editor.
    //You may do it using the design editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        this.lblRoleUri = new Telerik.WinControls.UI.RadLabel();
        this.lblTaxonomyUrl = new Telerik.WinControls.UI.RadLabel();
        this.lblFrameworkUrl = new Telerik.WinControls.UI.RadLabel();
        this.txtRoleUri = new Telerik.WinControls.UI.RadTextBox();
        this.btnCancel = new Telerik.WinControls.UI.RadButton();
        this.btnOK = new Telerik.WinControls.UI.RadButton();
        this.cboFramework = new Telerik.WinControls.UI.RadDropDownList();
        this.panel4 = new Telerik.WinControls.UI.RadPanel();
        this.grpRoleMaster = new Telerik.WinControls.UI.RadGroupBox();
        this.rdoNewTaxo = new System.Windows.Forms.RadioButton();
        this.rdoExtTaxo = new System.Windows.Forms.RadioButton();
        this.cboUnit = new Telerik.WinControls.UI.RadDropDownList();
        this.btnTest2 = new Telerik.WinControls.UI.RadButton();
        this.lblUnit = new Telerik.WinControls.UI.RadLabel();
        this.lblNewTargetNs = new Telerik.WinControls.UI.RadLabel();
        this.txtNewTargetNs = new Telerik.WinControls.UI.RadTextBox();
        this.lblFilename = new Telerik.WinControls.UI.RadLabel();
        this.txtFilename = new Telerik.WinControls.UI.RadTextBox();
        this.txtTaxonomyUrl = new Telerik.WinControls.UI.RadTextBox();
        this.grpModuleInformation = new Telerik.WinControls.UI.RadGroupBox();
        this.btnFile = new Telerik.WinControls.UI.RadButton();
        this.btnBrowse = new Telerik.WinControls.UI.RadButton();
        this.txtFile = new Telerik.WinControls.UI.RadTextBox();
        this.cboDocumentType = new Telerik.WinControls.UI.RadDropDownList();
        this.lblDocumentType = new Telerik.WinControls.UI.RadLabel();
        this.cboFilingIndicator = new Telerik.WinControls.UI.RadDropDownList();
        this.lblFilingIndicator = new Telerik.WinControls.UI.RadLabel();
        this.cboDecimals = new Telerik.WinControls.UI.RadDropDownList();
        ((System.ComponentModel.ISupportInitialize)(this.lblRoleUri)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblTaxonomyUrl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblFrameworkUrl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtRoleUri)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboFramework)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panel4)).BeginInit();
        this.panel4.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.grpRoleMaster)).BeginInit();
        this.grpRoleMaster.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cboUnit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnTest2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblUnit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblNewTargetNs)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtNewTargetNs)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblFilename)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtFilename)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtTaxonomyUrl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grpModuleInformation)).BeginInit();
        this.grpModuleInformation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnFile)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtFile)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboDocumentType)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblDocumentType)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboFilingIndicator)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblFilingIndicator)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboDecimals)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // lblRoleUri
        // 
        this.lblRoleUri.Location = new System.Drawing.Point(22, 95);
        this.lblRoleUri.Name = "lblRoleUri";
        this.lblRoleUri.Size = new System.Drawing.Size(87, 18);
        this.lblRoleUri.TabIndex = 0;
        this.lblRoleUri.Text = StringResolver.ResolveString(-1195747692);
        // 
        // lblTaxonomyUrl
        // 
        this.lblTaxonomyUrl.Location = new System.Drawing.Point(22, 70);
        this.lblTaxonomyUrl.Name = "lblTaxonomyUrl";
        this.lblTaxonomyUrl.Size = new System.Drawing.Size(69, 18);
        this.lblTaxonomyUrl.TabIndex = 2;
        this.lblTaxonomyUrl.Text = "XBRL Taxonomy URL";
        // 
        // lblFrameworkUrl
        // 
        this.lblFrameworkUrl.Location = new System.Drawing.Point(22, 45);
        this.lblFrameworkUrl.Name = "lblFrameworkUrl";
        this.lblFrameworkUrl.Size = new System.Drawing.Size(73, 18);
        this.lblFrameworkUrl.TabIndex = 4;
        this.lblFrameworkUrl.Text = "Taxonomy";
        // 
        // txtRoleUri
        // 
        this.txtRoleUri.Location = new System.Drawing.Point(175, 93);
        this.txtRoleUri.Name = "txtRoleUri";
        this.txtRoleUri.Size = new System.Drawing.Size(231, 20);
        this.txtRoleUri.TabIndex = 3;
        this.txtRoleUri.TabStop = false;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(500, 5);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(52, 24);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
        // 
        // btnOK
        // 
        this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnOK.Location = new System.Drawing.Point(442, 5);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(52, 24);
        this.btnOK.TabIndex = 0;
        this.btnOK.Text = "Ok";
        this.btnOK.Click += new System.EventHandler(this.BtnOk_Click);
        // 
        // cboFramework
        // 
        this.cboFramework.DropDownAnimationEnabled = true;
        this.cboFramework.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.cboFramework.Location = new System.Drawing.Point(175, 43);
        this.cboFramework.Name = "cboFramework";
        this.cboFramework.ShowImageInEditorArea = true;
        this.cboFramework.Size = new System.Drawing.Size(231, 20);
        this.cboFramework.TabIndex = 0;
        // 
        // panel4
        // 
        this.panel4.Controls.Add(this.btnOK);
        this.panel4.Controls.Add(this.btnCancel);
        this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel4.Location = new System.Drawing.Point(0, 377);
        this.panel4.Name = "panel4";
        this.panel4.Size = new System.Drawing.Size(555, 35);
        this.panel4.TabIndex = 2;
        // 
        // grpRoleMaster
        // 
        this.grpRoleMaster.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.grpRoleMaster.Controls.Add(this.rdoNewTaxo);
        this.grpRoleMaster.Controls.Add(this.rdoExtTaxo);
        this.grpRoleMaster.Controls.Add(this.cboUnit);
        this.grpRoleMaster.Controls.Add(this.btnTest2);
        this.grpRoleMaster.Controls.Add(this.lblUnit);
        this.grpRoleMaster.Controls.Add(this.lblFrameworkUrl);
        this.grpRoleMaster.Controls.Add(this.lblNewTargetNs);
        this.grpRoleMaster.Controls.Add(this.lblRoleUri);
        this.grpRoleMaster.Controls.Add(this.txtNewTargetNs);
        this.grpRoleMaster.Controls.Add(this.cboFramework);
        this.grpRoleMaster.Controls.Add(this.lblFilename);
        this.grpRoleMaster.Controls.Add(this.txtFilename);
        this.grpRoleMaster.Controls.Add(this.lblTaxonomyUrl);
        this.grpRoleMaster.Controls.Add(this.txtRoleUri);
        this.grpRoleMaster.Controls.Add(this.txtTaxonomyUrl);
        this.grpRoleMaster.FooterImageIndex = -1;
        this.grpRoleMaster.FooterImageKey = "";
        this.grpRoleMaster.HeaderImageIndex = -1;
        this.grpRoleMaster.HeaderImageKey = "";
        this.grpRoleMaster.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.grpRoleMaster.HeaderText = "Module Entry Point";
        this.grpRoleMaster.Location = new System.Drawing.Point(7, 12);
        this.grpRoleMaster.Name = "grpRoleMaster";
        this.grpRoleMaster.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpRoleMaster.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpRoleMaster.Size = new System.Drawing.Size(542, 265);
        this.grpRoleMaster.TabIndex = 0;
        this.grpRoleMaster.Text = "Module Entry Point";
        // 
        // rdoNewTaxo
        // 
        this.rdoNewTaxo.AutoSize = true;
        this.rdoNewTaxo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.rdoNewTaxo.Location = new System.Drawing.Point(137, 20);
        this.rdoNewTaxo.Name = "rdoNewTaxo";
        this.rdoNewTaxo.Size = new System.Drawing.Size(118, 17);
        this.rdoNewTaxo.TabIndex = 10;
        this.rdoNewTaxo.Text = "Yes";
        this.rdoNewTaxo.UseVisualStyleBackColor = true;
        this.rdoNewTaxo.CheckedChanged += new System.EventHandler(this.rdoExtTaxo_CheckedChanged);
        // 
        // rdoExtTaxo
        // 
        this.rdoExtTaxo.AutoSize = true;
        this.rdoExtTaxo.Checked = true;
        this.rdoExtTaxo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.rdoExtTaxo.Location = new System.Drawing.Point(22, 20);
        this.rdoExtTaxo.Name = "rdoExtTaxo";
        this.rdoExtTaxo.Size = new System.Drawing.Size(111, 17);
        this.rdoExtTaxo.TabIndex = 9;
        this.rdoExtTaxo.TabStop = true;
        this.rdoExtTaxo.Text = "Use Existing Fx.";
        this.rdoExtTaxo.UseVisualStyleBackColor = true;
        this.rdoExtTaxo.CheckedChanged += new System.EventHandler(this.rdoExtTaxo_CheckedChanged);
        // 
        // cboUnit
        // 
        this.cboUnit.DropDownAnimationEnabled = true;
        this.cboUnit.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.cboUnit.Location = new System.Drawing.Point(175, 142);
        this.cboUnit.Name = "cboUnit";
        this.cboUnit.ShowImageInEditorArea = true;
        this.cboUnit.Size = new System.Drawing.Size(231, 20);
        this.cboUnit.TabIndex = 5;
        // 
        // btnTest2
        // 
        this.btnTest2.Location = new System.Drawing.Point(408, 68);
        this.btnTest2.Name = "btnTest2";
        this.btnTest2.Size = new System.Drawing.Size(52, 20);
        this.btnTest2.TabIndex = 2;
        this.btnTest2.Text = "Get";
        this.btnTest2.Click += new System.EventHandler(this.btnTest2_Click);
        this.btnTest2.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.BtnTest2_ScreenTipNeeded);
        // 
        // lblUnit
        // 
        this.lblUnit.Location = new System.Drawing.Point(22, 144);
        this.lblUnit.Name = "lblUnit";
        this.lblUnit.Size = new System.Drawing.Size(89, 18);
        this.lblUnit.TabIndex = 8;
        this.lblUnit.Text = "Unit";
        // 
        // lblNewTargetNs
        // 
        this.lblNewTargetNs.Location = new System.Drawing.Point(22, 167);
        this.lblNewTargetNs.Name = "lblNewTargetNs";
        this.lblNewTargetNs.Size = new System.Drawing.Size(46, 18);
        this.lblNewTargetNs.TabIndex = 6;
        this.lblNewTargetNs.Text = "TargetNs";
        // 
        // txtNewTargetNs
        // 
        this.txtNewTargetNs.AcceptsReturn = true;
        this.txtNewTargetNs.AcceptsTab = true;
        this.txtNewTargetNs.Location = new System.Drawing.Point(175, 167);
        this.txtNewTargetNs.Multiline = true;
        this.txtNewTargetNs.Name = "txtNewTargetNs";
        this.txtNewTargetNs.RootElement.StretchVertically = true;
        this.txtNewTargetNs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.txtNewTargetNs.Size = new System.Drawing.Size(352, 79);
        this.txtNewTargetNs.TabIndex = 6;
        this.txtNewTargetNs.TabStop = false;
        // 
        // lblFilename
        // 
        this.lblFilename.Location = new System.Drawing.Point(22, 119);
        this.lblFilename.Name = "lblFilename";
        this.lblFilename.Size = new System.Drawing.Size(73, 18);
        this.lblFilename.TabIndex = 4;
        this.lblFilename.Text = StringResolver.ResolveString(-1195785171);
        // 
        // txtFilename
        // 
        this.txtFilename.Location = new System.Drawing.Point(175, 117);
        this.txtFilename.Name = "txtFilename";
        this.txtFilename.Size = new System.Drawing.Size(231, 20);
        this.txtFilename.TabIndex = 4;
        this.txtFilename.TabStop = false;
        // 
        // txtTaxonomyUrl
        // 
        this.txtTaxonomyUrl.Location = new System.Drawing.Point(175, 68);
        this.txtTaxonomyUrl.Name = "txtTaxonomyUrl";
        this.txtTaxonomyUrl.Size = new System.Drawing.Size(231, 20);
        this.txtTaxonomyUrl.TabIndex = 1;
        this.txtTaxonomyUrl.TabStop = false;
        // 
        // grpModuleInformation
        // 
        this.grpModuleInformation.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.grpModuleInformation.Controls.Add(this.btnFile);
        this.grpModuleInformation.Controls.Add(this.btnBrowse);
        this.grpModuleInformation.Controls.Add(this.txtFile);
        this.grpModuleInformation.Controls.Add(this.cboDocumentType);
        this.grpModuleInformation.Controls.Add(this.lblDocumentType);
        this.grpModuleInformation.Controls.Add(this.cboFilingIndicator);
        this.grpModuleInformation.Controls.Add(this.lblFilingIndicator);
        this.grpModuleInformation.Controls.Add(this.cboDecimals);
        this.grpModuleInformation.FooterImageIndex = -1;
        this.grpModuleInformation.FooterImageKey = "";
        this.grpModuleInformation.HeaderImageIndex = -1;
        this.grpModuleInformation.HeaderImageKey = "";
        this.grpModuleInformation.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.grpModuleInformation.HeaderText = "General Module Information";
        this.grpModuleInformation.Location = new System.Drawing.Point(7, 283);
        this.grpModuleInformation.Name = "grpModuleInformation";
        this.grpModuleInformation.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpModuleInformation.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpModuleInformation.Size = new System.Drawing.Size(542, 88);
        this.grpModuleInformation.TabIndex = 1;
        this.grpModuleInformation.Text = "General Module Information";
        // 
        // btnFile
        // 
        this.btnFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
        this.btnFile.Location = new System.Drawing.Point(493, 50);
        this.btnFile.Name = "btnFile";
        this.btnFile.Size = new System.Drawing.Size(24, 20);
        this.btnFile.TabIndex = 17;
        this.btnFile.Text = "...";
        this.btnFile.Visible = false;
        this.btnFile.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.BtnFile_ScreenTipNeeded);
        // 
        // btnBrowse
        // 
        this.btnBrowse.Location = new System.Drawing.Point(437, 76);
        this.btnBrowse.Name = "btnBrowse";
        this.btnBrowse.Size = new System.Drawing.Size(73, 24);
        this.btnBrowse.TabIndex = 4;
        this.btnBrowse.Text = StringResolver.ResolveString(-1195648749);
        this.btnBrowse.Visible = false;
        this.btnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
        // 
        // txtFile
        // 
        this.txtFile.Location = new System.Drawing.Point(440, 106);
        this.txtFile.Multiline = true;
        this.txtFile.Name = "txtFile";
        this.txtFile.RootElement.StretchVertically = true;
        this.txtFile.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.txtFile.Size = new System.Drawing.Size(87, 20);
        this.txtFile.TabIndex = 3;
        this.txtFile.TabStop = false;
        this.txtFile.Visible = false;
        // 
        // cboDocumentType
        // 
        this.cboDocumentType.DropDownAnimationEnabled = true;
        this.cboDocumentType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.cboDocumentType.Location = new System.Drawing.Point(175, 24);
        this.cboDocumentType.Name = "cboDocumentType";
        this.cboDocumentType.ShowImageInEditorArea = true;
        this.cboDocumentType.Size = new System.Drawing.Size(290, 20);
        this.cboDocumentType.TabIndex = 0;
        // 
        // lblDocumentType
        // 
        this.lblDocumentType.Location = new System.Drawing.Point(22, 26);
        this.lblDocumentType.Name = "lblDocumentType";
        this.lblDocumentType.Size = new System.Drawing.Size(96, 18);
        this.lblDocumentType.TabIndex = 11;
        this.lblDocumentType.Text = StringResolver.ResolveString(-1195720361);
        this.lblDocumentType.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // cboFilingIndicator
        // 
        this.cboFilingIndicator.DropDownAnimationEnabled = true;
        this.cboFilingIndicator.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.cboFilingIndicator.Location = new System.Drawing.Point(175, 50);
        this.cboFilingIndicator.Name = "cboFilingIndicator";
        this.cboFilingIndicator.ShowImageInEditorArea = true;
        this.cboFilingIndicator.Size = new System.Drawing.Size(231, 20);
        this.cboFilingIndicator.TabIndex = 1;
        // 
        // lblFilingIndicator
        // 
        this.lblFilingIndicator.Location = new System.Drawing.Point(22, 52);
        this.lblFilingIndicator.Name = "lblFilingIndicator";
        this.lblFilingIndicator.Size = new System.Drawing.Size(90, 18);
        this.lblFilingIndicator.TabIndex = 13;
        this.lblFilingIndicator.Text = StringResolver.ResolveString(-1195720372);
        this.lblFilingIndicator.ThemeName = StringResolver.ResolveString(-1195683687);
        // 
        // cboDecimals
        // 
        this.cboDecimals.DropDownAnimationEnabled = true;
        this.cboDecimals.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.cboDecimals.Location = new System.Drawing.Point(437, 50);
        this.cboDecimals.Name = "cboDecimals";
        this.cboDecimals.ShowImageInEditorArea = true;
        this.cboDecimals.Size = new System.Drawing.Size(50, 20);
        this.cboDecimals.TabIndex = 2;
        this.cboDecimals.Visible = false;
        // 
        // EntryForm
        // 
        this.AcceptButton = this.btnOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(555, 412);
        this.Controls.Add(this.grpModuleInformation);
        this.Controls.Add(this.grpRoleMaster);
        this.Controls.Add(this.panel4);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = "EntryForm";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Filing Indicator";
        this.Load += new System.EventHandler(this.EntryForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.lblRoleUri)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblTaxonomyUrl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblFrameworkUrl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtRoleUri)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboFramework)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panel4)).EndInit();
        this.panel4.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.grpRoleMaster)).EndInit();
        this.grpRoleMaster.ResumeLayout(false);
        this.grpRoleMaster.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cboUnit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnTest2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblUnit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblNewTargetNs)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtNewTargetNs)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblFilename)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtFilename)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtTaxonomyUrl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grpModuleInformation)).EndInit();
        this.grpModuleInformation.ResumeLayout(false);
        this.grpModuleInformation.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnFile)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtFile)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboDocumentType)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblDocumentType)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboFilingIndicator)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblFilingIndicator)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cboDecimals)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion



    /// <summary>
    /// Mode string; a "NEW_" prefix selects the insert path on OK, and Load compares it against two
    /// resolved values.
    /// </summary>
    private string _action;
    /// <summary>
    /// When set, the framework dropdown is preselected to this value and locked.
    /// </summary>
    private string _id;
    /// <summary>
    /// Owned by the caller; OK searches it for duplicates and adds or edits rows in it so the
    /// caller sees the change.
    /// </summary>
    private DataTable _data;
    /// <summary>
    /// Record key for queries and commands; on insert it is replaced by a new GUID, which the
    /// caller can read back with GetUserName.
    /// </summary>
    private string _userName = string.Empty;
    /// <summary>
    /// Field initializers run before the constructor body, so the gateway exists before the form
    /// loads.
    /// </summary>
    private IDataGateway _db = DataAccessFactory.Create();


    public EntryForm() : base()
    {
        this.InitializeComponent();
        // Runs on every construction, after the controls exist.
        Bootstrapper bootstrapper = new Bootstrapper();
        bootstrapper.EnsureUpgraded();
    }


    public string GetMode()
    {
        return _action;
    }

    public void SetMode(string value)
    {
        _action = value;
    }

    public string GetUserName()
    {
        // Converts the stored value to text and trims it, so values padded with spaces still match
        // in filters and queries.
        return ValueConverter.ToText(_userName).Trim();
    }

    public void SetUserName(string value)
    {
        _userName = value;
    }

    public string GetRecordId()
    {
        return _id;
    }

    public void SetRecordId(string value)
    {
        _id = value;
    }

    public DataTable GetEntryTable()
    {
        return _data;
    }

    public void SetEntryTable(DataTable value)
    {
        _data = value;
    }



    private void EntryForm_Load(object sender, EventArgs e)
    {
        // GetMode is dereferenced here, so SetMode must be called before the form is shown or Load
        // throws.
        Text = GetMode().StartsWith("NEW_") ? "Module Entry Point Details (NEW)" : "Module Entry Point Details (UPDATE)";

        // Default for the hidden template field; in edit mode LoadExistingSingleMasterRecord
        // overwrites it.
        txtFile.Text = AppConfig.GetLicenseTypeName();

        if (GetMode() == StringResolver.ResolveString(-1195819482))
        {
            // In this mode the export directory is reset to the default backup directory before
            // the lists load.
            AppConfig.SetExportDirectory(AppConfig.GetDefaultBackupDirectory());
            LoadGlobalItems();

            cboFramework.Visible = false;
            lblFrameworkUrl.Visible = false;
        }

        // The other mode loads the lists first, so the stored values can select items that already
        // exist.
        if (GetMode() == StringResolver.ResolveString(-1195687104))
        {
            LoadGlobalItems();
            LoadExistingSingleMasterRecord();
        }
    }


    private void BtnTest2_ScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        // Tooltip appears after 100 milliseconds.
        e.Delay = 100;
        RadOffice2007ScreenTipElement tool = new RadOffice2007ScreenTipElement();
        tool.CaptionLabel.Margin = new Padding(3);
        tool.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        tool.MainTextLabel.Margin = new Padding(1, 0, 1, 0);
        tool.MainTextLabel.Padding = new Padding(0, 0, 0, 3);
        tool.CaptionLabel.Text = ("Get the Module Token that's currently on your clipboard...");
        tool.MainTextLabel.Text = string.Empty;
        tool.EnableCustomSize = false;
        tool.CaptionLabel.Font = new Font(tool.Font, FontStyle.Regular);
        e.Item.ScreenTip = tool;
    }


    /// <summary>
    /// Fetches the basic details for the entered taxonomy URL and copies the two returned values
    /// into the role and target namespace boxes.
    /// </summary>
    private void btnTest2_Click(object sender, EventArgs e)
    {
        if (txtTaxonomyUrl.Text.Trim() == string.Empty)
        {
            Dialogs.ShowWarning("Please enter a 'Taxonomy' value, first!");
            return;
        }
        else
        {
            int attempts = 0;
            Cursor = Cursors.WaitCursor;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Seeding both keys lets the loop condition index the dictionary before the first
            // fetch.
            dict[StringResolver.ResolveString(-1195673792)] = string.Empty;
            dict[StringResolver.ResolveString(-1195673803)] = string.Empty;
            // Retries while the first value is empty; attempts reaches 6 after the sixth fetch and
            // the break stops it, so there are at most six calls.
            while (dict[StringResolver.ResolveString(-1195673792)] == string.Empty)
            {
                dict = LookupService.FetchBasicDetails(txtTaxonomyUrl.Text);
                // A null result is replaced with the same empty pair, so the loop condition and
                // the reads after it still find both keys.
                if (dict == null)
                {
                    dict = new Dictionary<string, string>();
                    dict[StringResolver.ResolveString(-1195673792)] = string.Empty;
                    dict[StringResolver.ResolveString(-1195673803)] = string.Empty;
                }
                attempts++;
                if (attempts > 5) break;
            }

            if (dict != null)
            {
                txtRoleUri.Text = dict[StringResolver.ResolveString(-1195673792)];
                txtNewTargetNs.Text = dict[StringResolver.ResolveString(-1195673803)];

                // Shown when both values come back empty, for example after six empty fetches.
                if (txtRoleUri.Text == string.Empty && txtNewTargetNs.Text == string.Empty)
                {
                    Dialogs.ShowWarning("Unable to download required data from the XBRL XSD entry point. Please verify content at the URL below...");
                }
            }
            else
            {
                Dialogs.ShowWarning("Unable to download required data from the XBRL XSD entry point. Please verify content at the URL below...");
            }
            // Reached only when no exception is thrown above.
            Cursor = Cursors.Default;
        }
    }


    /// <summary>
    /// Binds the framework, document type, filing indicator and decimals dropdowns to query results
    /// and fills the fixed unit list.
    /// </summary>
    private void LoadGlobalItems()
    {
        string sqlFramework = StringResolver.ResolveString(-1195785052);
        // A non-empty user name appends a quoted, escaped filter to the framework query.
        if (GetUserName() != string.Empty)
        {
            sqlFramework += (StringResolver.ResolveString(-1195785080) + SqlEscaper.Escape(GetUserName()) + "'");
        }
        DataTable dt1 = _db.QueryDataTable(sqlFramework);
        // The blank row at index 0 carries an empty value, which OK turns into the resolved
        // literal instead of a quoted framework id.
        DataRow emptyRow = dt1.NewRow();
        emptyRow[StringResolver.ResolveString(-1195689688)] = StringResolver.ResolveString(-1195672510);
        emptyRow[StringResolver.ResolveString(-1195750691)] = string.Empty;
        dt1.Rows.InsertAt(emptyRow, 0);
        cboFramework.DisplayMember = StringResolver.ResolveString(-1195683374);
        cboFramework.ValueMember = StringResolver.ResolveString(-1195750691);
        cboFramework.DataSource = dt1;
        // A record id fixes the framework: it is selected and the dropdown is disabled so it
        // cannot change.
        if (!string.IsNullOrEmpty(GetRecordId()))
        {
            cboFramework.Enabled = false;
            cboFramework.SelectedValue = GetRecordId();
        }

        // Five fixed unit names; their item text, not a value, is what OK writes into the command.
        cboUnit.Items.Add("pure");
        cboUnit.Items.Add("monetary");
        cboUnit.Items.Add("per-share");
        cboUnit.Items.Add("duration");
        cboUnit.Items.Add("shares");
        cboUnit.SelectedIndex = 0;

        string sqlDocumentType = StringResolver.ResolveString(-1195715388);
        DataTable dt2 = _db.QueryDataTable(sqlDocumentType);
        cboDocumentType.DisplayMember = StringResolver.ResolveString(-1195715424);
        cboDocumentType.ValueMember = StringResolver.ResolveString(-1195768016);
        cboDocumentType.DataSource = dt2;

        string sqlFilingIndicator = StringResolver.ResolveString(-1195784888);
        DataTable dt3 = _db.QueryDataTable(sqlFilingIndicator);
        cboFilingIndicator.DisplayMember = StringResolver.ResolveString(-1195689096);
        cboFilingIndicator.ValueMember = StringResolver.ResolveString(-1195673120);
        cboFilingIndicator.DataSource = dt3;

        // Three rows are inserted at positions 0, 1 and 2 ahead of the queried rows, carrying the
        // values 100, 0 and 2.
        string sqlDecimals = StringResolver.ResolveString(-1195784767);
        DataTable dt4 = _db.QueryDataTable(sqlDecimals);
        DataRow row = dt4.NewRow();
        row[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195715085);
        row[StringResolver.ResolveString(-1195671949)] = 100;
        dt4.Rows.InsertAt(row, 0);
        row = dt4.NewRow();
        row[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696163);
        row[StringResolver.ResolveString(-1195671949)] = 0;
        dt4.Rows.InsertAt(row, 1);
        row = dt4.NewRow();
        row[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696196);
        row[StringResolver.ResolveString(-1195671949)] = 2;
        dt4.Rows.InsertAt(row, 2);
        cboDecimals.DisplayMember = StringResolver.ResolveString(-1195689126);
        cboDecimals.ValueMember = StringResolver.ResolveString(-1195704048);
        cboDecimals.DataSource = dt4;
        // Selects the row inserted with value 2.
        cboDecimals.SelectedValue = 2; //default
    }


    /// <summary>
    /// Loads the record keyed by the user name into every input on the form.
    /// </summary>
    private void LoadExistingSingleMasterRecord()
    {
        string sqlMain = StringResolver.ResolveString(-1195783593) + SqlEscaper.Escape(GetUserName()) + "'";
        DataTable dtMain = _db.QueryDataTable(sqlMain);
        // Only the first row is read; an empty result throws here.
        DataRow dr = dtMain.Rows[0];

        txtRoleUri.Text = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195683374)]);
        cboFramework.SelectedValue = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195783647)]);

        txtTaxonomyUrl.Text = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195704107)]);
        txtFilename.Text = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195711052)]);

        cboUnit.SelectedValue = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195783650)]);
        txtNewTargetNs.Text = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195709846)]);

        cboDocumentType.SelectedValue = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195715525)]);
        cboFilingIndicator.SelectedValue = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195704213)]);

        cboDecimals.SelectedValue = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195704255)]);
        txtFile.Text = ValueConverter.ToText(dr[StringResolver.ResolveString(-1195704258)]);

        // This runs after the document type is set. It can fire CheckedChanged, which sets the
        // document type index to 0 or 1 and so replaces the stored selection.
        rdoNewTaxo.Checked = ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195783435)]);
        rdoExtTaxo.Checked = !rdoNewTaxo.Checked;
    }


    private void BtnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }


    /// <summary>
    /// Validates the inputs, then inserts or updates depending on the mode prefix, and mirrors the
    /// change into the entry table.
    /// </summary>
    private void BtnOk_Click(object sender, EventArgs e)
    {
        string sqlCmd = string.Empty;
        string roleUri = txtRoleUri.Text;
        // An empty framework selection becomes the resolved literal; any other value is escaped
        // and wrapped in quotes.
        string frameworkSql = (ValueConverter.IsEmpty(cboFramework.SelectedValue) ? StringResolver.ResolveString(-1195761804) : "'" + SqlEscaper.Escape(ValueConverter.ToText(cboFramework.SelectedValue)) + "'");
        string txt = string.Empty;

        // Checks run in order and the first one that fails stops OK with a warning, so nothing is
        // written.
        if (roleUri == string.Empty)
        {
            Dialogs.ShowWarning("Please enter a value for the 'Taxonomy' entry...");
            return;
        }

        if (txtTaxonomyUrl.Text == string.Empty)
        {
            Dialogs.ShowWarning("Please enter a value for the 'New Filename' entry...");
            return;
        }

        // A URL of 15 characters is rejected unless GetEdition gives non-empty text; one of 20 or
        // more characters passes.
        if (txtTaxonomyUrl.Text.Length < 20 && ValueConverter.ToText(AppConfig.GetEdition()) == string.Empty)
        {
            Dialogs.ShowWarning("Please enter a value for the 'Module Entry Point' entry... (or 'file:///' if not defined)");
            return;
        }

        // The template file is optional; an empty or all-space value skips the existence checks.
        if (txtFile.Text.Trim() != string.Empty) //optional
        {
            // A backslash marks the value as a full path; otherwise it is looked up under the
            // application's startup folder.
            if (txtFile.Text.Contains(@"\"))
            {
                //It's a path: Verify we can actually access it.
                if (!File.Exists(txtFile.Text))
                {
                    Dialogs.ShowWarning("Unable to locate the Taxonomy Template File (.xlsx)...");
                    return;
                }
            }
            else
            {
                if (!File.Exists(Application.StartupPath + "/" + txtFile.Text))
                {
                    Dialogs.ShowWarning("Unable to locate the Taxonomy Template File (.xlsx)...");
                    return;
                }
            }
        }

        // In new mode the duplicate check uses only the taxonomy URL, because no key exists yet.
        if (GetMode().StartsWith("NEW_"))
        {
            if (GetEntryTable().Select(StringResolver.ResolveString(-1195783528) + SqlEscaper.Escape(txtTaxonomyUrl.Text) + "'").Length > 0)
            {
                //already exists
                Dialogs.ShowWarning("Sorry, the selected Module Entry Point is already imported...");
                return;
            }

            txt = string.Empty;
            // On failure txt holds the message shown to the user; on success it holds the value
            // used as the export directory and stored in the new row.
            if (!SqlEscaper.RetrieveTargetNamespace(roleUri, txtTaxonomyUrl.Text, out txt))
            {
                Dialogs.ShowWarning(txt);
                return;
            }

            AppConfig.SetExportDirectory(txt);
            // The new GUID becomes the record key, both in the command and in GetUserName
            // afterwards.
            Guid newId = Guid.NewGuid();
            SetUserName(newId.ToString());
            // The values are joined with resolved fragments in a fixed order; changing the order
            // of values or fragments changes which column receives each value.
            sqlCmd = StringResolver.ResolveString(-1195783343) + GetUserName() +
                StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(roleUri) +
                StringResolver.ResolveString(-1195695518) + frameworkSql +
                StringResolver.ResolveString(-1195695493) + SqlEscaper.Escape(ValueConverter.ToText(cboFilingIndicator.SelectedValue)) +
                StringResolver.ResolveString(-1195695518) + ValueConverter.ToInteger(cboDecimals.SelectedValue) +
                StringResolver.ResolveString(-1195695493) + ValueConverter.ToSqlText(txtFile.Text) +
                StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(txtTaxonomyUrl.Text) +
                StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(txtFilename.Text) +
                StringResolver.ResolveString(-1195689162) + ValueConverter.ToSqlText(txtNewTargetNs.Text) +
                StringResolver.ResolveString(-1195689162) + (cboUnit.SelectedIndex >= 0 ? ValueConverter.ToSqlText(cboUnit.SelectedItem.Text) : string.Empty) +
                StringResolver.ResolveString(-1195695518) + ValueConverter.ToInteger(cboDocumentType.SelectedValue) +
                StringResolver.ResolveString(-1195681293) + ValueConverter.ToInteger(rdoNewTaxo.Checked) +
                StringResolver.ResolveString(-1195674766);
            _db.CountRows(sqlCmd);
            // The row is added only when the gateway reports no error, so the table stays in step
            // with the database.
            if (_db.GetConnectionString() == string.Empty)
            {
                DataRow row = GetEntryTable().NewRow();
                row[StringResolver.ResolveString(-1195729184)] = GetUserName();
                row[StringResolver.ResolveString(-1195750686)] = roleUri;
                row[StringResolver.ResolveString(-1195704107)] = txtTaxonomyUrl.Text;
                row[StringResolver.ResolveString(-1195750708)] = txt;
                GetEntryTable().Rows.Add(row);
            }
        }
        else
        {
            // In update mode a match on both the user name and the taxonomy URL counts as a
            // duplicate.
            DataTable table = GetEntryTable();
            string filter = StringResolver.ResolveString(-1195783250) + SqlEscaper.Escape(GetUserName()) +
                StringResolver.ResolveString(-1195783292) + SqlEscaper.Escape(txtTaxonomyUrl.Text) + "'";
            if (table.Select(filter).Length > 0)
            {
                //already exists
                Dialogs.ShowWarning("Sorry, the selected Module Entry Point is already imported...");
                return;
            }

            sqlCmd = StringResolver.ResolveString(-1195784074) + ValueConverter.ToSqlText(roleUri) +
                StringResolver.ResolveString(-1195784103) + frameworkSql +
                StringResolver.ResolveString(-1195784141) + SqlEscaper.Escape(ValueConverter.ToText(cboFilingIndicator.SelectedValue)) +
                StringResolver.ResolveString(-1195712933) + ValueConverter.ToInteger(cboDecimals.SelectedValue) +
                StringResolver.ResolveString(-1195712963) + ValueConverter.ToSqlText(txtFile.Text) +
                StringResolver.ResolveString(-1195784150) + ValueConverter.ToSqlText(txtTaxonomyUrl.Text) +
                StringResolver.ResolveString(-1195784168) + ValueConverter.ToSqlText(txtFilename.Text) +
                StringResolver.ResolveString(-1195784178) + ValueConverter.ToSqlText(txtNewTargetNs.Text) +
                StringResolver.ResolveString(-1195783944) + (cboUnit.SelectedIndex >= 0 ? ValueConverter.ToSqlText(cboUnit.SelectedItem.Text) : string.Empty) +
                StringResolver.ResolveString(-1195783981) + ValueConverter.ToInteger(cboDocumentType.SelectedValue) +
                StringResolver.ResolveString(-1195783990) + ValueConverter.ToInteger(rdoNewTaxo.Checked) +
                StringResolver.ResolveString(-1195784028) + SqlEscaper.Escape(GetUserName()) + "'";
            // After a successful update, a second command keyed by the user name runs before the
            // in-memory row is changed.
            _db.CountRows(sqlCmd);
            if (_db.GetConnectionString() == string.Empty)
            {
                sqlCmd = StringResolver.ResolveString(-1195784034) + SqlEscaper.Escape(GetUserName()) + StringResolver.ResolveString(-1195753255);
                _db.CountRows(sqlCmd);
                // Only the first matching row is updated, and only its role and taxonomy URL
                // columns.
                DataRow[] drs = GetEntryTable().Select(StringResolver.ResolveString(-1195782452) + SqlEscaper.Escape(GetUserName()) + "'");
                if (drs != null && drs.Length > 0)
                {
                    drs[0][StringResolver.ResolveString(-1195750686)] = roleUri;
                    drs[0][StringResolver.ResolveString(-1195704107)] = txtTaxonomyUrl.Text;
                }
            }
        }

        //Apply changes to Database...
        if (_db.GetConnectionString() != string.Empty)
        {
            // The form stays open on error so the user can retry without re-entering values.
            Dialogs.ShowError(_db.GetConnectionString());
            return;
        }

        // Reached only after a successful insert or update.
        Close();
    }


    /// <summary>
    /// Lets the user pick a template file and puts its full path into the hidden file field.
    /// </summary>
    private void BtnBrowse_Click(object sender, EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Title = StringResolver.ResolveString(-1195762388);
        dialog.InitialDirectory = Application.StartupPath;
        dialog.Filter = StringResolver.ResolveString(-1195762425);
        // FilterIndex is one-based, so 2 preselects the second entry of the filter string.
        dialog.FilterIndex = 2;
        dialog.RestoreDirectory = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            txtFile.Text = dialog.FileName;
        }
        // Brings this form back to the front after the file dialog closes.
        BringToFront();
        Activate();
    }


    /// <summary>
    /// Builds the tooltip for the hidden browse button with the same styling as the Get tooltip,
    /// minus the font change.
    /// </summary>
    private void BtnFile_ScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;
        RadOffice2007ScreenTipElement tool = new RadOffice2007ScreenTipElement();
        tool.CaptionLabel.Margin = new Padding(3);
        tool.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        tool.MainTextLabel.Margin = new Padding(1, 0, 1, 0);
        tool.MainTextLabel.Padding = new Padding(0, 0, 0, 3);
        tool.CaptionLabel.Text = ("Browse for a XBRL template file...");
        tool.MainTextLabel.Text = string.Empty;
        tool.EnableCustomSize = false;
        e.Item.ScreenTip = tool;
    }


    /// <summary>
    /// Handles both radio buttons but reads only rdoExtTaxo, so the two calls in one switch end in
    /// the same state.
    /// </summary>
    private void rdoExtTaxo_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoExtTaxo.Checked)
        {
            lblTaxonomyUrl.Text = "XBRL Taxonomy URL";
            btnTest2.Visible = true;
            // Existing taxonomy selects the first document type; the other option selects the
            // second and hides Get.
            cboDocumentType.SelectedIndex = 0;
        }
        else
        {
            cboDocumentType.SelectedIndex = 1;
            lblTaxonomyUrl.Text = "(Not applicable)";
            btnTest2.Visible = false;
        }
    }
}
