using FarPoint.Win.Spread;
using AlsaVel;
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

public sealed partial class MainForm3 : Telerik.WinControls.UI.RadForm
{
	public new TaxonomyLoader Owner;
	private MainForm3.DragMode Navigator;

	// What is dragged onto the workbook: a concept of the tree, or a context, unit, decimals or scale of the side trees.
	public enum DragMode
	{
		Element,
		Context,
		Unit,
		Precision,
		Scale
	}

	public bool IsLocked;
	public bool IsDirty;
	public bool IsDirty2;
	public ReportFactory.ConsolidationLevel CascadeSetting;
	public string CompanyCode;
	public string CurrentUser;
	public string OutputPath;
	public string DefaultCode;
	public string CurrentKey;
	public string CurrentCode;
	public string Taxonomy;
	public string LastEditedValue;
	public string Author;
	public string Description;
	public int DefaultLength;
	private string cachedPath;
	private string cachedName;
	private IDataGateway database;
	public System.Data.DataTable CompanyInfo;
	public System.Data.DataTable MasterTable;
	private System.Data.DataTable LookupTable;
	public System.Data.DataTable ChildTable;
	public System.Data.DataTable CodeList;
	public System.Data.DataTable StatusList;
	public System.Data.DataTable DetailTable;
	public System.Data.DataTable DropDownTable;
	public System.Data.DataTable Dimensions;
	public System.Data.DataTable DetailTable2;
	public System.Data.DataTable ExtraLabels;
	public System.Data.DataTable DataSource;
	public System.Data.DataTable ColumnMap;
	public System.Data.DataTable BaseTable;
	public System.Data.DataTable Presentations;
	public System.Data.DataTable Definitions;
	private System.Data.DataTable ColumnLayout;
	private System.Data.DataTable referenceTable;
	private System.Data.DataSet WorkingDataSet;
	private System.Collections.Generic.Dictionary<string, string> keyPairs;
	public System.Collections.Generic.Dictionary<string, string> Aliases;
	public System.Collections.Generic.Dictionary<string, string> ParentLookup;
	private System.Collections.Generic.Dictionary<string, string> NodeNames;
	private System.Collections.Generic.Dictionary<string, Telerik.WinControls.UI.RadTreeNode> NodeLookup;
	private System.Collections.Generic.Dictionary<string, Telerik.WinControls.UI.RadTreeNode> PlacedNodes;
	public System.Collections.Generic.Dictionary<string, string[]> ChildCodes;
	private System.Collections.Generic.List<AlsaVel.IPropertyListItem> ContextItems;
	private System.Collections.Generic.List<AlsaVel.IPropertyListItem> ElementItems;
	private System.Collections.Generic.List<AlsaVel.IPropertyListItem> PeriodItems;
	private System.Collections.Generic.List<AlsaVel.IPropertyListItem> UnitItems;
	public string SelectedFile;
	public bool IsModified;
	private int AddedNodeCount;
	private System.Collections.Generic.Dictionary<string, bool> SeenKeys;
	private System.Data.DataView ItemView;
	private System.Data.DataView DimensionView;
	private System.Data.DataView ItemsByParent;
	private System.Data.DataView ColumnView;
	private System.Data.DataView DetailsByCode;
	private System.Data.DataView DetailsByGroup;
	private System.Data.DataView DetailsByParent;
	private int NodeSequence;
	private System.Collections.Generic.Dictionary<string, string> TextPaths;
	private string CollectedKeys;
	private string sourceFile;
	private SpreadsheetForm PropertyEditor;
	private Telerik.WinControls.Data.FilterDescriptor activeFilter;
	private System.DateTime lastSaved;
	private HelpForm exporter;
	private string columnSuffix;
	private CellStyle cellFormatter;
	public Telerik.WinControls.UI.RadTreeNode CurrentNode;
	private System.Collections.Generic.List<Telerik.WinControls.UI.RadTreeNode> expandedNodes;
	private int currentDepth;
	private AlsaVel.FieldInfo SelectedField;
	private Telerik.WinControls.UI.GridDataCellElement ContextCell;
	private System.Data.DataRow ContextRow;
	private object EditorDataSource;
	private System.Collections.Generic.Dictionary<string, string> PendingChanges;
	private object OriginalValue;
	private bool isBusy;
	private int pageIndex;
	private int currentResultIndex;
	private string addedKeys;
	private string ValidationMessage;
	private bool isSaving;
	private float[] columnWidths;
	private FarPoint.Win.Spread.Cell selectedCell;
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>> sheetTags;
	private System.ComponentModel.IContainer components;
	private Telerik.WinControls.UI.Docking.RadDock dockHost;
	private Telerik.WinControls.UI.Docking.DocumentWindow ReportDocument;
	private Telerik.WinControls.UI.Docking.ToolTabStrip toolTabs;
	private Telerik.WinControls.UI.Docking.ToolWindow toolWindow;
	private Telerik.WinControls.UI.Docking.DocumentContainer documentContainer;
	private Telerik.WinControls.UI.Docking.DocumentTabStrip documentTabs;
	private FarPoint.Win.Spread.FpSpread spreadSheet;
	private FarPoint.Win.Spread.SheetView activeSheet;
	private System.Windows.Forms.ContextMenuStrip gridContextMenu;
	private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
	private Telerik.WinControls.UI.RadContextMenu GridContextMenu;
	private Telerik.WinControls.UI.RadMenuItem OpenItem;
	private Telerik.WinControls.UI.RadSplitContainer mainSplitter;
	private Telerik.WinControls.UI.SplitPanel leftPanel;
	private Telerik.WinControls.UI.SplitPanel rightPanel;
	private Telerik.WinControls.UI.RadPanel topPanel;
	private Telerik.WinControls.UI.RadPageView PageView;
	private Telerik.WinControls.UI.RadPageViewPage EmptyPage;
	private Telerik.WinControls.UI.RadPageViewPage DetailPage;
	private Telerik.WinControls.UI.RadPageViewPage settingsPage;
	private System.Windows.Forms.PropertyGrid PropertyEditor2;
	private Telerik.WinControls.UI.RadTextBox descriptionTextBox;
	private System.Windows.Forms.PropertyGrid detailGrid;
	private Telerik.WinControls.UI.RadTreeView NavigationTree;
	private Telerik.WinControls.UI.SplitPanel DetailSplitPanel;
	private Telerik.WinControls.UI.RadTreeView PeriodTree;
	private Telerik.WinControls.UI.RadTreeView ElementTree;
	private Telerik.WinControls.UI.RadTreeView ContextTree;
	private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
	private Telerik.WinControls.UI.Docking.DocumentWindow secondaryDocument;
	private Telerik.WinControls.UI.GridViewTemplate ChildTemplate;
	private Telerik.WinControls.UI.RadMenuItem DeleteItem;
	private Telerik.WinControls.UI.RadGridView itemGrid;
	private Telerik.WinControls.UI.RadPanel bottomPanel;
	private Telerik.WinControls.UI.RadButton browseButton;
	private Telerik.WinControls.UI.RadTextBox filePathBox;
	private Telerik.WinControls.UI.RadGridView dataGrid;
	private System.Windows.Forms.ToolStripMenuItem addFactMenuItem;
	private System.Windows.Forms.OpenFileDialog openDialog;
	private Telerik.WinControls.UI.RadPanel filterPanel;
	private Telerik.WinControls.UI.RadPanel statusPanel;
	private Telerik.WinControls.UI.RadTextBox nameBox;
	private Telerik.WinControls.UI.RadButton okButton;
	private Telerik.WinControls.UI.RadButton cancelButton;
	private System.Windows.Forms.ImageList iconList;
	private Telerik.WinControls.UI.RadSplitButton exportSplitButton;
	private Telerik.WinControls.UI.RadMenuItem primaryMenuItem;
	private Telerik.WinControls.UI.RadMenuItem secondaryMenuItem;
	private Telerik.WinControls.UI.RadSplitButton printSplitButton;
	private Telerik.WinControls.UI.RadMenuItem copyMenuItem;
	private Telerik.WinControls.UI.RadMenuItem pasteMenuItem;
	private Telerik.WinControls.UI.RadPageView detailPages;
	private Telerik.WinControls.UI.RadPageViewPage overviewPage;
	private Telerik.WinControls.UI.RadPageViewPage notesPage;
	private Telerik.WinControls.UI.RadPageViewPage SettingsPage;
	private Telerik.WinControls.UI.RadMenuItem viewMenuItem;
	private Telerik.WinControls.UI.RadMenuItem refreshMenuItem;
	private Telerik.WinControls.UI.RadButton refreshButton;
	private Telerik.WinControls.UI.RadPanel GridPanel;
	private Telerik.WinControls.UI.RadMenuItem openMenuItem;
	private Telerik.WinControls.UI.RadMenuItem closeMenuItem;
	private Telerik.WinControls.UI.RadMenuItem undoMenuItem;
	private Telerik.WinControls.UI.RadMenuItem redoMenuItem;
	private Telerik.WinControls.UI.RadMenuItem deleteMenuItem;
	private Telerik.WinControls.UI.RadButton runButton;
	private System.Windows.Forms.Timer autoSaveTimer;
	private Telerik.WinControls.RoundRectShape roundShape;
	private System.Windows.Forms.Timer dragStartTimer;
	private Telerik.WinControls.UI.RadSplitContainer rightSplitter;
	private Telerik.WinControls.UI.SplitPanel rightTopPanel;
	private Telerik.WinControls.UI.SplitPanel rightBottomPanel;
	private System.Windows.Forms.ImageList TreeImages;
	private Telerik.WinControls.UI.RadPanel resultsPanel;
	private Telerik.WinControls.UI.RadDropDownList periodList;
	private Telerik.WinControls.UI.Docking.ToolWindow previewWindow;
	private Telerik.WinControls.UI.Docking.ToolTabStrip propertyTabs;
	private Telerik.WinControls.UI.RadSplitContainer innerSplitter;
	private System.Windows.Forms.FlowLayoutPanel legendPanel;
	private System.Windows.Forms.ContextMenuStrip legacyContextMenu;
	private Telerik.WinControls.UI.RadContextMenu CellContextMenu;
	private Telerik.WinControls.UI.RadMenuComboItem PeriodComboItem;
	private Telerik.WinControls.UI.RadMenuComboItem CodeComboItem;
	private Telerik.WinControls.UI.RadMenuSeparatorItem firstSeparator;
	private Telerik.WinControls.UI.RadMenuItem ApplyItem;
	private Telerik.WinControls.UI.RadMenuSeparatorItem secondSeparator;
	private Telerik.WinControls.UI.RadMenuItem MapToCellItem;
	private Telerik.WinControls.UI.RadMenuItem EnableItem;
	private Telerik.WinControls.UI.RadMenuItem ManualItem;
	private Telerik.WinControls.UI.RadContextMenu treeMenu;
	private Telerik.WinControls.UI.RadMenuItem MarkSelectionItem;
	private Telerik.WinControls.UI.RadMenuItem ToggleItem;
	private Telerik.WinControls.UI.RadButton clearButton;
	private Telerik.WinControls.UI.RadPanel FilterPanel;
	private Telerik.WinControls.UI.RadCheckBox includeSubtotalsBox;
	private Telerik.WinControls.UI.RadCheckBox exactMatch;
	private Telerik.WinControls.UI.RadCheckBox sameParentOnly;
	private Telerik.WinControls.UI.RadCheckBox includeSubItems;
	private Telerik.WinControls.UI.RadButton backButton;
	private Telerik.WinControls.UI.RadButton forwardButton;
	private Telerik.WinControls.UI.RadButton applyButton;
	private Telerik.WinControls.UI.RadTrackBar zoomTrackBar;
	private Telerik.WinControls.UI.RadLabel zoomLabel;
	private System.Windows.Forms.ContextMenuStrip trayMenu;
	private System.Windows.Forms.ToolStripMenuItem trayOpenItem;
	private System.Windows.Forms.ToolStripMenuItem trayExitItem;
	private System.Windows.Forms.ToolStripMenuItem trayHelpItem;
	private Telerik.WinControls.UI.RadButton helpButton;
	private Telerik.WinControls.UI.RadPanel StatusPanel;
	private Telerik.WinControls.UI.RadCheckBox autoExpandBox;
	private Telerik.WinControls.UI.RadPageViewPage historyPage;
	private Telerik.WinControls.UI.RadTreeView UnitTree;
	private Telerik.WinControls.UI.RadButton saveButton;
	private Telerik.WinControls.UI.RadButton exitButton;
	private Telerik.WinControls.UI.RadButton printButton;
	private Telerik.WinControls.UI.RadPanel detailPanel;
	private Telerik.WinControls.UI.RadLabel statusLabel;
	private Telerik.WinControls.UI.RadMenuItem DetailItem;
	private Telerik.WinControls.UI.RadMenuItem SetPrecisionItem;
	private Telerik.WinControls.UI.RadMenuItem SetScaleItem;
	private Telerik.WinControls.UI.RadMenuItem SetUnitItem;
	private Telerik.WinControls.UI.RadMenuItem SetPeriodItem;
	private Telerik.WinControls.UI.RadMenuItem ClearFieldItem;
	private Telerik.WinControls.UI.RadLabel infoLabel;
	private Telerik.WinControls.UI.RadButton resetButton;
	private Telerik.WinControls.UI.RadToggleButton headerToggle;
	private Telerik.WinControls.UI.RadToggleButton groupToggle;
	private Telerik.WinControls.UI.RadContextMenu gridMenu;
	private Telerik.WinControls.UI.RadButton addButton;
	private Telerik.WinControls.UI.RadMenuItem TreeItem;
	private Telerik.WinControls.UI.RadButton editButton;
	public System.Windows.Forms.ImageList IconList;
	private System.Windows.Forms.LinkLabel helpLink;
	private Telerik.WinControls.UI.RadButton closeButton;
	private Telerik.WinControls.UI.RadMenuItem CopyMappingItem;
	public Telerik.WinControls.UI.RadGridView MainGrid;
	public Telerik.WinControls.UI.RadDropDownList ScopeDropDown;
	private Telerik.WinControls.UI.RadLabel dragLabel;
	private Telerik.WinControls.UI.RadLabel entityLabel;
	private System.Windows.Forms.CheckBox confirmCheckBox;

	[DllImport("user32.dll", EntryPoint = "SetWindowText")]
	private static extern int SetWindowText(System.IntPtr hWnd, string text);

	private static string SqlText(string value)
	{
		return value == null ? null : value.Replace("'", "''");
	}

	public void LoadReportData()
	{
		var cmdXbrl = StringResolver.ResolveString(-1195697725) + SqlText(CompanyCode) + StringResolver.ResolveString(-1195696400);
		CompanyInfo = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195696389) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195696304);
		ChildTable = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195696333);

		DetailTable = database.QueryDataTable(cmdXbrl);
		DataRow _tempRow = DetailTable.NewRow();
		_tempRow[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696158);
		_tempRow[StringResolver.ResolveString(-1195671949)] = 100;
		DetailTable.Rows.InsertAt(_tempRow, 0);
		_tempRow = DetailTable.NewRow();
		_tempRow[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696163);
		_tempRow[StringResolver.ResolveString(-1195671949)] = 0;
		DetailTable.Rows.InsertAt(_tempRow, 1);
		_tempRow = DetailTable.NewRow();
		_tempRow[StringResolver.ResolveString(-1195696138)] = StringResolver.ResolveString(-1195696196);
		_tempRow[StringResolver.ResolveString(-1195671949)] = 2;
		DetailTable.Rows.InsertAt(_tempRow, 2);
		cmdXbrl = StringResolver.ResolveString(-1195696238);
		CodeList = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195697089);
		StatusList = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195696976) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195674986);
		MasterTable = database.QueryDataTable(cmdXbrl);
		if (MasterTable.Rows.Count > 0)
		{
			IsLocked = ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195696872)]);
			ValueConverter.ToDateTime(MasterTable.Rows[0][StringResolver.ResolveString(-1195696650)]);
			ValueConverter.ToDateTime(MasterTable.Rows[0][StringResolver.ResolveString(-1195696672)]);
			if (ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195674019)]) == false)
			{
				AppConfig.SetProfile(AppConfig.UserProfile.Standard);
			}
			else
			{
				if (ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195674019)]) == true)
				{
					AppConfig.SetProfile(AppConfig.UserProfile.Extended);
				}
			}
			if (MasterTable.Columns.Contains(StringResolver.ResolveString(-1195696688)) && (bool)ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195696688)]) == true)
			{
				AppConfig.SetSessionActive(true);
			}
		}
		cmdXbrl = StringResolver.ResolveString(-1195696698) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195674986);
		LookupTable = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195696743) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195674986);
		BaseTable = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195703746) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195703561);
		DetailTable2 = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195703746) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195703612);
		ExtraLabels = database.QueryDataTable(cmdXbrl);
		cmdXbrl = StringResolver.ResolveString(-1195703659);
		Dimensions = database.QueryDataTable(cmdXbrl);
		IDataGateway libraryGateway = DataAccessFactory.Create(true);
		var presentationsSql = StringResolver.ResolveString(-1195703451);
		if (AppConfig.IsSessionActive() == true)
		{
			presentationsSql = StringResolver.ResolveString(-1195703514);
		}
		Presentations = libraryGateway.QueryDataTable(presentationsSql);
		var definitionsSql = StringResolver.ResolveString(-1195703315);
		if (AppConfig.IsSessionActive() == true)
		{
			definitionsSql = StringResolver.ResolveString(-1195703377);
		}
		Definitions = libraryGateway.QueryDataTable(definitionsSql);

		if (MasterTable.Rows.Count > 0)
		{
			DefaultCode = ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195691665)]);
			DefaultLength = ValueConverter.ToInteger(MasterTable.Rows[0][StringResolver.ResolveString(-1195704255)]);
			OutputPath = ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195704258)]);
			if (OutputPath.Contains(StringResolver.ResolveString(-1195704299)) == false)
			{
				OutputPath = System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195682220) + OutputPath;
			}
			Author = ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195704292)]);
			Description = ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195704311)]);
			Taxonomy = ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195704070)]);
			LastEditedValue = ValueConverter.ToText(CompanyInfo.Rows[0][StringResolver.ResolveString(-1195704107)]);
			CascadeSetting = (ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195704097)]).ToLower() == StringResolver.ResolveString(-1195704118)) ? ReportFactory.ConsolidationLevel.Consolidated : ReportFactory.ConsolidationLevel.Standalone;
		}

		BuildTables();
	}

	public void BuildTables()
	{
		ChildTable.Columns.Add(StringResolver.ResolveString(-1195704153));
		ChildTable.Columns.Add(StringResolver.ResolveString(-1195704175));
		ChildTable.Columns.Add(StringResolver.ResolveString(-1195704189), typeof(int));
		ChildTable.Columns.Add(StringResolver.ResolveString(-1195703938), typeof(int));
		ChildTable.PrimaryKey = new DataColumn[] { ChildTable.Columns[StringResolver.ResolveString(-1195675901)] };
		CodeList.Columns.Add(StringResolver.ResolveString(-1195703979));
		CodeList.PrimaryKey = new DataColumn[] { CodeList.Columns[StringResolver.ResolveString(-1195673120)] };
		DropDownTable.Columns.Add(StringResolver.ResolveString(-1195703970));
		DropDownTable.Columns.Add(StringResolver.ResolveString(-1195703986), typeof(int));
		DropDownTable.PrimaryKey = new DataColumn[] { DropDownTable.Columns[StringResolver.ResolveString(-1195703986)] };
		DropDownTable.Rows.Add(StringResolver.ResolveString(-1195704007), 1);
		DropDownTable.Rows.Add(StringResolver.ResolveString(-1195684902), 1000);
		DropDownTable.Rows.Add(StringResolver.ResolveString(-1195704020), 100000);
		DropDownTable.Rows.Add(StringResolver.ResolveString(-1195684966), 1000000);
		DropDownTable.Rows.Add(StringResolver.ResolveString(-1195685784), 10000000);
		DropDownTable.Rows.Add(StringResolver.ResolveString(-1195685838), 1000000000);
		DetailTable.PrimaryKey = new DataColumn[] { DetailTable.Columns[StringResolver.ResolveString(-1195704048)] };
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195673792));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195704049));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195685980), typeof(int));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195703812), typeof(int));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195703840), typeof(int));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195703852), typeof(int));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195703868), typeof(decimal));
		ColumnLayout.Columns.Add(StringResolver.ResolveString(-1195703884), typeof(System.Drawing.Color));
		ColumnLayout.DefaultView.Sort = StringResolver.ResolveString(-1195703904);
		DataSource = new System.Data.DataTable(StringResolver.ResolveString(-1195674000));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195682983), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675298), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195703908), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195686680));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675164));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195685930));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195686015));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195703925));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702661));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675212), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675227), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702677));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195682996));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195674004));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702713));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195686861));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195686870));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675180), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675196), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702732));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702747), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195671954));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195673245));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702743));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195671901), typeof(double));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675221), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195675259), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702753), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195702782), typeof(int));
		DataSource.Columns.Add(StringResolver.ResolveString(-1195671928));
		for (int i = 0, loopToColumns = ChildTable.Rows.Count - 1; i <= loopToColumns; i++)
		{
			var periodRow = ChildTable.Rows[i];
			var periodId = ValueConverter.ToText(periodRow[StringResolver.ResolveString(-1195702555)]);
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702538) + periodId);
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702569) + periodId);
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702586) + periodId);
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702602) + periodId, typeof(bool));
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702620) + periodId, typeof(bool));
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702636) + periodId);
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702655) + periodId, typeof(int));
			DataSource.Columns.Add(StringResolver.ResolveString(-1195702646) + periodId, typeof(int));
		}

		DataSource.PrimaryKey = new DataColumn[] { 
			DataSource.Columns[StringResolver.ResolveString(-1195682983)]
		};
		for (int j = 0, loopTo = ChildTable.Rows.Count - 1; j <= loopTo; j++)
		{
			var periodRow = ChildTable.Rows[j];
			periodRow[StringResolver.ResolveString(-1195704153)] = ValueConverter.ToDateTime(periodRow[StringResolver.ResolveString(-1195684474)]).ToString(StringResolver.ResolveString(-1195675018)) + StringResolver.ResolveString(-1195702421) + ValueConverter.ToDateTime(periodRow[StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195675018));
			periodRow[StringResolver.ResolveString(-1195704175)] = ValueConverter.ToDateTime(periodRow[StringResolver.ResolveString(-1195684474)]).ToString(StringResolver.ResolveString(-1195702436)) + StringResolver.ResolveString(-1195678522) + ValueConverter.ToDateTime(periodRow[StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195702436));
		}
		for (int j = 0, loopTo1 = LookupTable.Rows.Count - 1; j <= loopTo1; j++)
		{
			var lookupRow = LookupTable.Rows[j];
			if (ValueConverter.IsBlank(lookupRow[StringResolver.ResolveString(-1195702677)]) == false && ValueConverter.IsBlank(lookupRow[StringResolver.ResolveString(-1195702661)]) == false && ValueConverter.ToText(lookupRow[StringResolver.ResolveString(-1195702661)]).EndsWith(StringResolver.ResolveString(-1195702462) + ValueConverter.ToText(lookupRow[StringResolver.ResolveString(-1195702677)])) == false)
			{
				NodeNames[ValueConverter.ToText(lookupRow[StringResolver.ResolveString(-1195702661)])] = ValueConverter.ToText(lookupRow[StringResolver.ResolveString(-1195703925)]) + StringResolver.ResolveString(-1195674818) + ValueConverter.ToText(lookupRow[StringResolver.ResolveString(-1195702677)]);
			}
		}
		if (MasterTable.Rows.Count <= 0)
		{
			var masterRow = MasterTable.NewRow();
			CurrentUser = Guid.NewGuid().ToString();
			masterRow[StringResolver.ResolveString(-1195702477)] = CurrentUser;
			masterRow[StringResolver.ResolveString(-1195702484)] = CompanyCode;
			masterRow[StringResolver.ResolveString(-1195702497)] = StringResolver.ResolveString(-1195702520) + DateTime.Now.ToString(StringResolver.ResolveString(-1195702278)) + StringResolver.ResolveString(-1195702308);
			masterRow[StringResolver.ResolveString(-1195702332)] = System.DBNull.Value;
			MasterTable.Rows.Add(masterRow);
		}
	}

	public void ImportSheetData()
	{
		FarPoint.Win.Spread.SheetView _tempSheet1 = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195702357));
		FarPoint.Win.Spread.SheetView _tempSheet2 = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195702388));
		int _tempRowCount = 0;

		if (_tempSheet1 != null)
		{
			_tempRowCount = _tempSheet1.GetLastNonEmptyRow(NonEmptyItemFlag.Data);
			for (int _tempRow = 0, loopTo = _tempRowCount; _tempRow <= loopTo; _tempRow++)
			{
				DataRow _tempRowX = LookupTable.NewRow();
				for (int _tempCol = 0, loopTo1 = LookupTable.Columns.Count - 1; _tempCol <= loopTo1; _tempCol++)
				{
					_tempRowX[_tempCol] = ValueConverter.ToText(_tempSheet1.Cells[_tempRow, _tempCol].Value);
				}
				LookupTable.Rows.Add(_tempRowX);
			}
		}

		if (_tempSheet2 != null)
		{
			_tempRowCount = _tempSheet2.GetLastNonEmptyRow(NonEmptyItemFlag.Data);
			for (int _tempRow = 0, loopTo2 = _tempRowCount; _tempRow <= loopTo2; _tempRow++)
			{
				DataRow _tempRowX = DetailTable2.NewRow();
				for (int _tempCol = 0, loopTo3 = DetailTable2.Columns.Count - 1; _tempCol <= loopTo3; _tempCol++)
				{
					_tempRowX[_tempCol] = ValueConverter.ToText(_tempSheet2.Cells[_tempRow, _tempCol].Value);
				}
				DetailTable2.Rows.Add(_tempRowX);
			}
		}
		ApplyCellHighlights();
	}

	public void ApplyCellHighlights()
	{
		for (int _tempRow = 0, loopTo = LookupTable.Rows.Count - 1; _tempRow <= loopTo; _tempRow++)
		{
			var _tempRowX = LookupTable.Rows[_tempRow];
			FarPoint.Win.Spread.SheetView _tempSheet = spreadSheet.Sheets.Find(GetSheetName(ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195703206)])));
			int _tempRowY = ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703244)]) - 1;
			int _tempColY = ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703234)]) - 1;
			if (_tempSheet != null & _tempRowY >= 0 & _tempColY >= 0)
			{
				FarPoint.Win.Spread.Cell _tempCell = _tempSheet.Cells[_tempRowY, _tempColY];
				var _tempHash = new Hashtable();
				if (_tempHash[StringResolver.ResolveString(-1195703251)] == null)
				{
					_tempHash[StringResolver.ResolveString(-1195703251)] = CellStyle.Capture(_tempCell);
				}
				_tempHash[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195686680)]);
				_tempHash[StringResolver.ResolveString(-1195703267)] = StringResolver.ResolveString(-1195685952);
				_tempHash[StringResolver.ResolveString(-1195688124)] = ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195686777)]);
				_tempHash[StringResolver.ResolveString(-1195683505)] = ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195683505)]);
				DataRow _tempFact = FindRow(DataSource, StringResolver.ResolveString(-1195702586) + _tempHash[StringResolver.ResolveString(-1195683505)] + StringResolver.ResolveString(-1195688575) + SqlText((string)_tempHash[StringResolver.ResolveString(-1195688124)]) + StringResolver.ResolveString(-1195674986));
				if (_tempFact != null)
				{
					_tempHash[StringResolver.ResolveString(-1195690631)] = _tempFact[StringResolver.ResolveString(-1195703908)];
					_tempHash[StringResolver.ResolveString(-1195702732)] = _tempFact[StringResolver.ResolveString(-1195702732)];
					_tempHash[StringResolver.ResolveString(-1195686861)] = _tempFact[StringResolver.ResolveString(-1195686861)];
					_tempHash[StringResolver.ResolveString(-1195686870)] = _tempFact[StringResolver.ResolveString(-1195686870)];
				}
				_tempCell.Tag = _tempHash;
				_tempCell.BackColor = Color.FromArgb(244, 163, 51);
			}
		}
		for (int _tempRow = 0, loopTo1 = DetailTable2.Rows.Count - 1; _tempRow <= loopTo1; _tempRow++)
		{
			var _tempRowX = DetailTable2.Rows[_tempRow];
			FarPoint.Win.Spread.SheetView _tempSheet = spreadSheet.Sheets.Find(GetSheetName(ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195703206)])));
			int _tempRowY = ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703244)]) - 1;
			int _tempColY = ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703234)]) - 1;
			if (_tempSheet != null & _tempRowY >= 0 & _tempColY >= 0)
			{
				FarPoint.Win.Spread.Cell _tempCell = _tempSheet.Cells[_tempRowY, _tempColY];
				var _tempHash = new Hashtable();
				if (_tempHash[StringResolver.ResolveString(-1195703251)] == null)
				{
					_tempHash[StringResolver.ResolveString(-1195703251)] = CellStyle.Capture(_tempCell);
				}
				_tempHash[StringResolver.ResolveString(-1195686680)] = ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195686680)]);
				_tempHash[StringResolver.ResolveString(-1195703267)] = StringResolver.ResolveString(-1195686750);
				_tempCell.Tag = _tempHash;
				_tempCell.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			}
		}
	}

	private void RefreshCellValues()
	{
		for (int _tempRow = 0, loopTo = LookupTable.Rows.Count - 1; _tempRow <= loopTo; _tempRow++)
		{
			var _tempRowX = LookupTable.Rows[_tempRow];
			_tempRowX[StringResolver.ResolveString(-1195686665)] = GetCellText(ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195703206)]), ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703244)]), ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703234)]));
		}
		for (int _tempRow = 0, loopTo1 = DetailTable2.Rows.Count - 1; _tempRow <= loopTo1; _tempRow++)
		{
			var _tempRowX = DetailTable2.Rows[_tempRow];
			_tempRowX[StringResolver.ResolveString(-1195686665)] = GetCellText(ValueConverter.ToText(_tempRowX[StringResolver.ResolveString(-1195703206)]), ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703244)]), ValueConverter.ToInteger(_tempRowX[StringResolver.ResolveString(-1195703234)]));
		}
	}

	private void HandleIdleEvent(object sender, EventArgs e)
	{
	}

	private void ApplyMenuLanguage()
	{
		if (AppConfig.GetProfile() == AppConfig.UserProfile.Extended)
		{
			viewMenuItem.Text = StringResolver.ResolveString(-1195702790);
			refreshMenuItem.Text = StringResolver.ResolveString(-1195702822);
			copyMenuItem.Text = StringResolver.ResolveString(-1195702875);
			pasteMenuItem.Text = StringResolver.ResolveString(-1195702886);
			primaryMenuItem.Text = StringResolver.ResolveString(-1195701638);
			secondaryMenuItem.Text = StringResolver.ResolveString(-1195701669);
			primaryMenuItem.Tag = copyMenuItem.Tag = viewMenuItem.Tag = StringResolver.ResolveString(-1195701701);
			secondaryMenuItem.Tag = pasteMenuItem.Tag = refreshMenuItem.Tag = StringResolver.ResolveString(-1195701726);
		}
		if (AppConfig.GetProfile() == AppConfig.UserProfile.Standard)
		{
			refreshMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			secondaryMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			copyMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			pasteMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			viewMenuItem.Text = StringResolver.ResolveString(-1195701739);
			primaryMenuItem.Text = StringResolver.ResolveString(-1195701513);
			exportSplitButton.Tag = StringResolver.ResolveString(-1195701546);
			exportSplitButton.Click += this.OpenFromRibbonItem;
			exportSplitButton.DropDownButtonElement.ButtonSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			exportSplitButton.DropDownButtonElement.ArrowButton.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
		}
	}
}
