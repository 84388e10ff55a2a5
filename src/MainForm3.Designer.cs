using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class MainForm3 : RadForm
{
    public MainForm3(string currentUser, string companyCode)
    {
        InitializeComponent();
        CurrentUser = currentUser;
        CompanyCode = companyCode;
        try
        {
            database = DataAccessFactory.Create();
            NodeNames = new Dictionary<string, string>();
            NodeLookup = new Dictionary<string, RadTreeNode>();
            PlacedNodes = new Dictionary<string, RadTreeNode>();
            TextPaths = new Dictionary<string, string>();
            SeenKeys = new Dictionary<string, bool>();
            ChildCodes = new Dictionary<string, string[]>();
            Aliases = new Dictionary<string, string>();
            ParentLookup = new Dictionary<string, string>();
            PendingChanges = new Dictionary<string, string>();
            expandedNodes = new List<RadTreeNode>();
            sheetTags = new Dictionary<string, Dictionary<int, string>>();
            DropDownTable = new DataTable();
            ColumnLayout = new DataTable();
            WorkingDataSet = new DataSet();
            activeFilter = new Telerik.WinControls.Data.FilterDescriptor();
            columnWidths = new float[] { 0.5F, 0.75F, 1F, 1.25F, 1.5F, 2F };
            lastSaved = DateTime.Now;

            LoadReportData();
            CurrentKey = ChildTable.Rows.Count > 0 ? ValueConverter.ToText(ChildTable.Rows[0][StringResolver.ResolveString(-1195675901)]) : string.Empty;
            CurrentCode = ChildTable.Rows.Count > 1 ? ValueConverter.ToText(ChildTable.Rows[1][StringResolver.ResolveString(-1195675901)]) : string.Empty;
            referenceTable = DataAccessFactory.Create(true).QueryDataTable(StringResolver.ResolveString(-1195742610));

            Owner = ReportFactory.CreateRules(Taxonomy);
            Owner.LoadTaxonomy(OutputPath);
            Owner.BuildRelations(false);
            Owner.GetFactTable().DefaultView.Sort = StringResolver.ResolveString(-1195702934);
            Owner.GetFactIndexTable().DefaultView.Sort = StringResolver.ResolveString(-1195702934);

            SeedDefaultRows();
            RebuildNodeTree(Owner.GetFactTable());
            ResolveValidations();
            RebuildContextTree();
            RebuildElementTree();
            RebuildPeriodTree();
            RebuildScopeTree();

            InitializeMenus();
            BuildContextMenu();
            for (int i = 0; i < ChildTable.Rows.Count; i++)
            {
                ToolStripMenuItem contextItem = new ToolStripMenuItem(ValueConverter.ToText(ChildTable.Rows[i][StringResolver.ResolveString(-1195704153)]));
                contextItem.Tag = ValueConverter.ToText(ChildTable.Rows[i][StringResolver.ResolveString(-1195702555)]);
                legacyContextMenu.Items.Insert(i, contextItem);
            }
            ApplyMenuLanguage();
            InitializeGrid();
            ClearHistory();
        }
        catch (Exception)
        {
            IsDirty = true;
        }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.RadMenuItem oneCopyItem = new Telerik.WinControls.UI.RadMenuItem();
        Telerik.WinControls.UI.RadMenuItem twoCopiesItem = new Telerik.WinControls.UI.RadMenuItem();
        Telerik.WinControls.UI.RadMenuItem fiveCopiesItem = new Telerik.WinControls.UI.RadMenuItem();
        Telerik.WinControls.UI.RadMenuItem tenCopiesItem = new Telerik.WinControls.UI.RadMenuItem();
        System.Windows.Forms.ToolStripMenuItem cancelContextItem = new System.Windows.Forms.ToolStripMenuItem();
        this.topPanel = new Telerik.WinControls.UI.RadPanel();
        this.exportSplitButton = new Telerik.WinControls.UI.RadSplitButton();
        this.copyMenuItem = new Telerik.WinControls.UI.RadMenuItem();
        this.pasteMenuItem = new Telerik.WinControls.UI.RadMenuItem();
        this.printSplitButton = new Telerik.WinControls.UI.RadSplitButton();
        this.viewMenuItem = new Telerik.WinControls.UI.RadMenuItem();
        this.refreshMenuItem = new Telerik.WinControls.UI.RadMenuItem();
        this.primaryMenuItem = new Telerik.WinControls.UI.RadMenuItem();
        this.secondaryMenuItem = new Telerik.WinControls.UI.RadMenuItem();
        this.saveButton = new Telerik.WinControls.UI.RadButton();
        this.printButton = new Telerik.WinControls.UI.RadButton();
        this.resetButton = new Telerik.WinControls.UI.RadButton();
        this.entityLabel = new Telerik.WinControls.UI.RadLabel();
        this.ScopeDropDown = new Telerik.WinControls.UI.RadDropDownList();
        this.confirmCheckBox = new System.Windows.Forms.CheckBox();
        this.autoExpandBox = new Telerik.WinControls.UI.RadCheckBox();
        this.helpButton = new Telerik.WinControls.UI.RadButton();
        this.helpLink = new System.Windows.Forms.LinkLabel();
        this.zoomLabel = new Telerik.WinControls.UI.RadLabel();
        this.zoomTrackBar = new Telerik.WinControls.UI.RadTrackBar();
        this.exitButton = new Telerik.WinControls.UI.RadButton();
        this.StatusPanel = new Telerik.WinControls.UI.RadPanel();
        this.okButton = new Telerik.WinControls.UI.RadButton();
        this.cancelButton = new Telerik.WinControls.UI.RadButton();
        this.refreshButton = new Telerik.WinControls.UI.RadButton();
        this.clearButton = new Telerik.WinControls.UI.RadButton();
        this.closeButton = new Telerik.WinControls.UI.RadButton();
        this.leftPanel = new Telerik.WinControls.UI.SplitPanel();
        this.filterPanel = new Telerik.WinControls.UI.RadPanel();
        this.backButton = new Telerik.WinControls.UI.RadButton();
        this.forwardButton = new Telerik.WinControls.UI.RadButton();
        this.filePathBox = new Telerik.WinControls.UI.RadTextBox();
        this.browseButton = new Telerik.WinControls.UI.RadButton();
        this.editButton = new Telerik.WinControls.UI.RadButton();
        this.FilterPanel = new Telerik.WinControls.UI.RadPanel();
        this.exactMatch = new Telerik.WinControls.UI.RadCheckBox();
        this.includeSubItems = new Telerik.WinControls.UI.RadCheckBox();
        this.includeSubtotalsBox = new Telerik.WinControls.UI.RadCheckBox();
        this.sameParentOnly = new Telerik.WinControls.UI.RadCheckBox();
        this.resultsPanel = new Telerik.WinControls.UI.RadPanel();
        this.periodList = new Telerik.WinControls.UI.RadDropDownList();
        this.NavigationTree = new Telerik.WinControls.UI.RadTreeView();
        this.GridContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
        this.OpenItem = new Telerik.WinControls.UI.RadMenuItem();
        this.TreeItem = new Telerik.WinControls.UI.RadMenuItem();
        this.DeleteItem = new Telerik.WinControls.UI.RadMenuItem();
        this.MarkSelectionItem = new Telerik.WinControls.UI.RadMenuItem();
        this.ToggleItem = new Telerik.WinControls.UI.RadMenuItem();
        this.TreeImages = new System.Windows.Forms.ImageList(this.components);
        this.IconList = new System.Windows.Forms.ImageList(this.components);
        this.dockHost = new Telerik.WinControls.UI.Docking.RadDock();
        this.documentContainer = new Telerik.WinControls.UI.Docking.DocumentContainer();
        this.documentTabs = new Telerik.WinControls.UI.Docking.DocumentTabStrip();
        this.ReportDocument = new Telerik.WinControls.UI.Docking.DocumentWindow();
        this.GridPanel = new Telerik.WinControls.UI.RadPanel();
        this.MainGrid = new Telerik.WinControls.UI.RadGridView();
        this.ChildTemplate = new Telerik.WinControls.UI.GridViewTemplate();
        this.secondaryDocument = new Telerik.WinControls.UI.Docking.DocumentWindow();
        this.detailPanel = new Telerik.WinControls.UI.RadPanel();
        this.runButton = new Telerik.WinControls.UI.RadButton();
        this.nameBox = new Telerik.WinControls.UI.RadTextBox();
        this.applyButton = new Telerik.WinControls.UI.RadButton();
        this.groupToggle = new Telerik.WinControls.UI.RadToggleButton();
        this.headerToggle = new Telerik.WinControls.UI.RadToggleButton();
        this.spreadSheet = new FarPoint.Win.Spread.FpSpread();
        this.activeSheet = new FarPoint.Win.Spread.SheetView("Sheet1");
        this.gridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.addFactMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolTabs = new Telerik.WinControls.UI.Docking.ToolTabStrip();
        this.previewWindow = new Telerik.WinControls.UI.Docking.ToolWindow();
        this.legendPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.rightPanel = new Telerik.WinControls.UI.SplitPanel();
        this.rightSplitter = new Telerik.WinControls.UI.RadSplitContainer();
        this.rightTopPanel = new Telerik.WinControls.UI.SplitPanel();
        this.PageView = new Telerik.WinControls.UI.RadPageView();
        this.EmptyPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.detailGrid = new System.Windows.Forms.PropertyGrid();
        this.descriptionTextBox = new Telerik.WinControls.UI.RadTextBox();
        this.DetailPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.PropertyEditor2 = new System.Windows.Forms.PropertyGrid();
        this.addButton = new Telerik.WinControls.UI.RadButton();
        this.SettingsPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.dataGrid = new Telerik.WinControls.UI.RadGridView();
        this.DetailSplitPanel = new Telerik.WinControls.UI.SplitPanel();
        this.detailPages = new Telerik.WinControls.UI.RadPageView();
        this.overviewPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.ContextTree = new Telerik.WinControls.UI.RadTreeView();
        this.notesPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.ElementTree = new Telerik.WinControls.UI.RadTreeView();
        this.historyPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.PeriodTree = new Telerik.WinControls.UI.RadTreeView();
        this.settingsPage = new Telerik.WinControls.UI.RadPageViewPage();
        this.UnitTree = new Telerik.WinControls.UI.RadTreeView();
        this.CellContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
        this.PeriodComboItem = new Telerik.WinControls.UI.RadMenuComboItem();
        this.CodeComboItem = new Telerik.WinControls.UI.RadMenuComboItem();
        this.DetailItem = new Telerik.WinControls.UI.RadMenuItem();
        this.SetPrecisionItem = new Telerik.WinControls.UI.RadMenuItem();
        this.SetScaleItem = new Telerik.WinControls.UI.RadMenuItem();
        this.SetUnitItem = new Telerik.WinControls.UI.RadMenuItem();
        this.SetPeriodItem = new Telerik.WinControls.UI.RadMenuItem();
        this.ClearFieldItem = new Telerik.WinControls.UI.RadMenuItem();
        this.firstSeparator = new Telerik.WinControls.UI.RadMenuSeparatorItem();
        this.ApplyItem = new Telerik.WinControls.UI.RadMenuItem();
        this.secondSeparator = new Telerik.WinControls.UI.RadMenuSeparatorItem();
        this.MapToCellItem = new Telerik.WinControls.UI.RadMenuItem();
        this.EnableItem = new Telerik.WinControls.UI.RadMenuItem();
        this.ManualItem = new Telerik.WinControls.UI.RadMenuItem();
        this.CopyMappingItem = new Telerik.WinControls.UI.RadMenuItem();
        this.gridMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
        this.legacyContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.trayOpenItem = new System.Windows.Forms.ToolStripMenuItem();
        this.trayExitItem = new System.Windows.Forms.ToolStripMenuItem();
        this.trayHelpItem = new System.Windows.Forms.ToolStripMenuItem();
        this.dragLabel = new Telerik.WinControls.UI.RadLabel();
        this.dragStartTimer = new System.Windows.Forms.Timer(this.components);
        this.autoSaveTimer = new System.Windows.Forms.Timer(this.components);
        this.openDialog = new System.Windows.Forms.OpenFileDialog();
        ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
        this.topPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.StatusPanel)).BeginInit();
        this.StatusPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.leftPanel)).BeginInit();
        this.leftPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dockHost)).BeginInit();
        this.dockHost.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ChildTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rightPanel)).BeginInit();
        this.rightPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // topPanel
        // 
        this.topPanel.Controls.Add(this.exportSplitButton);
        this.topPanel.Controls.Add(this.printSplitButton);
        this.topPanel.Controls.Add(this.saveButton);
        this.topPanel.Controls.Add(this.printButton);
        this.topPanel.Controls.Add(this.resetButton);
        this.topPanel.Controls.Add(this.entityLabel);
        this.topPanel.Controls.Add(this.ScopeDropDown);
        this.topPanel.Controls.Add(this.confirmCheckBox);
        this.topPanel.Controls.Add(this.autoExpandBox);
        this.topPanel.Controls.Add(this.helpButton);
        this.topPanel.Controls.Add(this.helpLink);
        this.topPanel.Controls.Add(this.zoomLabel);
        this.topPanel.Controls.Add(this.zoomTrackBar);
        this.topPanel.Controls.Add(this.exitButton);
        this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.topPanel.Location = new System.Drawing.Point(0, 0);
        this.topPanel.Name = "topPanel";
        this.topPanel.Size = new System.Drawing.Size(1284, 36);
        this.topPanel.TabIndex = 0;
        // 
        // exportSplitButton
        // 
        this.exportSplitButton.ImageList = this.IconList;
        this.exportSplitButton.Items.AddRange(new Telerik.WinControls.RadItem[] {
        this.copyMenuItem,
        this.pasteMenuItem});
        this.exportSplitButton.Location = new System.Drawing.Point(4, 5);
        this.exportSplitButton.Name = "exportSplitButton";
        this.exportSplitButton.Size = new System.Drawing.Size(110, 26);
        this.exportSplitButton.TabIndex = 0;
        this.exportSplitButton.Text = "Validate";
        // 
        // copyMenuItem
        // 
        this.copyMenuItem.Name = "copyMenuItem";
        this.copyMenuItem.Tag = StringResolver.ResolveString(-1195701546);
        this.copyMenuItem.Text = "Validate balance sheet";
        this.copyMenuItem.Click += new System.EventHandler(this.OpenFromRibbonItem);
        // 
        // pasteMenuItem
        // 
        this.pasteMenuItem.Name = "pasteMenuItem";
        this.pasteMenuItem.Tag = StringResolver.ResolveString(-1195688099);
        this.pasteMenuItem.Text = "Validate profit and loss";
        this.pasteMenuItem.Click += new System.EventHandler(this.OpenFromSecondaryItem);
        // 
        // printSplitButton
        // 
        this.printSplitButton.DefaultItem = this.viewMenuItem;
        this.printSplitButton.ImageList = this.IconList;
        this.printSplitButton.Items.AddRange(new Telerik.WinControls.RadItem[] {
        this.viewMenuItem,
        this.refreshMenuItem,
        this.primaryMenuItem,
        this.secondaryMenuItem});
        this.printSplitButton.Location = new System.Drawing.Point(118, 5);
        this.printSplitButton.Name = "printSplitButton";
        this.printSplitButton.Size = new System.Drawing.Size(150, 26);
        this.printSplitButton.TabIndex = 1;
        this.printSplitButton.Text = "Generate";
        // 
        // viewMenuItem
        // 
        this.viewMenuItem.Name = "viewMenuItem";
        this.viewMenuItem.Tag = StringResolver.ResolveString(-1195701546);
        this.viewMenuItem.Text = "Preview balance sheet";
        this.viewMenuItem.Click += new System.EventHandler(this.ExportAndOpenSecondary);
        // 
        // refreshMenuItem
        // 
        this.refreshMenuItem.Name = "refreshMenuItem";
        this.refreshMenuItem.Tag = StringResolver.ResolveString(-1195688099);
        this.refreshMenuItem.Text = "Preview profit and loss";
        this.refreshMenuItem.Click += new System.EventHandler(this.ExportAndOpenPrimary);
        // 
        // primaryMenuItem
        // 
        this.primaryMenuItem.Name = "primaryMenuItem";
        this.primaryMenuItem.Tag = StringResolver.ResolveString(-1195701546);
        this.primaryMenuItem.Text = "Save balance sheet instance...";
        this.primaryMenuItem.Click += new System.EventHandler(this.ExportAndOpenChecked);
        // 
        // secondaryMenuItem
        // 
        this.secondaryMenuItem.Name = "secondaryMenuItem";
        this.secondaryMenuItem.Tag = StringResolver.ResolveString(-1195688099);
        this.secondaryMenuItem.Text = "Save profit and loss instance...";
        this.secondaryMenuItem.Click += new System.EventHandler(this.ExportAndOpenVerified);
        // 
        // saveButton
        // 
        this.saveButton.Location = new System.Drawing.Point(272, 5);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new System.Drawing.Size(70, 26);
        this.saveButton.TabIndex = 2;
        this.saveButton.Text = "Save";
        this.saveButton.Click += new System.EventHandler(this.RunScheduledProcess);
        this.saveButton.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.OnScreenTipNeeded);
        // 
        // printButton
        // 
        this.printButton.Location = new System.Drawing.Point(346, 5);
        this.printButton.Name = "printButton";
        this.printButton.Size = new System.Drawing.Size(100, 26);
        this.printButton.TabIndex = 3;
        this.printButton.Text = "Export to Excel";
        this.printButton.Click += new System.EventHandler(this.RecalculateWithErrorHandling);
        // 
        // resetButton
        // 
        this.resetButton.Location = new System.Drawing.Point(450, 5);
        this.resetButton.Name = "resetButton";
        this.resetButton.Size = new System.Drawing.Size(100, 26);
        this.resetButton.TabIndex = 4;
        this.resetButton.Text = "Input template";
        this.resetButton.Click += new System.EventHandler(this.RunDataExport);
        // 
        // entityLabel
        // 
        this.entityLabel.Location = new System.Drawing.Point(558, 10);
        this.entityLabel.Name = "entityLabel";
        this.entityLabel.TabIndex = 5;
        this.entityLabel.Text = "Scale";
        // 
        // ScopeDropDown
        // 
        this.ScopeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.ScopeDropDown.Location = new System.Drawing.Point(596, 7);
        this.ScopeDropDown.Name = "ScopeDropDown";
        this.ScopeDropDown.Size = new System.Drawing.Size(110, 22);
        this.ScopeDropDown.TabIndex = 6;
        // 
        // confirmCheckBox
        // 
        this.confirmCheckBox.AutoSize = true;
        this.confirmCheckBox.Location = new System.Drawing.Point(714, 9);
        this.confirmCheckBox.Name = "confirmCheckBox";
        this.confirmCheckBox.TabIndex = 7;
        this.confirmCheckBox.Text = "Defer totals";
        this.confirmCheckBox.CheckedChanged += new System.EventHandler(this.OnConfirmChanged);
        // 
        // autoExpandBox
        // 
        this.autoExpandBox.AutoSize = true;
        this.autoExpandBox.Location = new System.Drawing.Point(816, 9);
        this.autoExpandBox.Name = "autoExpandBox";
        this.autoExpandBox.TabIndex = 8;
        this.autoExpandBox.Text = "Include all";
        // 
        // helpButton
        // 
        this.helpButton.Location = new System.Drawing.Point(910, 5);
        this.helpButton.Name = "helpButton";
        this.helpButton.Size = new System.Drawing.Size(70, 26);
        this.helpButton.TabIndex = 9;
        this.helpButton.Text = "More";
        this.helpButton.Click += new System.EventHandler(this.RevealControl);
        // 
        // helpLink
        // 
        this.helpLink.AutoSize = true;
        this.helpLink.Location = new System.Drawing.Point(988, 11);
        this.helpLink.Name = "helpLink";
        this.helpLink.TabIndex = 10;
        this.helpLink.TabStop = true;
        this.helpLink.Text = "Settings";
        this.helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
        // 
        // zoomLabel
        // 
        this.zoomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.zoomLabel.Location = new System.Drawing.Point(1160, 10);
        this.zoomLabel.Name = "zoomLabel";
        this.zoomLabel.TabIndex = 11;
        this.zoomLabel.Text = "Zoom";
        this.zoomLabel.Click += new System.EventHandler(this.ShowZoomTrackBar);
        // 
        // zoomTrackBar
        // 
        this.zoomTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.zoomTrackBar.AutoSize = false;
        this.zoomTrackBar.Location = new System.Drawing.Point(1195, 3);
        this.zoomTrackBar.Maximum = 5;
        this.zoomTrackBar.Minimum = 0;
        this.zoomTrackBar.Name = "zoomTrackBar";
        this.zoomTrackBar.Size = new System.Drawing.Size(86, 30);
        this.zoomTrackBar.TabIndex = 12;
        this.zoomTrackBar.Value = 2;
        this.zoomTrackBar.Visible = false;
        this.zoomTrackBar.ValueChanged += new System.EventHandler(this.ApplyZoom);
        this.zoomTrackBar.Leave += new System.EventHandler(this.HideZoomTrackBar);
        // 
        // exitButton
        // 
        this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.exitButton.Location = new System.Drawing.Point(1210, 5);
        this.exitButton.Name = "exitButton";
        this.exitButton.Size = new System.Drawing.Size(70, 26);
        this.exitButton.TabIndex = 13;
        this.exitButton.Text = "Exit";
        this.exitButton.Click += new System.EventHandler(this.HandleExitClick);
        // 
        // StatusPanel
        // 
        this.StatusPanel.Controls.Add(this.okButton);
        this.StatusPanel.Controls.Add(this.cancelButton);
        this.StatusPanel.Controls.Add(this.refreshButton);
        this.StatusPanel.Controls.Add(this.clearButton);
        this.StatusPanel.Controls.Add(this.closeButton);
        this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.StatusPanel.Location = new System.Drawing.Point(0, 724);
        this.StatusPanel.Name = "StatusPanel";
        this.StatusPanel.Size = new System.Drawing.Size(1284, 36);
        this.StatusPanel.TabIndex = 1;
        this.StatusPanel.Visible = false;
        this.StatusPanel.Click += new System.EventHandler(this.OnPlaceholderClick);
        this.StatusPanel.Leave += new System.EventHandler(this.HideStatusPanel);
        // 
        // okButton
        // 
        this.okButton.Location = new System.Drawing.Point(4, 5);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(120, 26);
        this.okButton.TabIndex = 0;
        this.okButton.Text = "Decimals...";
        this.okButton.Click += new System.EventHandler(this.ShowSettingsDialog);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(128, 5);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(120, 26);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = "Platform...";
        this.cancelButton.Click += new System.EventHandler(this.ShowHelpDialog);
        // 
        // refreshButton
        // 
        this.refreshButton.Location = new System.Drawing.Point(252, 5);
        this.refreshButton.Name = "refreshButton";
        this.refreshButton.Size = new System.Drawing.Size(120, 26);
        this.refreshButton.TabIndex = 2;
        this.refreshButton.Text = "Results...";
        this.refreshButton.Click += new System.EventHandler(this.ShowInfoDialog);
        // 
        // clearButton
        // 
        this.clearButton.Location = new System.Drawing.Point(376, 5);
        this.clearButton.Name = "clearButton";
        this.clearButton.Size = new System.Drawing.Size(120, 26);
        this.clearButton.TabIndex = 3;
        this.clearButton.Text = "Input sheets...";
        this.clearButton.Click += new System.EventHandler(this.ShowCustomDialog);
        // 
        // closeButton
        // 
        this.closeButton.Location = new System.Drawing.Point(500, 5);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new System.Drawing.Size(120, 26);
        this.closeButton.TabIndex = 4;
        this.closeButton.Text = "Launch...";
        this.closeButton.Click += new System.EventHandler(this.ShowEditionDialog);
        // 
        // leftPanel
        // 
        this.leftPanel.Controls.Add(this.NavigationTree);
        this.leftPanel.Controls.Add(this.resultsPanel);
        this.leftPanel.Controls.Add(this.FilterPanel);
        this.leftPanel.Controls.Add(this.filterPanel);
        this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.leftPanel.Location = new System.Drawing.Point(0, 36);
        this.leftPanel.Name = "leftPanel";
        this.leftPanel.Size = new System.Drawing.Size(300, 688);
        this.leftPanel.TabIndex = 2;
        // 
        // filterPanel
        // 
        this.filterPanel.Controls.Add(this.backButton);
        this.filterPanel.Controls.Add(this.forwardButton);
        this.filterPanel.Controls.Add(this.filePathBox);
        this.filterPanel.Controls.Add(this.browseButton);
        this.filterPanel.Controls.Add(this.editButton);
        this.filterPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.filterPanel.Location = new System.Drawing.Point(0, 0);
        this.filterPanel.Name = "filterPanel";
        this.filterPanel.Size = new System.Drawing.Size(300, 30);
        this.filterPanel.TabIndex = 0;
        // 
        // backButton
        // 
        this.backButton.Enabled = false;
        this.backButton.Location = new System.Drawing.Point(2, 3);
        this.backButton.Name = "backButton";
        this.backButton.Size = new System.Drawing.Size(26, 24);
        this.backButton.TabIndex = 0;
        this.backButton.Tag = "Back";
        this.backButton.Text = "<";
        this.backButton.Click += new System.EventHandler(this.GoBackOrForward);
        // 
        // forwardButton
        // 
        this.forwardButton.Enabled = false;
        this.forwardButton.Location = new System.Drawing.Point(30, 3);
        this.forwardButton.Name = "forwardButton";
        this.forwardButton.Size = new System.Drawing.Size(26, 24);
        this.forwardButton.TabIndex = 1;
        this.forwardButton.Tag = "Forward";
        this.forwardButton.Text = ">";
        this.forwardButton.Click += new System.EventHandler(this.GoBackOrForward);
        // 
        // filePathBox
        // 
        this.filePathBox.Location = new System.Drawing.Point(60, 5);
        this.filePathBox.Name = "filePathBox";
        this.filePathBox.Size = new System.Drawing.Size(144, 20);
        this.filePathBox.TabIndex = 2;
        this.filePathBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchKeyDown);
        this.filePathBox.TextChanging += new Telerik.WinControls.TextChangingEventHandler(this.OnSearchTextChanging);
        // 
        // browseButton
        // 
        this.browseButton.Location = new System.Drawing.Point(208, 3);
        this.browseButton.Name = "browseButton";
        this.browseButton.Size = new System.Drawing.Size(60, 24);
        this.browseButton.TabIndex = 3;
        this.browseButton.Text = "&Search";
        this.browseButton.Click += new System.EventHandler(this.RunSearch);
        // 
        // editButton
        // 
        this.editButton.Location = new System.Drawing.Point(270, 3);
        this.editButton.Name = "editButton";
        this.editButton.Size = new System.Drawing.Size(26, 24);
        this.editButton.TabIndex = 4;
        this.editButton.Text = "...";
        this.editButton.Click += new System.EventHandler(this.ToggleSidePanel);
        // 
        // FilterPanel
        // 
        this.FilterPanel.Controls.Add(this.exactMatch);
        this.FilterPanel.Controls.Add(this.includeSubItems);
        this.FilterPanel.Controls.Add(this.includeSubtotalsBox);
        this.FilterPanel.Controls.Add(this.sameParentOnly);
        this.FilterPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.FilterPanel.Location = new System.Drawing.Point(0, 30);
        this.FilterPanel.Name = "FilterPanel";
        this.FilterPanel.Size = new System.Drawing.Size(300, 96);
        this.FilterPanel.TabIndex = 1;
        this.FilterPanel.Visible = false;
        this.FilterPanel.Leave += new System.EventHandler(this.HideFilterPanel);
        // 
        // exactMatch
        // 
        this.exactMatch.AutoSize = true;
        this.exactMatch.Location = new System.Drawing.Point(8, 6);
        this.exactMatch.Name = "exactMatch";
        this.exactMatch.TabIndex = 0;
        this.exactMatch.Text = "Exact match";
        this.exactMatch.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.OnStateChanged);
        // 
        // includeSubItems
        // 
        this.includeSubItems.AutoSize = true;
        this.includeSubItems.Location = new System.Drawing.Point(8, 28);
        this.includeSubItems.Name = "includeSubItems";
        this.includeSubItems.TabIndex = 1;
        this.includeSubItems.Text = "Include sub items";
        this.includeSubItems.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.OnStateChanged);
        // 
        // includeSubtotalsBox
        // 
        this.includeSubtotalsBox.AutoSize = true;
        this.includeSubtotalsBox.Location = new System.Drawing.Point(8, 50);
        this.includeSubtotalsBox.Name = "includeSubtotalsBox";
        this.includeSubtotalsBox.TabIndex = 2;
        this.includeSubtotalsBox.Text = "Include subtotals";
        this.includeSubtotalsBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.OnStateChanged);
        // 
        // sameParentOnly
        // 
        this.sameParentOnly.AutoSize = true;
        this.sameParentOnly.Location = new System.Drawing.Point(8, 72);
        this.sameParentOnly.Name = "sameParentOnly";
        this.sameParentOnly.TabIndex = 3;
        this.sameParentOnly.Text = "Current section only";
        this.sameParentOnly.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.OnStateChanged);
        // 
        // resultsPanel
        // 
        this.resultsPanel.Controls.Add(this.periodList);
        this.resultsPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.resultsPanel.Enabled = false;
        this.resultsPanel.Location = new System.Drawing.Point(0, 126);
        this.resultsPanel.Name = "resultsPanel";
        this.resultsPanel.Size = new System.Drawing.Size(300, 24);
        this.resultsPanel.TabIndex = 2;
        // 
        // periodList
        // 
        this.periodList.Dock = System.Windows.Forms.DockStyle.Fill;
        this.periodList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.periodList.Location = new System.Drawing.Point(0, 0);
        this.periodList.Name = "periodList";
        this.periodList.Size = new System.Drawing.Size(300, 24);
        this.periodList.TabIndex = 0;
        this.periodList.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.ShowItemTooltip);
        // 
        // NavigationTree
        // 
        this.NavigationTree.AllowDrop = true;
        this.NavigationTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.NavigationTree.ImageList = this.TreeImages;
        this.NavigationTree.Location = new System.Drawing.Point(0, 150);
        this.NavigationTree.Name = "NavigationTree";
        this.NavigationTree.RadContextMenu = this.GridContextMenu;
        this.NavigationTree.Size = new System.Drawing.Size(300, 538);
        this.NavigationTree.TabIndex = 3;
        this.NavigationTree.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.OnConceptTreeSelected);
        this.NavigationTree.NodeMouseDown += new Telerik.WinControls.UI.RadTreeViewMouseEventHandler(this.OnConceptTreeMouseDown);
        this.NavigationTree.NodeFormatting += new Telerik.WinControls.UI.TreeNodeFormattingEventHandler(this.FormatTreeNode);
        this.NavigationTree.ContextMenuOpening += new Telerik.WinControls.UI.TreeViewContextMenuOpeningEventHandler(this.OnTreeContextMenuOpening);
        this.NavigationTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnTreeDragEnter);
        this.NavigationTree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
        this.NavigationTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnTreeDragDenied);
        // 
        // GridContextMenu
        // 
        this.GridContextMenu.ImageList = this.IconList;
        this.GridContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
        this.OpenItem,
        this.TreeItem,
        this.DeleteItem,
        this.MarkSelectionItem,
        this.ToggleItem});
        this.GridContextMenu.DropDown.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.OnContextMenuClosing);
        // 
        // OpenItem
        // 
        this.OpenItem.Name = "OpenItem";
        this.OpenItem.Text = "Open";
        this.OpenItem.Click += new System.EventHandler(this.OpenEditor);
        // 
        // TreeItem
        // 
        this.TreeItem.Items.AddRange(new Telerik.WinControls.RadItem[] {
        oneCopyItem,
        twoCopiesItem,
        fiveCopiesItem,
        tenCopiesItem});
        this.TreeItem.Name = "TreeItem";
        this.TreeItem.Text = "Add copies";
        // 
        // oneCopyItem
        // 
        oneCopyItem.Name = "oneCopyItem";
        oneCopyItem.Tag = "1";
        oneCopyItem.Text = "1";
        oneCopyItem.Click += new System.EventHandler(this.DuplicateSelected);
        // 
        // twoCopiesItem
        // 
        twoCopiesItem.Name = "twoCopiesItem";
        twoCopiesItem.Tag = "2";
        twoCopiesItem.Text = "2";
        twoCopiesItem.Click += new System.EventHandler(this.DuplicateSelected);
        // 
        // fiveCopiesItem
        // 
        fiveCopiesItem.Name = "fiveCopiesItem";
        fiveCopiesItem.Tag = "5";
        fiveCopiesItem.Text = "5";
        fiveCopiesItem.Click += new System.EventHandler(this.DuplicateSelected);
        // 
        // tenCopiesItem
        // 
        tenCopiesItem.Name = "tenCopiesItem";
        tenCopiesItem.Tag = "10";
        tenCopiesItem.Text = "10";
        tenCopiesItem.Click += new System.EventHandler(this.DuplicateSelected);
        // 
        // DeleteItem
        // 
        this.DeleteItem.Name = "DeleteItem";
        this.DeleteItem.Text = "Delete copy";
        this.DeleteItem.Click += new System.EventHandler(this.DeleteSelected);
        // 
        // MarkSelectionItem
        // 
        this.MarkSelectionItem.Name = "MarkSelectionItem";
        this.MarkSelectionItem.Tag = StringResolver.ResolveString(-1195684251);
        this.MarkSelectionItem.Text = "Show occurrences";
        // 
        // ToggleItem
        // 
        this.ToggleItem.Name = "ToggleItem";
        this.ToggleItem.Tag = StringResolver.ResolveString(-1195684300);
        this.ToggleItem.Text = "Show calculation";
        // 
        // TreeImages
        // 
        this.TreeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.TreeImages.ImageSize = new System.Drawing.Size(16, 16);
        this.TreeImages.TransparentColor = System.Drawing.Color.Transparent;
        for (int i = 0; i < 13; i++)
        {
            this.TreeImages.Images.Add(new System.Drawing.Bitmap(16, 16));
        }
        // 
        // IconList
        // 
        this.IconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.IconList.ImageSize = new System.Drawing.Size(16, 16);
        this.IconList.TransparentColor = System.Drawing.Color.Transparent;
        for (int i = 0; i < 9; i++)
        {
            this.IconList.Images.Add(new System.Drawing.Bitmap(16, 16));
        }
        // 
        // dockHost
        // 
        this.dockHost.Controls.Add(this.documentContainer);
        this.dockHost.Controls.Add(this.toolTabs);
        this.dockHost.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dockHost.Location = new System.Drawing.Point(300, 36);
        this.dockHost.Name = "dockHost";
        this.dockHost.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.dockHost.Size = new System.Drawing.Size(664, 688);
        this.dockHost.TabIndex = 4;
        // 
        // documentContainer
        // 
        this.documentContainer.Controls.Add(this.documentTabs);
        this.documentContainer.Name = "documentContainer";
        // 
        // documentTabs
        // 
        this.documentTabs.Controls.Add(this.ReportDocument);
        this.documentTabs.Controls.Add(this.secondaryDocument);
        this.documentTabs.Name = "documentTabs";
        // 
        // ReportDocument
        // 
        this.ReportDocument.Controls.Add(this.GridPanel);
        this.ReportDocument.Name = "ReportDocument";
        this.ReportDocument.Text = "Data entry";
        // 
        // GridPanel
        // 
        this.GridPanel.Controls.Add(this.MainGrid);
        this.GridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.GridPanel.Location = new System.Drawing.Point(0, 0);
        this.GridPanel.Name = "GridPanel";
        this.GridPanel.Size = new System.Drawing.Size(643, 584);
        this.GridPanel.TabIndex = 0;
        // 
        // MainGrid
        // 
        this.MainGrid.AllowDrop = true;
        this.MainGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
        this.MainGrid.Cursor = System.Windows.Forms.Cursors.Default;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.Font = new System.Drawing.Font("Segoe UI", 8.25F);
        this.MainGrid.ForeColor = System.Drawing.Color.Black;
        this.MainGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.MainGrid.Location = new System.Drawing.Point(0, 0);
        // 
        // 
        // 
        this.MainGrid.MasterTemplate.AllowAddNewRow = false;
        this.MainGrid.MasterTemplate.AllowDragToGroup = false;
        this.MainGrid.MasterTemplate.AllowColumnReorder = false;
        this.MainGrid.MasterTemplate.EnableFiltering = true;
        this.MainGrid.MasterTemplate.Templates.AddRange(new Telerik.WinControls.UI.GridViewTemplate[] {
        this.ChildTemplate});
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.MainGrid.RootElement.ForeColor = System.Drawing.Color.Black;
        this.MainGrid.ShowGroupPanel = false;
        this.MainGrid.Size = new System.Drawing.Size(643, 584);
        this.MainGrid.TabIndex = 0;
        this.MainGrid.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.OnCellEditing);
        this.MainGrid.CellEndEdit += new Telerik.WinControls.UI.GridViewCellEventHandler(this.HandleCellEdited);
        this.MainGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.FormatCell2);
        this.MainGrid.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(this.OnEditorRequired);
        this.MainGrid.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.ApplyRowColors);
        this.MainGrid.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.OnNameCellClick);
        this.MainGrid.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.FormatCell);
        this.MainGrid.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.OnContextMenuOpening);
        this.MainGrid.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.OnToolTipNeeded);
        this.MainGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnGridDragEnter);
        this.MainGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnGridDragDenied);
        // 
        // secondaryDocument
        // 
        this.secondaryDocument.Controls.Add(this.spreadSheet);
        this.secondaryDocument.Controls.Add(this.detailPanel);
        this.secondaryDocument.Name = "secondaryDocument";
        this.secondaryDocument.Text = "Workbook";
        // 
        // detailPanel
        // 
        this.detailPanel.Controls.Add(this.runButton);
        this.detailPanel.Controls.Add(this.nameBox);
        this.detailPanel.Controls.Add(this.applyButton);
        this.detailPanel.Controls.Add(this.groupToggle);
        this.detailPanel.Controls.Add(this.headerToggle);
        this.detailPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.detailPanel.Location = new System.Drawing.Point(0, 0);
        this.detailPanel.Name = "detailPanel";
        this.detailPanel.Size = new System.Drawing.Size(643, 32);
        this.detailPanel.TabIndex = 0;
        // 
        // runButton
        // 
        this.runButton.Location = new System.Drawing.Point(4, 4);
        this.runButton.Name = "runButton";
        this.runButton.Size = new System.Drawing.Size(100, 24);
        this.runButton.TabIndex = 0;
        this.runButton.Text = "Open workbook";
        this.runButton.Click += new System.EventHandler(this.OpenSpreadsheet);
        this.runButton.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.ConfigureScreenTip);
        // 
        // nameBox
        // 
        this.nameBox.Location = new System.Drawing.Point(108, 6);
        this.nameBox.Name = "nameBox";
        this.nameBox.ReadOnly = true;
        this.nameBox.Size = new System.Drawing.Size(220, 20);
        this.nameBox.TabIndex = 1;
        // 
        // applyButton
        // 
        this.applyButton.Location = new System.Drawing.Point(332, 4);
        this.applyButton.Name = "applyButton";
        this.applyButton.Size = new System.Drawing.Size(100, 24);
        this.applyButton.TabIndex = 2;
        this.applyButton.Text = "Save workbook";
        this.applyButton.Click += new System.EventHandler((object sender, EventArgs e) => this.ExportToExcel());
        // 
        // groupToggle
        // 
        this.groupToggle.Location = new System.Drawing.Point(436, 4);
        this.groupToggle.Name = "groupToggle";
        this.groupToggle.Size = new System.Drawing.Size(110, 24);
        this.groupToggle.TabIndex = 3;
        this.groupToggle.Text = "Period from list";
        this.groupToggle.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
        this.groupToggle.ToggleStateChanging += new Telerik.WinControls.UI.StateChangingEventHandler(this.GuardGroupToggle);
        this.groupToggle.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.SyncGroupToggleOff);
        this.groupToggle.Click += new System.EventHandler(this.ResetAndEnableTree);
        // 
        // headerToggle
        // 
        this.headerToggle.Location = new System.Drawing.Point(550, 4);
        this.headerToggle.Name = "headerToggle";
        this.headerToggle.Size = new System.Drawing.Size(120, 24);
        this.headerToggle.TabIndex = 4;
        this.headerToggle.Text = "Period from headers";
        this.headerToggle.ToggleStateChanging += new Telerik.WinControls.UI.StateChangingEventHandler(this.GuardHeaderToggle);
        this.headerToggle.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.SyncHeaderToggleOff);
        this.headerToggle.Click += new System.EventHandler(this.DisableTree);
        // 
        // spreadSheet
        // 
        this.spreadSheet.AllowDrop = true;
        this.spreadSheet.ContextMenuStrip = this.gridContextMenu;
        this.spreadSheet.Dock = System.Windows.Forms.DockStyle.Fill;
        this.spreadSheet.Location = new System.Drawing.Point(0, 32);
        this.spreadSheet.Name = "spreadSheet";
        this.spreadSheet.Sheets.Add(this.activeSheet);
        this.spreadSheet.Size = new System.Drawing.Size(643, 552);
        this.spreadSheet.TabIndex = 1;
        this.spreadSheet.CellClick += new System.EventHandler<FarPoint.Win.Spread.CellClickEventArgs>(this.ShowHeaderMenu);
        this.spreadSheet.EnterCell += new System.EventHandler<FarPoint.Win.Spread.EnterCellEventArgs>(this.OnSpreadEnterCell);
        this.spreadSheet.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnSpreadDragEnter);
        this.spreadSheet.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
        this.spreadSheet.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnSpreadDragDrop);
        // 
        // gridContextMenu
        // 
        this.gridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.addFactMenuItem,
        this.clearMenuItem,
        this.fileMenuItem});
        this.gridContextMenu.Name = "gridContextMenu";
        this.gridContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnCellContextMenuOpening);
        this.gridContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnSpreadMenuItemClicked);
        // 
        // addFactMenuItem
        // 
        this.addFactMenuItem.Name = StringResolver.ResolveString(-1195688791);
        this.addFactMenuItem.Text = "Mark as text block";
        // 
        // clearMenuItem
        // 
        this.clearMenuItem.Name = StringResolver.ResolveString(-1195688759);
        this.clearMenuItem.Text = "Clear mapping";
        // 
        // fileMenuItem
        // 
        this.fileMenuItem.Name = StringResolver.ResolveString(-1195688770);
        this.fileMenuItem.Text = "Clear text block";
        // 
        // toolTabs
        // 
        this.toolTabs.Controls.Add(this.previewWindow);
        this.toolTabs.Name = "toolTabs";
        // 
        // previewWindow
        // 
        this.previewWindow.Controls.Add(this.legendPanel);
        this.previewWindow.Name = "previewWindow";
        this.previewWindow.Text = "Results";
        // 
        // legendPanel
        // 
        this.legendPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.legendPanel.Location = new System.Drawing.Point(0, 0);
        this.legendPanel.Name = "legendPanel";
        this.legendPanel.Size = new System.Drawing.Size(643, 180);
        this.legendPanel.TabIndex = 0;
        this.legendPanel.Resize += new System.EventHandler(this.ResizePreviewHost);
        // 
        // rightPanel
        // 
        this.rightPanel.Controls.Add(this.rightSplitter);
        this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.rightPanel.Location = new System.Drawing.Point(964, 36);
        this.rightPanel.Name = "rightPanel";
        this.rightPanel.Size = new System.Drawing.Size(320, 688);
        this.rightPanel.TabIndex = 3;
        // 
        // rightSplitter
        // 
        this.rightSplitter.Controls.Add(this.rightTopPanel);
        this.rightSplitter.Controls.Add(this.DetailSplitPanel);
        this.rightSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rightSplitter.Name = "rightSplitter";
        this.rightSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.rightSplitter.Size = new System.Drawing.Size(320, 688);
        // 
        // rightTopPanel
        // 
        this.rightTopPanel.Controls.Add(this.PageView);
        this.rightTopPanel.Name = "rightTopPanel";
        // 
        // PageView
        // 
        this.PageView.Controls.Add(this.EmptyPage);
        this.PageView.Controls.Add(this.DetailPage);
        this.PageView.Controls.Add(this.SettingsPage);
        this.PageView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PageView.Name = "PageView";
        this.PageView.SelectedPage = this.EmptyPage;
        this.PageView.TabIndex = 0;
        // 
        // EmptyPage
        // 
        this.EmptyPage.Controls.Add(this.detailGrid);
        this.EmptyPage.Controls.Add(this.descriptionTextBox);
        this.EmptyPage.Name = "EmptyPage";
        this.EmptyPage.Text = "Element";
        // 
        // detailGrid
        // 
        this.detailGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.detailGrid.HelpVisible = false;
        this.detailGrid.Name = "detailGrid";
        this.detailGrid.TabIndex = 0;
        this.detailGrid.ToolbarVisible = false;
        // 
        // descriptionTextBox
        // 
        this.descriptionTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = "descriptionTextBox";
        this.descriptionTextBox.ReadOnly = true;
        this.descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.descriptionTextBox.Size = new System.Drawing.Size(320, 140);
        this.descriptionTextBox.TabIndex = 1;
        // 
        // DetailPage
        // 
        this.DetailPage.Controls.Add(this.PropertyEditor2);
        this.DetailPage.Controls.Add(this.addButton);
        this.DetailPage.Name = "DetailPage";
        this.DetailPage.Text = "Cell";
        // 
        // PropertyEditor2
        // 
        this.PropertyEditor2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PropertyEditor2.Name = "PropertyEditor2";
        this.PropertyEditor2.TabIndex = 1;
        this.PropertyEditor2.ToolbarVisible = false;
        this.PropertyEditor2.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.ShowListForSelectedItem);
        this.PropertyEditor2.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyValueChanged);
        // 
        // addButton
        // 
        this.addButton.Dock = System.Windows.Forms.DockStyle.Top;
        this.addButton.Name = "addButton";
        this.addButton.Size = new System.Drawing.Size(320, 24);
        this.addButton.TabIndex = 0;
        this.addButton.Text = "Footnotes...";
        this.addButton.Click += new System.EventHandler(this.OpenFilterDialog);
        // 
        // SettingsPage
        // 
        this.SettingsPage.Controls.Add(this.dataGrid);
        this.SettingsPage.Name = "SettingsPage";
        this.SettingsPage.Text = "Content";
        // 
        // dataGrid
        // 
        this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        gridViewTextBoxColumn1.FieldName = StringResolver.ResolveString(-1195686680);
        gridViewTextBoxColumn1.HeaderText = "Element";
        gridViewTextBoxColumn1.Name = "Element";
        gridViewTextBoxColumn1.Width = 120;
        gridViewTextBoxColumn2.FieldName = StringResolver.ResolveString(-1195686750);
        gridViewTextBoxColumn2.HeaderText = "Text";
        gridViewTextBoxColumn2.Name = "Text";
        gridViewTextBoxColumn2.Width = 200;
        this.dataGrid.MasterTemplate.AllowAddNewRow = false;
        this.dataGrid.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
        gridViewTextBoxColumn1,
        gridViewTextBoxColumn2});
        this.dataGrid.Name = "dataGrid";
        this.dataGrid.ShowGroupPanel = false;
        this.dataGrid.TabIndex = 0;
        // 
        // DetailSplitPanel
        // 
        this.DetailSplitPanel.Controls.Add(this.detailPages);
        this.DetailSplitPanel.Name = "DetailSplitPanel";
        // 
        // detailPages
        // 
        this.detailPages.Controls.Add(this.overviewPage);
        this.detailPages.Controls.Add(this.notesPage);
        this.detailPages.Controls.Add(this.historyPage);
        this.detailPages.Controls.Add(this.settingsPage);
        this.detailPages.Dock = System.Windows.Forms.DockStyle.Fill;
        this.detailPages.Name = "detailPages";
        this.detailPages.TabIndex = 0;
        // 
        // overviewPage
        // 
        this.overviewPage.Controls.Add(this.ContextTree);
        this.overviewPage.Name = "overviewPage";
        this.overviewPage.Text = "Period";
        // 
        // ContextTree
        // 
        this.ContextTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ContextTree.ImageList = this.TreeImages;
        this.ContextTree.Name = "ContextTree";
        this.ContextTree.TabIndex = 0;
        this.ContextTree.NodeMouseDown += new Telerik.WinControls.UI.RadTreeViewMouseEventHandler(this.OnLeafTreeMouseDown);
        // 
        // notesPage
        // 
        this.notesPage.Controls.Add(this.ElementTree);
        this.notesPage.Name = "notesPage";
        this.notesPage.Text = "Unit";
        // 
        // ElementTree
        // 
        this.ElementTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ElementTree.ImageList = this.TreeImages;
        this.ElementTree.Name = "ElementTree";
        this.ElementTree.TabIndex = 0;
        this.ElementTree.NodeMouseDown += new Telerik.WinControls.UI.RadTreeViewMouseEventHandler(this.OnLeafTreeMouseDown);
        // 
        // historyPage
        // 
        this.historyPage.Controls.Add(this.PeriodTree);
        this.historyPage.Name = "historyPage";
        this.historyPage.Text = "Decimals";
        // 
        // PeriodTree
        // 
        this.PeriodTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PeriodTree.ImageList = this.TreeImages;
        this.PeriodTree.Name = "PeriodTree";
        this.PeriodTree.TabIndex = 0;
        this.PeriodTree.NodeMouseDown += new Telerik.WinControls.UI.RadTreeViewMouseEventHandler(this.OnLeafTreeMouseDown);
        // 
        // settingsPage
        // 
        this.settingsPage.Controls.Add(this.UnitTree);
        this.settingsPage.Name = "settingsPage";
        this.settingsPage.Text = "Scale";
        // 
        // UnitTree
        // 
        this.UnitTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.UnitTree.ImageList = this.TreeImages;
        this.UnitTree.Name = "UnitTree";
        this.UnitTree.TabIndex = 0;
        this.UnitTree.NodeMouseDown += new Telerik.WinControls.UI.RadTreeViewMouseEventHandler(this.OnLeafTreeMouseDown);
        // 
        // CellContextMenu
        // 
        this.CellContextMenu.ImageList = this.IconList;
        this.CellContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
        this.PeriodComboItem,
        this.CodeComboItem,
        this.DetailItem,
        this.firstSeparator,
        this.ApplyItem,
        this.secondSeparator,
        this.MapToCellItem,
        this.EnableItem,
        this.ManualItem,
        this.CopyMappingItem});
        // 
        // PeriodComboItem
        // 
        this.PeriodComboItem.Name = "PeriodComboItem";
        this.PeriodComboItem.Text = "Unit";
        // 
        // CodeComboItem
        // 
        this.CodeComboItem.Name = "CodeComboItem";
        this.CodeComboItem.Text = "Decimals";
        // 
        // DetailItem
        // 
        this.DetailItem.Items.AddRange(new Telerik.WinControls.RadItem[] {
        this.SetPrecisionItem,
        this.SetScaleItem,
        this.SetUnitItem,
        this.SetPeriodItem,
        this.ClearFieldItem});
        this.DetailItem.Name = "DetailItem";
        this.DetailItem.Text = "Multiply by";
        // 
        // SetPrecisionItem
        // 
        this.SetPrecisionItem.Name = "SetPrecisionItem";
        this.SetPrecisionItem.Tag = "1000";
        this.SetPrecisionItem.Text = "Thousand";
        // 
        // SetScaleItem
        // 
        this.SetScaleItem.Name = "SetScaleItem";
        this.SetScaleItem.Tag = "100000";
        this.SetScaleItem.Text = "Lakh";
        // 
        // SetUnitItem
        // 
        this.SetUnitItem.Name = "SetUnitItem";
        this.SetUnitItem.Tag = "1000000";
        this.SetUnitItem.Text = "Million";
        // 
        // SetPeriodItem
        // 
        this.SetPeriodItem.Name = "SetPeriodItem";
        this.SetPeriodItem.Tag = "10000000";
        this.SetPeriodItem.Text = "Crore";
        // 
        // ClearFieldItem
        // 
        this.ClearFieldItem.Name = "ClearFieldItem";
        this.ClearFieldItem.Tag = "1000000000";
        this.ClearFieldItem.Text = "Billion";
        // 
        // firstSeparator
        // 
        this.firstSeparator.Name = "firstSeparator";
        // 
        // ApplyItem
        // 
        this.ApplyItem.Name = "ApplyItem";
        this.ApplyItem.Tag = StringResolver.ResolveString(-1195685694);
        this.ApplyItem.Text = "Footnotes...";
        // 
        // secondSeparator
        // 
        this.secondSeparator.Name = "secondSeparator";
        // 
        // MapToCellItem
        // 
        this.MapToCellItem.Name = "MapToCellItem";
        this.MapToCellItem.Tag = StringResolver.ResolveString(-1195685515);
        this.MapToCellItem.Text = "Clear value";
        // 
        // EnableItem
        // 
        this.EnableItem.Name = "EnableItem";
        this.EnableItem.Tag = StringResolver.ResolveString(-1195685561);
        this.EnableItem.Text = "Do not report";
        // 
        // ManualItem
        // 
        this.ManualItem.Name = "ManualItem";
        this.ManualItem.Tag = StringResolver.ResolveString(-1195685611);
        this.ManualItem.Text = "Report as nil";
        // 
        // CopyMappingItem
        // 
        this.CopyMappingItem.Name = "CopyMappingItem";
        this.CopyMappingItem.Tag = StringResolver.ResolveString(-1195695207);
        this.CopyMappingItem.Text = "Dimensions...";
        // 
        // legacyContextMenu
        // 
        this.legacyContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        cancelContextItem});
        this.legacyContextMenu.Name = "legacyContextMenu";
        this.legacyContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnValueMenuItemClicked);
        // 
        // cancelContextItem
        // 
        cancelContextItem.Name = "cancelContextItem";
        cancelContextItem.Tag = StringResolver.ResolveString(-1195672026);
        cancelContextItem.Text = "Cancel";
        // 
        // trayMenu
        // 
        this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.trayOpenItem,
        this.trayExitItem,
        this.trayHelpItem});
        this.trayMenu.Name = "trayMenu";
        this.trayMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnMemberMenuItemClicked);
        // 
        // trayOpenItem
        // 
        this.trayOpenItem.Name = "trayOpenItem";
        this.trayOpenItem.Tag = StringResolver.ResolveString(-1195688801);
        this.trayOpenItem.Text = "Replace the mapping of the cell";
        // 
        // trayExitItem
        // 
        this.trayExitItem.Name = "trayExitItem";
        this.trayExitItem.Tag = StringResolver.ResolveString(-1195685515);
        this.trayExitItem.Text = "Add the value without mapping the cell";
        // 
        // trayHelpItem
        // 
        this.trayHelpItem.Name = "trayHelpItem";
        this.trayHelpItem.Text = "Cancel";
        // 
        // dragLabel
        // 
        this.dragLabel.BackColor = System.Drawing.Color.LightYellow;
        this.dragLabel.Location = new System.Drawing.Point(400, 300);
        this.dragLabel.Name = "dragLabel";
        this.dragLabel.TabIndex = 5;
        this.dragLabel.Visible = false;
        // 
        // dragStartTimer
        // 
        this.dragStartTimer.Interval = 150;
        this.dragStartTimer.Tick += new System.EventHandler(this.BeginDrag);
        // 
        // autoSaveTimer
        // 
        this.autoSaveTimer.Interval = 100;
        this.autoSaveTimer.Tick += new System.EventHandler(this.OnDragTimerTick);
        // 
        // MainForm3
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1284, 760);
        this.Controls.Add(this.dragLabel);
        this.Controls.Add(this.dockHost);
        this.Controls.Add(this.rightPanel);
        this.Controls.Add(this.leftPanel);
        this.Controls.Add(this.StatusPanel);
        this.Controls.Add(this.topPanel);
        this.Name = "MainForm3";
        this.Text = "AlsaVel";
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Move += new System.EventHandler(this.OnFormLayout);
        ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
        this.topPanel.ResumeLayout(false);
        this.topPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.StatusPanel)).EndInit();
        this.StatusPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.leftPanel)).EndInit();
        this.leftPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dockHost)).EndInit();
        this.dockHost.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ChildTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rightPanel)).EndInit();
        this.rightPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
        this.ReportDocument.Show();
        this.previewWindow.Hide();
        this.dockHost.DockWindowClosed += new Telerik.WinControls.UI.Docking.DockWindowEventHandler(this.OnPreviewDockClosing);
        this.dockHost.SelectedTabChanged += new Telerik.WinControls.UI.Docking.SelectedTabChangedEventHandler(this.OnPreviewTabChanged);
    }

    #endregion
}
