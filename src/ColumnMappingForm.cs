/*
 * Lets the user map an item's dimensions to values through up to six level pickers. Each picker is
 * a drop-down whose own popup is suppressed and replaced by a tree shown under it. The first
 * constructor wires the six levels through integer-keyed dictionaries, then calls LoadDocument,
 * which reads dimension rows from the owner's lookup table, fills one tree per distinct dimension,
 * and loads the grid and the stored values. Drop-down, tree and add-button handlers find their
 * level by matching the sender against these dictionaries, so all of them must share the keys 1 to
 * 6. Popup trees close on clicks on the form or its panels and when they lose focus.
 */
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

	/// <summary>
	/// Owner form that supplies ChildTable and BaseTable; LoadDocument also uses it being null to
	/// tell a first load from a reload.
	/// </summary>
	private MainForm3 DataStore;

	/// <summary>
	/// Taken from the owner form's Owner; gives the dimension table and the FindFirstRow lookups.
	/// </summary>
	private TaxonomyLoader dataAccess;

	/// <summary>
	/// Dimension table that LoadDocument queries for level rows, table relations and domain roots.
	/// </summary>
	private DataTable lookupTable;

	public int fixedColumnCount;

	private bool isLoading;

	/// <summary>
	/// Number of levels filled by the last LoadDocument, from 0 to 6; levels above it keep their
	/// drop-downs, labels and panels hidden.
	/// </summary>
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

	/// <summary>
	/// Period identifier that LoadDocument matches against ChildTable and BaseTable rows.
	/// </summary>
	public string FilterText = string.Empty;

	public string Category = string.Empty;

	public string Description = string.Empty;

	public string Key = string.Empty;

	public string Label = string.Empty;

	/// <summary>
	/// Maps level number 1 to 6 to its title label; the four dictionaries below use the same keys,
	/// and handlers loop from 1 to Count to find the sender's level.
	/// </summary>
	private Dictionary<int, Label> groupTitleLabels = new Dictionary<int, Label>();

	private Dictionary<int, RadDropDownList> levelDropDowns = new Dictionary<int, RadDropDownList>();

	/// <summary>
	/// Trees are not in name order: level 1 uses popupTreeSix, level 4 popupTreeOne, and so on, as
	/// the constructor sets.
	/// </summary>
	private Dictionary<int, RadTreeView> levelTrees = new Dictionary<int, RadTreeView>();

	private Dictionary<int, RadButton> groupButtons = new Dictionary<int, RadButton>();

	private Dictionary<int, RadPanel> groupPanels = new Dictionary<int, RadPanel>();

	/// <summary>
	/// After LoadDocument, holds the identifier of the last dimension added, or empty when none was
	/// added.
	/// </summary>
	private string lastFilter = string.Empty;

	private string lastSearch = string.Empty;

	public string Mode = string.Empty;

	public string Prefix = string.Empty;

	public string Suffix = string.Empty;

	public string Format = string.Empty;

	/// <summary>
	/// Pairs of column name and path label from BuildPathLabel, one pair per distinct column name
	/// among the stored rows.
	/// </summary>
	private List<string[]> parsedValues = new List<string[]>();

	/// <summary>
	/// First ChildTable period other than FilterText that has BaseTable rows for this key; empty
	/// when there is none.
	/// </summary>
	public string matchedValue = string.Empty;

	public string Owner = string.Empty;

	private string lastValidationError = string.Empty;

	private object editorItems = new object();

	private Dictionary<string, string> valueMap = new Dictionary<string, string>();

	private int selectedGroupIndex = -1;

	private int selectedNodeIndex = -1;

	private int selectedColumnIndex = -1;

	/// <summary>
	/// Builds the controls and binds each level number to its drop-down, tree, label, add button
	/// and panel. It then wires their events and loads the document. The dictionaries must be
	/// filled before the loop below, which indexes them by level.
	/// </summary>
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
		// Clicking the form or any of these four panels closes whichever popup tree is open.
		base.Click += this.HidePopupTrees;
		this.headerPanel.Click += this.HidePopupTrees;
		this.footerPanel.Click += this.HidePopupTrees;
		this.sidePanel.Click += this.HidePopupTrees;
		this.contentPanel.Click += this.HidePopupTrees;
		for (int i = 1; i <= 6; i++)
		{
			this.levelDropDowns[i].Visible = false;
			this.groupTitleLabels[i].Visible = false;
			// Trees act as read-only pickers, with no editing, removal or built-in menu; new nodes
			// come only from the level's add button.
			this.levelTrees[i].AllowDefaultContextMenu = false;
			this.levelTrees[i].AllowAddNewInContextMenu = false;
			this.levelTrees[i].AllowAdd = false;
			this.levelTrees[i].AllowEdit = false;
			this.levelTrees[i].AllowRemove = false;
			this.levelTrees[i].Height = 300;
			this.levelTrees[i].Width = 250;
			// For nodes with AllowDrop turned off, the display text gets a prefix and drops the
			// marker that LoadDocument put in front of the name. The marker stays in Text but is
			// never shown.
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
			// The level number is stored as text on the element so the shared PopupOpened handler
			// can find its tree and drop-down; for example, level 3 stores "3" and the handler
			// looks up key 3.
			this.levelDropDowns[i].DropDownListElement.AccessibleName = i.ToString();
			this.levelDropDowns[i].DropDownListElement.PopupOpened += delegate(object o, EventArgs s)
			{
				RadDropDownListElement radDropDownListElement = (RadDropDownListElement)o;
				// Hiding the native list and showing the tree instead makes the tree the only
				// chooser for this drop-down.
				radDropDownListElement.Popup.Visible = false;
				this.ShowTreeBelow(this.levelTrees[ValueConverter.ToInteger(radDropDownListElement.AccessibleName)], this.levelDropDowns[ValueConverter.ToInteger(radDropDownListElement.AccessibleName)]);
			};
			this.levelDropDowns[i].PopupOpening += this.HideDropDownPopup;
			this.groupButtons[i].Click += this.OnAddNodeClicked;
			// The add-button panel stays hidden unless LoadDocument finds a level whose nodes come
			// from LoadNodes.
			this.groupPanels[i].Visible = false;
		}
		this.LoadDocument(mainForm, inputcodes, text1, text2, load);
	}

	/// <summary>
	/// Fills only the data fields from the owner and the given identifiers; no controls, level
	/// dictionaries or events are set up on this path.
	/// </summary>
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

	/// <summary>
	/// Resets all six levels and reloads them for the given key, category and period. Every call
	/// except the first runs RecalculateAll before the owner is replaced. InitializeMenus runs only
	/// on the first call, so repeated loads on one form build the menus once.
	/// </summary>
	public void LoadDocument(MainForm3 mainForm, string key, string category, string filterText, bool load)
	{
		bool firstLoad = this.DataStore == null;
		if (!firstLoad)
		{
			this.RecalculateAll();
		}
		this.DataStore = mainForm;
		this.dataAccess = mainForm.Owner;
		this.lookupTable = this.dataAccess.GetDimensionTable();
		// A table's Details open the dimensional entry of the item that the table applies to.
		DataRow tableRow = this.dataAccess.FindFirstRow(this.lookupTable, StringResolver.ResolveString(-1195685980) + " = '" + SqlEscaper.Escape(category) + StringResolver.ResolveString(-1195777020) + SqlEscaper.Escape(key) + "' AND Relation = '" + StringResolver.ResolveString(-1195695207) + "'");
		// When a matching relation row exists, its value replaces category before Category and
		// Description are set from it.
		if (tableRow != null)
		{
			category = ValueConverter.ToText(tableRow[StringResolver.ResolveString(-1195682996)]);
		}
		this.Label = (this.Key = key);
		// Category holds the possibly replaced value, so the later queries and the fact-row filter
		// use it rather than the argument.
		this.Description = (this.Category = category);
		this.FilterText = filterText;
		this.valueMap.Clear();
		this.parsedValues.Clear();
		this.matchedValue = string.Empty;
		this.lastFilter = string.Empty;
		this.levelCount = 0;
		this.OnCancelPanelClick(this, EventArgs.Empty);
		// Clears every level first, so a reload with fewer dimensions leaves no trees or controls
		// from the previous key visible.
		for (int i = 1; i <= 6; i++)
		{
			this.levelTrees[i].Nodes.Clear();
			this.levelTrees[i].Tag = null;
			this.levelTrees[i].CheckBoxes = false;
			this.levelDropDowns[i].Visible = false;
			this.groupTitleLabels[i].Visible = false;
			this.groupPanels[i].Visible = false;
		}
		List<string> dimensionIds = new List<string>();
		DataRow[] dimensionRows = this.lookupTable.Select(StringResolver.ResolveString(-1195672829) + SqlEscaper.Escape(this.Category) + StringResolver.ResolveString(-1195777020) + SqlEscaper.Escape(this.Key) + StringResolver.ResolveString(-1195675547), StringResolver.ResolveString(-1195702921));
		// Rows are taken in the order of the sort passed to Select. Repeated dimension identifiers
		// are skipped, and at most six levels are filled, so a seventh distinct dimension is
		// ignored.
		for (int j = 0; j < dimensionRows.Length && this.levelCount < 6; j++)
		{
			string dimensionId = ValueConverter.ToText(dimensionRows[j][StringResolver.ResolveString(-1195685980)]);
			if (dimensionIds.Contains(dimensionId))
			{
				continue;
			}
			dimensionIds.Add(dimensionId);
			this.levelCount++;
			// levelCount was just increased from the reset value of 0, so the first dimension goes
			// to level 1 and its tree, popupTreeSix.
			RadTreeView tree = this.levelTrees[this.levelCount];
			tree.Tag = dimensionId;
			this.lastFilter = dimensionId;
			this.groupTitleLabels[this.levelCount].Text = ValueConverter.ToText(dimensionRows[j][StringResolver.ResolveString(-1195685930)]);
			this.groupTitleLabels[this.levelCount].Visible = true;
			this.levelDropDowns[this.levelCount].Visible = true;
			// When this column has a value, the level's nodes come from LoadNodes and its add
			// button is shown; otherwise the tree is built from a single domain root row below.
			if (!ValueConverter.IsEmpty(dimensionRows[j][StringResolver.ResolveString(-1195675608)]))
			{
				this.LoadNodes(tree, dimensionId);
				this.groupPanels[this.levelCount].Visible = true;
				continue;
			}
			DataRow domainRow = this.dataAccess.FindFirstRow(this.lookupTable, StringResolver.ResolveString(-1195674725) + SqlEscaper.Escape(ValueConverter.ToText(dimensionRows[j][StringResolver.ResolveString(-1195674742)])) + StringResolver.ResolveString(-1195675576));
			if (domainRow != null)
			{
				RadTreeNode domainNode = new RadTreeNode(ValueConverter.ToText(domainRow[StringResolver.ResolveString(-1195685930)]));
				domainNode.Name = ValueConverter.ToText(domainRow[StringResolver.ResolveString(-1195685980)]);
				// Tag holds the selectable flag that OnTreeNodeSelecting checks.
				domainNode.Tag = ValueConverter.ToBoolean(domainRow[StringResolver.ResolveString(-1195675405)]);
				// When both flags are set, the name gets the marker prefix and AllowDrop is turned
				// off, which the NodeFormatting handler uses to show the node with the display
				// prefix instead.
				if (ValueConverter.ToBoolean(domainRow[StringResolver.ResolveString(-1195675405)]) && ValueConverter.ToBoolean(domainRow[StringResolver.ResolveString(-1195675418)]))
				{
					domainNode.Text = StringResolver.ResolveString(-1195674946) + domainNode.Text;
					domainNode.AllowDrop = false;
				}
				tree.Nodes.Add(domainNode);
				this.BuildChildNodes(tree, domainNode, ValueConverter.ToText(domainRow[StringResolver.ResolveString(-1195674742)]));
			}
		}
		// Scans every period row: the one equal to FilterText names the subtitle, and the first
		// other period with BaseTable rows for this key becomes matchedValue.
		for (int k = 0; k < this.DataStore.ChildTable.Rows.Count; k++)
		{
			string periodId = ValueConverter.ToText(this.DataStore.ChildTable.Rows[k][StringResolver.ResolveString(-1195702555)]);
			if (periodId == this.FilterText)
			{
				this.subtitleLabel.Text = ValueConverter.ToText(this.DataStore.ChildTable.Rows[k][StringResolver.ResolveString(-1195704153)]);
			}
			else if (this.matchedValue == string.Empty && this.DataStore.BaseTable.Select(StringResolver.ResolveString(-1195679138) + SqlEscaper.Escape(periodId) + StringResolver.ResolveString(-1195679170) + SqlEscaper.Escape(this.Key) + StringResolver.ResolveString(-1195674986)).Length > 0)
			{
				this.matchedValue = periodId;
			}
		}
		this.BuildGrid();
		this.initializeGrid();
		// Reads row 0 of PageTable, so BuildGrid and initializeGrid must leave at least one row in
		// it.
		this.descriptionLabel.Text = ValueConverter.ToText(this.PageTable.Rows[0][StringResolver.ResolveString(-1195685930)]);
		DataRow layoutRow = this.dataAccess.FindFirstRow(this.DataStore.BaseTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(this.Category) + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(this.FilterText) + StringResolver.ResolveString(-1195684427) + SqlEscaper.Escape(this.Key) + StringResolver.ResolveString(-1195684435));
		// A stored row for this category, period and key restores the level selections through
		// BuildTreeFromPath.
		if (layoutRow != null)
		{
			this.BuildTreeFromPath(ValueConverter.ToText(layoutRow[StringResolver.ResolveString(-1195686665)]));
		}
		DataRow[] factRows = this.DataStore.BaseTable.Select(StringResolver.ResolveString(-1195679138) + SqlEscaper.Escape(this.FilterText) + StringResolver.ResolveString(-1195679170) + SqlEscaper.Escape(this.Key) + StringResolver.ResolveString(-1195674986));
		// Rows with no column name, an empty path value or another category are skipped. Each
		// remaining column name is listed once, so two rows for column A give one entry holding A
		// and its path label.
		for (int m = 0; m < factRows.Length; m++)
		{
			string columnName = ValueConverter.ToText(factRows[m][StringResolver.ResolveString(-1195674667)]);
			if (columnName == string.Empty || ValueConverter.IsEmpty(factRows[m][StringResolver.ResolveString(-1195686665)]) || ValueConverter.ToText(factRows[m][StringResolver.ResolveString(-1195672010)]) != this.Category)
			{
				continue;
			}
			bool listed = false;
			foreach (string[] values in this.parsedValues)
			{
				if (values[0] == columnName)
				{
					listed = true;
				}
			}
			if (!listed)
			{
				this.parsedValues.Add(new string[] { columnName, this.BuildPathLabel(columnName) });
			}
		}
		// DeferRefresh holds grid redraws until the values of the first row are loaded.
		using (this.DataGrid.DeferRefresh())
		{
			this.LoadRowValues(this.DataGrid.Rows[0]);
		}
		this.BuildColumnMenu();
		if (firstLoad)
		{
			this.InitializeMenus();
		}
	}

	/// <summary>
	/// Handler with an empty body; any event attached to it does nothing.
	/// </summary>
	private void OnNoOpEvent(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Hides every level tree. Keys run from 1 to Count, so the dictionary needs consecutive keys
	/// starting at 1.
	/// </summary>
	private void HidePopupTrees(object sender, EventArgs e)
	{
		for (int i = 1; i <= this.levelTrees.Count; i++)
		{
			this.levelTrees[i].Visible = false;
		}
	}

	/// <summary>
	/// Closes any open tree first, so only one popup tree shows at a time. It then puts this tree's
	/// top-left corner at the drop-down's bottom-left, using the location from GetControlLocation
	/// plus the drop-down's height. Focus matters because the tree's Leave event is what hides it
	/// again.
	/// </summary>
	private void ShowTreeBelow(RadTreeView tree, RadDropDownList dropDown)
	{
		this.HidePopupTrees(this, EventArgs.Empty);
		System.Drawing.Point location = this.GetControlLocation(dropDown);
		tree.Location = new System.Drawing.Point(location.X, location.Y + dropDown.Height);
		tree.Visible = true;
		tree.BringToFront();
		tree.Focus();
	}

	/// <summary>
	/// Hides the native popup as it opens without cancelling the event.
	/// </summary>
	private void HideDropDownPopup(object sender, CancelEventArgs e)
	{
		RadDropDownList dropDown = sender as RadDropDownList;
		if (dropDown != null)
		{
			dropDown.DropDownListElement.Popup.Visible = false;
		}
	}

	/// <summary>
	/// Blocks selection of any node whose Tag does not convert to true. In LoadDocument that flag
	/// comes from the domain row, and nodes added with the add button get true.
	/// </summary>
	private void OnTreeNodeSelecting(object sender, RadTreeViewCancelEventArgs e)
	{
		if (e.Node != null && !ValueConverter.ToBoolean(e.Node.Tag))
		{
			e.Cancel = true;
		}
	}

	/// <summary>
	/// Copies the chosen node's text into the drop-down of the same level. A tree in checkbox mode
	/// stays open so more than one node can be ticked; other trees close after one pick.
	/// </summary>
	private void OnTreeNodeSelected(object sender, RadTreeViewEventArgs e)
	{
		for (int i = 1; i <= this.levelTrees.Count; i++)
		{
			if (this.levelTrees[i] == sender && e.Node != null)
			{
				this.levelDropDowns[i].Text = e.Node.Text;
				if (!this.levelTrees[i].CheckBoxes)
				{
					this.levelTrees[i].Visible = false;
				}
			}
		}
	}

	/// <summary>
	/// Adds a selectable node named by NextUniqueNodeName to the level whose add button was
	/// clicked. The node gets a checkbox when the tree shows checkboxes, and the tree's nodes are
	/// then saved through SaveNodes.
	/// </summary>
	private void OnAddNodeClicked(object sender, EventArgs e)
	{
		for (int i = 1; i <= this.groupButtons.Count; i++)
		{
			if (this.groupButtons[i] == sender)
			{
				RadTreeView tree = this.levelTrees[i];
				RadTreeNode node = new RadTreeNode(this.NextUniqueNodeName(tree));
				node.Name = node.Text;
				node.Tag = true;
				if (tree.CheckBoxes)
				{
					node.CheckType = CheckType.CheckBox;
				}
				tree.Nodes.Add(node);
				this.SaveNodes(tree);
			}
		}
	}

	/// <summary>
	/// Disposes the designer components container before the base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
