using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class ColumnMappingForm : RadForm
{
	private IContainer components;

	private RadPanel headerPanel;

	private RadPanel footerPanel;

	private RadPanel sidePanel;

	public RadGridView DataGrid;

	private GridViewTemplate gridTemplate;

	private RadButton saveButton;

	private RadButton cancelButton;

	public ImageList IconList;

	private RadContextMenu columnContextMenu;

	private RadMenuComboItem hideComboItem;

	private RadMenuComboItem groupComboItem;

	private RadMenuSeparatorItem firstSeparator;

	private RadMenuItem expandAllItem;

	private RadMenuSeparatorItem secondSeparator;

	private RadMenuItem collapseAllItem;

	private RadMenuItem addMenuItem;

	private RadMenuItem pasteItem;

	private RadMenuItem exportItem;

	private RadMenuItem printItem;

	private RadMenuItem filterItem;

	private RadMenuItem clearFilterItem;

	private RadMenuItem refreshItem;

	private RadMenuItem helpItem;

	private ImageList iconList;

	private RadLabel titleLabel;

	private RadLabel subtitleLabel;

	private RadDropDownButton optionsDropDownButton;

	private RadLabel descriptionLabel;

	private RadContextMenu cellContextMenu;

	private RadMenuItem addNodeItem;

	private RadMenuItem pickMenuItem;

	private RadPanel contentPanel;

	private Label hintLabel;

	private Label groupTitleLabel1;

	private Label groupTitleLabel3;

	private RadButton previewButton;

	private RadButton applyButton;

	private RadButton resetButton;

	private RadDropDownList columnList1;

	private RadDropDownList columnList2;

	private RadDropDownList columnList3;

	private Label groupTitleLabel2;

	private RadButton moveUpButton;

	private RadButton moveDownButton;

	private RadButton addButton;

	private RadButton removeButton;

	private ImageList buttonIcons;

	private RadContextMenu listContextMenu;

	private RadDropDownButton columnsDropDown;

	private RadButton closeButton;

	private Label groupTitleLabel4;

	private Label groupTitleLabel6;

	private RadDropDownList columnList4;

	private RadDropDownList columnList5;

	private RadDropDownList columnList6;

	private Label groupTitleLabel5;

	private RadTreeView popupTreeOne;

	private RadPanel sectionPanel4;

	private Label sectionLabel4;

	private RadButton sectionButton4;

	private RadTreeView popupTreeTwo;

	private RadPanel sectionPanel5;

	private Label sectionLabel5;

	private RadButton sectionButton5;

	private RadTreeView popupTreeThree;

	private RadPanel sectionPanel6;

	private Label sectionLabel6;

	private RadButton sectionButton6;

	private RadTreeView popupTreeFour;

	private RadPanel sectionPanel2;

	private Label sectionLabel2;

	private RadButton sectionButton2;

	private RadTreeView popupTreeFive;

	private RadPanel sectionPanel3;

	private Label sectionLabel3;

	private RadButton sectionButton3;

	private RadTreeView popupTreeSix;

	private RadPanel sectionPanel1;

	private Label sectionLabel1;

	private RadButton sectionButton1;

	private FlowLayoutPanel FilterPanel;

	private RadPanel bottomPanel;

	private CheckBox editAllCheck;

	private CheckBox autoSaveCheck;

	private RadButton confirmButton;

	private RadButton dismissButton;

	private MainForm3 DataStore;

	private TaxonomyLoader dataAccess;

	private DataTable lookupTable;

	public int fixedColumnCount;

	private bool isLoading;

	private int levelCount;

	private bool isDirty;

	public bool IsConfirmed;

	public bool IsCreating;

	private bool isSyncing;

	private RadTreeView activeTree;

	public DataTable PageTable;

	private DataSet dataSet;

	private object lastValue;

	private bool isEditing;

	private int editIndex;

	private GridDataCellElement activeCell;

	private DataRow activeRow;

	private int activeRowIndex;

	private GridViewCellInfo activeCellInfo;

	public string FilterText = string.Empty;

	public string Category = string.Empty;

	public string Description = string.Empty;

	public string Key = string.Empty;

	public string Label = string.Empty;

	private Dictionary<int, Label> groupTitleLabels = new Dictionary<int, Label>();

	private Dictionary<int, RadDropDownList> levelDropDowns = new Dictionary<int, RadDropDownList>();

	private Dictionary<int, RadTreeView> levelTrees = new Dictionary<int, RadTreeView>();

	private Dictionary<int, RadButton> groupButtons = new Dictionary<int, RadButton>();

	private Dictionary<int, RadPanel> groupPanels = new Dictionary<int, RadPanel>();

	private string lastFilter = string.Empty;

	private string lastSearch = string.Empty;

	public string Mode = string.Empty;

	public string Prefix = string.Empty;

	public string Suffix = string.Empty;

	public string Format = string.Empty;

	private List<string[]> parsedValues = new List<string[]>();

	public string matchedValue = string.Empty;

	public string Owner = string.Empty;

	private string lastValidationError = string.Empty;

	private object editorItems = new object();

	private Dictionary<string, string> valueMap = new Dictionary<string, string>();

	private int selectedGroupIndex = -1;

	private int selectedNodeIndex = -1;

	private int selectedColumnIndex = -1;

	public ColumnMappingForm(MainForm3 mainForm, string inputcodes, string text1, string text2, bool load)
	{
		InitializeComponent();
		this.popupTreeSix.Nodes.Clear();
		this.popupTreeFour.Nodes.Clear();
		this.popupTreeFive.Nodes.Clear();
		this.popupTreeOne.Nodes.Clear();
		this.popupTreeTwo.Nodes.Clear();
		this.popupTreeThree.Nodes.Clear();
		this.levelDropDowns.Add(1, this.columnList1);
		this.levelDropDowns.Add(2, this.columnList2);
		this.levelDropDowns.Add(3, this.columnList3);
		this.levelDropDowns.Add(4, this.columnList4);
		this.levelDropDowns.Add(5, this.columnList5);
		this.levelDropDowns.Add(6, this.columnList6);
		this.levelTrees.Add(1, this.popupTreeSix);
		this.levelTrees.Add(2, this.popupTreeFour);
		this.levelTrees.Add(3, this.popupTreeFive);
		this.levelTrees.Add(4, this.popupTreeOne);
		this.levelTrees.Add(5, this.popupTreeTwo);
		this.levelTrees.Add(6, this.popupTreeThree);
		this.groupTitleLabels.Add(1, this.groupTitleLabel1);
		this.groupTitleLabels.Add(2, this.groupTitleLabel2);
		this.groupTitleLabels.Add(3, this.groupTitleLabel3);
		this.groupTitleLabels.Add(4, this.groupTitleLabel4);
		this.groupTitleLabels.Add(5, this.groupTitleLabel5);
		this.groupTitleLabels.Add(6, this.groupTitleLabel6);
		this.groupButtons.Add(1, this.sectionButton1);
		this.groupButtons.Add(2, this.sectionButton2);
		this.groupButtons.Add(3, this.sectionButton3);
		this.groupButtons.Add(4, this.sectionButton4);
		this.groupButtons.Add(5, this.sectionButton5);
		this.groupButtons.Add(6, this.sectionButton6);
		this.groupPanels.Add(1, this.sectionPanel1);
		this.groupPanels.Add(2, this.sectionPanel2);
		this.groupPanels.Add(3, this.sectionPanel3);
		this.groupPanels.Add(4, this.sectionPanel4);
		this.groupPanels.Add(5, this.sectionPanel5);
		this.groupPanels.Add(6, this.sectionPanel6);
		base.Click += this.HidePopupTrees;
		this.headerPanel.Click += this.HidePopupTrees;
		this.footerPanel.Click += this.HidePopupTrees;
		this.sidePanel.Click += this.HidePopupTrees;
		this.contentPanel.Click += this.HidePopupTrees;
		for (int i = 1; i <= 6; i++)
		{
			this.levelDropDowns[i].Visible = false;
			this.groupTitleLabels[i].Visible = false;
			this.levelTrees[i].AllowDefaultContextMenu = false;
			this.levelTrees[i].AllowAddNewInContextMenu = false;
			this.levelTrees[i].AllowAdd = false;
			this.levelTrees[i].AllowEdit = false;
			this.levelTrees[i].AllowRemove = false;
			this.levelTrees[i].Height = 300;
			this.levelTrees[i].Width = 250;
			this.levelTrees[i].NodeFormatting += delegate(object o, TreeNodeFormattingEventArgs s)
			{
				if (s.Node != null && !s.Node.AllowDrop)
				{
					s.NodeElement.ContentElement.Text = StringResolver.ResolveString(-1195674903) + s.Node.Text.Replace(StringResolver.ResolveString(-1195674946), string.Empty);
				}
			};
			this.levelTrees[i].SelectedNodeChanging += this.OnTreeNodeSelecting;
			this.levelTrees[i].SelectedNodeChanged += this.OnTreeNodeSelected;
			this.levelTrees[i].Leave += this.HidePopupTrees;
			this.groupTitleLabels[i].Click += this.HidePopupTrees;
			this.levelDropDowns[i].DropDownListElement.AccessibleName = i.ToString();
			this.levelDropDowns[i].DropDownListElement.PopupOpened += delegate(object o, EventArgs s)
			{
				RadDropDownListElement radDropDownListElement = (RadDropDownListElement)o;
				radDropDownListElement.Popup.Visible = false;
				this.ShowTreeBelow(this.levelTrees[ValueConverter.ToInteger(radDropDownListElement.AccessibleName)], this.levelDropDowns[ValueConverter.ToInteger(radDropDownListElement.AccessibleName)]);
			};
			this.levelDropDowns[i].PopupOpening += this.HideDropDownPopup;
			this.groupButtons[i].Click += this.OnAddNodeClicked;
			this.groupPanels[i].Visible = false;
		}
		this.LoadDocument(mainForm, inputcodes, text1, text2, load);
	}

	public ColumnMappingForm(bool isCreating, MainForm3 owner, string tid, string name, string value)
	{
		this.DataStore = owner;
		this.FilterText = value;
		this.Category = name;
		this.Label = (this.Key = tid);
		this.dataAccess = owner.Owner;
		this.lookupTable = this.dataAccess.GetDimensionTable();
		this.IsCreating = isCreating;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
