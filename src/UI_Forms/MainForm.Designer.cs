using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

partial class MainForm
{

	#region "WINDOWS FORM DESIGNER"
	//Required by the Windows Form Designer
	//Do not modify the procedure below using the code editor.
	//You may do it using the design editor.
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
		Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn1 = new Telerik.WinControls.UI.GridViewCommandColumn();
		Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn2 = new Telerik.WinControls.UI.GridViewCommandColumn();
		Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn3 = new Telerik.WinControls.UI.GridViewCommandColumn();
		Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn4 = new Telerik.WinControls.UI.GridViewCommandColumn();
		this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
		this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
		this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
		this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
		this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
		this.radPanel5 = new Telerik.WinControls.UI.RadPanel();
		this.actionsGroupBox = new Telerik.WinControls.UI.RadGroupBox();
		this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
		this.recordsGrid = new Telerik.WinControls.UI.RadGridView();
		this.gridImages = new System.Windows.Forms.ImageList(this.components);
		this.secondaryGrid = new Telerik.WinControls.UI.RadGridView();
		this.radButton1 = new Telerik.WinControls.UI.RadButton();
		this.buttonImages = new System.Windows.Forms.ImageList(this.components);
		this.radButton2 = new Telerik.WinControls.UI.RadButton();
		this.radButton3 = new Telerik.WinControls.UI.RadButton();
		this.radButton4 = new Telerik.WinControls.UI.RadButton();
		this.radButton5 = new Telerik.WinControls.UI.RadButton();
		this.radPanel6 = new Telerik.WinControls.UI.RadPanel();
		this.radButton6 = new Telerik.WinControls.UI.RadButton();
		this.radButton7 = new Telerik.WinControls.UI.RadButton();
		this.radButton8 = new Telerik.WinControls.UI.RadButton();
		this.radButton9 = new Telerik.WinControls.UI.RadButton();
		this.radButton10 = new Telerik.WinControls.UI.RadButton();
		this.websiteLink = new System.Windows.Forms.LinkLabel();
		this.emailLink = new System.Windows.Forms.LinkLabel();
		this.releaseLabel = new Telerik.WinControls.UI.RadLabel();
		this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
		this.statusLabel = new Telerik.WinControls.UI.RadLabel();
		this.radButton11 = new Telerik.WinControls.UI.RadButton();
		this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
		this.recordActionsPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
		this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
		this.linksPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.linkLabel1 = new System.Windows.Forms.LinkLabel();
		this.linkLabel2 = new System.Windows.Forms.LinkLabel();
		this.linkLabel3 = new System.Windows.Forms.LinkLabel();
		this.linkLabel4 = new System.Windows.Forms.LinkLabel();
		this.panel1 = new System.Windows.Forms.Panel();
		this.radButton12 = new Telerik.WinControls.UI.RadButton();
		this.radButton13 = new Telerik.WinControls.UI.RadButton();
		this.radButton14 = new Telerik.WinControls.UI.RadButton();
		this.linkLabel5 = new System.Windows.Forms.LinkLabel();
		this.radButton15 = new Telerik.WinControls.UI.RadButton();
		this.helpLinksPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.linkLabel6 = new System.Windows.Forms.LinkLabel();
		this.linkLabel7 = new System.Windows.Forms.LinkLabel();
		this.linkLabel8 = new System.Windows.Forms.LinkLabel();
		this.radButton16 = new Telerik.WinControls.UI.RadButton();
		this.usagePanel = new Telerik.WinControls.UI.RadPanel();
		this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
		this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
		this.linkLabel9 = new System.Windows.Forms.LinkLabel();
		this.remainingCountLabel = new Telerik.WinControls.UI.RadLabel();
		this.usedCountLabel = new Telerik.WinControls.UI.RadLabel();
		this.totalCountLabel = new Telerik.WinControls.UI.RadLabel();
		this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
		this.reportFileButton = new Telerik.WinControls.UI.RadButton();
		this.linkLabel10 = new System.Windows.Forms.LinkLabel();
		this.radButton17 = new Telerik.WinControls.UI.RadButton();
		this.linkLabel11 = new System.Windows.Forms.LinkLabel();
		this.linkLabel12 = new System.Windows.Forms.LinkLabel();
		this.linkLabel13 = new System.Windows.Forms.LinkLabel();
		this.linkLabel14 = new System.Windows.Forms.LinkLabel();
		this.linkLabel15 = new System.Windows.Forms.LinkLabel();
		this.linkLabel16 = new System.Windows.Forms.LinkLabel();
		this.linkLabel17 = new System.Windows.Forms.LinkLabel();
		this.linkLabel18 = new System.Windows.Forms.LinkLabel();
		this.linkLabel19 = new System.Windows.Forms.LinkLabel();
		this.linkLabel20 = new System.Windows.Forms.LinkLabel();
		this.tempFileButton = new Telerik.WinControls.UI.RadButton();
		this.linkLabel21 = new System.Windows.Forms.LinkLabel();
		this.selectedRecordLabel = new Telerik.WinControls.UI.RadLabel();
		this.radButton18 = new Telerik.WinControls.UI.RadButton();
		((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
		this.radPanel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
		this.radPanel2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radPanel3)).BeginInit();
		this.radPanel3.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radPanel4)).BeginInit();
		this.radPanel4.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
		this.radGroupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radPanel5)).BeginInit();
		this.radPanel5.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.actionsGroupBox)).BeginInit();
		this.actionsGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
		this.radGroupBox2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.recordsGrid)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.recordsGrid.MasterTemplate)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.secondaryGrid)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.secondaryGrid.MasterTemplate)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton3)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton4)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton5)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radPanel6)).BeginInit();
		this.radPanel6.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radButton6)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton7)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton8)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton9)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton10)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.releaseLabel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.statusLabel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton11)).BeginInit();
		this.flowLayoutPanel1.SuspendLayout();
		this.recordActionsPanel.SuspendLayout();
		this.flowLayoutPanel2.SuspendLayout();
		this.flowLayoutPanel3.SuspendLayout();
		this.linksPanel.SuspendLayout();
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radButton12)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton13)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton14)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton15)).BeginInit();
		this.helpLinksPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radButton16)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.usagePanel)).BeginInit();
		this.usagePanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.remainingCountLabel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.usedCountLabel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.totalCountLabel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.reportFileButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton17)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.tempFileButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.selectedRecordLabel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton18)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// gridImages
		// 
		this.gridImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("gridImages.ImageStream")));
		this.gridImages.TransparentColor = System.Drawing.Color.Transparent;
		this.gridImages.Images.SetKeyName(0, "add.png");
		this.gridImages.Images.SetKeyName(1, "edit.png");
		this.gridImages.Images.SetKeyName(2, "delete.png");
		this.gridImages.Images.SetKeyName(3, "open.png");
		// 
		// buttonImages
		// 
		this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
		this.buttonImages.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// radPanel1
		// 
		this.radPanel1.Controls.Add(this.radLabel1);
		this.radPanel1.Controls.Add(this.radLabel2);
		this.radPanel1.Controls.Add(this.radLabel3);
		this.radPanel1.Controls.Add(this.releaseLabel);
		this.radPanel1.Controls.Add(this.statusLabel);
		this.radPanel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.radPanel1.Location = new System.Drawing.Point(0, 0);
		this.radPanel1.Name = "radPanel1";
		this.radPanel1.Size = new System.Drawing.Size(1000, 58);
		this.radPanel1.TabIndex = 4;
		// 
		// radPanel2
		// 
		this.radPanel2.Controls.Add(this.radGroupBox1);
		this.radPanel2.Controls.Add(this.radPanel6);
		this.radPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.radPanel2.Location = new System.Drawing.Point(0, 94);
		this.radPanel2.Name = "radPanel2";
		this.radPanel2.Size = new System.Drawing.Size(760, 518);
		this.radPanel2.TabIndex = 0;
		// 
		// radPanel3
		// 
		this.radPanel3.Controls.Add(this.panel1);
		this.radPanel3.Controls.Add(this.usagePanel);
		this.radPanel3.Dock = System.Windows.Forms.DockStyle.Right;
		this.radPanel3.Location = new System.Drawing.Point(760, 94);
		this.radPanel3.Name = "radPanel3";
		this.radPanel3.Size = new System.Drawing.Size(240, 518);
		this.radPanel3.TabIndex = 1;
		// 
		// radPanel4
		// 
		this.radPanel4.Controls.Add(this.radLabel5);
		this.radPanel4.Controls.Add(this.emailLink);
		this.radPanel4.Controls.Add(this.radLabel6);
		this.radPanel4.Controls.Add(this.websiteLink);
		this.radPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.radPanel4.Location = new System.Drawing.Point(0, 612);
		this.radPanel4.Name = "radPanel4";
		this.radPanel4.Size = new System.Drawing.Size(1000, 28);
		this.radPanel4.TabIndex = 2;
		// 
		// radGroupBox1
		// 
		this.radGroupBox1.Controls.Add(this.recordsGrid);
		this.radGroupBox1.Controls.Add(this.secondaryGrid);
		this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.radGroupBox1.HeaderText = "Companies and their reports";
		this.radGroupBox1.Location = new System.Drawing.Point(220, 0);
		this.radGroupBox1.Name = "radGroupBox1";
		this.radGroupBox1.Padding = new System.Windows.Forms.Padding(6, 22, 6, 6);
		this.radGroupBox1.Size = new System.Drawing.Size(540, 518);
		this.radGroupBox1.TabIndex = 0;
		this.radGroupBox1.Text = "Companies and their reports";
		// 
		// radPanel5
		// 
		this.radPanel5.Controls.Add(this.flowLayoutPanel1);
		this.radPanel5.Dock = System.Windows.Forms.DockStyle.Top;
		this.radPanel5.Location = new System.Drawing.Point(0, 58);
		this.radPanel5.Name = "radPanel5";
		this.radPanel5.Size = new System.Drawing.Size(1000, 36);
		this.radPanel5.TabIndex = 3;
		// 
		// actionsGroupBox
		// 
		this.actionsGroupBox.Controls.Add(this.recordActionsPanel);
		this.actionsGroupBox.Controls.Add(this.flowLayoutPanel2);
		this.actionsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
		this.actionsGroupBox.HeaderText = "Companies";
		this.actionsGroupBox.Location = new System.Drawing.Point(0, 0);
		this.actionsGroupBox.Name = "actionsGroupBox";
		this.actionsGroupBox.Padding = new System.Windows.Forms.Padding(6, 22, 6, 6);
		this.actionsGroupBox.Size = new System.Drawing.Size(220, 330);
		this.actionsGroupBox.TabIndex = 1;
		this.actionsGroupBox.Text = "Companies";
		// 
		// radGroupBox2
		// 
		this.radGroupBox2.Controls.Add(this.reportFileButton);
		this.radGroupBox2.Controls.Add(this.tempFileButton);
		this.radGroupBox2.Controls.Add(this.radButton18);
		this.radGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.radGroupBox2.HeaderText = "Excel templates";
		this.radGroupBox2.Location = new System.Drawing.Point(0, 330);
		this.radGroupBox2.Name = "radGroupBox2";
		this.radGroupBox2.Padding = new System.Windows.Forms.Padding(6, 22, 6, 6);
		this.radGroupBox2.Size = new System.Drawing.Size(220, 188);
		this.radGroupBox2.TabIndex = 0;
		this.radGroupBox2.Text = "Excel templates";
		// 
		// recordsGrid
		// 
		this.recordsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.recordsGrid.Location = new System.Drawing.Point(6, 22);
		this.recordsGrid.MasterTemplate.AllowAddNewRow = false;
		this.recordsGrid.MasterTemplate.AllowDeleteRow = false;
		this.recordsGrid.MasterTemplate.AllowEditRow = false;
		this.recordsGrid.MasterTemplate.AutoGenerateColumns = false;
		this.recordsGrid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
		gridViewTextBoxColumn1.FieldName = StringResolver.ResolveString(-1195683374);
		gridViewTextBoxColumn1.HeaderText = "Company";
		gridViewTextBoxColumn1.Name = StringResolver.ResolveString(-1195683374);
		gridViewTextBoxColumn1.ReadOnly = true;
		gridViewTextBoxColumn1.Width = 400;
		gridViewCommandColumn1.DefaultText = "Add";
		gridViewCommandColumn1.HeaderText = "";
		gridViewCommandColumn1.Name = StringResolver.ResolveString(-1195675682);
		gridViewCommandColumn1.UseDefaultText = true;
		gridViewCommandColumn1.Width = 30;
		gridViewCommandColumn2.DefaultText = "Edit";
		gridViewCommandColumn2.HeaderText = "Edit";
		gridViewCommandColumn2.Name = StringResolver.ResolveString(-1195675729);
		gridViewCommandColumn2.UseDefaultText = true;
		gridViewCommandColumn2.Width = 45;
		gridViewCommandColumn3.DefaultText = "Delete";
		gridViewCommandColumn3.HeaderText = "Delete";
		gridViewCommandColumn3.Name = StringResolver.ResolveString(-1195810852);
		gridViewCommandColumn3.UseDefaultText = true;
		gridViewCommandColumn3.Width = 45;
		gridViewCommandColumn4.DefaultText = "Open";
		gridViewCommandColumn4.HeaderText = "Open";
		gridViewCommandColumn4.Name = StringResolver.ResolveString(-1195820201);
		gridViewCommandColumn4.UseDefaultText = true;
		gridViewCommandColumn4.Width = 45;
		this.recordsGrid.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn1,
			gridViewCommandColumn1,
			gridViewCommandColumn2,
			gridViewCommandColumn3,
			gridViewCommandColumn4});
		this.recordsGrid.MasterTemplate.EnableGrouping = false;
		this.recordsGrid.MasterTemplate.ShowRowHeaderColumn = false;
		this.recordsGrid.Name = "recordsGrid";
		this.recordsGrid.ReadOnly = true;
		this.recordsGrid.Size = new System.Drawing.Size(528, 490);
		this.recordsGrid.TabIndex = 0;
		this.recordsGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.RecordsGrid_CellFormatting);
		this.recordsGrid.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.RecordsGrid_CurrentRowChanged);
		this.recordsGrid.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.RecordsGrid_CellDoubleClick);
		this.recordsGrid.CommandCellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.RecordsGrid_CommandCellClick);
		// 
		// secondaryGrid
		// 
		this.secondaryGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.secondaryGrid.Location = new System.Drawing.Point(6, 412);
		this.secondaryGrid.Name = "secondaryGrid";
		this.secondaryGrid.Size = new System.Drawing.Size(528, 100);
		this.secondaryGrid.TabIndex = 1;
		this.secondaryGrid.Visible = false;
		// 
		// radButton1
		// 
		this.radButton1.Size = new System.Drawing.Size(200, 26);
		this.radButton1.Name = "radButton1";
		this.radButton1.TabIndex = 0;
		this.radButton1.Text = "New company";
		this.radButton1.Click += new System.EventHandler(this.NewEntryButton_Click);
		// 
		// radButton2
		// 
		this.radButton2.Size = new System.Drawing.Size(200, 26);
		this.radButton2.Name = "radButton2";
		this.radButton2.TabIndex = 1;
		this.radButton2.Text = "Migrate companies";
		this.radButton2.Click += new System.EventHandler(this.MigrateButton_Click);
		// 
		// radButton3
		// 
		this.radButton3.Size = new System.Drawing.Size(200, 26);
		this.radButton3.Name = "radButton3";
		this.radButton3.TabIndex = 2;
		this.radButton3.Text = "Restore a backup";
		this.radButton3.Click += new System.EventHandler(this.RestoreButton_Click);
		// 
		// radButton4
		// 
		this.radButton4.Size = new System.Drawing.Size(200, 26);
		this.radButton4.Name = "radButton4";
		this.radButton4.TabIndex = 3;
		this.radButton4.Text = "Categories";
		this.radButton4.Click += new System.EventHandler(this.SelectionButton_Click);
		// 
		// radButton5
		// 
		this.radButton5.Size = new System.Drawing.Size(200, 26);
		this.radButton5.Name = "radButton5";
		this.radButton5.TabIndex = 1;
		this.radButton5.Text = "Select pages";
		this.radButton5.Click += new System.EventHandler(this.SelectPagesButton_Click);
		// 
		// radPanel6
		// 
		this.radPanel6.Controls.Add(this.radGroupBox2);
		this.radPanel6.Controls.Add(this.actionsGroupBox);
		this.radPanel6.Dock = System.Windows.Forms.DockStyle.Left;
		this.radPanel6.Location = new System.Drawing.Point(0, 0);
		this.radPanel6.Name = "radPanel6";
		this.radPanel6.Size = new System.Drawing.Size(220, 518);
		this.radPanel6.TabIndex = 1;
		// 
		// radButton6
		// 
		this.radButton6.Size = new System.Drawing.Size(200, 26);
		this.radButton6.Name = "radButton6";
		this.radButton6.TabIndex = 2;
		this.radButton6.Text = "Periods";
		this.radButton6.Click += new System.EventHandler(this.ManagePagesButton_Click);
		// 
		// radButton7
		// 
		this.radButton7.Size = new System.Drawing.Size(200, 26);
		this.radButton7.Name = "radButton7";
		this.radButton7.TabIndex = 3;
		this.radButton7.Text = "Export files";
		this.radButton7.Click += new System.EventHandler(this.ExportFilesButton_Click);
		// 
		// radButton8
		// 
		this.radButton8.Size = new System.Drawing.Size(200, 26);
		this.radButton8.Name = "radButton8";
		this.radButton8.TabIndex = 4;
		this.radButton8.Text = "Backup";
		this.radButton8.Click += new System.EventHandler(this.BackupButton_Click);
		// 
		// radButton9
		// 
		this.radButton9.Size = new System.Drawing.Size(140, 26);
		this.radButton9.Name = "radButton9";
		this.radButton9.TabIndex = 2;
		this.radButton9.Text = "Companion programs";
		this.radButton9.Click += new System.EventHandler(this.LaunchButton_Click);
		// 
		// radButton10
		// 
		this.radButton10.Size = new System.Drawing.Size(140, 26);
		this.radButton10.Name = "radButton10";
		this.radButton10.TabIndex = 3;
		this.radButton10.Text = "Check for updates";
		this.radButton10.Click += new System.EventHandler(this.UpdateButton_Click);
		// 
		// websiteLink
		// 
		this.websiteLink.AutoSize = true;
		this.websiteLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.websiteLink.Location = new System.Drawing.Point(392, 6);
		this.websiteLink.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.websiteLink.Name = "websiteLink";
		this.websiteLink.TabIndex = 3;
		this.websiteLink.Text = "http://www.alsavel.example";
		this.websiteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebsiteLink_LinkClicked);
		// 
		// emailLink
		// 
		this.emailLink.AutoSize = true;
		this.emailLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.emailLink.Location = new System.Drawing.Point(84, 6);
		this.emailLink.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.emailLink.Name = "emailLink";
		this.emailLink.TabIndex = 1;
		this.emailLink.Text = "support@alsavel.example";
		this.emailLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmailLink_LinkClicked);
		// 
		// releaseLabel
		// 
		this.releaseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.releaseLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
		this.releaseLabel.Location = new System.Drawing.Point(902, 8);
		this.releaseLabel.Name = "releaseLabel";
		this.releaseLabel.TabIndex = 3;
		this.releaseLabel.Text = "";
		// 
		// radLabel1
		// 
		this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold);
		this.radLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.radLabel1.Location = new System.Drawing.Point(12, 6);
		this.radLabel1.Name = "radLabel1";
		this.radLabel1.TabIndex = 0;
		this.radLabel1.Text = "AlsaVel";
		// 
		// radLabel2
		// 
		this.radLabel2.Location = new System.Drawing.Point(14, 36);
		this.radLabel2.Name = "radLabel2";
		this.radLabel2.TabIndex = 1;
		this.radLabel2.Text = "XBRL financial statements and cost audit reports of companies";
		// 
		// radLabel3
		// 
		this.radLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.radLabel3.Location = new System.Drawing.Point(852, 8);
		this.radLabel3.Name = "radLabel3";
		this.radLabel3.TabIndex = 2;
		this.radLabel3.Text = "Version";
		// 
		// radLabel4
		// 
		this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
		this.radLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.radLabel4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
		this.radLabel4.Name = "radLabel4";
		this.radLabel4.TabIndex = 0;
		this.radLabel4.Text = "Help";
		// 
		// radLabel5
		// 
		this.radLabel5.Location = new System.Drawing.Point(12, 5);
		this.radLabel5.Name = "radLabel5";
		this.radLabel5.TabIndex = 0;
		this.radLabel5.Text = "Support:";
		// 
		// radLabel6
		// 
		this.radLabel6.Location = new System.Drawing.Point(320, 5);
		this.radLabel6.Name = "radLabel6";
		this.radLabel6.TabIndex = 2;
		this.radLabel6.Text = "Website:";
		// 
		// statusLabel
		// 
		this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.statusLabel.AutoSize = false;
		this.statusLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
		this.statusLabel.ForeColor = System.Drawing.Color.Firebrick;
		this.statusLabel.Size = new System.Drawing.Size(288, 18);
		this.statusLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
		this.statusLabel.Location = new System.Drawing.Point(700, 32);
		this.statusLabel.Name = "statusLabel";
		this.statusLabel.TabIndex = 4;
		this.statusLabel.Text = "";
		// 
		// radButton11
		// 
		this.radButton11.Size = new System.Drawing.Size(120, 26);
		this.radButton11.Name = "radButton11";
		this.radButton11.TabIndex = 0;
		this.radButton11.Text = "Info";
		this.radButton11.Click += new System.EventHandler(this.InfoButton_Click);
		// 
		// flowLayoutPanel1
		// 
		this.flowLayoutPanel1.Controls.Add(this.radButton11);
		this.flowLayoutPanel1.Controls.Add(this.radButton16);
		this.flowLayoutPanel1.Controls.Add(this.radButton9);
		this.flowLayoutPanel1.Controls.Add(this.radButton10);
		this.flowLayoutPanel1.Controls.Add(this.radButton12);
		this.flowLayoutPanel1.Controls.Add(this.radButton17);
		this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
		this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
		this.flowLayoutPanel1.Name = "flowLayoutPanel1";
		this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(6, 3, 0, 0);
		this.flowLayoutPanel1.Size = new System.Drawing.Size(1000, 36);
		this.flowLayoutPanel1.TabIndex = 0;
		// 
		// recordActionsPanel
		// 
		this.recordActionsPanel.Controls.Add(this.selectedRecordLabel);
		this.recordActionsPanel.Controls.Add(this.radButton5);
		this.recordActionsPanel.Controls.Add(this.radButton6);
		this.recordActionsPanel.Controls.Add(this.radButton7);
		this.recordActionsPanel.Controls.Add(this.radButton8);
		this.recordActionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.recordActionsPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		this.recordActionsPanel.Location = new System.Drawing.Point(6, 150);
		this.recordActionsPanel.Name = "recordActionsPanel";
		this.recordActionsPanel.Size = new System.Drawing.Size(208, 174);
		this.recordActionsPanel.TabIndex = 0;
		this.recordActionsPanel.WrapContents = false;
		// 
		// flowLayoutPanel2
		// 
		this.flowLayoutPanel2.Controls.Add(this.radButton1);
		this.flowLayoutPanel2.Controls.Add(this.radButton2);
		this.flowLayoutPanel2.Controls.Add(this.radButton3);
		this.flowLayoutPanel2.Controls.Add(this.radButton4);
		this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
		this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		this.flowLayoutPanel2.Location = new System.Drawing.Point(6, 22);
		this.flowLayoutPanel2.Name = "flowLayoutPanel2";
		this.flowLayoutPanel2.Size = new System.Drawing.Size(208, 128);
		this.flowLayoutPanel2.TabIndex = 1;
		this.flowLayoutPanel2.WrapContents = false;
		// 
		// flowLayoutPanel3
		// 
		this.flowLayoutPanel3.Controls.Add(this.radLabel4);
		this.flowLayoutPanel3.Controls.Add(this.radButton13);
		this.flowLayoutPanel3.Controls.Add(this.radButton15);
		this.flowLayoutPanel3.Controls.Add(this.helpLinksPanel);
		this.flowLayoutPanel3.Controls.Add(this.radButton14);
		this.flowLayoutPanel3.Controls.Add(this.linksPanel);
		this.flowLayoutPanel3.Controls.Add(this.radLabel11);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel12);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel13);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel14);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel15);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel16);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel17);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel18);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel19);
		this.flowLayoutPanel3.Controls.Add(this.linkLabel20);
		this.flowLayoutPanel3.AutoScroll = true;
		this.flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
		this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 0);
		this.flowLayoutPanel3.Name = "flowLayoutPanel3";
		this.flowLayoutPanel3.Padding = new System.Windows.Forms.Padding(6);
		this.flowLayoutPanel3.Size = new System.Drawing.Size(240, 406);
		this.flowLayoutPanel3.TabIndex = 0;
		this.flowLayoutPanel3.WrapContents = false;
		// 
		// linksPanel
		// 
		this.linksPanel.Controls.Add(this.linkLabel1);
		this.linksPanel.Controls.Add(this.linkLabel2);
		this.linksPanel.Controls.Add(this.linkLabel3);
		this.linksPanel.Controls.Add(this.linkLabel4);
		this.linksPanel.AutoSize = true;
		this.linksPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.linksPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		this.linksPanel.Name = "linksPanel";
		this.linksPanel.Padding = new System.Windows.Forms.Padding(12, 0, 0, 4);
		this.linksPanel.Size = new System.Drawing.Size(160, 80);
		this.linksPanel.TabIndex = 5;
		this.linksPanel.Visible = false;
		this.linksPanel.WrapContents = false;
		// 
		// linkLabel1
		// 
		this.linkLabel1.AutoSize = true;
		this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel1.Name = "linkLabel1";
		this.linkLabel1.TabIndex = 0;
		this.linkLabel1.Text = "Manual";
		this.linkLabel1.Click += new System.EventHandler(this.ManualButton_Click);
		// 
		// linkLabel2
		// 
		this.linkLabel2.AutoSize = true;
		this.linkLabel2.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel2.Name = "linkLabel2";
		this.linkLabel2.TabIndex = 1;
		this.linkLabel2.Tag = "Filing procedure.pdf";
		this.linkLabel2.Text = "Filing procedure";
		this.linkLabel2.Click += new System.EventHandler(this.DocumentLink_Click);
		// 
		// linkLabel3
		// 
		this.linkLabel3.AutoSize = true;
		this.linkLabel3.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel3.Name = "linkLabel3";
		this.linkLabel3.TabIndex = 2;
		this.linkLabel3.Tag = "Excel templates.pdf";
		this.linkLabel3.Text = "Excel templates";
		this.linkLabel3.Click += new System.EventHandler(this.DocumentLink_Click);
		// 
		// linkLabel4
		// 
		this.linkLabel4.AutoSize = true;
		this.linkLabel4.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel4.Name = "linkLabel4";
		this.linkLabel4.TabIndex = 3;
		this.linkLabel4.Tag = "Validation messages.pdf";
		this.linkLabel4.Text = "Validation messages";
		this.linkLabel4.Click += new System.EventHandler(this.DocumentLink_Click);
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.flowLayoutPanel3);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(240, 406);
		this.panel1.TabIndex = 0;
		// 
		// radButton12
		// 
		this.radButton12.Size = new System.Drawing.Size(120, 26);
		this.radButton12.Name = "radButton12";
		this.radButton12.TabIndex = 4;
		this.radButton12.Text = "Tools";
		this.radButton12.Visible = false;
		this.radButton12.Click += new System.EventHandler(this.ToolsButton_Click);
		// 
		// radButton13
		// 
		this.radButton13.Size = new System.Drawing.Size(220, 26);
		this.radButton13.Name = "radButton13";
		this.radButton13.TabIndex = 1;
		this.radButton13.Text = "User guide";
		this.radButton13.Click += new System.EventHandler(this.GuideButton_Click);
		// 
		// radButton14
		// 
		this.radButton14.Size = new System.Drawing.Size(220, 26);
		this.radButton14.Name = "radButton14";
		this.radButton14.TabIndex = 4;
		this.radButton14.Text = "Documents";
		this.radButton14.Click += new System.EventHandler(this.ToggleLinksButton_Click);
		// 
		// linkLabel5
		// 
		this.linkLabel5.AutoSize = true;
		this.linkLabel5.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel5.Name = "linkLabel5";
		this.linkLabel5.TabIndex = 0;
		this.linkLabel5.Text = "Online help";
		this.linkLabel5.Click += new System.EventHandler(this.OnlineHelpButton_Click);
		// 
		// radButton15
		// 
		this.radButton15.Size = new System.Drawing.Size(220, 26);
		this.radButton15.Name = "radButton15";
		this.radButton15.TabIndex = 2;
		this.radButton15.Text = "Help documents";
		this.radButton15.Click += new System.EventHandler(this.ToggleHelpLinksButton_Click);
		// 
		// helpLinksPanel
		// 
		this.helpLinksPanel.Controls.Add(this.linkLabel5);
		this.helpLinksPanel.Controls.Add(this.linkLabel6);
		this.helpLinksPanel.Controls.Add(this.linkLabel7);
		this.helpLinksPanel.Controls.Add(this.linkLabel8);
		this.helpLinksPanel.Controls.Add(this.linkLabel10);
		this.helpLinksPanel.Controls.Add(this.linkLabel11);
		this.helpLinksPanel.Controls.Add(this.linkLabel21);
		this.helpLinksPanel.AutoSize = true;
		this.helpLinksPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.helpLinksPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		this.helpLinksPanel.Name = "helpLinksPanel";
		this.helpLinksPanel.Padding = new System.Windows.Forms.Padding(12, 0, 0, 4);
		this.helpLinksPanel.Size = new System.Drawing.Size(160, 140);
		this.helpLinksPanel.TabIndex = 3;
		this.helpLinksPanel.Visible = false;
		this.helpLinksPanel.WrapContents = false;
		// 
		// linkLabel6
		// 
		this.linkLabel6.AutoSize = true;
		this.linkLabel6.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel6.Name = "linkLabel6";
		this.linkLabel6.TabIndex = 1;
		this.linkLabel6.Text = "Getting started";
		this.linkLabel6.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HelpDocumentLink_LinkClicked);
		// 
		// linkLabel7
		// 
		this.linkLabel7.AutoSize = true;
		this.linkLabel7.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel7.Name = "linkLabel7";
		this.linkLabel7.TabIndex = 2;
		this.linkLabel7.Text = "Tutorial";
		this.linkLabel7.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TutorialLink_LinkClicked);
		// 
		// linkLabel8
		// 
		this.linkLabel8.AutoSize = true;
		this.linkLabel8.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel8.Name = "linkLabel8";
		this.linkLabel8.TabIndex = 3;
		this.linkLabel8.Text = "Release notes";
		this.linkLabel8.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ReleaseNotesLink_LinkClicked);
		// 
		// radButton16
		// 
		this.radButton16.Size = new System.Drawing.Size(120, 26);
		this.radButton16.Name = "radButton16";
		this.radButton16.TabIndex = 1;
		this.radButton16.Text = "Account";
		this.radButton16.Click += new System.EventHandler(this.AccountButton_Click);
		// 
		// usagePanel
		// 
		this.usagePanel.Controls.Add(this.radLabel7);
		this.usagePanel.Controls.Add(this.radLabel8);
		this.usagePanel.Controls.Add(this.totalCountLabel);
		this.usagePanel.Controls.Add(this.radLabel9);
		this.usagePanel.Controls.Add(this.usedCountLabel);
		this.usagePanel.Controls.Add(this.radLabel10);
		this.usagePanel.Controls.Add(this.remainingCountLabel);
		this.usagePanel.Controls.Add(this.linkLabel9);
		this.usagePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.usagePanel.Location = new System.Drawing.Point(0, 406);
		this.usagePanel.Name = "usagePanel";
		this.usagePanel.Size = new System.Drawing.Size(240, 112);
		this.usagePanel.TabIndex = 1;
		this.usagePanel.Visible = false;
		// 
		// radLabel7
		// 
		this.radLabel7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
		this.radLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.radLabel7.Location = new System.Drawing.Point(8, 6);
		this.radLabel7.Name = "radLabel7";
		this.radLabel7.TabIndex = 0;
		this.radLabel7.Text = "Activation keys";
		// 
		// radLabel8
		// 
		this.radLabel8.Location = new System.Drawing.Point(8, 30);
		this.radLabel8.Name = "radLabel8";
		this.radLabel8.TabIndex = 1;
		this.radLabel8.Text = "Allowed:";
		// 
		// radLabel9
		// 
		this.radLabel9.Location = new System.Drawing.Point(8, 50);
		this.radLabel9.Name = "radLabel9";
		this.radLabel9.TabIndex = 3;
		this.radLabel9.Text = "Used:";
		// 
		// radLabel10
		// 
		this.radLabel10.Location = new System.Drawing.Point(8, 70);
		this.radLabel10.Name = "radLabel10";
		this.radLabel10.TabIndex = 5;
		this.radLabel10.Text = "Remaining:";
		// 
		// linkLabel9
		// 
		this.linkLabel9.AutoSize = true;
		this.linkLabel9.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel9.Location = new System.Drawing.Point(8, 92);
		this.linkLabel9.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel9.Name = "linkLabel9";
		this.linkLabel9.TabIndex = 7;
		this.linkLabel9.Text = "Usage of each key";
		this.linkLabel9.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CounterLink_LinkClicked);
		// 
		// remainingCountLabel
		// 
		this.remainingCountLabel.Location = new System.Drawing.Point(100, 70);
		this.remainingCountLabel.Name = "remainingCountLabel";
		this.remainingCountLabel.TabIndex = 6;
		this.remainingCountLabel.Text = "0";
		// 
		// usedCountLabel
		// 
		this.usedCountLabel.Location = new System.Drawing.Point(100, 50);
		this.usedCountLabel.Name = "usedCountLabel";
		this.usedCountLabel.TabIndex = 4;
		this.usedCountLabel.Text = "0";
		// 
		// totalCountLabel
		// 
		this.totalCountLabel.Location = new System.Drawing.Point(100, 30);
		this.totalCountLabel.Name = "totalCountLabel";
		this.totalCountLabel.TabIndex = 2;
		this.totalCountLabel.Text = "0";
		// 
		// radLabel11
		// 
		this.radLabel11.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
		this.radLabel11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.radLabel11.Margin = new System.Windows.Forms.Padding(3, 12, 3, 4);
		this.radLabel11.Name = "radLabel11";
		this.radLabel11.TabIndex = 6;
		this.radLabel11.Text = "Samples";
		// 
		// reportFileButton
		// 
		this.reportFileButton.Size = new System.Drawing.Size(200, 26);
		this.reportFileButton.Name = "reportFileButton";
		this.reportFileButton.TabIndex = 0;
		this.reportFileButton.Text = "Financial statements template";
		this.reportFileButton.Location = new System.Drawing.Point(10, 28);
		this.reportFileButton.Click += new System.EventHandler(this.SaveReportFileButton_Click);
		// 
		// linkLabel10
		// 
		this.linkLabel10.AutoSize = true;
		this.linkLabel10.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel10.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel10.Name = "linkLabel10";
		this.linkLabel10.TabIndex = 4;
		this.linkLabel10.Text = "Questions and answers";
		this.linkLabel10.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebLink1_LinkClicked);
		// 
		// radButton17
		// 
		this.radButton17.Size = new System.Drawing.Size(120, 26);
		this.radButton17.Name = "radButton17";
		this.radButton17.TabIndex = 5;
		this.radButton17.Text = "About";
		this.radButton17.Click += new System.EventHandler(this.AboutButton_Click);
		// 
		// linkLabel11
		// 
		this.linkLabel11.AutoSize = true;
		this.linkLabel11.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel11.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel11.Name = "linkLabel11";
		this.linkLabel11.TabIndex = 5;
		this.linkLabel11.Text = "Video lessons";
		this.linkLabel11.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebLink2_LinkClicked);
		// 
		// linkLabel12
		// 
		this.linkLabel12.AutoSize = true;
		this.linkLabel12.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel12.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel12.Name = "linkLabel12";
		this.linkLabel12.TabIndex = 7;
		this.linkLabel12.Text = "Financial statements";
		this.linkLabel12.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink1_LinkClicked);
		// 
		// linkLabel13
		// 
		this.linkLabel13.AutoSize = true;
		this.linkLabel13.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel13.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel13.Name = "linkLabel13";
		this.linkLabel13.TabIndex = 8;
		this.linkLabel13.Text = "Cost audit report";
		this.linkLabel13.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink2_LinkClicked);
		// 
		// linkLabel14
		// 
		this.linkLabel14.AutoSize = true;
		this.linkLabel14.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel14.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel14.Name = "linkLabel14";
		this.linkLabel14.TabIndex = 9;
		this.linkLabel14.Text = "General information";
		this.linkLabel14.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink3_LinkClicked);
		// 
		// linkLabel15
		// 
		this.linkLabel15.AutoSize = true;
		this.linkLabel15.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel15.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel15.Name = "linkLabel15";
		this.linkLabel15.TabIndex = 10;
		this.linkLabel15.Text = "Balance sheet";
		this.linkLabel15.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink4_LinkClicked);
		// 
		// linkLabel16
		// 
		this.linkLabel16.AutoSize = true;
		this.linkLabel16.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel16.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel16.Name = "linkLabel16";
		this.linkLabel16.TabIndex = 11;
		this.linkLabel16.Text = "Profit and loss";
		this.linkLabel16.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink5_LinkClicked);
		// 
		// linkLabel17
		// 
		this.linkLabel17.AutoSize = true;
		this.linkLabel17.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel17.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel17.Name = "linkLabel17";
		this.linkLabel17.TabIndex = 12;
		this.linkLabel17.Text = "Cash flow statement";
		this.linkLabel17.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink6_LinkClicked);
		// 
		// linkLabel18
		// 
		this.linkLabel18.AutoSize = true;
		this.linkLabel18.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel18.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel18.Name = "linkLabel18";
		this.linkLabel18.TabIndex = 13;
		this.linkLabel18.Text = "Notes to accounts";
		this.linkLabel18.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink7_LinkClicked);
		// 
		// linkLabel19
		// 
		this.linkLabel19.AutoSize = true;
		this.linkLabel19.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel19.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel19.Name = "linkLabel19";
		this.linkLabel19.TabIndex = 14;
		this.linkLabel19.Text = "Directors' report";
		this.linkLabel19.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink8_LinkClicked);
		// 
		// linkLabel20
		// 
		this.linkLabel20.AutoSize = true;
		this.linkLabel20.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel20.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel20.Name = "linkLabel20";
		this.linkLabel20.TabIndex = 15;
		this.linkLabel20.Text = "Auditors' report";
		this.linkLabel20.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SampleLink9_LinkClicked);
		// 
		// tempFileButton
		// 
		this.tempFileButton.Size = new System.Drawing.Size(200, 26);
		this.tempFileButton.Name = "tempFileButton";
		this.tempFileButton.TabIndex = 1;
		this.tempFileButton.Text = "Cost audit template";
		this.tempFileButton.Location = new System.Drawing.Point(10, 60);
		this.tempFileButton.Click += new System.EventHandler(this.SaveTempFileButton_Click);
		// 
		// linkLabel21
		// 
		this.linkLabel21.AutoSize = true;
		this.linkLabel21.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.linkLabel21.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.linkLabel21.Name = "linkLabel21";
		this.linkLabel21.TabIndex = 6;
		this.linkLabel21.Text = "The taxonomy on the web";
		this.linkLabel21.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebLink3_LinkClicked);
		// 
		// selectedRecordLabel
		// 
		this.selectedRecordLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
		this.selectedRecordLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this.selectedRecordLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 6);
		this.selectedRecordLabel.Visible = false;
		this.selectedRecordLabel.Name = "selectedRecordLabel";
		this.selectedRecordLabel.TabIndex = 0;
		this.selectedRecordLabel.Text = "";
		// 
		// radButton18
		// 
		this.radButton18.Size = new System.Drawing.Size(200, 26);
		this.radButton18.Name = "radButton18";
		this.radButton18.TabIndex = 2;
		this.radButton18.Text = "Data entry workbook";
		this.radButton18.Location = new System.Drawing.Point(10, 92);
		this.radButton18.Click += new System.EventHandler(this.SaveExportFileButton_Click);
		// 
		// Form1
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(1000, 640);
		this.Controls.Add(this.radPanel2);
		this.Controls.Add(this.radPanel3);
		this.Controls.Add(this.radPanel4);
		this.Controls.Add(this.radPanel5);
		this.Controls.Add(this.radPanel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "Form1";
		this.RootElement.ApplyShapeToControl = true;
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.Text = "AlsaVel";
		this.Load += new System.EventHandler(this.MainForm_Load);
		this.Shown += new System.EventHandler(this.MainForm_Shown);
		((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
		this.radPanel1.ResumeLayout(false);
		this.radPanel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
		this.radPanel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.radPanel3)).EndInit();
		this.radPanel3.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.radPanel4)).EndInit();
		this.radPanel4.ResumeLayout(false);
		this.radPanel4.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
		this.radGroupBox1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.radPanel5)).EndInit();
		this.radPanel5.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.actionsGroupBox)).EndInit();
		this.actionsGroupBox.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
		this.radGroupBox2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.recordsGrid.MasterTemplate)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.recordsGrid)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.secondaryGrid.MasterTemplate)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.secondaryGrid)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton3)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton4)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton5)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radPanel6)).EndInit();
		this.radPanel6.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.radButton6)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton7)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton8)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton9)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton10)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.releaseLabel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.statusLabel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton11)).EndInit();
		this.flowLayoutPanel1.ResumeLayout(false);
		this.flowLayoutPanel1.PerformLayout();
		this.recordActionsPanel.ResumeLayout(false);
		this.recordActionsPanel.PerformLayout();
		this.flowLayoutPanel2.ResumeLayout(false);
		this.flowLayoutPanel2.PerformLayout();
		this.flowLayoutPanel3.ResumeLayout(false);
		this.flowLayoutPanel3.PerformLayout();
		this.linksPanel.ResumeLayout(false);
		this.linksPanel.PerformLayout();
		this.panel1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.radButton12)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton13)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton14)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton15)).EndInit();
		this.helpLinksPanel.ResumeLayout(false);
		this.helpLinksPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.radButton16)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.usagePanel)).EndInit();
		this.usagePanel.ResumeLayout(false);
		this.usagePanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.remainingCountLabel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.usedCountLabel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.totalCountLabel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.reportFileButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton17)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.tempFileButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.selectedRecordLabel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radButton18)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion
}
