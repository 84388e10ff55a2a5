partial class RecordBrowserForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Telerik.WinControls.UI.RadButton radButton4;
    private Telerik.WinControls.UI.RadButton radButton3;
    private Telerik.WinControls.UI.RadButton radButton2;
    private Telerik.WinControls.UI.RadButton radButton1;
    private Telerik.WinControls.UI.RadLabel lblHdr;
    private Telerik.WinControls.UI.RadButton radButton5;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadPanel radPanel2;
    private Telerik.WinControls.UI.RadGridView gridView;
    private Telerik.WinControls.UI.RadButton radButton6;
    private Telerik.WinControls.UI.RadPanel radPanelExportOptions;
    private System.Windows.Forms.CheckBox chk_DM_TotalAsset;
    private System.Windows.Forms.CheckBox chk_comm;
    private System.Windows.Forms.CheckBox chk_IFRS8;
    private Telerik.WinControls.UI.RadButton radButton7;
    private Telerik.WinControls.UI.RadButton btnImport;
    private System.Windows.Forms.CheckBox chk_dm_TotalAssetEOI;
    private System.Windows.Forms.CheckBox chk_DM;
    private System.Windows.Forms.CheckBox chk_Final;
    private System.Windows.Forms.Panel panelDetail;
    private System.Windows.Forms.CheckBox chk_Uncertainty;
    private Telerik.WinControls.UI.RadButton btnExport;
    private Telerik.WinControls.UI.RadButton Instantiate;
    private System.Windows.Forms.CheckBox chk_AdCap;
    private System.Windows.Forms.CheckBox chk_PST;
    private System.Windows.Forms.CheckBox chk_Agency;
    private System.Windows.Forms.CheckBox chk_BSIT;
    private System.Windows.Forms.CheckBox chk_Other;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        this.radButton4 = new Telerik.WinControls.UI.RadButton();
        this.radButton3 = new Telerik.WinControls.UI.RadButton();
        this.radButton2 = new Telerik.WinControls.UI.RadButton();
        this.radButton1 = new Telerik.WinControls.UI.RadButton();
        this.lblHdr = new Telerik.WinControls.UI.RadLabel();
        this.radButton5 = new Telerik.WinControls.UI.RadButton();
        this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
        this.Instantiate = new Telerik.WinControls.UI.RadButton();
        this.radButton6 = new Telerik.WinControls.UI.RadButton();
        this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
        this.gridView = new Telerik.WinControls.UI.RadGridView();
        this.radPanelExportOptions = new Telerik.WinControls.UI.RadPanel();
        this.btnExport = new Telerik.WinControls.UI.RadButton();
        this.chk_Final = new System.Windows.Forms.CheckBox();
        this.panelDetail = new System.Windows.Forms.Panel();
        this.chk_PST = new System.Windows.Forms.CheckBox();
        this.chk_Agency = new System.Windows.Forms.CheckBox();
        this.chk_AdCap = new System.Windows.Forms.CheckBox();
        this.chk_Uncertainty = new System.Windows.Forms.CheckBox();
        this.chk_comm = new System.Windows.Forms.CheckBox();
        this.chk_IFRS8 = new System.Windows.Forms.CheckBox();
        this.chk_dm_TotalAssetEOI = new System.Windows.Forms.CheckBox();
        this.chk_DM_TotalAsset = new System.Windows.Forms.CheckBox();
        this.chk_DM = new System.Windows.Forms.CheckBox();
        this.radButton7 = new Telerik.WinControls.UI.RadButton();
        this.btnImport = new Telerik.WinControls.UI.RadButton();
        this.chk_BSIT = new System.Windows.Forms.CheckBox();
        this.chk_Other = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.radButton4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblHdr)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
        this.radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.Instantiate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
        this.radPanel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanelExportOptions)).BeginInit();
        this.radPanelExportOptions.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnExport)).BeginInit();
        this.panelDetail.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radButton7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnImport)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // radButton4
        // 
        this.radButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.radButton4.Location = new System.Drawing.Point(546, 6);
        this.radButton4.Name = "radButton4";
        this.radButton4.Size = new System.Drawing.Size(59, 24);
        this.radButton4.TabIndex = 4;
        this.radButton4.Text = "Close";
        this.radButton4.Click += new System.EventHandler(this.btnDBG_Click);
        // 
        // radButton3
        // 
        this.radButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton3.Location = new System.Drawing.Point(350, 6);
        this.radButton3.Name = "radButton3";
        this.radButton3.Size = new System.Drawing.Size(59, 24);
        this.radButton3.TabIndex = 0;
        this.radButton3.Text = "Add tag";
        this.radButton3.Click += new System.EventHandler(this.btnAdd_Click);
        // 
        // radButton2
        // 
        this.radButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton2.Location = new System.Drawing.Point(415, 6);
        this.radButton2.Name = "radButton2";
        this.radButton2.Size = new System.Drawing.Size(59, 24);
        this.radButton2.TabIndex = 2;
        this.radButton2.Text = "Edit tag";
        this.radButton2.Click += new System.EventHandler(this.btnEdit_Click);
        // 
        // radButton1
        // 
        this.radButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton1.Location = new System.Drawing.Point(482, 6);
        this.radButton1.Name = "radButton1";
        this.radButton1.Size = new System.Drawing.Size(59, 24);
        this.radButton1.TabIndex = 3;
        this.radButton1.Text = "Remove";
        this.radButton1.Click += new System.EventHandler(this.radButton1_Click);
        // 
        // lblHdr
        // 
        this.lblHdr.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblHdr.Location = new System.Drawing.Point(12, 8);
        this.lblHdr.Name = "lblHdr";
        this.lblHdr.Size = new System.Drawing.Size(2, 2);
        this.lblHdr.TabIndex = 12;
        // 
        // radButton5
        // 
        this.radButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.radButton5.Location = new System.Drawing.Point(612, 6);
        this.radButton5.Name = "radButton5";
        this.radButton5.Size = new System.Drawing.Size(160, 24);
        this.radButton5.TabIndex = 5;
        this.radButton5.Text = "Export and upload tag";
        this.radButton5.Click += new System.EventHandler(this.gridView_CellDoubleClick);
        // 
        // radPanel1
        // 
        this.radPanel1.Controls.Add(this.Instantiate);
        this.radPanel1.Controls.Add(this.radButton6);
        this.radPanel1.Controls.Add(this.radButton3);
        this.radPanel1.Controls.Add(this.radButton4);
        this.radPanel1.Controls.Add(this.radButton5);
        this.radPanel1.Controls.Add(this.radButton2);
        this.radPanel1.Controls.Add(this.radButton1);
        this.radPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.radPanel1.Location = new System.Drawing.Point(0, 304);
        this.radPanel1.Name = "radPanel1";
        this.radPanel1.Size = new System.Drawing.Size(775, 35);
        this.radPanel1.TabIndex = 0;
        // 
        // Instantiate
        // 
        this.Instantiate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.Instantiate.Location = new System.Drawing.Point(165, 6);
        this.Instantiate.Name = "Instantiate";
        this.Instantiate.Size = new System.Drawing.Size(152, 24);
        this.Instantiate.TabIndex = 6;
        this.Instantiate.Text = "Export to excel";
        this.Instantiate.Click += new System.EventHandler(this.btnExternalFile_Click);
        // 
        // radButton6
        // 
        this.radButton6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.radButton6.Location = new System.Drawing.Point(7, 6);
        this.radButton6.Name = "radButton6";
        this.radButton6.Size = new System.Drawing.Size(152, 24);
        this.radButton6.TabIndex = 1;
        this.radButton6.Text = "View tags";
        this.radButton6.Click += new System.EventHandler(this.btnExternalFile_Click);
        // 
        // radPanel2
        // 
        this.radPanel2.Controls.Add(this.gridView);
        this.radPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.radPanel2.Location = new System.Drawing.Point(0, 0);
        this.radPanel2.Name = "radPanel2";
        this.radPanel2.Size = new System.Drawing.Size(775, 304);
        this.radPanel2.TabIndex = 16;
        // 
        // gridView
        // 
        this.gridView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.gridView.Cursor = System.Windows.Forms.Cursors.Default;
        this.gridView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridView.Font = new System.Drawing.Font("Segoe UI", 8.25F);
        this.gridView.ForeColor = System.Drawing.Color.Black;
        this.gridView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.gridView.Location = new System.Drawing.Point(0, 0);
        // 
        // 
        // 
        this.gridView.MasterTemplate.AllowAddNewRow = false;
        this.gridView.MasterTemplate.AllowColumnChooser = false;
        this.gridView.MasterTemplate.AllowColumnReorder = false;
        this.gridView.MasterTemplate.AllowDeleteRow = false;
        this.gridView.MasterTemplate.AllowDragToGroup = false;
        this.gridView.MasterTemplate.AllowEditRow = false;
        this.gridView.MasterTemplate.AllowRowReorder = true;
        this.gridView.MasterTemplate.AllowRowResize = false;
        this.gridView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        gridViewTextBoxColumn1.FieldName = "ViewAmount";
        gridViewTextBoxColumn1.HeaderText = "View Tag";
        gridViewTextBoxColumn1.Name = "ViewAmount";
        gridViewTextBoxColumn1.ReadOnly = true;
        gridViewTextBoxColumn1.Width = 123;
        gridViewTextBoxColumn2.AllowGroup = false;
        gridViewTextBoxColumn2.EnableExpressionEditor = false;
        gridViewTextBoxColumn2.FieldName = "Label";
        gridViewTextBoxColumn2.HeaderText = "Field";
        gridViewTextBoxColumn2.Name = "Label";
        gridViewTextBoxColumn2.ReadOnly = true;
        gridViewTextBoxColumn2.Width = 283;
        gridViewTextBoxColumn3.AllowGroup = false;
        gridViewTextBoxColumn3.EnableExpressionEditor = false;
        gridViewTextBoxColumn3.FieldName = "Unit";
        gridViewTextBoxColumn3.HeaderText = "Unit";
        gridViewTextBoxColumn3.Name = "Unit";
        gridViewTextBoxColumn3.ReadOnly = true;
        gridViewTextBoxColumn3.Width = 155;
        gridViewTextBoxColumn4.AllowGroup = false;
        gridViewTextBoxColumn4.EnableExpressionEditor = false;
        gridViewTextBoxColumn4.FieldName = "Tag";
        gridViewTextBoxColumn4.HeaderText = "Element Name";
        gridViewTextBoxColumn4.Name = "Tag";
        gridViewTextBoxColumn4.ReadOnly = true;
        gridViewTextBoxColumn4.Width = 129;
        gridViewTextBoxColumn5.AllowGroup = false;
        gridViewTextBoxColumn5.EnableExpressionEditor = false;
        gridViewTextBoxColumn5.FieldName = "Context";
        gridViewTextBoxColumn5.HeaderText = "Context";
        gridViewTextBoxColumn5.IsVisible = false;
        gridViewTextBoxColumn5.Name = "Context";
        gridViewTextBoxColumn5.ReadOnly = true;
        gridViewTextBoxColumn5.Width = 100;
        gridViewTextBoxColumn6.AllowGroup = false;
        gridViewTextBoxColumn6.EnableExpressionEditor = false;
        gridViewTextBoxColumn6.FieldName = "Id";
        gridViewTextBoxColumn6.HeaderText = "Id";
        gridViewTextBoxColumn6.IsVisible = false;
        gridViewTextBoxColumn6.Name = "Id";
        gridViewTextBoxColumn6.ReadOnly = true;
        gridViewTextBoxColumn6.Width = 80;
        gridViewTextBoxColumn7.EnableExpressionEditor = false;
        gridViewTextBoxColumn7.FieldName = "TableId";
        gridViewTextBoxColumn7.HeaderText = "TableId";
        gridViewTextBoxColumn7.IsVisible = false;
        gridViewTextBoxColumn7.Name = "TableId";
        gridViewTextBoxColumn7.ReadOnly = true;
        gridViewTextBoxColumn8.EnableExpressionEditor = false;
        gridViewTextBoxColumn8.FieldName = "Checked";
        gridViewTextBoxColumn8.HeaderText = "Checked";
        gridViewTextBoxColumn8.Name = "Checked";
        gridViewTextBoxColumn8.Width = 88;
        this.gridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
        gridViewTextBoxColumn1,
        gridViewTextBoxColumn2,
        gridViewTextBoxColumn3,
        gridViewTextBoxColumn4,
        gridViewTextBoxColumn5,
        gridViewTextBoxColumn6,
        gridViewTextBoxColumn7,
        gridViewTextBoxColumn8});
        this.gridView.MasterTemplate.EnableGrouping = false;
        this.gridView.MasterTemplate.EnableSorting = false;
        this.gridView.MasterTemplate.ShowFilteringRow = false;
        this.gridView.MasterTemplate.ShowRowHeaderColumn = false;
        this.gridView.Name = "gridView";
        this.gridView.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.gridView.RootElement.ForeColor = System.Drawing.Color.Black;
        this.gridView.ShowGroupPanel = false;
        this.gridView.Size = new System.Drawing.Size(775, 304);
        this.gridView.TabIndex = 0;
        this.gridView.Text = "radGridView1";
        this.gridView.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.gridView_CellDoubleClick);
        // 
        // radPanelExportOptions
        // 
        this.radPanelExportOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.radPanelExportOptions.BackColor = System.Drawing.Color.Cornsilk;
        this.radPanelExportOptions.Controls.Add(this.btnExport);
        this.radPanelExportOptions.Controls.Add(this.chk_Final);
        this.radPanelExportOptions.Controls.Add(this.panelDetail);
        this.radPanelExportOptions.Controls.Add(this.radButton7);
        this.radPanelExportOptions.Controls.Add(this.btnImport);
        this.radPanelExportOptions.Location = new System.Drawing.Point(7, 49);
        this.radPanelExportOptions.Name = "radPanelExportOptions";
        this.radPanelExportOptions.Size = new System.Drawing.Size(340, 257);
        this.radPanelExportOptions.TabIndex = 17;
        this.radPanelExportOptions.Visible = false;
        ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanelExportOptions.GetChildAt(0).GetChildAt(1))).Width = 2F;
        // 
        // btnExport
        // 
        this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnExport.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.btnExport.Location = new System.Drawing.Point(207, 227);
        this.btnExport.Name = "btnExport";
        this.btnExport.Size = new System.Drawing.Size(59, 24);
        this.btnExport.TabIndex = 9;
        this.btnExport.Text = "No";
        this.btnExport.Visible = false;
        this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
        // 
        // chk_Final
        // 
        this.chk_Final.AutoSize = true;
        this.chk_Final.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.chk_Final.ForeColor = System.Drawing.Color.Red;
        this.chk_Final.Location = new System.Drawing.Point(18, 206);
        this.chk_Final.Name = StringResolver.ResolveString(-1195833508);
        this.chk_Final.Size = new System.Drawing.Size(246, 17);
        this.chk_Final.TabIndex = 7;
        this.chk_Final.Text = StringResolver.ResolveString(-1195833534);
        this.chk_Final.UseVisualStyleBackColor = true;
        // 
        // panelDetail
        // 
        this.panelDetail.AutoScroll = true;
        this.panelDetail.BackColor = System.Drawing.Color.Transparent;
        this.panelDetail.Controls.Add(this.chk_Other);
        this.panelDetail.Controls.Add(this.chk_BSIT);
        this.panelDetail.Controls.Add(this.chk_PST);
        this.panelDetail.Controls.Add(this.chk_Agency);
        this.panelDetail.Controls.Add(this.chk_AdCap);
        this.panelDetail.Controls.Add(this.chk_Uncertainty);
        this.panelDetail.Controls.Add(this.chk_comm);
        this.panelDetail.Controls.Add(this.chk_IFRS8);
        this.panelDetail.Controls.Add(this.chk_dm_TotalAssetEOI);
        this.panelDetail.Controls.Add(this.chk_DM_TotalAsset);
        this.panelDetail.Controls.Add(this.chk_DM);
        this.panelDetail.Location = new System.Drawing.Point(15, 16);
        this.panelDetail.Name = "panelDetail";
        this.panelDetail.Size = new System.Drawing.Size(314, 178);
        this.panelDetail.TabIndex = 8;
        // 
        // chk_PST
        // 
        this.chk_PST.AutoSize = true;
        this.chk_PST.Checked = true;
        this.chk_PST.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_PST.Location = new System.Drawing.Point(3, 179);
        this.chk_PST.Name = "chk_PST";
        this.chk_PST.Size = new System.Drawing.Size(196, 17);
        this.chk_PST.TabIndex = 10;
        this.chk_PST.Text = "PropertyStatusKPIDisclosureTable";
        this.chk_PST.UseVisualStyleBackColor = true;
        // 
        // chk_Agency
        // 
        this.chk_Agency.AutoSize = true;
        this.chk_Agency.Checked = true;
        this.chk_Agency.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_Agency.Location = new System.Drawing.Point(3, 157);
        this.chk_Agency.Name = "chk_Agency";
        this.chk_Agency.Size = new System.Drawing.Size(234, 17);
        this.chk_Agency.TabIndex = 9;
        this.chk_Agency.Text = "InformationUsedOnAgencyActivities";
        this.chk_Agency.UseVisualStyleBackColor = true;
        // 
        // chk_AdCap
        // 
        this.chk_AdCap.AutoSize = true;
        this.chk_AdCap.Checked = true;
        this.chk_AdCap.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_AdCap.Location = new System.Drawing.Point(3, 135);
        this.chk_AdCap.Name = "chk_AdCap";
        this.chk_AdCap.Size = new System.Drawing.Size(181, 17);
        this.chk_AdCap.TabIndex = 8;
        this.chk_AdCap.Text = "AdequacyOfCapital";
        this.chk_AdCap.UseVisualStyleBackColor = true;
        // 
        // chk_Uncertainty
        // 
        this.chk_Uncertainty.AutoSize = true;
        this.chk_Uncertainty.Checked = true;
        this.chk_Uncertainty.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_Uncertainty.Location = new System.Drawing.Point(3, 113);
        this.chk_Uncertainty.Name = "chk_Uncertainty";
        this.chk_Uncertainty.Size = new System.Drawing.Size(230, 17);
        this.chk_Uncertainty.TabIndex = 7;
        this.chk_Uncertainty.Text = "SignificantJudgmentsAndSourcesOf";
        this.chk_Uncertainty.UseVisualStyleBackColor = true;
        // 
        // chk_comm
        // 
        this.chk_comm.AutoSize = true;
        this.chk_comm.Checked = true;
        this.chk_comm.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_comm.Location = new System.Drawing.Point(3, 3);
        this.chk_comm.Name = "chk_comm";
        this.chk_comm.Size = new System.Drawing.Size(233, 17);
        this.chk_comm.TabIndex = 1;
        this.chk_comm.Text = "AllTheDeiestBankGroupsDisclosures";
        this.chk_comm.UseVisualStyleBackColor = true;
        // 
        // chk_IFRS8
        // 
        this.chk_IFRS8.AutoSize = true;
        this.chk_IFRS8.Checked = true;
        this.chk_IFRS8.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_IFRS8.Location = new System.Drawing.Point(3, 25);
        this.chk_IFRS8.Name = "chk_IFRS8";
        this.chk_IFRS8.Size = new System.Drawing.Size(176, 17);
        this.chk_IFRS8.TabIndex = 0;
        this.chk_IFRS8.Text = "DisclosureForIFRS8Table";
        this.chk_IFRS8.UseVisualStyleBackColor = true;
        // 
        // chk_dm_TotalAssetEOI
        // 
        this.chk_dm_TotalAssetEOI.AutoSize = true;
        this.chk_dm_TotalAssetEOI.Checked = true;
        this.chk_dm_TotalAssetEOI.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_dm_TotalAssetEOI.Location = new System.Drawing.Point(3, 91);
        this.chk_dm_TotalAssetEOI.Name = "chk_dm_TotalAssetEOI";
        this.chk_dm_TotalAssetEOI.Size = new System.Drawing.Size(228, 17);
        this.chk_dm_TotalAssetEOI.TabIndex = 6;
        this.chk_dm_TotalAssetEOI.Text = "DMTotalAssetExposureOfInterestVBL";
        this.chk_dm_TotalAssetEOI.UseVisualStyleBackColor = true;
        // 
        // chk_DM_TotalAsset
        // 
        this.chk_DM_TotalAsset.AutoSize = true;
        this.chk_DM_TotalAsset.Checked = true;
        this.chk_DM_TotalAsset.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_DM_TotalAsset.Location = new System.Drawing.Point(3, 47);
        this.chk_DM_TotalAsset.Name = "chk_DM_TotalAsset";
        this.chk_DM_TotalAsset.Size = new System.Drawing.Size(185, 17);
        this.chk_DM_TotalAsset.TabIndex = 2;
        this.chk_DM_TotalAsset.Text = "DMTotalAssetTotalUSDAmount";
        this.chk_DM_TotalAsset.UseVisualStyleBackColor = true;
        // 
        // chk_DM
        // 
        this.chk_DM.AutoSize = true;
        this.chk_DM.Checked = true;
        this.chk_DM.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_DM.Location = new System.Drawing.Point(3, 69);
        this.chk_DM.Name = "chk_DM";
        this.chk_DM.Size = new System.Drawing.Size(195, 17);
        this.chk_DM.TabIndex = 5;
        this.chk_DM.Text = "DMTotalAssetTreasuryAndInterbank";
        this.chk_DM.UseVisualStyleBackColor = true;
        // 
        // radButton7
        // 
        this.radButton7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton7.Location = new System.Drawing.Point(270, 227);
        this.radButton7.Name = "radButton7";
        this.radButton7.Size = new System.Drawing.Size(59, 24);
        this.radButton7.TabIndex = 4;
        this.radButton7.Text = "Yes";
        this.radButton7.Click += new System.EventHandler(this.radButton10_Click);
        // 
        // btnImport
        // 
        this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnImport.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
        this.btnImport.Location = new System.Drawing.Point(207, 227);
        this.btnImport.Name = StringResolver.ResolveString(-1195833875);
        this.btnImport.Size = new System.Drawing.Size(59, 24);
        this.btnImport.TabIndex = 3;
        this.btnImport.Text = StringResolver.ResolveString(-1195833904);
        this.btnImport.Visible = false;
        this.btnImport.Click += new System.EventHandler(this.radButton9_Click);
        // 
        // chk_BSIT
        // 
        this.chk_BSIT.AutoSize = true;
        this.chk_BSIT.Checked = true;
        this.chk_BSIT.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_BSIT.Location = new System.Drawing.Point(3, 201);
        this.chk_BSIT.Name = "chk_BSIT";
        this.chk_BSIT.Size = new System.Drawing.Size(199, 17);
        this.chk_BSIT.TabIndex = 11;
        this.chk_BSIT.Text = "BalanceSheetAndIncomeStatement";
        this.chk_BSIT.UseVisualStyleBackColor = true;
        // 
        // chk_Other
        // 
        this.chk_Other.AutoSize = true;
        this.chk_Other.Checked = true;
        this.chk_Other.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chk_Other.Location = new System.Drawing.Point(3, 224);
        this.chk_Other.Name = StringResolver.ResolveString(-1195833979);
        this.chk_Other.Size = new System.Drawing.Size(222, 17);
        this.chk_Other.TabIndex = 12;
        this.chk_Other.Text = StringResolver.ResolveString(-1195833974);
        this.chk_Other.UseVisualStyleBackColor = true;
        // 
        // RecordBrowserForm
        // 
        this.AcceptButton = this.radButton3;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.radButton4;
        this.ClientSize = new System.Drawing.Size(775, 339);
        this.Controls.Add(this.radPanelExportOptions);
        this.Controls.Add(this.radPanel2);
        this.Controls.Add(this.radPanel1);
        this.Controls.Add(this.lblHdr);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = "frmBankGroup";
        // 
        // 
        // 
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Bank group";
        this.Load += new System.EventHandler(this.frmBRD_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBRD_FormClosing);
        ((System.ComponentModel.ISupportInitialize)(this.radButton4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblHdr)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
        this.radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.Instantiate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
        this.radPanel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridView.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanelExportOptions)).EndInit();
        this.radPanelExportOptions.ResumeLayout(false);
        this.radPanelExportOptions.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnExport)).EndInit();
        this.panelDetail.ResumeLayout(false);
        this.panelDetail.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radButton7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnImport)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
