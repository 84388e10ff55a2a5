// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): RadGridView on a Windows Forms DataGridView.
// The DataGridView (in virtual mode) shows the rows of the master template, with the rows of expanded rows
// under them; each shown row and cell has an element that the formatting events get, and what the handlers
// set on it (fill, colours, font, text, child buttons, hosted controls) is what is painted. Editing goes
// through the grid's editors (EditorRequired, CellBeginEdit, CellEndEdit), placed over the cell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum GridUINotifyAction { Reset, StateChanged }

    /// <summary>The element of the whole grid; TableHeaderHeight is the height of the column headers.</summary>
    public class RadGridViewElement : LightVisualElement
    {
        private readonly RadGridView grid;

        internal RadGridViewElement(RadGridView grid)
        {
            this.grid = grid;
        }

        public int TableHeaderHeight
        {
            get { return grid.Host.ColumnHeadersHeight; }
            set
            {
                grid.Host.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                grid.Host.ColumnHeadersHeight = Math.Max(4, value);
                grid.OnHeaderLayoutChanged();
            }
        }
    }

    /// <summary>The table of the grid: its rows and header, its scroll bar, and scrolling to a row or column.</summary>
    public class GridTableElement : LightVisualElement
    {
        private readonly RadGridView grid;

        internal GridTableElement(RadGridView grid)
        {
            this.grid = grid;
            VScrollBar = new RadScrollBarElement(
                () => grid.Host.RowCount == 0 ? 0 : Math.Max(0, grid.Host.FirstDisplayedScrollingRowIndex),
                value =>
                {
                    if (grid.Host.RowCount > 0)
                    {
                        grid.Host.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(value, grid.Host.RowCount - 1));
                    }
                });
        }

        public RadScrollBarElement VScrollBar { get; }

        public bool ShowSelfReferenceLines { get; set; }

        /// <summary>Raised after the rows have been laid out again.</summary>
        public event EventHandler LayoutUpdated;

        public void Update(GridUINotifyAction action)
        {
            grid.OnHeaderLayoutChanged();
            grid.InvalidateView();
        }

        public void ScrollToRow(GridViewRowInfo row)
        {
            grid.ScrollRowIntoView(row);
        }

        public void ScrollToColumn(int columnIndex)
        {
            grid.ScrollColumnIntoView(columnIndex);
        }

        internal void RaiseLayoutUpdated()
        {
            LayoutUpdated?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A shown row: its cells are its children, in the order the columns are shown.</summary>
    public class GridRowElement : LightVisualElement
    {
        public enum RowVisualStates { None, Selected, Current, HotTracking, NewRow, GroupRow, HierarchyRow, Other }

        private readonly Dictionary<GridViewColumn, GridCellElement> cells = new Dictionary<GridViewColumn, GridCellElement>();

        internal GridRowElement(GridViewRowInfo row, GridTableElement table)
        {
            RowInfo = row;
            TableElement = table;
        }

        public GridViewRowInfo RowInfo { get; }

        public GridTableElement TableElement { get; }

        public RowVisualStates RowVisualState { get; internal set; }

        /// <summary>The cell of a column, made once and kept while the column is shown.</summary>
        internal GridCellElement CellFor(GridViewDataColumn column, bool header)
        {
            GridCellElement cell;
            if (!cells.TryGetValue(column, out cell))
            {
                if (header)
                {
                    cell = new GridHeaderCellElement(column, this);
                }
                else if (column is GridViewCommandColumn)
                {
                    cell = new GridCommandCellElement(column, this);
                }
                else
                {
                    cell = new GridDataCellElement(column, this);
                }
                cells[column] = cell;
            }
            return cell;
        }

        /// <summary>Puts the cells of the shown columns into Children, in order.</summary>
        internal void ArrangeCells(IList<GridViewDataColumn> shown, bool header)
        {
            bool same = Children.Count == shown.Count;
            for (int i = 0; same && i < shown.Count; i++)
            {
                same = Children[i] == CellFor(shown[i], header);
            }
            if (same)
            {
                return;
            }
            Children.Clear();
            foreach (GridViewDataColumn column in shown)
            {
                Children.Add(CellFor(column, header));
            }
        }
    }

    /// <summary>A cell as shown: its text and value, the row and column it belongs to, and what formatting sets on it.</summary>
    public class GridCellElement : LightVisualElement
    {
        internal GridCellElement(GridViewDataColumn column, GridRowElement row)
        {
            ColumnInfo = column;
            RowElementOwner = row;
        }

        internal GridRowElement RowElementOwner { get; }

        public GridViewDataColumn ColumnInfo { get; }

        public GridViewRowInfo RowInfo => RowElementOwner.RowInfo;

        public GridRowElement RowElement => RowElementOwner;

        public GridTableElement TableElement => RowElementOwner.TableElement;

        public int ColumnIndex => ColumnInfo.Index;

        public object Value { get; set; }

        public bool DrawBorder { get; set; } = true;

        /// <summary>Children that the grid itself puts into the cell and does not lay out as content.</summary>
        internal virtual bool IsBuiltIn(RadElement child)
        {
            return false;
        }
    }

    public class GridVirtualizedCellElement : GridCellElement
    {
        internal GridVirtualizedCellElement(GridViewDataColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }

    public class GridDataCellElement : GridVirtualizedCellElement
    {
        internal GridDataCellElement(GridViewDataColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <summary>The indent and expander of a row of a tree, in the first shown column.</summary>
        internal StackLayoutElement HierarchyStack { get; set; }
    }

    /// <summary>A cell of a command column: its CommandButton fills the cell.</summary>
    public class GridCommandCellElement : GridDataCellElement
    {
        internal GridCommandCellElement(GridViewDataColumn column, GridRowElement row)
            : base(column, row)
        {
            CommandButton = new RadButtonElement();
            Children.Add(CommandButton);
        }

        public RadButtonElement CommandButton { get; }
    }

    /// <summary>A column header; its first two children are its sort arrow and filter button.</summary>
    public class GridHeaderCellElement : GridVirtualizedCellElement
    {
        private readonly LightVisualElement arrow = new LightVisualElement();
        private readonly LightVisualElement filterButton = new LightVisualElement();

        internal GridHeaderCellElement(GridViewDataColumn column, GridRowElement row)
            : base(column, row)
        {
            Children.Add(arrow);
            Children.Add(filterButton);
        }

        internal int FormattedVersion { get; set; } = -1;

        internal override bool IsBuiltIn(RadElement child)
        {
            return child == arrow || child == filterButton;
        }
    }

    public class CellFormattingEventArgs : EventArgs
    {
        internal CellFormattingEventArgs(GridCellElement cellElement, GridViewRowInfo row)
        {
            CellElement = cellElement;
            Row = row;
        }

        public GridCellElement CellElement { get; }

        public GridViewDataColumn Column => CellElement.ColumnInfo;

        public GridViewRowInfo Row { get; }

        public int ColumnIndex => Column.Index;

        public int RowIndex => Row == null ? -1 : Row.Index;
    }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class RowFormattingEventArgs : EventArgs
    {
        internal RowFormattingEventArgs(GridRowElement rowElement)
        {
            RowElement = rowElement;
        }

        public GridRowElement RowElement { get; }
    }

    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    public class GridViewCellEventArgs : EventArgs
    {
        internal GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column, BaseGridEditor editor)
        {
            Row = row;
            Column = column;
            ActiveEditor = editor;
        }

        public GridViewRowInfo Row { get; }

        public GridViewDataColumn Column { get; }

        public BaseGridEditor ActiveEditor { get; }

        public object Value => Row == null || Column == null ? null : Row.CellFor(Column).Value;

        public int RowIndex => Row == null ? -1 : Row.Index;

        public int ColumnIndex => Column == null ? -1 : Column.Index;
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
        internal GridViewCellCancelEventArgs(GridViewRowInfo row, GridViewDataColumn column, BaseGridEditor editor)
        {
            Row = row;
            Column = column;
            ActiveEditor = editor;
        }

        public GridViewRowInfo Row { get; }

        public GridViewDataColumn Column { get; }

        public BaseGridEditor ActiveEditor { get; }

        public int ColumnIndex => Column == null ? -1 : Column.Index;
    }

    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);

    public class GridViewRowEventArgs : EventArgs
    {
        internal GridViewRowEventArgs(GridViewRowInfo row)
        {
            Row = row;
        }

        public GridViewRowInfo Row { get; }
    }

    public class CurrentRowChangedEventArgs : EventArgs
    {
        internal CurrentRowChangedEventArgs()
        {
        }
    }

    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);

    public class GridViewBindingCompleteEventArgs : EventArgs
    {
        internal GridViewBindingCompleteEventArgs(GridViewTemplate template)
        {
            Template = template;
        }

        public GridViewTemplate Template { get; }
    }

    public delegate void GridViewBindingCompleteEventHandler(object sender, GridViewBindingCompleteEventArgs e);

    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        internal ContextMenuOpeningEventArgs(object provider, RadDropDownMenu menu)
        {
            ContextMenuProvider = provider;
            ContextMenu = menu;
        }

        /// <summary>The element the menu is for (the cell element right-clicked).</summary>
        public object ContextMenuProvider { get; }

        public RadDropDownMenu ContextMenu { get; set; }
    }

    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);

    /// <summary>Moves the current row of a grid.</summary>
    public class GridNavigator
    {
        private readonly RadGridView grid;

        internal GridNavigator(RadGridView grid)
        {
            this.grid = grid;
        }

        public bool SelectRow(GridViewRowInfo row)
        {
            return grid.SelectRow(row);
        }
    }

    /// <summary>The keyboard behaviour of a grid: Enter ends the edit and goes down, Escape cancels it, the arrows move.</summary>
    public class BaseGridBehavior
    {
        private readonly RadGridView grid;

        internal BaseGridBehavior(RadGridView grid)
        {
            this.grid = grid;
        }

        public bool ProcessKeyDown(KeyEventArgs keys)
        {
            return grid.ProcessGridKey(keys);
        }
    }

    /// <summary>Places the hosted controls of an element tree on a control, where the elements were arranged.</summary>
    internal static class ElementHosting
    {
        internal static void Realize(RadElement root, Control parent, ICollection<Control> placed)
        {
            Control hosted = root.GetHostedControl();
            if (hosted != null)
            {
                if (hosted.Parent != parent)
                {
                    parent.Controls.Add(hosted);
                    // Over what the control already shows; raised once, as a new z-order lays the control out and paints it again.
                    hosted.BringToFront();
                }
                Rectangle bounds = root.ControlBoundingRectangle;
                if (hosted.Bounds != bounds)
                {
                    hosted.Bounds = bounds;
                }
                bool shown = root.IsShown;
                if (hosted.Visible != shown)
                {
                    hosted.Visible = shown;
                }
                placed?.Add(hosted);
            }
            foreach (RadElement child in root.Children)
            {
                Realize(child, parent, placed);
            }
        }

        internal static void Unrealize(RadElement root)
        {
            Control hosted = root.GetHostedControl();
            hosted?.Parent?.Controls.Remove(hosted);
            foreach (RadElement child in root.Children)
            {
                Unrealize(child);
            }
        }
    }

    /// <summary>The DataGridView that shows a RadGridView.</summary>
    internal sealed class GridHost : DataGridView
    {
        internal GridHost()
        {
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            ShowCellToolTips = false;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            RowHeadersWidth = 24;
            BorderStyle = BorderStyle.None;
            DoubleBuffered = true;
        }

        internal event EventHandler PaintStarting;

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintStarting?.Invoke(this, EventArgs.Empty);
            base.OnPaint(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            RadGridView grid = Parent as RadGridView;
            if (grid != null && grid.ProcessGridKey(new KeyEventArgs(keyData)))
            {
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    /// <summary>A grid: master template with columns and rows bound to a DataTable (or DataSet member), hierarchy,
    /// formatting, editing, context menus and tool tips.</summary>
    public class RadGridView : RadControl
    {
        private const int IndentWidth = 16;

        private readonly MasterGridViewTemplate master;
        private readonly List<GridViewRowInfo> displayRows = new List<GridViewRowInfo>();
        private readonly List<GridViewDataColumn> shownColumns = new List<GridViewDataColumn>();
        private readonly Dictionary<GridViewRowInfo, GridRowElement> rowElements = new Dictionary<GridViewRowInfo, GridRowElement>();
        private readonly GridRowElement headerRow;
        private readonly HashSet<Control> placedControls = new HashSet<Control>();
        private readonly Dictionary<DataGridViewColumn, int> shownWidths = new Dictionary<DataGridViewColumn, int>();
        private readonly List<Control> editorControls = new List<Control>();
        private GridViewRowInfo currentRow;
        private BaseGridEditor activeEditor;
        private GridViewRowInfo editRow;
        private GridViewDataColumn editColumn;
        private object editOldValue;
        private int formatting;
        private bool rebuildingColumns;
        private bool settingCurrent;
        private bool viewChangedWhileSuspended;
        private bool layoutUpdatePending;
        private int suspendView;
        private int headerVersion;
        private int hotRowIndex = -1;
        private GridCellElement hoveredCell;
        private RadElement hoveredChild;
        private GridViewRowInfo mouseDownRow;
        private GridViewDataColumn mouseDownColumn;
        private GridViewRowInfo rowBeforeMouseDown;
        private GridViewDataColumn columnBeforeMouseDown;
        private bool wasCurrentOnMouseDown;

        public RadGridView()
        {
            Host = new GridHost();
            Host.Dock = DockStyle.Fill;
            master = new MasterGridViewTemplate(this);
            GridElement = new RadGridViewElement(this);
            TableElement = new GridTableElement(this);
            RootElement.Children.Add(GridElement);
            GridElement.Children.Add(TableElement);
            headerRow = new GridRowElement(null, TableElement);
            GridNavigator = new GridNavigator(this);
            GridBehavior = new BaseGridBehavior(this);
            ElementTree.TreeChanged += OnElementTreeChanged;
            HookHost();
            Controls.Add(Host);
        }

        internal GridHost Host { get; }

        public MasterGridViewTemplate MasterTemplate => master;

        public RadGridViewElement GridElement { get; }

        public GridTableElement TableElement { get; }

        public GridNavigator GridNavigator { get; }

        public BaseGridBehavior GridBehavior { get; }

        public GridViewColumnCollection Columns => master.Columns;

        public GridViewRowCollection Rows => master.Rows;

        public GridViewTemplateCollection Templates => master.Templates;

        public int ColumnCount => master.ColumnCount;

        public int RowCount => master.RowCount;

        public object DataSource
        {
            get { return master.DataSource; }
            set
            {
                EndEdit();
                master.DataSource = value;
            }
        }

        public string DataMember
        {
            get { return master.DataMember; }
            set
            {
                EndEdit();
                master.DataMember = value;
            }
        }

        public bool AutoGenerateColumns
        {
            get { return master.AutoGenerateColumns; }
            set { master.AutoGenerateColumns = value; }
        }

        /// <summary>Whether binding to a DataSet makes child templates from its relations.</summary>
        public bool AutoGenerateHierarchy
        {
            get { return master.AutoGenerateHierarchy; }
            set
            {
                master.AutoGenerateHierarchy = value;
                if (value)
                {
                    master.GenerateChildTemplates();
                }
            }
        }

        public bool EnableSorting
        {
            get { return master.EnableSorting; }
            set { master.EnableSorting = value; }
        }

        public bool AllowColumnReorder
        {
            get { return master.AllowColumnReorder; }
            set
            {
                master.AllowColumnReorder = value;
                Host.AllowUserToOrderColumns = value;
            }
        }

        public bool AllowCellContextMenu
        {
            get { return master.AllowCellContextMenu; }
            set { master.AllowCellContextMenu = value; }
        }

        public bool AllowColumnHeaderContextMenu
        {
            get { return master.AllowColumnHeaderContextMenu; }
            set { master.AllowColumnHeaderContextMenu = value; }
        }

        public bool ReadOnly { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool ShowItemToolTips { get; set; } = true;

        public bool EnableFastScrolling { get; set; }

        public GridViewRowInfo CurrentRow
        {
            get { return currentRow; }
            set { SelectRow(value); }
        }

        public GridViewDataColumn CurrentColumn
        {
            get
            {
                DataGridViewCell cell = Host.CurrentCell;
                return cell != null && cell.ColumnIndex < shownColumns.Count ? shownColumns[cell.ColumnIndex] : null;
            }
            set
            {
                int column = shownColumns.IndexOf(value);
                int index = displayRows.IndexOf(currentRow);
                if (column >= 0 && index >= 0)
                {
                    FinishEdit(true);
                    Host.CurrentCell = Host[column, index];
                }
            }
        }

        public BaseGridEditor ActiveEditor => activeEditor;

        public event CellFormattingEventHandler CellFormatting;

        public event CellFormattingEventHandler ViewCellFormatting;

        public event RowFormattingEventHandler RowFormatting;

        public event GridViewCellEventHandler CellClick;

        public event GridViewCellEventHandler CellDoubleClick;

        public event GridViewCellEventHandler CommandCellClick;

        public event GridViewCellCancelEventHandler CellBeginEdit;

        public event GridViewCellEventHandler CellEndEdit;

        public event EditorRequiredEventHandler EditorRequired;

        public event CurrentRowChangedEventHandler CurrentRowChanged;

        public event GridViewBindingCompleteEventHandler DataBindingComplete;

        public event ContextMenuOpeningEventHandler ContextMenuOpening;

        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;

        /// <summary>Holds back the refreshing of the rows until the returned object is disposed.</summary>
        public IDisposable DeferRefresh()
        {
            suspendView++;
            return new ViewDeferral(this, master.DeferRefresh());
        }

        private sealed class ViewDeferral : IDisposable
        {
            private RadGridView grid;
            private readonly IDisposable templateDeferral;

            internal ViewDeferral(RadGridView grid, IDisposable templateDeferral)
            {
                this.grid = grid;
                this.templateDeferral = templateDeferral;
            }

            public void Dispose()
            {
                if (grid == null)
                {
                    return;
                }
                RadGridView g = grid;
                grid = null;
                templateDeferral.Dispose();
                if (--g.suspendView <= 0)
                {
                    g.suspendView = 0;
                    if (g.viewChangedWhileSuspended)
                    {
                        g.OnViewChanged();
                    }
                }
            }
        }

        /// <summary>Ends the edit in progress, keeping the value the editor holds.</summary>
        public bool EndEdit()
        {
            return FinishEdit(true);
        }

        internal void CancelEdit()
        {
            FinishEdit(false);
        }

        /// <summary>Starts editing the current cell.</summary>
        public bool BeginEdit()
        {
            GridViewRowInfo row = currentRow;
            GridViewDataColumn column = CurrentColumn;
            if (row == null || column == null || activeEditor != null)
            {
                return false;
            }
            GridViewCellInfo cell = row.CellFor(ViewColumnFor(row, column) ?? column);
            if (cell.IsReadOnly || column is GridViewCommandColumn)
            {
                return false;
            }
            if (column is GridViewCheckBoxColumn)
            {
                ToggleCheckBox(row, column);
                return false;
            }
            Type editorType = column is GridViewComboBoxColumn ? typeof(RadDropDownListEditor) : column.DataType == typeof(DateTime) ? typeof(RadDateTimeEditor) : typeof(GridTextBoxEditor);
            EditorRequiredEventArgs required = new EditorRequiredEventArgs(editorType);
            EditorRequired?.Invoke(this, required);
            BaseGridEditor editor = required.Editor;
            if (editor == null && required.EditorType != null)
            {
                editor = required.EditorType == typeof(GridTextBoxEditor) ? new GridTextBoxEditor() : (BaseGridEditor)Activator.CreateInstance(required.EditorType);
            }
            if (editor == null)
            {
                return false;
            }
            GridViewComboBoxColumn comboColumn = column as GridViewComboBoxColumn;
            RadDropDownListEditor listEditor = editor as RadDropDownListEditor;
            if (comboColumn != null && listEditor != null && comboColumn.DataSource != null)
            {
                RadDropDownListEditorElement element = (RadDropDownListEditorElement)listEditor.EditorElement;
                element.DropDownStyle = RadDropDownStyle.DropDownList;
                element.DisplayMember = comboColumn.DisplayMember;
                element.ValueMember = comboColumn.ValueMember;
                element.DataSource = comboColumn.DataSource;
            }
            GridViewTextBoxColumn textColumn = column as GridViewTextBoxColumn;
            GridTextBoxEditor textEditor = editor as GridTextBoxEditor;
            if (textColumn != null && textEditor != null)
            {
                textEditor.Multiline = textColumn.AcceptsReturn;
            }
            activeEditor = editor;
            GridViewCellCancelEventArgs beginning = new GridViewCellCancelEventArgs(row, column, editor);
            CellBeginEdit?.Invoke(this, beginning);
            if (beginning.Cancel || activeEditor != editor)
            {
                if (activeEditor == editor)
                {
                    activeEditor = null;
                }
                return false;
            }
            editRow = row;
            editColumn = column;
            editOldValue = cell.Value;
            GridCellElement cellElement = RowElementFor(row).CellFor(column, false);
            editor.Initialize(cellElement, editOldValue);
            ShowEditor(editor);
            editor.BeginEdit();
            editor.IsModified = false;
            return true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            GridElement.Bounds = RootElement.Bounds;
            TableElement.Bounds = RootElement.Bounds;
            if (activeEditor != null)
            {
                LayoutEditor();
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (BackColor.A == 255)
            {
                Host.BackgroundColor = BackColor;
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            Host.DefaultCellStyle.ForeColor = ForeColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Host.Font = Font;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (activeEditor == null)
            {
                Host.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FinishEdit(false);
            }
            base.Dispose(disposing);
        }

        // ---- called by the templates and rows ----

        internal void OnColumnsChanged(GridViewTemplate template)
        {
            if (template == master && !rebuildingColumns)
            {
                RebuildColumns();
            }
            else
            {
                InvalidateView();
            }
        }

        internal void OnDataBindingComplete(GridViewTemplate template)
        {
            DataBindingComplete?.Invoke(this, new GridViewBindingCompleteEventArgs(template));
        }

        /// <summary>Shows the rows again: the top rows, and under each expanded row its child rows.</summary>
        internal void OnViewChanged()
        {
            if (suspendView > 0)
            {
                viewChangedWhileSuspended = true;
                return;
            }
            viewChangedWhileSuspended = false;
            if (activeEditor != null && (editRow == null || !Rows.Contains(editRow) && editRow.ViewTemplate == master))
            {
                FinishEdit(false);
            }
            displayRows.Clear();
            foreach (GridViewRowInfo row in master.DataView)
            {
                AddShown(row);
            }
            HashSet<GridViewRowInfo> shown = new HashSet<GridViewRowInfo>(displayRows);
            foreach (GridViewRowInfo stale in new List<GridViewRowInfo>(rowElements.Keys))
            {
                if (!shown.Contains(stale))
                {
                    rowElements.Remove(stale);
                }
            }
            SetHostRowCount();
            layoutUpdatePending = true;
            InvalidateView();
            if (activeEditor != null)
            {
                LayoutEditor();
            }
        }

        private void AddShown(GridViewRowInfo row)
        {
            displayRows.Add(row);
            if (row.IsExpanded)
            {
                foreach (GridViewRowInfo child in row.ChildRows)
                {
                    AddShown(child);
                }
            }
        }

        private readonly HashSet<GridViewTemplate> refreshPending = new HashSet<GridViewTemplate>();

        /// <summary>Reads a template's rows again once the current changes are done (a changed value may move a row).</summary>
        internal void ScheduleRefresh(GridViewTemplate template)
        {
            if (!IsHandleCreated || IsDisposed)
            {
                template.RefreshRows();
                return;
            }
            if (refreshPending.Add(template) && refreshPending.Count == 1)
            {
                BeginInvoke((Action)(() =>
                {
                    List<GridViewTemplate> pending = new List<GridViewTemplate>(refreshPending);
                    refreshPending.Clear();
                    foreach (GridViewTemplate each in pending)
                    {
                        each.RefreshRows();
                    }
                }));
            }
            InvalidateView();
        }

        internal void InvalidateView()
        {
            if (formatting == 0)
            {
                Host.Invalidate();
            }
        }

        internal void OnHeaderLayoutChanged()
        {
            headerVersion++;
            InvalidateView();
        }

        internal bool SelectRow(GridViewRowInfo row)
        {
            if (row == null)
            {
                return false;
            }
            if (!displayRows.Contains(row))
            {
                for (GridViewRowInfo p = row.ParentRow; p != null; p = p.ParentRow)
                {
                    p.SetExpanded(true);
                }
                OnViewChanged();
            }
            int index = displayRows.IndexOf(row);
            if (index < 0 || Host.ColumnCount == 0)
            {
                SetCurrentRow(row);
                return index >= 0;
            }
            int column = Host.CurrentCell != null ? Host.CurrentCell.ColumnIndex : FirstVisibleHostColumn();
            if (column < 0)
            {
                return false;
            }
            FinishEdit(true);
            Host.CurrentCell = Host[column, index];
            SetCurrentRow(row);
            return true;
        }

        internal void ScrollRowIntoView(GridViewRowInfo row)
        {
            int index = displayRows.IndexOf(row);
            if (index < 0 || Host.RowCount == 0)
            {
                return;
            }
            int first = Host.FirstDisplayedScrollingRowIndex;
            int shownCount = Math.Max(1, Host.DisplayedRowCount(false));
            if (index < first || index >= first + shownCount)
            {
                Host.FirstDisplayedScrollingRowIndex = Math.Max(0, index - shownCount / 2);
            }
        }

        internal void ScrollColumnIntoView(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= master.Columns.Count)
            {
                return;
            }
            int hostIndex = shownColumns.IndexOf(master.Columns[columnIndex]);
            if (hostIndex >= 0 && !Host.Columns[hostIndex].Frozen)
            {
                Host.FirstDisplayedScrollingColumnIndex = hostIndex;
            }
        }

        /// <summary>Keys that the grid handles: F2 edits; Enter ends the edit and goes down; Escape cancels; arrows move.</summary>
        internal bool ProcessGridKey(KeyEventArgs keys)
        {
            switch (keys.KeyCode)
            {
                case Keys.F2:
                    if (activeEditor == null)
                    {
                        BeginEdit();
                        return true;
                    }
                    return false;
                case Keys.Escape:
                    if (activeEditor != null)
                    {
                        CancelEdit();
                        Host.Focus();
                        return true;
                    }
                    return false;
                case Keys.Return:
                    if (activeEditor != null)
                    {
                        EndEdit();
                        MoveCurrent(1);
                        Host.Focus();
                        return true;
                    }
                    return false;
                case Keys.Up:
                case Keys.Down:
                    if (activeEditor != null)
                    {
                        EndEdit();
                        MoveCurrent(keys.KeyCode == Keys.Up ? -1 : 1);
                        Host.Focus();
                        return true;
                    }
                    return false;
            }
            return false;
        }

        // ---- columns and rows of the DataGridView ----

        private void RebuildColumns()
        {
            FinishEdit(true);
            rebuildingColumns = true;
            try
            {
                shownColumns.Clear();
                foreach (GridViewDataColumn column in master.Columns)
                {
                    if (column.IsVisible && column.IsPinned)
                    {
                        shownColumns.Add(column);
                    }
                }
                foreach (GridViewDataColumn column in master.Columns)
                {
                    if (column.IsVisible && !column.IsPinned)
                    {
                        shownColumns.Add(column);
                    }
                }
                Host.Columns.Clear();
                shownWidths.Clear();
                bool fill = master.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill;
                foreach (GridViewDataColumn column in shownColumns)
                {
                    DataGridViewColumn hostColumn = column is GridViewCheckBoxColumn ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    hostColumn.Name = column.Name;
                    hostColumn.HeaderText = TextMarkup.ToPlain(column.HeaderText);
                    hostColumn.Tag = column;
                    hostColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                    hostColumn.Width = Math.Max(hostColumn.MinimumWidth, column.Width);
                    hostColumn.Resizable = column.AllowResize && master.AllowColumnResize ? DataGridViewTriState.True : DataGridViewTriState.False;
                    hostColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    hostColumn.DefaultCellStyle.Alignment = CellAlignment(column.TextAlignment);
                    if (fill)
                    {
                        hostColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        hostColumn.FillWeight = Math.Max(1, Math.Min(60000 / Math.Max(1, shownColumns.Count), column.Width));
                    }
                    else if (column.AutoSizeMode == BestFitColumnMode.HeaderCells)
                    {
                        hostColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                    }
                    else if (column.AutoSizeMode == BestFitColumnMode.DisplayedDataCells)
                    {
                        hostColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    }
                    Host.Columns.Add(hostColumn);
                    hostColumn.Frozen = column.IsPinned;
                }
                Host.RowHeadersVisible = master.ShowRowHeaderColumn;
                Host.AllowUserToOrderColumns = master.AllowColumnReorder;
                Host.AllowUserToResizeColumns = master.AllowColumnResize;
                Host.AllowUserToResizeRows = master.AllowRowResize;
                headerVersion++;
            }
            finally
            {
                rebuildingColumns = false;
            }
            SetHostRowCount();
            Host.Invalidate();
        }

        private static DataGridViewContentAlignment CellAlignment(ContentAlignment alignment)
        {
            return (DataGridViewContentAlignment)(int)alignment;
        }

        private void SetHostRowCount()
        {
            int count = Host.ColumnCount == 0 ? 0 : displayRows.Count;
            if (displayRows.Count > 0 && (currentRow == null || currentRow.ViewTemplate == master && !Rows.Contains(currentRow)))
            {
                SetCurrentRow(displayRows[0]);
            }
            settingCurrent = true;
            try
            {
                if (Host.RowCount != count)
                {
                    Host.RowCount = count;
                }
                int index = currentRow == null ? -1 : displayRows.IndexOf(currentRow);
                if (index >= 0 && Host.ColumnCount > 0)
                {
                    int column = Host.CurrentCell != null ? Host.CurrentCell.ColumnIndex : FirstVisibleHostColumn();
                    if (column >= 0 && (Host.CurrentCell == null || Host.CurrentCell.RowIndex != index))
                    {
                        Host.CurrentCell = Host[column, index];
                    }
                }
            }
            finally
            {
                settingCurrent = false;
            }
            SyncCurrentFromHost();
        }

        private int FirstVisibleHostColumn()
        {
            for (int i = 0; i < Host.ColumnCount; i++)
            {
                if (Host.Columns[i].Visible)
                {
                    return i;
                }
            }
            return -1;
        }

        private void SyncCurrentFromHost()
        {
            DataGridViewCell cell = Host.CurrentCell;
            GridViewRowInfo row = cell != null && cell.RowIndex >= 0 && cell.RowIndex < displayRows.Count ? displayRows[cell.RowIndex] : null;
            if (row == null && currentRow != null && displayRows.Contains(currentRow))
            {
                return;
            }
            if (row == null && currentRow != null && !Rows.Contains(currentRow) && currentRow.ViewTemplate == master)
            {
                SetCurrentRow(null);
                return;
            }
            if (row != null)
            {
                SetCurrentRow(row);
            }
        }

        private void SetCurrentRow(GridViewRowInfo row)
        {
            if (row == currentRow)
            {
                return;
            }
            currentRow = row;
            InvalidateView();
            CurrentRowChanged?.Invoke(this, new CurrentRowChangedEventArgs());
        }

        private void MoveCurrent(int delta)
        {
            int index = currentRow == null ? -1 : displayRows.IndexOf(currentRow);
            int target = Math.Max(0, Math.Min(displayRows.Count - 1, index + delta));
            if (target >= 0 && target < displayRows.Count)
            {
                SelectRow(displayRows[target]);
                ScrollRowIntoView(displayRows[target]);
            }
        }

        /// <summary>The column of the row's own template that stands where a master column is shown.</summary>
        private static GridViewDataColumn ViewColumnFor(GridViewRowInfo row, GridViewDataColumn column)
        {
            if (row.ViewTemplate == column.Owner)
            {
                return column;
            }
            return row.ViewTemplate.Columns[column.Name];
        }

        private GridRowElement RowElementFor(GridViewRowInfo row)
        {
            GridRowElement element;
            if (!rowElements.TryGetValue(row, out element))
            {
                element = new GridRowElement(row, TableElement);
                rowElements[row] = element;
            }
            return element;
        }

        // ---- the DataGridView's events ----

        private void HookHost()
        {
            Host.CellValueNeeded += OnHostCellValueNeeded;
            Host.CellFormatting += OnHostCellFormatting;
            Host.CellPainting += OnHostCellPainting;
            Host.PaintStarting += (s, e) => OnPaintStarting();
            Host.Paint += (s, e) => OnPainted();
            Host.CurrentCellChanged += (s, e) =>
            {
                if (!settingCurrent)
                {
                    SyncCurrentFromHost();
                }
            };
            Host.CellMouseDown += OnHostCellMouseDown;
            // The click reaches the program once Mono has done with the mouse click, which reads the clicked cell again.
            Host.CellMouseClick += (s, e) => Host.BeginInvoke(new Action(() => OnHostCellMouseClick(s, e)));
            Host.CellMouseDoubleClick += OnHostCellMouseDoubleClick;
            Host.CellMouseMove += OnHostCellMouseMove;
            Host.CellMouseEnter += OnHostCellMouseEnter;
            Host.CellMouseLeave += OnHostCellMouseLeave;
            Host.ColumnHeaderMouseClick += OnHostColumnHeaderMouseClick;
            Host.ColumnWidthChanged += (s, e) =>
            {
                int known;
                if (shownWidths.TryGetValue(e.Column, out known) && known == e.Column.Width)
                {
                    return;
                }
                shownWidths[e.Column] = e.Column.Width;
                GridViewDataColumn column = e.Column.Tag as GridViewDataColumn;
                if (column != null && !rebuildingColumns && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                {
                    rebuildingColumns = true;
                    column.Width = e.Column.Width;
                    rebuildingColumns = false;
                }
                OnHeaderLayoutChanged();
                if (activeEditor != null)
                {
                    LayoutEditor();
                }
            };
            Host.ColumnDisplayIndexChanged += OnHostColumnDisplayIndexChanged;
            Host.Scroll += (s, e) =>
            {
                if (activeEditor != null)
                {
                    EndEdit();
                }
                if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                {
                    OnHeaderLayoutChanged();
                }
            };
            Host.KeyPress += OnHostKeyPress;
            Host.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                // Mono's grid takes F2 as an input key: it comes here, not through GridHost.ProcessDialogKey.
                e.Handled = e.Handled || ProcessGridKey(e);
            };
            Host.KeyUp += (s, e) => OnKeyUp(e);
            Host.MouseDown += (s, e) =>
            {
                // Mono's grid makes the pressed cell current after MouseDown and before CellMouseDown.
                rowBeforeMouseDown = currentRow;
                columnBeforeMouseDown = CurrentColumn;
                OnMouseDown(e);
            };
            Host.MouseUp += (s, e) => OnMouseUp(e);
            Host.MouseMove += (s, e) => OnMouseMove(e);
            Host.MouseLeave += (s, e) =>
            {
                OnMouseLeave(e);
                SetHover(null, null);
                if (hotRowIndex >= 0)
                {
                    hotRowIndex = -1;
                    InvalidateView();
                }
            };
            Host.Click += (s, e) => OnClick(e);
            Host.DoubleClick += (s, e) => OnDoubleClick(e);
            Host.DragEnter += (s, e) => OnDragEnter(e);
            Host.DragOver += (s, e) => OnDragOver(e);
            Host.DragDrop += (s, e) => OnDragDrop(e);
            Host.DragLeave += (s, e) => OnDragLeave(e);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                Host.AllowDrop = value;
            }
        }

        private void OnElementTreeChanged(object sender, EventArgs e)
        {
            if (formatting > 0)
            {
                return;
            }
            Host.Invalidate();
            if (activeEditor != null)
            {
                BeginInvokeIfPossible(LayoutEditor);
            }
        }

        private void BeginInvokeIfPossible(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void OnHostCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= displayRows.Count || e.ColumnIndex >= shownColumns.Count)
            {
                return;
            }
            GridViewRowInfo row = displayRows[e.RowIndex];
            GridViewDataColumn column = ViewColumnFor(row, shownColumns[e.ColumnIndex]);
            if (column == null)
            {
                e.Value = null;
                return;
            }
            object value = row.CellFor(column).Value;
            if (shownColumns[e.ColumnIndex] is GridViewCheckBoxColumn)
            {
                bool flag;
                e.Value = value is bool ? value : value != null && !(value is DBNull) && bool.TryParse(Convert.ToString(value), out flag) ? (object)flag : (object)(Convert.ToString(value) == "1");
                return;
            }
            e.Value = value;
        }

        private void OnPaintStarting()
        {
            formatting++;
            try
            {
                TableElement.Children.Clear();
                headerRow.ArrangeCells(shownColumns, true);
                TableElement.Children.Add(headerRow);
                headerRow.Bounds = new Rectangle(0, 0, Host.ClientSize.Width, Host.ColumnHeadersHeight);
            }
            finally
            {
                formatting--;
            }
            stalePlaced = new HashSet<Control>(placedControls);
        }

        private HashSet<Control> stalePlaced = new HashSet<Control>();

        private void OnPainted()
        {
            foreach (Control control in stalePlaced)
            {
                if (editorControls.Contains(control))
                {
                    continue;
                }
                placedControls.Remove(control);
                if (control.Parent == Host)
                {
                    Host.Controls.Remove(control);
                }
            }
            stalePlaced.Clear();
            if (layoutUpdatePending)
            {
                layoutUpdatePending = false;
                TableElement.RaiseLayoutUpdated();
            }
        }

        /// <summary>Gives the row element its state, then lets RowFormatting set its look.</summary>
        private GridRowElement FormatRow(GridViewRowInfo row, int displayIndex)
        {
            GridRowElement rowElement = RowElementFor(row);
            rowElement.ArrangeCells(shownColumns, false);
            if (rowElement.Parent != TableElement)
            {
                TableElement.Children.Add(rowElement);
            }
            rowElement.RowVisualState = row == currentRow ? GridRowElement.RowVisualStates.Current : displayIndex == hotRowIndex ? GridRowElement.RowVisualStates.HotTracking : GridRowElement.RowVisualStates.None;
            RowFormatting?.Invoke(this, new RowFormattingEventArgs(rowElement));
            return rowElement;
        }

        private void OnHostCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= displayRows.Count || e.ColumnIndex < 0 || e.ColumnIndex >= shownColumns.Count)
            {
                return;
            }
            formatting++;
            try
            {
                GridViewRowInfo row = displayRows[e.RowIndex];
                GridViewDataColumn shown = shownColumns[e.ColumnIndex];
                GridViewDataColumn column = ViewColumnFor(row, shown);
                GridRowElement rowElement = FormatRow(row, e.RowIndex);
                GridCellElement cell = rowElement.CellFor(shown, false);
                object value = column == null ? null : row.CellFor(column).Value;
                cell.Value = value;
                cell.Text = column == null ? string.Empty : column.FormatValue(value);
                GridCommandCellElement command = cell as GridCommandCellElement;
                if (command != null)
                {
                    GridViewCommandColumn commandColumn = (GridViewCommandColumn)shown;
                    command.CommandButton.Text = commandColumn.UseDefaultText ? commandColumn.DefaultText : cell.Text;
                }
                EnsureHierarchyStack(cell, row, e.ColumnIndex);
                CellFormattingEventArgs args = new CellFormattingEventArgs(cell, row);
                CellFormatting?.Invoke(this, args);
                ViewCellFormatting?.Invoke(this, args);

                Color fill = cell.EffectiveFill;
                if (fill.IsEmpty)
                {
                    fill = rowElement.EffectiveFill;
                }
                if (!fill.IsEmpty && fill.A > 0)
                {
                    e.CellStyle.BackColor = fill;
                }
                if (cell.HasLocalValue(RadElement.ForeColorProperty) || rowElement.HasLocalValue(RadElement.ForeColorProperty))
                {
                    Color fore = cell.ForeColor;
                    e.CellStyle.ForeColor = fore.A == 0 ? e.CellStyle.BackColor : fore;
                    e.CellStyle.SelectionForeColor = fore.A == 0 ? e.CellStyle.SelectionBackColor : fore;
                }
                if (cell.HasLocalValue(RadElement.FontProperty) || rowElement.HasLocalValue(RadElement.FontProperty))
                {
                    e.CellStyle.Font = cell.Font;
                }
                int contentLeft = ContentOffset(cell, Host.RowTemplate.Height, shown.Width);
                if (contentLeft > 0)
                {
                    e.CellStyle.Padding = new Padding(contentLeft, 0, 0, 0);
                }
                if (!(shown is GridViewCheckBoxColumn))
                {
                    e.Value = cell.ForeColor.A == 0 ? string.Empty : cell.DisplayText;
                    e.FormattingApplied = true;
                }
            }
            finally
            {
                formatting--;
            }
        }

        /// <summary>The first shown column of a tree-shaped view holds the row's indent and expander (a stack element).</summary>
        private void EnsureHierarchyStack(GridCellElement cell, GridViewRowInfo row, int hostColumnIndex)
        {
            GridDataCellElement data = cell as GridDataCellElement;
            if (data == null)
            {
                return;
            }
            bool wanted = master.IsHierarchical && hostColumnIndex == FirstVisibleHostColumn();
            if (!wanted)
            {
                if (data.HierarchyStack != null)
                {
                    data.Children.Remove(data.HierarchyStack);
                    data.HierarchyStack = null;
                }
                return;
            }
            if (data.HierarchyStack == null)
            {
                data.HierarchyStack = new StackLayoutElement();
            }
            if (data.HierarchyStack.Parent != data)
            {
                data.Children.Insert(0, data.HierarchyStack);
            }
            data.HierarchyStack.Size = new Size((row.HierarchyLevel + 1) * IndentWidth, Host.RowTemplate.Height);
        }

        /// <summary>The width that the cell's laid-out children take before its text.</summary>
        private static int ContentOffset(GridCellElement cell, int height, int width)
        {
            int x = 0;
            foreach (RadElement child in cell.Children)
            {
                if (cell.IsBuiltIn(child) || child.Visibility == ElementVisibility.Collapsed || child is RadHostItem || child is GridCellElement)
                {
                    continue;
                }
                if (cell is GridCommandCellElement && child == ((GridCommandCellElement)cell).CommandButton)
                {
                    return 0;
                }
                x += ChildSize(child, new Size(Math.Max(0, width - x), height)).Width;
            }
            return x;
        }

        private static Size ChildSize(RadElement child, Size available)
        {
            Size size;
            if (child is StackLayoutElement)
            {
                size = child.Size;
            }
            else if (!child.AutoSize && !child.Size.IsEmpty)
            {
                size = child.Size;
            }
            else
            {
                child.Measure(available);
                size = Size.Ceiling(child.DesiredSize);
            }
            return new Size(Math.Min(size.Width, available.Width), Math.Min(Math.Max(1, size.Height), Math.Max(1, available.Height - 2)));
        }

        /// <summary>Lays the cell's children out in a row from the left (hosted controls go at their offsets) and paints them.</summary>
        private void PaintChildren(Graphics g, GridCellElement cell, Rectangle bounds, GridViewRowInfo row)
        {
            int x = bounds.X + 1;
            GridCommandCellElement command = cell as GridCommandCellElement;
            foreach (RadElement child in cell.Children)
            {
                if (cell.IsBuiltIn(child))
                {
                    continue;
                }
                RadHostItem hostItem = child as RadHostItem;
                if (hostItem != null)
                {
                    Control hosted = hostItem.HostedControl;
                    child.Bounds = new Rectangle(0, 0, hosted.Width, hosted.Height);
                    ElementHosting.Realize(child, Host, placedControls);
                    Rectangle target = new Rectangle(bounds.X + (int)child.PositionOffset.Width, bounds.Y + (int)child.PositionOffset.Height, hosted.Width, hosted.Height);
                    if (hosted.Bounds != target)
                    {
                        hosted.Bounds = target;
                    }
                    stalePlaced.Remove(hosted);
                    continue;
                }
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }
                Rectangle rect;
                if (command != null && child == command.CommandButton)
                {
                    rect = Rectangle.Inflate(bounds, -2, -2);
                }
                else
                {
                    Size size = ChildSize(child, new Size(Math.Max(0, bounds.Right - x), bounds.Height));
                    rect = new Rectangle(x, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
                    x += size.Width;
                }
                child.Bounds = new Rectangle(rect.X - bounds.X, rect.Y - bounds.Y, rect.Width, rect.Height);
                if (!child.IsShown)
                {
                    continue;
                }
                if (child is StackLayoutElement && row != null)
                {
                    PaintExpander(g, rect, row);
                }
                else if (child is RadButtonElement)
                {
                    ((RadButtonElement)child).Paint(g, rect, child == hoveredChild);
                }
                else if (child is LightVisualElement)
                {
                    LightVisualElement label = (LightVisualElement)child;
                    if (label.DrawFill || label.HasLocalValue(VisualElement.BackColorProperty))
                    {
                        using (SolidBrush brush = new SolidBrush(label.BackColor))
                        {
                            g.FillRectangle(brush, rect);
                        }
                    }
                    TextRenderer.DrawText(g, label.DisplayText, label.Font, rect, label.ForeColor, RadButtonElement.Flags(label.TextAlignment));
                }
            }
        }

        private void PaintExpander(Graphics g, Rectangle stack, GridViewRowInfo row)
        {
            if (row.ChildRows.Count == 0)
            {
                return;
            }
            Rectangle box = new Rectangle(stack.Right - IndentWidth + 3, stack.Y + (stack.Height - 9) / 2, 9, 9);
            g.FillRectangle(SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDark, box);
            g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
            if (!row.IsExpanded)
            {
                g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
            }
        }

        private void OnHostCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= shownColumns.Count)
            {
                return;
            }
            formatting++;
            try
            {
                GridViewDataColumn shown = shownColumns[e.ColumnIndex];
                if (e.RowIndex == -1)
                {
                    PaintHeader(e, shown);
                    return;
                }
                if (e.RowIndex >= displayRows.Count)
                {
                    return;
                }
                GridViewRowInfo row = displayRows[e.RowIndex];
                GridRowElement rowElement = RowElementFor(row);
                GridCellElement cell = rowElement.CellFor(shown, false);
                rowElement.Bounds = new Rectangle(0, e.CellBounds.Y, Host.ClientSize.Width, e.CellBounds.Height);
                cell.Bounds = new Rectangle(e.CellBounds.X, 0, e.CellBounds.Width, e.CellBounds.Height);
                DataGridViewPaintParts parts = e.PaintParts;
                if (!cell.DrawBorder)
                {
                    parts &= ~DataGridViewPaintParts.Border;
                }
                e.Paint(e.ClipBounds, parts);
                PaintChildren(e.Graphics, cell, e.CellBounds, row);
                e.Handled = true;
            }
            finally
            {
                formatting--;
            }
        }

        /// <summary>Paints a column header: ViewCellFormatting runs when the header layout has changed; then its text, sort arrow and children.</summary>
        private void PaintHeader(DataGridViewCellPaintingEventArgs e, GridViewDataColumn column)
        {
            GridHeaderCellElement header = (GridHeaderCellElement)headerRow.CellFor(column, true);
            header.Bounds = new Rectangle(e.CellBounds.X, 0, e.CellBounds.Width, e.CellBounds.Height);
            if (header.FormattedVersion != headerVersion)
            {
                header.FormattedVersion = headerVersion;
                header.Text = column.HeaderText;
                header.Value = column.HeaderText;
                ViewCellFormatting?.Invoke(this, new CellFormattingEventArgs(header, null));
            }
            e.PaintBackground(e.ClipBounds, false);
            Rectangle textRect = Rectangle.Inflate(e.CellBounds, -3, -1);
            SortDescriptorFor(column, out ListSortDirection? direction);
            if (direction.HasValue)
            {
                textRect.Width -= 10;
                int ax = e.CellBounds.Right - 11;
                int ay = e.CellBounds.Y + (e.CellBounds.Height - 4) / 2;
                Point[] arrow = direction.Value == ListSortDirection.Ascending
                    ? new[] { new Point(ax, ay + 4), new Point(ax + 7, ay + 4), new Point(ax + 3, ay) }
                    : new[] { new Point(ax, ay), new Point(ax + 7, ay), new Point(ax + 3, ay + 4) };
                e.Graphics.FillPolygon(SystemBrushes.ControlDarkDark, arrow);
            }
            Color fore = header.HasLocalValue(RadElement.ForeColorProperty) ? header.ForeColor : Host.ColumnHeadersDefaultCellStyle.ForeColor;
            TextRenderer.DrawText(e.Graphics, header.DisplayText, header.Font ?? Font, textRect, fore, TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | RadButtonElement.Flags(column.TextAlignment) & ~TextFormatFlags.SingleLine);
            PaintChildren(e.Graphics, header, e.CellBounds, null);
            e.Handled = true;
        }

        private Telerik.WinControls.Data.SortDescriptor SortDescriptorFor(GridViewDataColumn column, out ListSortDirection? direction)
        {
            direction = null;
            foreach (Telerik.WinControls.Data.SortDescriptor descriptor in master.SortDescriptors)
            {
                if (string.Equals(descriptor.PropertyName, column.FieldName, StringComparison.OrdinalIgnoreCase) && column.FieldName.Length > 0)
                {
                    direction = descriptor.Direction;
                    return descriptor;
                }
            }
            return null;
        }

        private void OnHostColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= shownColumns.Count)
            {
                if (e.Button == MouseButtons.Right && e.ColumnIndex >= 0 && e.ColumnIndex < shownColumns.Count && master.AllowColumnHeaderContextMenu)
                {
                    GridHeaderCellElement header = (GridHeaderCellElement)headerRow.CellFor(shownColumns[e.ColumnIndex], true);
                    OpenContextMenu(header, Host.GetCellDisplayRectangle(e.ColumnIndex, -1, false), e.Location);
                }
                return;
            }
            if (HitChild(headerRow.CellFor(shownColumns[e.ColumnIndex], true), e.ColumnIndex, -1, e.Location) != null)
            {
                return;
            }
            GridViewDataColumn column = shownColumns[e.ColumnIndex];
            if (!master.EnableSorting || !column.AllowSort || column.FieldName.Length == 0)
            {
                return;
            }
            ListSortDirection? direction;
            Telerik.WinControls.Data.SortDescriptor existing = SortDescriptorFor(column, out direction);
            FinishEdit(true);
            if (existing == null)
            {
                master.SortDescriptors.Clear();
                master.SortDescriptors.Add(column.FieldName, ListSortDirection.Ascending);
            }
            else if (direction == ListSortDirection.Ascending)
            {
                existing.Direction = ListSortDirection.Descending;
                master.RefreshRows();
            }
            else
            {
                master.SortDescriptors.Remove(existing);
            }
        }

        private void OnHostColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (rebuildingColumns)
            {
                return;
            }
            GridViewDataColumn column = e.Column.Tag as GridViewDataColumn;
            if (column == null)
            {
                return;
            }
            int oldIndex = master.Columns.IndexOf(column);
            int targetShown = e.Column.DisplayIndex;
            if (targetShown < 0 || targetShown >= shownColumns.Count)
            {
                return;
            }
            GridViewDataColumn atTarget = shownColumns[targetShown];
            int newIndex = master.Columns.IndexOf(atTarget);
            rebuildingColumns = true;
            try
            {
                if (oldIndex >= 0 && newIndex >= 0 && oldIndex != newIndex && !master.Columns.Move(oldIndex, newIndex))
                {
                    e.Column.DisplayIndex = shownColumns.IndexOf(column);
                }
            }
            finally
            {
                rebuildingColumns = false;
            }
            BeginInvokeIfPossible(RebuildColumns);
        }

        // ---- mouse ----

        private GridCellElement CellElementAt(int columnIndex, int rowIndex)
        {
            if (columnIndex < 0 || columnIndex >= shownColumns.Count)
            {
                return null;
            }
            if (rowIndex == -1)
            {
                return headerRow.CellFor(shownColumns[columnIndex], true);
            }
            if (rowIndex < 0 || rowIndex >= displayRows.Count)
            {
                return null;
            }
            return RowElementFor(displayRows[rowIndex]).CellFor(shownColumns[columnIndex], false);
        }

        /// <summary>The painted child (button, expander) under a point given relative to the cell.</summary>
        private RadElement HitChild(GridCellElement cell, int columnIndex, int rowIndex, Point cellPoint)
        {
            if (cell == null)
            {
                return null;
            }
            for (int i = cell.Children.Count - 1; i >= 0; i--)
            {
                RadElement child = cell.Children[i];
                if (!cell.IsBuiltIn(child) && child.IsShown && !(child is RadHostItem) && child.Bounds.Contains(cellPoint))
                {
                    return child;
                }
            }
            return null;
        }

        private void SetHover(GridCellElement cell, RadElement child)
        {
            if (cell != hoveredCell)
            {
                hoveredCell?.RaiseMouseLeave();
                hoveredCell = cell;
                cell?.RaiseMouseEnter();
            }
            if (child != hoveredChild)
            {
                RadElement old = hoveredChild;
                hoveredChild = child;
                old?.RaiseMouseLeave();
                child?.RaiseMouseEnter();
                InvalidateView();
            }
        }

        private void OnHostCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex != hotRowIndex)
            {
                hotRowIndex = e.RowIndex;
                InvalidateView();
            }
            GridCellElement cell = CellElementAt(e.ColumnIndex, e.RowIndex);
            SetHover(cell, null);
            if (cell == null || !ShowItemToolTips)
            {
                return;
            }
            ToolTipTextNeededEventArgs args = new ToolTipTextNeededEventArgs(null);
            ToolTipTextNeeded?.Invoke(cell, args);
            ((IComponentTreeHandler)ElementTree).Behavior.ToolTip.SetToolTip(Host, string.IsNullOrEmpty(args.ToolTipText) ? null : args.ToolTipText);
        }

        private void OnHostCellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            SetHover(null, null);
        }

        private void OnHostCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            GridCellElement cell = CellElementAt(e.ColumnIndex, e.RowIndex);
            RadElement child = HitChild(cell, e.ColumnIndex, e.RowIndex, e.Location);
            SetHover(cell, child is StackLayoutElement ? null : child);
        }

        private void OnHostCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            mouseDownRow = e.RowIndex >= 0 && e.RowIndex < displayRows.Count ? displayRows[e.RowIndex] : null;
            mouseDownColumn = e.ColumnIndex >= 0 && e.ColumnIndex < shownColumns.Count ? shownColumns[e.ColumnIndex] : null;
            wasCurrentOnMouseDown = mouseDownRow != null && mouseDownRow == rowBeforeMouseDown && mouseDownColumn == columnBeforeMouseDown && activeEditor == null;
            if (activeEditor != null)
            {
                FinishEdit(true);
            }
            if (e.Button == MouseButtons.Right && mouseDownRow != null)
            {
                Host.CurrentCell = Host[e.ColumnIndex, e.RowIndex];
            }
        }

        private void OnHostCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= displayRows.Count || e.ColumnIndex < 0 || e.ColumnIndex >= shownColumns.Count)
            {
                return;
            }
            GridViewRowInfo row = displayRows[e.RowIndex];
            GridViewDataColumn column = shownColumns[e.ColumnIndex];
            GridCellElement cell = RowElementFor(row).CellFor(column, false);
            if (e.Button == MouseButtons.Right)
            {
                if (master.AllowCellContextMenu)
                {
                    OpenContextMenu(cell, Host.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false), e.Location);
                }
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            RadElement child = HitChild(cell, e.ColumnIndex, e.RowIndex, e.Location);
            if (child is StackLayoutElement)
            {
                if (row.ChildRows.Count > 0 && e.X >= child.Bounds.Right - IndentWidth)
                {
                    row.IsExpanded = !row.IsExpanded;
                }
                return;
            }
            if (child != null)
            {
                child.RaiseClick(EventArgs.Empty);
                GridCommandCellElement command = cell as GridCommandCellElement;
                if (command != null && child == command.CommandButton)
                {
                    CommandCellClick?.Invoke(this, new GridViewCellEventArgs(row, column, null));
                }
                return;
            }
            CellClick?.Invoke(this, new GridViewCellEventArgs(row, column, null));
            if (column is GridViewCheckBoxColumn)
            {
                BeginEdit();
            }
            else if (wasCurrentOnMouseDown && row == mouseDownRow && column == mouseDownColumn)
            {
                BeginEdit();
            }
        }

        private void OnHostCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.RowIndex >= displayRows.Count || e.ColumnIndex < 0 || e.ColumnIndex >= shownColumns.Count)
            {
                return;
            }
            GridViewRowInfo row = displayRows[e.RowIndex];
            GridViewDataColumn column = shownColumns[e.ColumnIndex];
            if (HitChild(RowElementFor(row).CellFor(column, false), e.ColumnIndex, e.RowIndex, e.Location) != null)
            {
                return;
            }
            CellDoubleClick?.Invoke(this, new GridViewCellEventArgs(row, column, null));
            if (activeEditor == null && row == currentRow && !(column is GridViewCheckBoxColumn))
            {
                BeginEdit();
            }
        }

        /// <summary>Asks ContextMenuOpening for the menu of the element right-clicked, and opens it.</summary>
        private void OpenContextMenu(GridCellElement element, Rectangle cellRect, Point cellPoint)
        {
            ContextMenuOpeningEventArgs args = new ContextMenuOpeningEventArgs(element, null);
            ContextMenuOpening?.Invoke(this, args);
            if (!args.Cancel && args.ContextMenu != null)
            {
                args.ContextMenu.Show(Host, new Point(cellRect.X + cellPoint.X, cellRect.Y + cellPoint.Y));
            }
        }

        private void OnHostKeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
            if (e.Handled || activeEditor != null || char.IsControl(e.KeyChar))
            {
                return;
            }
            if (BeginEdit())
            {
                // The key that starts the edit is the first of the editor's text, whatever text box the editor shows.
                List<TextBoxBase> boxes = new List<TextBoxBase>();
                foreach (Control control in editorControls)
                {
                    boxes.AddRange(control is TextBoxBase ? new[] { (TextBoxBase)control } : control.Controls.OfType<TextBoxBase>());
                }
                TextBoxBase typed = boxes.Find(b => b.Focused) ?? boxes.FirstOrDefault();
                if (typed == null)
                {
                    activeEditor.PressKey(e.KeyChar);
                }
                else if (activeEditor.TakesKey(e.KeyChar))
                {
                    typed.Text = e.KeyChar.ToString();
                    typed.Select(typed.Text.Length, 0);
                    activeEditor.IsModified = true;
                }
                e.Handled = true;
            }
        }

        // ---- editing ----

        private void ToggleCheckBox(GridViewRowInfo row, GridViewDataColumn column)
        {
            GridViewDataColumn viewColumn = ViewColumnFor(row, column);
            if (viewColumn == null || row.CellFor(viewColumn).IsReadOnly)
            {
                return;
            }
            GridViewCellCancelEventArgs beginning = new GridViewCellCancelEventArgs(row, column, null);
            CellBeginEdit?.Invoke(this, beginning);
            if (beginning.Cancel)
            {
                return;
            }
            GridViewCellInfo cell = row.CellFor(viewColumn);
            object value = cell.Value;
            bool isChecked = value is bool ? (bool)value : Convert.ToString(value) == "1" || string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase);
            try
            {
                cell.Value = !isChecked;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException)
            {
                return;
            }
            CellEndEdit?.Invoke(this, new GridViewCellEventArgs(row, column, null));
        }

        private void ShowEditor(BaseGridEditor editor)
        {
            RadElement element = editor.EditorElement;
            formatting++;
            try
            {
                GridElement.Children.Add(element);
            }
            finally
            {
                formatting--;
            }
            LayoutEditor();
            foreach (Control control in editorControls)
            {
                control.Leave += OnEditorControlLeave;
                if (editor.RoutesKeysToGrid)
                {
                    control.PreviewKeyDown += OnEditorPreviewKeyDown;
                    control.KeyDown += OnEditorKeyDown;
                }
            }
            if (editorControls.Count > 0 && !editorControls[0].ContainsFocus)
            {
                editorControls[0].Focus();
            }
        }

        /// <summary>Arranges the editor's element over the cell being edited and places its hosted controls there.</summary>
        private void LayoutEditor()
        {
            if (activeEditor == null || editRow == null || editColumn == null)
            {
                return;
            }
            int rowIndex = displayRows.IndexOf(editRow);
            int columnIndex = shownColumns.IndexOf(editColumn);
            if (rowIndex < 0 || columnIndex < 0)
            {
                return;
            }
            Rectangle rect = Host.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            RadElement element = activeEditor.EditorElement;
            formatting++;
            try
            {
                element.Layout(rect);
                List<Control> placed = new List<Control>();
                ElementHosting.Realize(element, Host, placed);
                foreach (Control control in placed)
                {
                    if (!editorControls.Contains(control))
                    {
                        editorControls.Add(control);
                        placedControls.Add(control);
                    }
                }
            }
            finally
            {
                formatting--;
            }
        }

        private void OnEditorPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                e.IsInputKey = true;
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            bool arrows = !(sender is ComboBox) && !(sender is NumericUpDown) && !(sender is DateTimePicker) && !(sender is TextBox && ((TextBox)sender).Multiline);
            if (e.KeyCode == Keys.Return && sender is TextBox && ((TextBox)sender).Multiline && ((TextBox)sender).AcceptsReturn)
            {
                return;
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape || arrows && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                if (ProcessGridKey(e))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void OnEditorControlLeave(object sender, EventArgs e)
        {
            BaseGridEditor editor = activeEditor;
            BeginInvokeIfPossible(() =>
            {
                if (activeEditor != editor || editor == null || !editor.EndEditOnLostFocus)
                {
                    return;
                }
                foreach (Control control in editorControls)
                {
                    if (control.ContainsFocus)
                    {
                        return;
                    }
                }
                FinishEdit(true);
            });
        }

        /// <summary>Ends the edit: the editor's value goes into the cell (when kept and changed), then CellEndEdit is raised.</summary>
        private bool FinishEdit(bool keep)
        {
            BaseGridEditor editor = activeEditor;
            if (editor == null)
            {
                return false;
            }
            GridViewRowInfo row = editRow;
            GridViewDataColumn column = editColumn;
            object value = editor.Value;
            bool modified = editor.IsModified;
            editor.EndEdit();
            activeEditor = null;
            editRow = null;
            editColumn = null;
            bool hadFocus = false;
            foreach (Control control in editorControls)
            {
                hadFocus |= control.ContainsFocus;
                control.Leave -= OnEditorControlLeave;
                control.PreviewKeyDown -= OnEditorPreviewKeyDown;
                control.KeyDown -= OnEditorKeyDown;
                placedControls.Remove(control);
            }
            editorControls.Clear();
            formatting++;
            try
            {
                ElementHosting.Unrealize(editor.EditorElement);
                GridElement.Children.Remove(editor.EditorElement);
            }
            finally
            {
                formatting--;
            }
            if (hadFocus && !IsDisposed)
            {
                Host.Focus();
            }
            if (row == null || column == null)
            {
                return false;
            }
            GridViewDataColumn viewColumn = ViewColumnFor(row, column);
            bool changed = false;
            if (keep && modified && viewColumn != null && !Equals(value, editOldValue))
            {
                try
                {
                    row.CellFor(viewColumn).Value = value;
                    changed = true;
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException)
                {
                    changed = false;
                }
            }
            CellEndEdit?.Invoke(this, new GridViewCellEventArgs(row, column, editor));
            InvalidateView();
            return changed;
        }
    }
}
